using UnityEngine;

/// <summary>
/// Identifies an open popup: its scene and its stacking id, both set by PopupManager.
/// </summary>
public class PopupDataModel
{
	public SceneRegistry.Scene scene;
	public int id;
	// The popup's root object, bound by its PopupController so DestroyPopup can remove it.
	internal GameObject root;
}
