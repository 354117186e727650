using UnityEngine;

public class PanelTextController : MonoBehaviour {

	public UILabel label;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// The text is shown as given. It is not looked up in Localization.
	/// </summary>
	public void UpdateText(string key)
	{
		label.text = key;
	}
}
