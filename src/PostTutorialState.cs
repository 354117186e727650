/// <summary>
/// The team-building lesson after the tutorial, kept in the profile's postTutorialState and
/// moved forward by the screens it passes through until _END; each step reached runs its handler
/// on the scene's controller (OnPostTutorial2), as tutorial steps do. Step names are the server's.
/// </summary>
public static class PostTutorialState
{
	public enum Step
	{
		_NULL, PostTutorial1, PostTutorial2, PostTutorial3, _END,

		// The store's free draw and hand wait for the post-tutorial to have begun.
		gachaPostTutorialDone = PostTutorial1,
		GachaPostTutorialComplete = PostTutorial1,
	}

	public static Step CurrentStep { get; private set; }

	public static void Init()
	{
		CurrentStep = Singleton<UserProfileManager>.instance.userProfile.postTutorialState;
	}

	public static void Advance()
	{
		if (CurrentStep < Step._END)
		{
			CurrentStep++;
			Singleton<UserProfileManager>.instance.userProfile.postTutorialState = CurrentStep;
			SceneController scene = (SceneController)UnityEngine.Object.FindObjectOfType(typeof(SceneController));
			if (scene != null)
			{
				scene.SendMessage("On" + TutorialState.Name(CurrentStep), null, UnityEngine.SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
