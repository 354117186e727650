using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Opens popups as additive scenes, stacked by a rising id. Notification popups (toasts) count
/// themselves apart, so PopupCount, which blocks input, leaves them out.
/// </summary>
public static class PopupManager
{
	static readonly List<PopupDataModel> popups = new List<PopupDataModel>();
	static int notificationCount;

	public static PopupDataModel CurrentPopupDM
	{
		get { return popups.Count > 0 ? popups[popups.Count - 1] : null; }
	}

	public static int PopupCount
	{
		get { return popups.Count - notificationCount; }
	}

	public static void ShowPopup(SceneRegistry.Scene scene)
	{
		ShowPopup(new PopupDataModel(), scene);
	}

	public static void ShowPopup(PopupDataModel model, SceneRegistry.Scene scene)
	{
		model.scene = scene;
		ShowPopup(model);
	}

	public static void ShowPopup(PopupDataModel model)
	{
		// One above the top popup, so a newer popup always stacks in front.
		model.id = popups.Count > 0 ? CurrentPopupDM.id + 1 : 1;
		popups.Add(model);
		Application.LoadLevelAdditive(model.scene.ToString());
	}

	/// <summary>
	/// Closes the popup and removes its objects; a popup already closed is ignored.
	/// </summary>
	public static void DestroyPopup(PopupDataModel model, bool animated = true)
	{
		if (model == null || !popups.Remove(model))
		{
			return;
		}
		if (model.root != null)
		{
			Object.Destroy(model.root);
		}
	}

	public static void ModifyNotificationCount(int delta)
	{
		notificationCount += delta;
	}
}
