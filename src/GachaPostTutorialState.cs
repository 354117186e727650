/// <summary>
/// The gacha lesson after the tutorial, kept in the profile's gachaPostTutorialState. Step names
/// are the server's; NotActiveYet stands for the server's empty value.
/// </summary>
public static class GachaPostTutorialState
{
	public enum Step
	{
		NotActiveYet, GachaPostTutorial1, GachaPostTutorial2, GachaPostTutorial3, GachaPostTutorial4, _END
	}

	public static Step CurrentStep { get; private set; }

	public static void Init()
	{
		CurrentStep = Singleton<UserProfileManager>.instance.userProfile.gachaPostTutorialState;
	}

	public static void Advance()
	{
		if (CurrentStep < Step._END)
		{
			CurrentStep++;
			Singleton<UserProfileManager>.instance.userProfile.gachaPostTutorialState = CurrentStep;
		}
	}
}
