using UnityEngine;

/// <summary>
/// A tutorial element of a scene (e.g. "Quest1_2" for step Quest12): when the tutorial reaches its
/// step, or stands on it as the scene starts, it unhooks itself and has the scene's controller run
/// that step's handler (OnQuest12, OnMainMenu1). The battle code hooks it again when it steps the
/// tutorial back.
/// </summary>
public class TutorialElementController : MonoBehaviour
{
	public TutorialState.Step step;

	void Start()
	{
		TutorialState.StepChanged += OnTutorialStepChanged;
		OnTutorialStepChanged(TutorialState.CurrentStep);
	}

	void OnDestroy()
	{
		TutorialState.StepChanged -= OnTutorialStepChanged;
	}

	public void OnTutorialStepChanged(TutorialState.Step newStep)
	{
		SceneController scene = (SceneController)FindObjectOfType(typeof(SceneController));
		if (newStep != step || scene == null)
		{
			return;
		}
		TutorialState.StepChanged -= OnTutorialStepChanged;
		scene.SendMessage("On" + TutorialState.Name(step));
	}
}
