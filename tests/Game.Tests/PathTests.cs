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

	// A new guest from the intro, played to its end or skipped (its scene and the loading overlay's
	// built as they load), to the first battle.
	static IntroAnimationSceneController NewPlayer()
	{
		IntroAnimationSceneController intro = null;
		GameWorld.Login();
		Start(new Dictionary<string, Action>
		{
			["IntroAnimationFinalScene"] = () =>
			{
				intro = Screen<IntroAnimationSceneController>();
				intro.anim1.clip = new AnimationClip { length = 3 };
				Child(intro.gameObject, "PostIntro").AddComponent<TutorialElementController>().step = TutorialState.Step.PostIntro;
			},
			["LoadingPopUPScene"] = () => new GameObject("LoadingPopUPScene").AddComponent<LoadingPopupController>(),
			["MiniGameScene"] = () =>
			{
				BattleWorld.Layout();
				new GameObject("Quest1").AddComponent<TutorialElementController>().step = TutorialState.Step.Quest1;
			},
			["DialogScene"] = Dialog,
		});
		Assert.True(Play(() => intro != null && intro.anim1.isPlaying));
		return intro;
	}

	// A new guest: the intro's end opens the first battle, whose tutorial begins with the princess
	// calling for help; once the player closes her dialog the first wave comes.
	[Fact]
	public void ANewPlayerGoesFromTheIntroIntoTheFirstBattle()
	{
		NewPlayer();
		Assert.Equal(Localization.instance.Get("dialog_Tutorial1Start"), CloseDialog());
		Assert.True(Play(() => Level.instance.currentWaveNum == 1));
		Assert.Equal("R001L01", CurrentGame.instance.currentLevelDefinition.id);
	}

	// The intro's skip button leaves no loading overlay over the first battle's dialog.
	[Fact]
	public void ANewPlayerWhoSkipsTheIntroReachesTheFirstBattlesDialog()
	{
		NewPlayer().skipAnimation();
		Assert.Equal(Localization.instance.Get("dialog_Tutorial1Start"), CloseDialog());
	}

	static RegionSelectionSceneController regions;
	static MainMenuSceneController map;
	static ComicSceneController comic;
	static PreBattleEnemiesController preBattle;
	static TeamManagementController team;

	// A player just past the tutorial.
	static void PastTheTutorial()
	{
		GameWorld.Login();
		bool saved = false;
		Singleton<SessionManager>.instance.NextStepTutorial(UserProfile.TutorialState.tutorialDone.ToString(), r => saved = true);
		Assert.True(GameWorld.Until(() => saved));
	}

	// The game started by the player on the region list: its screens, the loading overlays and the
	// scenes named get their objects as they load.
	static void Regions(Dictionary<string, Action> scenes = null)
	{
		scenes = scenes ?? new Dictionary<string, Action>();
		scenes["LoadingABPopUPScene"] = () =>
		{
			var overlay = new GameObject("LoadingABPopUPScene");
			overlay.AddComponent<LoadingPopupController>();
			Wire(overlay.AddComponent<LoadingABPopUPManager>(), 0);
		};
		scenes["LoadingPopUPScene"] = () => new GameObject("LoadingPopUPScene").AddComponent<LoadingPopupController>();
		scenes["RegionSelectionScene"] = () => regions = Screen<RegionSelectionSceneController>(c => c.regionsList = List<ScrollableList>(c, Prefab(null, typeof(RegionController)).transform));
		scenes["MainMenuScene"] = () => map = MapScene();
		scenes["DialogScene"] = Dialog;
		scenes["ComicScene"] = () => comic = Screen<ComicSceneController>();
		scenes["PreBattleEnemiesScene"] = () => preBattle = PreBattleScene();
		scenes["TeamManagementScene"] = () => team = TeamScene();
		scenes["MiniGameScene"] = BattleWorld.Layout;
		Start(scenes);
		Art();
	}

	// The player taps the first region (closing its start dialog the first time); the map's flags.
	static GoToMiniGameSceneButtonController[] Region(bool first)
	{
		Assert.True(Play(() => regions != null && regions.GetComponentsInChildren<RegionController>().Length > 0 && Free));
		regions.GetComponentsInChildren<RegionController>()[0].onClick();
		if (first) CloseDialog();
		GoToMiniGameSceneButtonController[] flags = null;
		Assert.True(Play(() => map != null && (flags = map.GetComponentsInChildren<GoToMiniGameSceneButtonController>()).Length == 2 && Free));
		return flags;
	}

	// The player taps the quest's flag and passes its comic and pre-battle screen.
	static void Quest(GoToMiniGameSceneButtonController flag)
	{
		flag.OnClick();
		Assert.True(Play(() => comic != null && comic.container.transform.childCount > 0));
		comic.onClickNext();
		Assert.True(Play(() => preBattle != null && preBattle.questName.text != "" && Free));
		preBattle.NextScene();
	}

	// Team management's lesson: pick a hero, pick the one shown, press Start.
	static void Lesson()
	{
		Assert.True(Play(() => team != null && PostTutorialState.CurrentStep == PostTutorialState.Step.PostTutorial1));
		Assert.False(team.applyButton.enabled);
		team.deckList.GetComponentsInChildren<HeroListItem>().First(h => h.heroDef != null).OnClickHero();
		Assert.True(Play(() => team.tutorialHeroListItem != null));
		Assert.Equal(team.tutorialHeroListItem.gameObject, UnityEngine.Object.FindObjectOfType<TutorialHandsController>().target);
		team.tutorialHeroListItem.OnClickHero();
		Assert.True(team.applyButton.enabled && Free);
		team.OnStartButton();
	}

	// The player presses the back key.
	static void Back()
	{
		Input.SetKey(KeyCode.Escape, true);
		GameWorld.Frames(1);
		Input.SetKey(KeyCode.Escape, false);
	}

	// A player just past the tutorial: the region list, the region map (its start dialog closed,
	// only the first quest's flag open), the quest's comic and pre-battle screen, then team
	// management's lesson (pick a hero, pick the one shown, press Start) into the battle.
	[Fact]
	public void APlayerJustPastTheTutorialStartsABattleFromTeamManagement()
	{
		PastTheTutorial();
		Regions();
		GoToMiniGameSceneButtonController[] flags = Region(true);
		Assert.Equal(new[] { "Level_1" }, flags.Where(f => f.enabled).Select(f => f.name));
		Quest(flags.First(f => f.enabled));
		Lesson();
		Assert.True(Play(() => Level.instance != null && Level.instance.currentWaveNum == 1));
		Assert.Equal("R001L01", CurrentGame.instance.currentLevelDefinition.id);
		Assert.Equal("_END", (string)ServerProfile["postTutorialStep"]);
	}

	// Leaving the deck screen by the back key leaves no loading overlay behind: the map and the
	// region list close theirs, and a region tapped next opens. (The map's deck button shows from
	// quest R001L05 on; the deck screen is opened here as that button opens it.)
	[Fact]
	public void AfterTheDeckScreensBackKeyARegionStillOpens()
	{
		PastTheTutorial();
		DeckManagementController deck = null;
		Regions(new Dictionary<string, Action> { ["DeckManagementScene"] = () => deck = DeckScene() });
		Region(true);
		SceneTransitionManager.PushToScene(SceneRegistry.Scene.DeckManagementScene);
		Assert.True(Play(() => deck != null && deck.decksList.GetRowInstances().Count > 0 && Free));
		Back();
		Assert.True(Play(() => map != null && map.GetComponentsInChildren<GoToMiniGameSceneButtonController>().Length == 2 && Free));
		Back();
		Region(false);
	}

	// A player without hearts who taps a quest's flag is offered more lives.
	[Fact]
	public void AFlagTappedWithoutHeartsOffersMoreLives()
	{
		PastTheTutorial();
		for (int i = 0; i < 5; i++) SocialWorld.SpendHeart();
		Regions();
		Region(true).First(f => f.enabled).OnClick();
		Assert.True(Play(() => Scene == "GetMoreLifesScene"));
	}

	// A quest won, then replayed from its flag in the same session, comes with its waves again.
	[Fact]
	public void AQuestWonAndReplayedFromItsFlagHasItsWaves()
	{
		PastTheTutorial();
		VictoryRewardsController victory = null;
		BaseRewardsController reward = null;
		Regions(new Dictionary<string, Action>
		{
			["AchievementsUnlocked"] = () => Screen<AchievementsUnlockedPopupController>(),
			["VictoryRewardsScene"] = () => victory = VictoryScene(),
			["DefaultReward"] = () => reward = Screen<BaseRewardsController>(),
		});
		Quest(Region(true).First(f => f.enabled));
		Lesson();
		Assert.True(Play(() => Level.instance != null && Level.instance.currentWaveNum == 1));
		CloseDialog();
		Assert.True(Play(() =>
		{
			foreach (EnemyEntity e in Level.instance.characterContainer.GetComponentsInChildren<EnemyEntity>()) e.ApplyDamage(e.currentHp);
			return victory != null && victory.mainVictoryPanel.activeSelf;
		}));
		// Next on the victory popup and on each reward's popup leads back to the map.
		victory.NextScene();
		GoToMiniGameSceneButtonController[] flags = null;
		Assert.True(Play(() =>
		{
			if (reward != null) reward.NextScene();
			reward = null;
			return map != null && (flags = map.GetComponentsInChildren<GoToMiniGameSceneButtonController>()).Length == 2 && Free;
		}));
		Quest(flags.Single(f => f.name == "Level_1"));
		Assert.True(Play(() => team != null && team.applyButton.enabled && Free));
		team.OnStartButton();
		Assert.True(Play(() => Level.instance != null && Level.instance.currentWaveNum == 1));
	}
}
