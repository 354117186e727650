using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One reference-counted loading overlay. Each show returns an id; the overlay goes away when every
/// id is cleared, or the last one shown. Showing runs a curtain cycle (raise, open the overlay
/// scene, lower), whose FINISHED status tells callers the overlay covers the screen.
/// </summary>
public static class LoadingPopupManager
{
	static readonly List<int> ids = new List<int>();
	static LoadingPopupController controller;

	public static int lastId { get; private set; }

	public static string loadingSceneName { get; private set; } = string.Empty;

	public static int ShowLoadingPopup()
	{
		return ShowLoadingPopup(0f, SceneRegistry.Scene.LoadingPopUPScene.ToString());
	}

	public static int ShowLoadingPopup(float delay, string sceneName)
	{
		bool open = ids.Count == 0;
		ids.Add(++lastId);
		if (open)
		{
			loadingSceneName = sceneName;
		}
		CurtainController curtain = CurtainController.instance;
		curtain.StartCoroutine(ShowCoroutine(curtain, delay, open ? sceneName : null));
		return lastId;
	}

	public static void ClearLoadingPopup(int id)
	{
		// The callers treat the overlay as one: they show it again while it is up and clear the last
		// id shown when a scene opens, which clears the ids left before it.
		if (id == lastId)
		{
			ids.Clear();
		}
		else if (!ids.Remove(id) || ids.Count > 0)
		{
			return;
		}
		loadingSceneName = string.Empty;
		if (controller != null)
		{
			controller.Destroy();
		}
		controller = null;
	}

	/// <summary>
	/// Registers the overlay's controller; false when another overlay is already up. An overlay
	/// whose ids were all cleared before it loaded goes away at once.
	/// </summary>
	public static bool RegisterLoadingPopupController(LoadingPopupController popup)
	{
		if (controller != null && controller != popup)
		{
			return false;
		}
		controller = popup;
		if (ids.Count == 0)
		{
			controller = null;
			popup.Destroy();
		}
		return true;
	}

	static IEnumerator ShowCoroutine(CurtainController curtain, float delay, string sceneName)
	{
		if (delay > 0f)
		{
			yield return new WaitForSeconds(delay);
		}
		// A cycle already running ends in FINISHED for this caller too; one just ended is let go.
		while (curtain.status == CurtainController.CurtainStatus.FINISHED)
		{
			yield return null;
		}
		bool cycle = curtain.status == CurtainController.CurtainStatus.NON_ACTIVE;
		if (cycle)
		{
			yield return curtain.StartCoroutine(curtain.ShowCurtainCoroutine());
		}
		if (sceneName != null && ids.Count > 0)
		{
			Application.LoadLevelAdditive(sceneName);
		}
		if (!cycle)
		{
			yield break;
		}
		if (curtain.status == CurtainController.CurtainStatus.NON_ACTIVE)
		{
			// No curtain could be raised (none set up, or the asset-bundle overlay is up): the
			// cycle still reports FINISHED for one frame so waiting callers go on.
			curtain.status = CurtainController.CurtainStatus.FINISHED;
			yield return null;
			curtain.status = CurtainController.CurtainStatus.NON_ACTIVE;
		}
		else
		{
			yield return curtain.StartCoroutine(curtain.HideCurtainCoroutine());
		}
	}
}
