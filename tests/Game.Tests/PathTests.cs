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
	static List<string> read;

	static RegionSelectionSceneController regions;
	static MainMenuSceneController map;
	static ComicSceneController comic;
	static PreBattleEnemiesController preBattle;
	static TeamManagementController team;
	static IntroAnimationSceneController intro;
	static VictoryRewardsController victory;
	static BaseRewardsController reward;
	static Action notNow;
	static HeroCoinsRewardController coins;
	static GachaResultsController reveal;
	static NewGachaStoreSceneController store;

	// The game started by the signed-in player from its first scene: each scene it opens gets its
	// objects as it loads (the loading overlays, the screens of the paths below, and the scenes
	// named, in their place).
	static void Start(Dictionary<string, Action> scenes = null)
	{
		GameWorld.Reset();
		layouts = new Dictionary<string, Action>
		{
			["IntroAnimationFinalScene"] = () =>
			{
				intro = Screen<IntroAnimationSceneController>();
				intro.anim1.clip = new AnimationClip { length = 3 };
				Child(intro.gameObject, "PostIntro").AddComponent<TutorialElementController>().step = TutorialState.Step.PostIntro;
			},
			["LoadingABPopUPScene"] = () =>
			{
				var overlay = new GameObject("LoadingABPopUPScene");
				overlay.AddComponent<LoadingPopupController>();
				Wire(overlay.AddComponent<LoadingABPopUPManager>(), 0);
			},
			["LoadingPopUPScene"] = () => new GameObject("LoadingPopUPScene").AddComponent<LoadingPopupController>(),
			["RegionSelectionScene"] = () => regions = Screen<RegionSelectionSceneController>(c => c.regionsList = List<ScrollableList>(c, Prefab(null, typeof(RegionController)).transform)),
			["MainMenuScene"] = () =>
			{
				map = MapScene();
				foreach (TutorialState.Step step in new[] { TutorialState.Step.MainMenu1, TutorialState.Step.MainMenu2 }) Child(map.gameObject, step.ToString()).AddComponent<TutorialElementController>().step = step;
			},
			["DialogScene"] = Dialog,
			["ComicScene"] = () => comic = Screen<ComicSceneController>(),
			["PreBattleEnemiesScene"] = () => preBattle = PreBattleScene(),
			["TeamManagementScene"] = () => team = TeamScene(),
			["MiniGameScene"] = Battle,
			["AchievementsUnlocked"] = () => Screen<AchievementsUnlockedPopupController>(),
			["VictoryRewardsScene"] = () => victory = VictoryScene(),
			["DefaultReward"] = () => reward = Screen<BaseRewardsController>(),
			["RateUS"] = () => notNow = Screen<RateUsController>().OnNotNow,
			["LikePopup"] = () => notNow = Screen<LikeUsController>().OnNotNow,
			["HeroCoinsReward"] = () => reward = coins = Screen<HeroCoinsRewardController>(),
			["GachaResultsScene"] = () => reveal = StoreWorld.Reveal(),
			["NewGachaStoreScene"] = () =>
			{
				GameObject card = StoreWorld.Card("REGULAR").gameObject;
				StandIn.RegisterPrefab("Test/GachaElement", card);
				store = GameWorld.Screen<NewGachaStoreSceneController>();
				store.gachaElement = card;
			},
		};
		foreach (var scene in scenes ?? new Dictionary<string, Action>()) layouts[scene.Key] = scene.Value;
		built = 0;
		read = new List<string>();
		// The tutorial's art (its hands and text panels) and the characters'.
		foreach (string hand in new[] { "TutorialHand", "TutorialHandTap", "TutorialHandDrag", "TutorialHandDragRelease" }) Prefab(hand, typeof(TutorialHandsController));
		Prefab("PanelTop", typeof(PanelTextController));
		Prefab("PanelBottom", typeof(PanelTextController), typeof(UIAnchor));
		Art();
		new GameObject("SplashScene").AddComponent<SplashSceneController>();
	}

	// Frames until done, each scene loaded meanwhile built; the player reads each dialog shown and
	// taps it away.
	static bool Play(Func<bool> done)
	{
		return GameWorld.Until(() =>
		{
			for (Action build; built < StandIn.LoadedScenes.Count; built++)
			{
				if (layouts.TryGetValue(StandIn.LoadedScenes[built], out build)) build();
			}
			if (Input.GetMouseButton(0))
			{
				Input.SetKey(KeyCode.Mouse0, false);
				return false;
			}
			if (dialog != null && dialog.counterOfMessages > 0 && PopupManager.PopupCount > 0)
			{
				if (!read.Contains(dialog.leftDialogTextLabel.text)) read.Add(dialog.leftDialogTextLabel.text);
				Input.SetKey(KeyCode.Mouse0, true);
				return false;
			}
			return done();
		});
	}

	static bool Free
	{
		get { return !CurrentGame.instance.LoadingLock && !CurrentGame.instance.longLock && PopupManager.PopupCount == 0; }
	}

	// The team screen as the player sees it ready: its Start has shown the meter and, once the deck
	// and list are loaded, turned the Start button back on (a new screen's button is on until then).
	static bool TeamShown
	{
		get { return team != null && team.meter.text != "" && team.applyButton.enabled && Free; }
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

	// The battle scene with the tutorial's elements (Quest1_2 for step Quest12) for each step the
	// scene handles; the map seen from above, the HUD along the top of the screen.
	static void Battle()
	{
		BattleWorld.Layout();
		foreach (TutorialState.Step step in Enum.GetValues(typeof(TutorialState.Step)))
		{
			string name = TutorialState.Name(step);
			if (typeof(MiniGameSceneController).GetMethod("On" + name) == null) continue;
			new GameObject(System.Text.RegularExpressions.Regex.Replace(name, @"^Quest(\d)(\d)", "Quest$1_$2")).AddComponent<TutorialElementController>().step = step;
		}
		Camera camera = InputManager.instance.mainCamera = Director.instance.mainCamera;
		camera.transform.position = new Vector3(5, 20, 4);
		camera.transform.rotation = Quaternion.Euler(90, 0, 0);
		camera.orthographicSize = 6;
		InputManager.instance.uiCamera.transform.position = new Vector3(1000, 0, 0);
		GameObject hud = Child(InputManager.instance.uiCamera.gameObject, "HUD");
		hud.AddComponent<BoxCollider>().size = new Vector3(20, 1, 1);
		hud.transform.localPosition = new Vector3(0, 4.5f, 0);
	}

	// The player's finger on the battle map: down over the tile, or over the tile below the hero or
	// spell it drags, then lifted.
	static void Touch(int x, int z, bool dragging = false)
	{
		Input.mousePosition = InputManager.instance.mainCamera.WorldToScreenPoint(Grid.TileCoordToWorldPos(x, z)) - (dragging ? new Vector3(0, 0.16f * UnityEngine.Screen.height, 0) : Vector3.zero);
		Input.SetKey(KeyCode.Mouse0, true);
		GameWorld.Frames(2);
		Input.SetKey(KeyCode.Mouse0, false);
		GameWorld.Frames(2);
	}

	// The finger pressed on a button of the battle's HUD, which NGUI tells the button of.
	static void PressOn(GameObject button)
	{
		Assert.True(button.activeInHierarchy && (button.GetComponent<UIButton>() == null || button.GetComponent<UIButton>().enabled));
		Input.mousePosition = InputManager.instance.uiCamera.WorldToScreenPoint(InputManager.instance.uiCamera.transform.Find("HUD").position);
		Input.SetKey(KeyCode.Mouse0, true);
		UICamera.Notify(button, "OnPress", true);
		GameWorld.Frames(2);
	}

	// A tap on a button of the battle's HUD; then what the button calls.
	static void Press(GameObject button, Action onClick)
	{
		PressOn(button);
		Input.SetKey(KeyCode.Mouse0, false);
		UICamera.Notify(button, "OnPress", false);
		UICamera.Notify(button, "OnClick", null);
		onClick();
		GameWorld.Frames(2);
	}

	// The hero or spell of the button dragged onto the tile: the finger pressed on the button,
	// moved off it (NGUI tells the button it is let go) to the tile, and lifted.
	static void Drag(GameObject button, int x, int z)
	{
		PressOn(button);
		UICamera.Notify(button, "OnPress", false);
		Touch(x, z, true);
	}

	static GameObject Hero(int button)
	{
		return TowerButtonsUI.instance.buttons[button].gameObject;
	}

	static TutorialState.Step CurrentStep
	{
		get { return TutorialState.CurrentStep; }
	}

	// A new guest at the intro.
	static void NewPlayer(Dictionary<string, Action> scenes = null)
	{
		GameWorld.Login();
		Start(scenes);
		Assert.True(Play(() => intro != null && intro.anim1.isPlaying));
	}

	// A new guest plays the tutorial to its end with presses only: the intro, then the first
	// battle's lessons, its hero coin spent on the tutorial's draw, the map's hand to the second
	// quest (a rock broken, the drawn hero put in its place), the third (a land mine laid), and the
	// store's first draw.
	[Fact]
	public void ANewPlayerPlaysTheTutorialToItsEnd()
	{
		NewPlayer();
		Tutorial();
		Assert.Equal("tutorialDone", (string)ServerProfile["tutorialStep"]);
		Assert.Equal(UserProfile.TutorialState.tutorialDone, Profile.tutorialState);
	}

	// The tutorial's first quest played from the intro to its victory popup's panel.
	static void FirstQuest()
	{
		// Quest1-Quest12: the princess's call for help, then the first hero dragged to its tile.
		Assert.True(Play(() => CurrentStep == TutorialState.Step.Quest11 && Free));
		Assert.Equal("R001L01", CurrentGame.instance.currentLevelDefinition.id);
		Drag(Hero(0), 5, 3);
		Assert.Equal(TutorialState.Step.Quest13, CurrentStep);
		// Quest14-Quest16: the hero tapped and upgraded, which closes its panel.
		Assert.True(Play(() => CurrentStep == TutorialState.Step.Quest14 && Free));
		Touch(5, 3);
		Assert.Equal(TutorialState.Step.Quest15, CurrentStep);
		Press(UIManager.instance.tapTowerPanel.buttonUpgrade, UIManager.instance.OnUpgradeTower);
		Assert.Equal(TutorialState.Step.Quest16, CurrentStep);
		// Quest17-Quest112: the hero shot down; the wizard put beside it, healing it.
		Assert.True(Play(() => CurrentStep == TutorialState.Step.Quest19 && Free));
		Drag(Hero(1), 6, 3);
		Assert.Equal(TutorialState.Step.Quest111, CurrentStep);
		// Quest113-Quest116: another hero placed, every enemy beaten.
		Assert.True(Play(() => CurrentStep == TutorialState.Step.Quest113 && Free));
		Drag(Hero(0), 4, 3);
		Assert.Equal(TutorialState.Step.Quest114, CurrentStep);
		Assert.True(Play(() => victory != null && victory.mainVictoryPanel.activeSelf));
	}

	// The tutorial played from the intro to the crane bringing the store's first drawn hero.
	static void Tutorial()
	{
		FirstQuest();
		Assert.Equal(Localization.instance.Get("dialog_Tutorial1Start"), read[0]);
		// The victory's hero coin spent on the tutorial's draw, whose hero the crane brings.
		Assert.Equal(TutorialState.Step.Quest116, CurrentStep);
		victory.NextScene();
		Assert.True(Play(() => coins != null));
		coins.UseCoins();
		Assert.True(Play(() => reveal != null && reveal.animator.GetBool("heroCreated")));
		StoreWorld.LowerCrane(reveal);
		reveal.OnContinueButton();
		// MainMenu1-Quest24: the next quest's flag, its pre-battle screen, a rock to tap in battle.
		GoToMiniGameSceneButtonController[] flags = Flags();
		Assert.Equal(TutorialState.Step.MainMenu1, CurrentStep);
		flags.Single(f => f.name == "Level_2").OnClick();
		PreBattle();
		Assert.True(Play(() => CurrentStep == TutorialState.Step.Quest24 && Free));
		InteractiveEntity rock = BattleWorld.Interactive("Rock");
		Touch(rock.tile.point.x, rock.tile.point.z);
		Assert.Equal(TutorialState.Step.Quest25, CurrentStep);
		Press(UIManager.instance.tapInteractiveObjectPanel.buttonUse, UIManager.instance.tapInteractiveObjectPanel.tap);
		// Quest26-Quest27: the drawn hero, the deck's last, put where the rock stood, and once more
		// beside it to hold the road.
		BuyTowerButtonBehaviour drawn = TowerButtonsUI.instance.buttons.Last();
		Assert.Equal((string)GameWorld.ServerUser()["tutorialHeroId"], drawn.tdef.id);
		Assert.True(Play(() => drawn.enabled));
		Drag(drawn.gameObject, rock.tile.point.x, rock.tile.point.z);
		Assert.Equal(TutorialState.Step.Quest27, CurrentStep);
		Assert.True(Play(() => Free));
		Drag(drawn.gameObject, 4, 3);
		// MainMenu2-Quest323: the battle won, the third quest's flag, a land mine laid on the road,
		// then the heroes the lesson asks for.
		flags = Rewards();
		Assert.Equal(TutorialState.Step.Quest3, CurrentStep);
		flags.Single(f => f.name == "Level_3").OnClick();
		PreBattle();
		Assert.True(Play(() => CurrentStep == TutorialState.Step.Quest321 && Free));
		Drag(SpecialPowerUI.instance.spells[0], 7, 4);
		Assert.Equal(TutorialState.Step.Quest323, CurrentStep);
		Drag(Hero(0), 6, 3);
		Drag(Hero(1), 4, 3);
		// Gasha1: the battle won, its hero coin spent on the store's first draw.
		Assert.True(Play(() => victory != null && victory.mainVictoryPanel.activeSelf));
		Assert.Equal(TutorialState.Step.Gasha1, CurrentStep);
		SpendTheHeroCoin();
	}

	// Next on the victory popup, then "Use coins" on its hero coin, spent in the store on a draw from
	// the regular card, until the crane brings the drawn hero.
	static void SpendTheHeroCoin()
	{
		coins = null;
		victory.NextScene();
		Assert.True(Play(() => coins != null));
		coins.UseCoins();
		GachaElement regular = null;
		Assert.True(Play(() => store != null && (regular = StoreCard("REGULAR")) != null && Free));
		regular.clickOnRegular();
		Assert.True(Play(() => reveal != null && reveal.animator.GetBool("heroCreated")));
	}

	// The store's card of the gacha menu item of the type.
	static GachaElement StoreCard(string type)
	{
		return store.grid.GetComponentsInChildren<GachaElement>().FirstOrDefault(e => e.gachaItem.Type == type);
	}

	// The intro's skip button leaves no loading overlay over the first battle's dialog.
	[Fact]
	public void ANewPlayerWhoSkipsTheIntroReachesTheFirstBattlesDialog()
	{
		NewPlayer();
		intro.skipAnimation();
		Assert.True(Play(() => read.Contains(Localization.instance.Get("dialog_Tutorial1Start"))));
	}

	// A player just past the tutorial.
	static void PastTheTutorial()
	{
		GameWorld.Login();
		bool saved = false;
		Singleton<SessionManager>.instance.NextStepTutorial(UserProfile.TutorialState.tutorialDone.ToString(), r => saved = true);
		Assert.True(GameWorld.Until(() => saved));
	}

	// The player taps the first region; the map's flags.
	static GoToMiniGameSceneButtonController[] Region()
	{
		Assert.True(Play(() => regions != null && regions.GetComponentsInChildren<RegionController>().Length > 0 && Free));
		regions.GetComponentsInChildren<RegionController>()[0].onClick();
		return Flags();
	}

	// The region map's flags, once the player can tap them: each reward's popup passed on the way
	// when pressing, and "not now" answered when asked to rate or like the game.
	static GoToMiniGameSceneButtonController[] Flags(bool pressing = false)
	{
		GoToMiniGameSceneButtonController[] flags = null;
		Assert.True(Play(() =>
		{
			if (pressing && reward != null) reward.NextScene();
			notNow?.Invoke();
			reward = null;
			notNow = null;
			return map != null && (flags = map.GetComponentsInChildren<GoToMiniGameSceneButtonController>()).Length == 5 && Free;
		}));
		return flags;
	}

	// Next on the victory popup and on each reward's popup, back to the map; its flags.
	static GoToMiniGameSceneButtonController[] Rewards()
	{
		Assert.True(Play(() => victory != null && victory.mainVictoryPanel.activeSelf));
		victory.NextScene();
		return Flags(true);
	}

	// Next on the quest's pre-battle screen, once it shows the quest.
	static void PreBattle()
	{
		Assert.True(Play(() => preBattle != null && preBattle.questName.text != "" && Free));
		preBattle.NextScene();
	}

	// The player taps the quest's flag and passes its comic and pre-battle screen.
	static void Quest(GoToMiniGameSceneButtonController flag)
	{
		flag.OnClick();
		Assert.True(Play(() => comic != null && comic.container.transform.childCount > 0));
		comic.onClickNext();
		PreBattle();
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

	// A player just past the tutorial: the region list, the region map (its start dialog closed,
	// only the first quest's flag open), the quest's comic and pre-battle screen, then team
	// management's lesson (pick a hero, pick the one shown, press Start) into the battle.
	[Fact]
	public void APlayerJustPastTheTutorialStartsABattleFromTeamManagement()
	{
		PastTheTutorial();
		Start();
		GoToMiniGameSceneButtonController[] flags = Region();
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
		Start(new Dictionary<string, Action> { ["DeckManagementScene"] = () => deck = DeckScene() });
		Region();
		SceneTransitionManager.PushToScene(SceneRegistry.Scene.DeckManagementScene);
		Assert.True(Play(() => deck != null && deck.decksList.GetRowInstances().Count > 0 && Free));
		Back();
		Flags();
		Back();
		Region();
	}

	// A Facebook friend who has won the first quest shows, with his picture, on its flag. (The
	// Facebook session, kept across starts, is taken up again as the game starts.)
	[Fact]
	public void AFriendShowsOnTheFlagOfHisFurthestQuest()
	{
		SocialWorld.Online("1001");
		PastTheTutorial();
		SocialWorld.LinkFacebook();
		SocialWorld.Call(SocialWorld.Friend("1001"), "/quest/end", "questId=R001L01&questCompleted=true");
		Start();
		FB.Login();
		GoToMiniGameSceneButtonController flag = Region().Single(f => f.name == "Level_1");
		Assert.True(Play(() => flag.friendMarker.gameObject.activeSelf));
		Assert.NotNull(flag.friendMarker.friendPicture.mainTexture);
	}

	// A player without hearts who taps a quest's flag is offered more lives.
	[Fact]
	public void AFlagTappedWithoutHeartsOffersMoreLives()
	{
		PastTheTutorial();
		for (int i = 0; i < 5; i++) SocialWorld.SpendHeart();
		Start();
		Region().First(f => f.enabled).OnClick();
		Assert.True(Play(() => Scene == "GetMoreLifesScene"));
	}

	// The battle's first wave comes, then every enemy is beaten as it comes, until the victory popup.
	static void Win()
	{
		Assert.True(Play(() => Level.instance != null && Level.instance.currentWaveNum == 1));
		Assert.True(Play(() =>
		{
			foreach (EnemyEntity e in Level.instance.characterContainer.GetComponentsInChildren<EnemyEntity>()) e.ApplyDamage(e.currentHp);
			return victory != null && victory.mainVictoryPanel.activeSelf;
		}));
	}

	// The quest's flag tapped (a quest without a comic) and its pre-battle screen passed, then team
	// management's Start pressed for its battle, once the team is shown.
	static void Fight(GoToMiniGameSceneButtonController flag = null)
	{
		if (flag != null)
		{
			flag.OnClick();
			PreBattle();
		}
		Assert.True(Play(() => TeamShown));
		team.OnStartButton();
	}

	// A quest won, then replayed from its flag in the same session, comes with its waves again.
	[Fact]
	public void AQuestWonAndReplayedFromItsFlagHasItsWaves()
	{
		PastTheTutorial();
		Start();
		Quest(Region().First(f => f.enabled));
		Lesson();
		Win();
		GoToMiniGameSceneButtonController[] flags = Rewards();
		Quest(flags.Single(f => f.name == "Level_1"));
		Fight();
		Assert.True(Play(() => Level.instance != null && Level.instance.currentWaveNum == 1));
	}

	// A hero's level, raised by the xp of the battles it fought (the first quest won, then won again
	// by the Knight alone), shows on its profile, opened from its card on the deck screen. (The map's
	// deck button shows from quest R001L05 on; the deck screen is opened here as that button opens it.)
	[Fact]
	public void AHerosLevelShowsOnItsProfile()
	{
		PastTheTutorial();
		DeckManagementController decks = null;
		HeroProfileSceneController profile = null;
		Start(new Dictionary<string, Action> { ["DeckManagementScene"] = () => decks = DeckScene(), ["HeroProfileScene"] = () => profile = HeroProfileScene() });
		Quest(Region().First(f => f.enabled));
		Lesson();
		Win();
		Quest(Rewards().Single(f => f.name == "Level_1"));
		Assert.True(Play(() => TeamShown));
		team.currentTeam.GetComponentsInChildren<TeamMemberController>()[1].OnClickHero();
		Fight();
		Win();
		Rewards();
		SceneTransitionManager.PushToScene(SceneRegistry.Scene.DeckManagementScene);
		DeckHeroItemController card = null;
		Assert.True(Play(() => decks != null && (card = decks.GetComponentsInChildren<DeckHeroItemController>().FirstOrDefault(c => c.mainPanel.activeSelf && c.nameLabel.text == Localization.instance.Get(Config.Knight + "_name"))) != null && Free));
		card.EditHero();
		HeroProfileItemController item = null;
		Assert.True(Play(() => profile != null && (item = profile.GetComponentsInChildren<HeroProfileItemController>().FirstOrDefault(i => i.hero != null && i.hero.templateId == Config.Knight)) != null));
		LitJson.JsonData knight = GameWorld.ServerUser()["profile"]["heroes"].Cast<LitJson.JsonData>().Single(h => (string)h["_id"] == item.hero.id);
		Assert.True((int)knight["level"] > 0);
		Assert.Equal(knight["level"].ToString(), item.levelLabel.text);
	}

	// A player who wins the region's fifth quest and spends its hero coin is taken through the gacha
	// lesson: a draw from the regular card, then the hand on the daily card, whose press moves the
	// lesson on.
	[Fact]
	public void TheFifthQuestsHeroCoinLeadsTheGachaLessonToTheDailyCard()
	{
		PastTheTutorial();
		Start();
		Quest(Region().First(f => f.enabled));
		Lesson();
		for (int level = 2; level <= 5; level++)
		{
			Win();
			Fight(Rewards().Single(f => f.name == "Level_" + level));
		}
		Win();
		SpendTheHeroCoin();
		StoreWorld.LowerCrane(reveal);
		reveal.OnContinueButton();
		GachaElement card = null;
		Assert.True(Play(() => GachaPostTutorialState.CurrentStep == GachaPostTutorialState.Step.GachaPostTutorial3 && store != null && (card = StoreCard("FREE")) != null && UnityEngine.Object.FindObjectOfType<TutorialHandsController>() != null && Free));
		Assert.Equal(card.freeButtonObj, UnityEngine.Object.FindObjectOfType<TutorialHandsController>().target);
		Assert.True(card.freeButton.enabled);
		card.clickOnFreeGacha();
		Assert.True(Play(() => (string)ServerProfile["gachaPostTutorialStep"] == "GachaPostTutorial4"));
	}

	// A battle left by a retreat leaves the game's clock running: the next battle's first wave
	// comes. The retreat's prompt is opened by the back key, by the pause popup's Retreat, or by the
	// defeat screen's once the princess has fallen, and answered Yes. (The first quest is won, then
	// replayed and left, so that the map shows no dialog, whose close would set the clock going
	// again; the second quest opens with none.)
	[Theory]
	[InlineData("back key")]
	[InlineData("pause popup")]
	[InlineData("defeat screen")]
	public void AfterARetreatTheNextBattlesFirstWaveComes(string retreat)
	{
		PastTheTutorial();
		StandardPopupController prompt = null;
		PauseSceneController pause = null;
		DefeatContinueScreenController defeat = null;
		Start(new Dictionary<string, Action>
		{
			["StandardPopupScene"] = () => prompt = Screen<StandardPopupController>(),
			["PauseScene"] = () => pause = Screen<PauseSceneController>(),
			["DefeatContinueScreen"] = () => defeat = Screen<DefeatContinueScreenController>(c => Picture((c.princess = Child(c.gameObject, "princess")).AddComponent<RenderCharacterController>())),
		});
		Quest(Region().First(f => f.enabled));
		Lesson();
		Win();
		Quest(Rewards().Single(f => f.name == "Level_1"));
		Fight();
		Assert.True(Play(() => Level.instance != null && Level.instance.currentWaveNum == 1 && Free));
		if (retreat == "back key")
		{
			Back();
		}
		else if (retreat == "pause popup")
		{
			UIManager.instance.OnSettingsButton();
			Assert.True(Play(() => pause != null && MinigameManager.instance.isPaused));
			pause.OnRetreatButton();
		}
		else
		{
			EntityFactory.instance.princessEntity.ApplyDamage(1000);
			Assert.True(Play(() => defeat != null && MinigameManager.instance.isPaused));
			defeat.OnRetreatButton();
		}
		Assert.True(Play(() => prompt != null && prompt.titleLabel.text == Localization.instance.Get("retreat_title")));
		prompt.OnRightButton();
		Fight(Flags().Single(f => f.name == "Level_2"));
		Assert.True(Play(() => Level.instance != null && Level.instance.characterContainer.GetComponentsInChildren<EnemyEntity>().Length > 0));
	}

	// A dialog the map opens as its flag is tapped leaves with the map: the pre-battle screen, the
	// team and the battle that follow take the player's presses, the battle's first enemy moves and
	// the back key brings the retreat prompt.
	[Fact]
	public void ADialogOpenedAsAFlagIsTappedLeavesWithTheMap()
	{
		PastTheTutorial();
		StandardPopupController prompt = null;
		Start(new Dictionary<string, Action> { ["StandardPopupScene"] = () => prompt = Screen<StandardPopupController>() });
		Quest(Region().First(f => f.enabled));
		Lesson();
		Win();
		victory.NextScene();
		GoToMiniGameSceneButtonController flag = null;
		Assert.True(Play(() =>
		{
			if (reward != null) reward.NextScene();
			reward = null;
			return map != null && (flag = map.GetComponentsInChildren<GoToMiniGameSceneButtonController>().FirstOrDefault(f => f.name == "Level_2")) != null && PopupManager.CurrentPopupDM?.scene == SceneRegistry.Scene.DialogScene && !CurrentGame.instance.LoadingLock;
		}));
		flag.OnClick();
		PreBattle();
		Fight();
		EnemyEntity enemy = null;
		Assert.True(Play(() => Level.instance != null && (enemy = Level.instance.characterContainer.GetComponentInChildren<EnemyEntity>()) != null));
		Vector3 from = enemy.transform.position;
		Assert.True(Play(() => enemy.transform.position != from));
		Back();
		Assert.True(Play(() => prompt != null && prompt.titleLabel.text == Localization.instance.Get("retreat_title")));
	}

	// A quest's "completed" dialog waits for its first win: the map shows none after a retreat from
	// the quest, and shows it after the win.
	[Fact]
	public void AQuestsCompletedDialogComesAfterItsWinNotAfterARetreat()
	{
		PastTheTutorial();
		StandardPopupController prompt = null;
		Start(new Dictionary<string, Action> { ["StandardPopupScene"] = () => prompt = Screen<StandardPopupController>() });
		Quest(Region().First(f => f.enabled));
		Lesson();
		Assert.True(Play(() => Level.instance != null && Level.instance.currentWaveNum == 1 && Free));
		Back();
		Assert.True(Play(() => prompt != null && prompt.titleLabel.text == Localization.instance.Get("retreat_title")));
		int scenes = StandIn.LoadedScenes.Count;
		prompt.OnRightButton();
		Quest(Flags().Single(f => f.name == "Level_1"));
		Assert.DoesNotContain("DialogScene", StandIn.LoadedScenes.Skip(scenes));
		Fight();
		Win();
		scenes = StandIn.LoadedScenes.Count;
		Rewards();
		Assert.True(Play(() => StandIn.LoadedScenes.Skip(scenes).Contains("DialogScene")));
	}

	// A hero dropped beside an enemy, whose first blow is its skill, throws nothing: its display
	// listens from the frame it is placed. (The skill comes on one blow in ten, so with the game
	// paused a hero is dropped beside a goblin standing on the road, and sold, until its first blow
	// is the skill; the coins a sale loses are given back.)
	[Fact]
	public void AHeroDroppedBesideAnEnemyUsesItsSkillInTheFrameItIsPlaced()
	{
		PastTheTutorial();
		Start();
		Quest(Region().First(f => f.enabled));
		Lesson();
		Assert.True(Play(() => Level.instance != null && Level.instance.currentWaveNum == 1 && Free));
		Press(UIManager.instance.playPauseSprite.gameObject, UIManager.instance.OnPauseButton);
		BattleWorld.Enemy(Config.Goblin, 6, 6);
		OnHitTriggerSkillComponent skill = null;
		string log = Log(() =>
		{
			for (int drop = 0; drop < 300; drop++)
			{
				int coins = Wallet.instance.coins;
				BuyTowerButtonBehaviour ready = null;
				Assert.True(Play(() => (ready = TowerButtonsUI.instance.buttons.FirstOrDefault(b => b.enabled)) != null));
				Drag(ready.gameObject, 6, 5);
				skill = ((TowerEntity)Scenario.instance.GetTile(new Point(6, 5)).occupantEntity).skills.GetComponentInChildren<OnHitTriggerSkillComponent>();
				if (skill.target != null) break;
				Touch(6, 5);
				Press(UIManager.instance.tapTowerPanel.buttonSell, UIManager.instance.OnSellTower);
				Wallet.instance.Deposit(coins - Wallet.instance.coins);
			}
		}, "");
		Assert.NotNull(skill.target);
		Assert.DoesNotContain("resetSkillCooldown", log);
	}

	// A player at the level the tutorial leaves them can't field five heroes: after the team lesson
	// adds the store's first drawn hero, a hero bought in the store is refused as too costly.
	[Fact]
	public void AtTheLevelTheTutorialLeavesAFullTeamIsTooCostly()
	{
		BuyPremiumGachaController buy = null;
		StandardPopupController prompt = null;
		NewPlayer(new Dictionary<string, Action> { ["BuyPremiumGacha"] = () => buy = Screen<BuyPremiumGachaController>(), ["StandardPopupScene"] = () => prompt = Screen<StandardPopupController>() });
		Tutorial();
		StoreWorld.LowerCrane(reveal);
		reveal.OnContinueButton();
		GachaElement premium = null;
		Assert.True(Play(() => store != null && (premium = StoreCard("PREMIUM")) != null && Free));
		premium.clickOnRegular();
		Assert.True(Play(() => buy != null));
		reveal = null;
		Mobage.BankDebit.StandInPayForTests = true;
		buy.onPurchaseButtonClick();
		Assert.True(Play(() => reveal != null && reveal.animator.GetBool("heroCreated")));
		Mobage.BankDebit.StandInPayForTests = false;
		StoreWorld.LowerCrane(reveal);
		reveal.OnContinueButton();
		Assert.True(Play(() => Free));
		Back();
		// The next quest's team lesson, its battle left by a retreat, then the quest's team again.
		Flags().Single(f => f.name == "Level_4").OnClick();
		PreBattle();
		Lesson();
		Assert.True(Play(() => Level.instance != null && Level.instance.currentWaveNum == 1 && Free));
		Back();
		Assert.True(Play(() => prompt != null && prompt.titleLabel.text == Localization.instance.Get("retreat_title")));
		prompt.OnRightButton();
		Flags().Single(f => f.name == "Level_4").OnClick();
		PreBattle();
		Assert.True(Play(() => TeamShown));
		HeroListItem bought = team.deckList.GetComponentsInChildren<HeroListItem>().Single(h => h.heroDef != null && !Profile.currentDeck.heroCardIds.Contains(h.heroDef.id));
		string meter = team.meter.text;
		bought.OnClickHero();
		bought.OnClickHero();
		Assert.Equal(Localization.instance.Get("ok_heroCapacity_title"), PopupTitle);
		Assert.Equal(meter, team.meter.text);
		Assert.Equal(4, Profile.currentDeck.heroCardIds.Count);
	}

	// A player at level 2, 'Trainer' not yet won, trains his deck's first hero twice, then logs out
	// from the settings the map's bar opens: his trainings are saved to his own account. A
	// new guest made on the login screen starts at his own level, 1, with no training counted, and
	// wins the tutorial's first quest: its victory popup's panel shows, and his 'First Victory' is
	// saved, with its popup.
	[Fact]
	public void AfterALogOutTheNextGuestStartsFromHisOwnLevelAndTrophies()
	{
		PastTheTutorial();
		int saved = 0;
		Singleton<SessionManager>.instance.QuestEnd("R001L01", true, 100, "", 100, r => saved++);
		Singleton<SessionManager>.instance.AddNewAchievementStatusInformation("#ach_first#&1&$1$#ach_quests#&1&$2$", r => saved++);
		Assert.True(GameWorld.Until(() => saved == 2));
		TrophiesLivesController bar = null;
		SettingsSceneController settings = null;
		LoginSceneController login = null;
		AchievementsUnlockedPopupController unlocked = null;
		HeroTrainingPointsController training = null;
		Start(new Dictionary<string, Action>
		{
			["HeroTrainingPointsScene"] = () => training = Screen<HeroTrainingPointsController>(c => c.heroPreviewPrefab = Prefab(null, typeof(RenderCharacterController)).transform),
			["SettingsScene"] = () => settings = Screen<SettingsSceneController>(),
			["LoginScene"] = () => login = Screen<LoginSceneController>(),
			["SplashScene"] = () => new GameObject("SplashScene").AddComponent<SplashSceneController>(),
			["AchievementsUnlocked"] = () => unlocked = Screen<AchievementsUnlockedPopupController>(),
		});
		Action mapLayout = layouts["MainMenuScene"];
		layouts["MainMenuScene"] = () => { mapLayout(); bar = Screen<TrophiesLivesController>(); };
		Region();
		Assert.Equal(2, Profile.level);
		string first = Mobage.Auth.currentUser.uid;
		SceneTransitionManager.PushToScene(SceneRegistry.Scene.HeroTrainingPointsScene, new HeroTrainingPointsController.Model { cardId = Profile.currentDeck.heroCardIds[0] });
		for (int i = 0; i < 2; i++)
		{
			string ap = null;
			Assert.True(Play(() => training != null && !string.IsNullOrEmpty(ap = training.ApCoins.text) && Free));
			training.OnTrainingButton();
			Assert.True(Play(() => training.ApCoins.text != ap));
		}
		Back();
		Assert.True(Play(() => Scene == "MainMenuScene" && Free));
		bar.onSettingsButtonClick();
		Assert.True(Play(() => settings != null && settings.mobageLogoutButton.gameObject.activeSelf));
		settings.mobageLogout();
		Assert.True(Play(() => login != null));
		login.guestLogin();
		Assert.True(Play(() => intro != null && intro.anim1.isPlaying));
		Assert.Equal(1, Profile.level);
		FirstQuest();
		Assert.Equal(1, (int)Json.Find(ServerProfile["achievements"], "_id", "ach_first")["status"]);
		Assert.Equal(DataModel.current.Achievements["ach_first"].Name, unlocked.titleAchievement.text);
		// The trainings a profile's 'Trainer' record counts (its heroAp condition), 0 with no record.
		Func<LitJson.JsonData, int> trainings = profile =>
		{
			LitJson.JsonData trainer = Json.Find(profile["achievements"], "_id", "ach_training");
			return trainer == null ? 0 : (int)Json.Find(trainer["conditions"], "_id", "1")["currentAmount"];
		};
		Assert.Equal(2, trainings(GameWorld.Users()[first]["profile"]));
		Assert.Equal(0, trainings(ServerProfile));
	}
}
