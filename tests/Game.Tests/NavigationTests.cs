/*
 * Each test starts with GameWorld.Login, builds a scene stack with SceneTransitionManager, and
 * runs frames so the pushed screen exists before GameWorld.Screen fetches its controller. It then
 * calls the controller's handler as a button would and reads where the stack ends up through
 * Current. Waits on asynchronous results go through GameWorld.Until, which returns whether its
 * condition came true. The tutorial test first saves a step on the server and boots again, so the
 * game starts from that saved step.
 */
namespace GameTests;

using System.Collections.Generic;
using Xunit;

// The navigation framework through the screens that use it: the scene history and the models
// the screens read, and a tutorial step taken by the game reaching its listeners.
public class NavigationTests
{
	/// <summary>
	/// The scene enum of the current scene's model, which the first two tests compare after a back
	/// or a pop.
	/// </summary>
	static SceneRegistry.Scene Current
	{
		get { return SceneTransitionManager.CurrentSceneDM._scene; }
	}

	[Fact]
	public void BackFromTheSettingsReturnsToTheScreenTheyWereOpenedFrom()
	{
		GameWorld.Login();
		SceneTransitionManager.PushToScene(SceneRegistry.Scene.MainMenuScene);
		SceneTransitionManager.PushToScene(SceneRegistry.Scene.StoreMainScene);
		SceneTransitionManager.PushToScene(SceneRegistry.Scene.SettingsScene);
		GameWorld.Frames(2);
		// With MainMenu, Store and Settings pushed in that order, back has to go one step up, to
		// the store and not the main menu.
		GameWorld.Screen<SettingsSceneController>().OnBackButton();
		Assert.Equal(SceneRegistry.Scene.StoreMainScene, Current);

		// Pops down to the main menu and opens the settings straight from it, so this time back
		// has to land on the main menu.
		SceneTransitionManager.PopToScene(SceneRegistry.Scene.MainMenuScene);
		SceneTransitionManager.PushToScene(SceneRegistry.Scene.SettingsScene);
		// The CurrentGame singleton's LoadingLock is cleared before these frames, so the return to
		// the main menu runs with it off.
		Singleton<CurrentGame>.instance.LoadingLock = false;
		GameWorld.Frames(2);
		GameWorld.Screen<SettingsSceneController>().OnBackButton();
		Assert.Equal(SceneRegistry.Scene.MainMenuScene, Current);
		// The id of the last popup LoadingPopupManager handed out must equal the one
		// MainMenuSceneController holds in popupId.
		Assert.Equal(LoadingPopupManager.lastId, MainMenuSceneController.popupId);
	}

	[Fact]
	public void AnEndComicPopsBackToTheRegionListWithTheModelItWasGiven()
	{
		GameWorld.Login();
		SceneTransitionManager.PushToScene(SceneRegistry.Scene.RegionSelectionScene);
		SceneTransitionManager.PushToScene(SceneRegistry.Scene.MainMenuScene);
		// The model the comic must pass on to the scene it returns to; it is kept so its identity
		// can be checked later.
		RegionSelectionSceneController.IndicateHand hand = new RegionSelectionSceneController.IndicateHand { pointHand = 1, showHand = true };
		// makeAPop with nextScene RegionSelection asks the comic to pop back down past the main
		// menu to the region list, not to push a new one.
		SceneTransitionManager.PushToScene(SceneRegistry.Scene.ComicScene, new ComicSceneController.ComicModel { levelId = "R001L01", appearMoment = "end", makeAPop = true, nextScene = SceneRegistry.Scene.RegionSelectionScene, nextSceneModel = hand });
		GameWorld.Frames(2);
		ComicSceneController comic = GameWorld.Screen<ComicSceneController>();
		// R001L01 has no end comic, so Next shows at once.
		GameWorld.Frames(3);
		Assert.True(comic.nextButton.activeSelf);
		comic.onClickNext();
		Assert.True(GameWorld.Until(() => Current == SceneRegistry.Scene.RegionSelectionScene));
		// Assert.Same checks that the region list's model is the very IndicateHand instance handed
		// to the comic, not just an equal copy.
		Assert.Same(hand, SceneTransitionManager.CurrentSceneDM);
		SceneTransitionManager.PopScene();
		Assert.Equal(SceneRegistry.Scene.RegionSelectionScene, Current);
	}

	[Fact]
	public void TheTutorialsFreeGachaTakesTheLastStepAndItsListenersHearIt()
	{
		GameWorld.Login();
		bool saved = false;
		// The Gasha1 step is first saved on the server; the callback only sets saved, and Until
		// waits for it.
		Singleton<SessionManager>.instance.NextStepTutorial(UserProfile.TutorialState.Gasha1.ToString(), r => saved = true);
		Assert.True(GameWorld.Until(() => saved));
		// Booting again makes the game load the saved step, which the next line checks.
		GameWorld.Boot();
		Assert.Equal(TutorialState.Step.Gasha1, TutorialState.CurrentStep);
		List<TutorialState.Step> heard = new List<TutorialState.Step>();
		// Subscribed only after the boot, so only steps taken by the free gacha are recorded.
		TutorialState.StepChanged += heard.Add;
		GachaStoreSceneController store = GameWorld.Screen<GachaStoreSceneController>();
		GameWorld.Frames(2);
		store.clickOnFreeGacha();
		// heard is checked right after the click with no frames in between, so the change to
		// tutorialDone must be raised during clickOnFreeGacha, exactly once.
		Assert.Equal(new List<TutorialState.Step> { TutorialState.Step.tutorialDone }, heard);
		// The server's saved tutorialStep catches up later, so it is polled with Until.
		Assert.True(GameWorld.Until(() => (string)GameWorld.ServerUser()["profile"]["tutorialStep"] == "tutorialDone"));
	}
}
