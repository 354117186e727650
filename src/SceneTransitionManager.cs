using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Navigation history of (scene, model) entries. Every move loads the Unity scene named after
/// the top entry; the move counts as transitioning until the frame after the load, when a raised
/// curtain is lowered.
/// </summary>
public static class SceneTransitionManager
{
	internal static readonly List<SceneModel> history = new List<SceneModel>();
	// The top entry was pushed with keepOnHistory false: the next push replaces it.
	static bool topIsTransient;
	static bool transitioning;

	/// <summary>
	/// The model of the current scene. Before any move, an entry for the scene the engine has
	/// loaded (Default when it is not a registered scene) starts the history.
	/// </summary>
	public static SceneModel CurrentSceneDM
	{
		get
		{
			if (history.Count == 0)
			{
				SceneRegistry.Scene scene;
				Enum.TryParse(Application.loadedLevelName, out scene);
				history.Add(new SceneModel { _scene = scene });
			}
			return history[history.Count - 1];
		}
	}

	public static bool IsTransitioning()
	{
		return transitioning;
	}

	public static void PushToScene(SceneRegistry.Scene scene, SceneModel model = null, bool keepOnHistory = true)
	{
		if (topIsTransient && history.Count > 0)
		{
			history.RemoveAt(history.Count - 1);
		}
		history.Add(Entry(scene, model));
		topIsTransient = !keepOnHistory;
		Load(scene);
	}

	public static void PopScene()
	{
		if (history.Count < 2)
		{
			Log.Warning("SceneTransitionManager.PopScene: no previous scene");
			return;
		}
		history.RemoveAt(history.Count - 1);
		topIsTransient = false;
		Load(history[history.Count - 1]._scene);
	}

	/// <summary>
	/// Unwinds the history to the last entry of the scene, replacing its model when one is given;
	/// a scene not in the history becomes its only entry.
	/// </summary>
	public static void PopToScene(SceneRegistry.Scene scene, SceneModel model = null)
	{
		int i = history.FindLastIndex(m => m._scene == scene);
		if (i < 0)
		{
			history.Clear();
			history.Add(Entry(scene, model));
		}
		else
		{
			history.RemoveRange(i + 1, history.Count - i - 1);
			if (model != null)
			{
				history[i] = Entry(scene, model);
			}
		}
		topIsTransient = false;
		Load(scene);
	}

	/// <summary>
	/// Forgets every scene behind the current one.
	/// </summary>
	public static void ClearHistory()
	{
		if (history.Count > 1)
		{
			history.RemoveRange(0, history.Count - 1);
		}
	}

	public static void ReplaceCurrentSceneModel(SceneModel model)
	{
		SceneRegistry.Scene scene = CurrentSceneDM._scene;
		history[history.Count - 1] = Entry(scene, model);
	}

	static SceneModel Entry(SceneRegistry.Scene scene, SceneModel model)
	{
		model = model ?? new SceneModel();
		model._scene = scene;
		return model;
	}

	static void Load(SceneRegistry.Scene scene)
	{
		transitioning = true;
		Application.LoadLevel(scene.ToString());
		CurtainController curtain = CurtainController.instance;
		curtain.StartCoroutine(AfterLoad(curtain));
	}

	static IEnumerator AfterLoad(CurtainController curtain)
	{
		yield return null;
		transitioning = false;
		curtain.HideCurtain();
	}
}
