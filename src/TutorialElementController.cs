using UnityEngine;

/// <summary>
/// A tutorial element of the battle scene (e.g. "Quest1_2" for step Quest12): when the tutorial
/// reaches its step it unhooks itself and has the scene controller run that step's OnQuestNN.
/// The battle code hooks it again when it steps the tutorial back.
/// </summary>
public class TutorialElementController : MonoBehaviour
{
	public TutorialState.Step step;

	void Start()
	{
		TutorialState.StepChanged += OnTutorialStepChanged;
	}

	void OnDestroy()
	{
		TutorialState.StepChanged -= OnTutorialStepChanged;
	}

	public void OnTutorialStepChanged(TutorialState.Step newStep)
	{
		if (newStep != step || MiniGameSceneController.instance == null)
		{
			return;
		}
		TutorialState.StepChanged -= OnTutorialStepChanged;
		MiniGameSceneController.instance.SendMessage("On" + step);
	}
}
