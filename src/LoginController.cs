/*
 * Shows an immediate-mode GUI login form over the screen and hands the typed username and password
 * to a callback. Show builds a host object with a collider and fills the environment name into the
 * prompt. Try hides the form and calls the callback, and Again reopens the form with an error
 * prompt and empty fields for another attempt.
 */
using UnityEngine;

public class LoginController : MonoBehaviour
{
	public delegate void Callback(string username, string password);
	
	private LoginController.Callback callback;
	private string username = string.Empty;
	private string password = string.Empty;
	private string message = "Login with Mobage {0} Account";
	private bool showDialog = true;
	
	public static LoginController Show(Mobage.ServerEnvironment environment, Callback callback)
	{
		GameObject go = new GameObject();
		go.transform.localScale = new Vector3(320, 480, 1);
		go.AddComponent<BoxCollider>();
		LoginController loginController = go.AddComponent<LoginController>();
		loginController.message = string.Format(loginController.message, environment.ToString());
		loginController.callback = callback;
		return loginController;
	}
	
	public void Again() {
		this.message = "Invalid Credentials, Try Again";
		this.showDialog = true;
		this.username = string.Empty;
		this.password = string.Empty;
	}
	
	private void Try() {
		this.showDialog = false;
		if (this.callback != null) {
			this.callback((string)username, (string)password);
		}
	}
	
	void OnGUI() {
		float screenWidth = Screen.width;
		float screenHeight = Screen.height;
		// The layout grid is in screen fractions: on a 320 x 480 screen, gridX = 32, gridW = 256,
		// gridY = 120 and the row height gridH = 24, so the password row sits at y 192 and the
		// button at y 240.
		float gridX = screenWidth * 2 / 20;
		float gridW = screenWidth * 16 / 20;
		float gridY = screenHeight * 5 / 20;
		float gridH = screenHeight * 1 / 20;
		GUI.Box(new Rect(0, 0, screenWidth, screenHeight + 10), string.Empty);
		GUI.Box(new Rect(0, 0, screenWidth, screenHeight + 10), string.Empty);
		// The full-screen boxes are still drawn while the dialog is hidden, so the screen stays
		// covered after Try.
		if (!this.showDialog) {
			return;
		}
		GUI.Box(new Rect(screenWidth * 1 / 20, screenHeight * 2 / 10, screenWidth * 18 / 20, screenHeight * 8 / 20), string.Empty);
		GUI.Box(new Rect(screenWidth * 1 / 20, screenHeight * 2 / 10, screenWidth * 18 / 20, screenHeight * 8 / 20), string.Empty);
		GUI.Box(new Rect(screenWidth * 1 / 20, screenHeight * 2 / 10, screenWidth * 18 / 20, screenHeight * 8 / 20), string.Empty);
		GUI.Box(new Rect(screenWidth * 1 / 20, screenHeight * 2 / 10, screenWidth * 18 / 20, screenHeight * 8 / 20), string.Empty);
		GUI.Box(new Rect(screenWidth * 1 / 20, screenHeight * 2 / 10, screenWidth * 18 / 20, screenHeight * 8 / 20), this.message);
		GUI.Label(new Rect(gridX, gridY + gridH * 0, gridW * 2 / 8, gridH), "Login");
		GUI.SetNextControlName("Login");
		username = GUI.TextField(new Rect(gridX + gridW * 2 / 8, gridY + gridH * 0, gridW * 6 / 8, gridH), username);
		GUI.Label(new Rect(gridX, gridY + gridH * 3, gridW * 2 / 8, gridH), "Password");
		GUI.SetNextControlName("Password");
		password = GUI.PasswordField(new Rect(gridX + gridW * 2 / 8, gridY + gridH * 3, gridW * 6 / 8, gridH), password, '*');
		// When no control has focus, the login field takes it.
		if (GUI.GetNameOfFocusedControl() == string.Empty) {
			GUI.FocusControl("Login");
		}
		// Pressing the newline key also submits, just as the button does.
		if (GUI.Button(new Rect(gridX, gridY + gridH * 5, gridW, gridH), "Login") || (Event.current.type == EventType.keyDown && Event.current.character == '\n')) {
			this.Try();
		}
	}
}
