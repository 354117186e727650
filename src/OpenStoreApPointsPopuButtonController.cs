/*
 * Opens the AP points store popup when the object receives OnClick.
 */
using UnityEngine;

public class OpenStoreApPointsPopuButtonController : MonoBehaviour
{

	void OnClick ()
	{
		PopupManager.ShowPopup(SceneRegistry.Scene.StoreApPointsPopup);
	}
}
