/*
 * Popup whose close button just closes it through PopupController.Close.
 */
using UnityEngine;

public class GachaHelpPopupController : PopupController
{
	void Start ()
	{
	
	}

	public void OnCloseButton ()
	{
		Close ();
	}
}
