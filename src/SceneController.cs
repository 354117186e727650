using UnityEngine;

/// <summary>
/// Base of every full-screen scene: binds the model the scene was entered with and sends the
/// back key to OnBackButton, whose default goes back one scene.
/// </summary>
public class SceneController : MonoBehaviour
{
	protected SceneModel sceneModel;

	public virtual void Awake()
	{
		sceneModel = SceneTransitionManager.CurrentSceneDM;
	}

	public virtual void Update()
	{
		// Open popups take the back key first.
		if (Input.GetKeyDown(KeyCode.Escape) && PopupManager.PopupCount == 0 && PopupController.backFrame != Time.frameCount)
		{
			OnBackButton();
		}
	}

	public virtual void OnBackButton()
	{
		if (validateGoBack())
		{
			SceneTransitionManager.PopScene();
		}
	}

	/// <summary>
	/// Going back is refused while a scene change is still under way.
	/// </summary>
	protected bool validateGoBack()
	{
		return !SceneTransitionManager.IsTransitioning();
	}

	/// <summary>
	/// True when the history entry under the current scene is the given scene.
	/// </summary>
	protected bool compareToPreviousScene(SceneRegistry.Scene scene)
	{
		var history = SceneTransitionManager.history;
		return history.Count > 1 && history[history.Count - 2]._scene == scene;
	}

	public void Quit()
	{
		Application.Quit();
	}
}
