namespace GameTests;

using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static ScreensWorld;

// The player's own paths from SplashScene: each scene's objects are built only when the game loads
// that scene, as Unity would, and only what a player can press is pressed.
public class PathTests
{
	static Dictionary<string, Action> layouts;
	static int built;
	static DialogsPopupController dialog;

	// The game started by the signed-in player from its first scene; the scenes named get their
	// objects as they load.
	static void Start(Dictionary<string, Action> scenes)
	{
		GameWorld.Reset();
		layouts = scenes;
		built = 0;
		// The tutorial's art: its hands and text panels.
		foreach (string hand in new[] { "TutorialHand", "TutorialHandTap", "TutorialHandDrag", "TutorialHandDragRelease" }) Prefab(hand, typeof(TutorialHandsController));
		Prefab("PanelTop", typeof(PanelTextController));
		Prefab("PanelBottom", typeof(PanelTextController), typeof(UIAnchor));
		new GameObject("SplashScene").AddComponent<SplashSceneController>();
	}

	// Frames until done, each scene loaded meanwhile built.
	static bool Play(Func<bool> done)
	{
		return GameWorld.Until(() =>
		{
			for (Action build; built < StandIn.LoadedScenes.Count; built++)
			{
				if (layouts.TryGetValue(StandIn.LoadedScenes[built], out build)) build();
			}
			return done();
		});
	}

	static bool Free
	{
		get { return !CurrentGame.instance.LoadingLock && !CurrentGame.instance.longLock; }
	}

	// The dialog popup: on each side a character, bubble, text and gradient, each animated.
	static void Dialog()
	{
		dialog = GameWorld.Screen<DialogsPopupController>(setUp: c =>
		{
			c.leftDialog = Child(c.gameObject, "Left");
			c.rightDialog = Child(c.gameObject, "Right");
			foreach (string part in new[] { "Character", "DialogBubble", "DialogText", "Gradient" })
			{
				Child(c.leftDialog, part).AddComponent<Animator>();
				Child(c.rightDialog, part).AddComponent<Animator>();
			}
		});
	}

	// The player taps the screen until the dialog shown closes; its text.
	static string CloseDialog()
	{
		Assert.True(Play(() => dialog != null && dialog.counterOfMessages > 0));
		DialogsPopupController shown = dialog;
		string text = shown.leftDialogTextLabel.text;
		Assert.True(Play(() =>
		{
			Input.SetKey(KeyCode.Mouse0, true);
			GameWorld.Frames(1);
			Input.SetKey(KeyCode.Mouse0, false);
			return shown == null;
		}));
		return text;
	}

	// A new guest: the intro's end opens the first battle, whose tutorial begins with the princess
	// calling for help; once the player closes her dialog the first wave comes.
	[Fact]
	public void ANewPlayerGoesFromTheIntroIntoTheFirstBattle()
	{
		GameWorld.Login();
		Start(new Dictionary<string, Action>
		{
			["IntroAnimationFinalScene"] = () => Child(Screen<IntroAnimationSceneController>().gameObject, "PostIntro").AddComponent<TutorialElementController>().step = TutorialState.Step.PostIntro,
			["MiniGameScene"] = () =>
			{
				BattleWorld.Layout();
				new GameObject("Quest1").AddComponent<TutorialElementController>().step = TutorialState.Step.Quest1;
			},
			["DialogScene"] = Dialog,
		});
		Assert.Equal(Localization.instance.Get("dialog_Tutorial1Start"), CloseDialog());
		Assert.True(Play(() => Level.instance.currentWaveNum == 1));
		Assert.Equal("R001L01", CurrentGame.instance.currentLevelDefinition.id);
	}

	// A player just past the tutorial: the region list, the region map (its start dialog closed,
	// only the first quest's flag open), the quest's comic and pre-battle screen, then team
	// management's lesson (pick a hero, pick the one shown, press Start) into the battle.
	[Fact]
	public void APlayerJustPastTheTutorialStartsABattleFromTeamManagement()
	{
		GameWorld.Login();
		bool saved = false;
		Singleton<SessionManager>.instance.NextStepTutorial(UserProfile.TutorialState.tutorialDone.ToString(), r => saved = true);
		Assert.True(GameWorld.Until(() => saved));
		RegionSelectionSceneController regions = null;
		MainMenuSceneController map = null;
		ComicSceneController comic = null;
		PreBattleEnemiesController preBattle = null;
		TeamManagementController team = null;
		Start(new Dictionary<string, Action>
		{
			["LoadingABPopUPScene"] = () =>
			{
				var overlay = new GameObject("LoadingABPopUPScene");
				overlay.AddComponent<LoadingPopupController>();
				Wire(overlay.AddComponent<LoadingABPopUPManager>(), 0);
			},
			["RegionSelectionScene"] = () => regions = Screen<RegionSelectionSceneController>(c => c.regionsList = List<ScrollableList>(c, Prefab(null, typeof(RegionController)).transform)),
			["MainMenuScene"] = () => map = MapScene(),
			["DialogScene"] = Dialog,
			["ComicScene"] = () => comic = Screen<ComicSceneController>(),
			["PreBattleEnemiesScene"] = () => preBattle = PreBattleScene(),
			["TeamManagementScene"] = () => team = TeamScene(),
			["MiniGameScene"] = BattleWorld.Layout,
		});
		Art();
		Assert.True(Play(() => regions != null && regions.GetComponentsInChildren<RegionController>().Length > 0 && Free));
		regions.GetComponentsInChildren<RegionController>()[0].onClick();
		CloseDialog();
		GoToMiniGameSceneButtonController[] flags = null;
		Assert.True(Play(() => (flags = map.GetComponentsInChildren<GoToMiniGameSceneButtonController>()).Length == 2 && Free));
		Assert.Equal(new[] { "Level_1" }, flags.Where(f => f.enabled).Select(f => f.name));
		flags.First(f => f.enabled).OnClick();
		Assert.True(Play(() => comic != null && comic.container.transform.childCount > 0));
		comic.onClickNext();
		Assert.True(Play(() => preBattle != null && preBattle.questName.text != "" && Free));
		preBattle.NextScene();
		Assert.True(Play(() => team != null && PostTutorialState.CurrentStep == PostTutorialState.Step.PostTutorial1));
		Assert.False(team.applyButton.enabled);
		team.deckList.GetComponentsInChildren<HeroListItem>().First(h => h.heroDef != null).OnClickHero();
		Assert.True(Play(() => team.tutorialHeroListItem != null));
		Assert.Equal(team.tutorialHeroListItem.gameObject, UnityEngine.Object.FindObjectOfType<TutorialHandsController>().target);
		team.tutorialHeroListItem.OnClickHero();
		Assert.True(team.applyButton.enabled && Free);
		team.OnStartButton();
		Assert.True(Play(() => Level.instance != null && Level.instance.currentWaveNum == 1));
		Assert.Equal("R001L01", CurrentGame.instance.currentLevelDefinition.id);
		Assert.Equal("_END", (string)ServerProfile["postTutorialStep"]);
	}
}
