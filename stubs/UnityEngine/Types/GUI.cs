// Stand-in for the Unity engine (UnityEngine): headless, immediate-mode GUI draws nothing and is never clicked.
namespace UnityEngine
{
	public static class GUI
	{
		static string focusedControl = string.Empty;

		public static void Box(Rect position, string text) { }
		public static void Label(Rect position, string text) { }
		public static bool Button(Rect position, string text) { return false; }
		public static string TextField(Rect position, string text) { return text; }
		public static string PasswordField(Rect position, string password, char maskChar) { return password; }
		public static void SetNextControlName(string name) { }
		public static void FocusControl(string name) { focusedControl = name; }
		public static string GetNameOfFocusedControl() { return focusedControl; }
	}
}
