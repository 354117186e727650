using System;
using System.Reflection;

/// <summary>
/// The client's fine-grained tutorial cursor, started from the profile's server checkpoint
/// (UserProfile.TutorialState, whose names are shared by Step). Advance and Reverse move it one
/// step and raise StepChanged at once.
/// </summary>
public static class TutorialState
{
	/// <summary>
	/// In play order, since the code compares steps with &lt; and &gt; and as numbers: the first
	/// quest's steps stay below 16 and Quest23 to Quest261 are 25 to 29.
	/// </summary>
	public enum Step
	{
		Intro, PostIntro,
		Quest1, Quest11, Quest12, Quest13, Quest14, Quest15, Quest152, Quest16, Quest17, Quest18, Quest19,
		Quest110, Quest111, Quest112, Quest113, Quest114, Quest115, Quest116,
		GachaResult, MainMenu1,
		Quest2, Quest21, Quest22, Quest23, Quest24, Quest25, Quest26, Quest261, Quest27,
		Quest30, Quest30_2, MainMenu2,
		Quest3, Quest32, Quest321, Quest322, Quest323,
		StartQuestStart, Gasha1, tutorialDone,

		// Thresholds the code compares against, named after the step they stand for.
		tutorialStart = Intro,
		BasicBarracks = PostIntro,
		DeckInteraction = Quest14,
		TUT_STEP_BUY_TOWER = Quest113,
		GetCard = GachaResult,
		GACHA_RESULT = GachaResult,
		TUT_GACHASHA_END = Quest3,
	}

	public delegate void StepChangedHandler(Step step);

	public static event StepChangedHandler StepChanged;

	public static Step CurrentStep { get; private set; }

	public static void Init()
	{
		CurrentStep = (Step)Enum.Parse(typeof(Step), Singleton<UserProfileManager>.instance.userProfile.tutorialState.ToString());
	}

	public static void Advance()
	{
		if (CurrentStep < Step.tutorialDone)
		{
			Set(CurrentStep + 1);
		}
	}

	public static void Reverse()
	{
		if (CurrentStep > Step.Intro)
		{
			Set(CurrentStep - 1);
		}
	}

	/// <summary>
	/// The step's own name, the first declared with its value, which names its handler (OnPostIntro);
	/// ToString may give an alias sharing the value instead (BasicBarracks).
	/// </summary>
	public static string Name(Enum step)
	{
		return Array.Find(step.GetType().GetFields(BindingFlags.Public | BindingFlags.Static), f => f.GetValue(null).Equals(step)).Name;
	}

	static void Set(Step step)
	{
		CurrentStep = step;
		if (StepChanged != null)
		{
			StepChanged(step);
		}
	}
}
