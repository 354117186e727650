namespace GameTests;

using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static ScreensWorld;

public class ScreensTests
{
	// The region map's flag markers show the next quest's red flag, none on a locked quest, and
	// a tap opens the quest.
	[Fact]
	public void MapFlagsAndQuestPick()
	{
		Online();
		Map();
		GameWorld.Until(() => GameObject.Find("Level_2") != null && !CurrentGame.instance.LoadingLock);
		var first = GameObject.Find("Level_1").GetComponent<GoToMiniGameSceneButtonController>();
		var second = GameObject.Find("Level_2").GetComponent<GoToMiniGameSceneButtonController>();
		Assert.True(first.flagMarker.flagPending.activeSelf && first.flagMarker.isAnimated && !first.flagMarker.flagPassed.activeSelf);
		Assert.False(second.flagMarker.flagPending.activeSelf || second.flagMarker.flagPassed.activeSelf);

		second.OnClick();
		GameWorld.Frames(20);
		Assert.Null(CurrentGame.instance.currentLevelDefinition);
		first.OnClick();
		Assert.True(GameWorld.Until(() => Scene == "ComicScene"));
		Assert.Equal("R001L01", CurrentGame.instance.currentLevelDefinition.id);
	}

	static TeamManagementController Team()
	{
		var team = TeamScene();
		GameWorld.Until(() => team.deckList.GetRowInstances().Count > 0);
		return team;
	}

	static HeroListItem ListItem(TeamManagementController team, string heroId)
	{
		return team.deckList.GetComponentsInChildren<HeroListItem>().First(h => h.heroDef.id == heroId);
	}

	// Heroes taken off and put in the team are saved on the server before the battle starts.
	[Fact]
	public void TeamSavedThenBattle()
	{
		Online();
		CurrentGame.instance.currentLevelDefinition = new LevelDefinition("R001L01");
		var team = Team();
		var members = team.currentTeam.GetComponentsInChildren<TeamMemberController>();
		string knight = members[0].hero.id, archer = members[1].hero.id;
		members[1].OnClickHero();
		ListItem(team, archer).OnClickHero();
		Assert.Equal("7/10", team.meter.text);
		members[0].OnClickHero();
		Assert.Equal("4/10", team.meter.text);
		team.OnStartButton();
		Assert.True(GameWorld.Until(() => Scene == "MiniGameScene"));
		var saved = ServerProfile["decks"][0]["heroes"];
		Assert.Equal(new[] { archer }, Enumerable.Range(0, saved.Count).Where(i => saved[i] != null).Select(i => (string)saved[i]));
	}

	// The hero training screen entered, as its scene would be, for the deck's hero in the slot.
	static HeroTrainingPointsController Training(int slot)
	{
		string id = Profile.currentDeck.heroCardIds[slot];
		SceneTransitionManager.PushToScene(SceneRegistry.Scene.HeroTrainingPointsScene, new HeroTrainingPointsController.Model { cardId = id });
		GameWorld.Frames(2);
		Transform preview = Prefab(null, typeof(RenderCharacterController)).transform;
		var screen = Screen<HeroTrainingPointsController>(c => c.heroPreviewPrefab = preview);
		GameWorld.Frames(2);
		return screen;
	}

	// The standard popup's buttons pressed as the player would.
	static void Press(bool right)
	{
		var popup = Screen<StandardPopupController>();
		GameWorld.Frames(1);
		if (right) popup.OnRightButton(); else popup.OnLeftButton();
	}

	// Training a stat spends its AP cost on the server.
	[Fact]
	public void TrainStatWithAp()
	{
		Online();
		var screen = Training(0);
		int cost = int.Parse(screen.costLabel.text);
		screen.OnTrainingButton();
		Assert.True(GameWorld.Until(() => screen.ApCoins.text == (10 - cost).ToString()));
		Assert.Equal(10 - cost, (int)ServerProfile["apAmount"]);
	}

	// Too little AP opens the AP store instead of training.
	[Fact]
	public void TrainWithTooLittleAp()
	{
		Online();
		var screen = Training(0);
		Profile.apAmount = 0;
		screen.OnTrainingButton();
		GameWorld.Frames(10);
		Assert.Equal(SceneRegistry.Scene.StoreApPointsPopup, PopupManager.CurrentPopupDM.scene);
		Assert.Equal(10, (int)ServerProfile["apAmount"]);
	}

	// A sold hero leaves the user's heroes on the server, and the screen goes back.
	[Fact]
	public void SellHero()
	{
		Online();
		string knight = Profile.currentDeck.heroCardIds[0];
		var screen = Training(0);
		screen.OnSellHero();
		Press(true);
		Assert.True(GameWorld.Until(() => Scene == "RegionSelectionScene"));
		Assert.Equal(1, ServerProfile["heroes"].Count);
		Assert.False(Profile.ownedHeroCards.ContainsKey(knight));
	}

	// The deck's last hero cannot be sold.
	[Fact]
	public void SellLastHeroInDeck()
	{
		Online();
		Profile.currentDeck.heroCardIds[1] = null;
		var screen = Training(0);
		screen.OnSellHero();
		Assert.Equal(Localization.instance.Get("ok_lastHeroOnDeck_title"), PopupTitle);
		Assert.Equal(2, ServerProfile["heroes"].Count);
	}

	// The Mobage and Facebook buttons (the guest one is StartTests') sign in with that
	// account type and go on to the splash; Facebook logs in to Facebook first.
	[Theory]
	[InlineData("mobage")]
	[InlineData("facebook")]
	public void MobageAndFacebookLogins(string type)
	{
		Online();
		Mobage.Auth.logout();
		var login = Screen<LoginSceneController>();
		if (type == "mobage") login.mobageLogin(); else login.facebookLogin();
		Assert.True(GameWorld.Until(() => Scene == "SplashScene"));
		Assert.Equal(type, Mobage.Auth.currentUser.accountType);
		Assert.Equal(type == "facebook", FB.IsLoggedIn);
	}

	// A required update sends the player to the store page and stays up; under maintenance
	// the backend's answer opens the maintenance popup with its message, whose button quits.
	[Fact]
	public void UpdateAndMaintenancePopups()
	{
		Online();
		PopupManager.ShowPopup(StandardPopupDataModel.BinaryUpdateRequired(null));
		var upgrade = Screen<UpgradePopUpController>();
		upgrade.OnBackButton();
		Assert.Equal(SceneRegistry.Scene.UpgradePopup, PopupManager.CurrentPopupDM.scene);
		Assert.Contains("OpenURL http://127.0.0.1/app", Log(upgrade.OnUpgradeButton, "OpenURL"));
		Maintenance(() =>
		{
			Singleton<SessionManager>.instance.UpdateDecks(Profile.decks.Values.ToList(), r => { });
			GameWorld.Until(() => PopupManager.CurrentPopupDM.scene == SceneRegistry.Scene.MaintenancePopup);
		});
		Assert.StartsWith("The game is under maintenance", ((StandardPopupDataModel)PopupManager.CurrentPopupDM).message);
		Assert.Contains("Application.Quit", Log(Screen<MaintenanceController>().QuitGame, "Application.Quit"));
	}

	// After the quest the rate-us parameter names, the map asks for a rating, which opens the
	// store page and is not asked again; the like-us prompt opens the Facebook page.
	[Fact]
	public void RateUsAndLikeUs()
	{
		Online();
		var played = KeyValueStorage.Instance(KeyValueStorage.Storage.LAST_PLAYED_QUEST);
		played.SetValue("lastQuestCompletedKey2", "R001L02");
		UnityEngine.Object.Destroy(Map().gameObject);
		Assert.Contains("RateUS", StandIn.LoadedScenes);
		Assert.Contains("OpenURL http://127.0.0.1/rate", Log(Screen<RateUsController>().GotToRateUs, "OpenURL"));
		DataModel.current.GameParameters["likeUsQuest"].Value = "R001L02";
		played.SetValue("lastQuestCompletedKey2", "R001L02");
		Map();
		Assert.Single(StandIn.LoadedScenes, "RateUS");
		Assert.Contains("LikePopup", StandIn.LoadedScenes);
		Assert.Contains("OpenURL http://127.0.0.1/like", Log(Screen<LikeUsController>(c => Child(c.gameObject, "Camera").AddComponent<Camera>()).GotToLikeUs, "OpenURL"));
	}

	// The region list shows each region's progress, the locked region in black; a tap on the
	// open region opens its map.
	[Fact]
	public void PickARegion()
	{
		Online();
		foreach (Region r in DataModel.current.Regions) r.AssetBundleId = 1;
		CurrentGame.instance.regionMaterials[1] = new Material((Shader)null);
		GameObject row = Prefab(null, typeof(RegionController));
		row.GetComponent<RegionController>().textureOn.material = row.GetComponent<RegionController>().textureOff.material = new Material((Shader)null);
		var screen = Screen<RegionSelectionSceneController>(c => c.regionsList = List<ScrollableList>(c, row.transform));
		GameWorld.Frames(3);
		RegionController[] regions = screen.GetComponentsInChildren<RegionController>();
		Assert.Equal("0%", regions[0].percent.text);
		Assert.True(regions[0].textureOn.gameObject.activeSelf);
		Assert.True(regions[1].textureOff.gameObject.activeSelf && regions[1].textureOff.color == Color.black);
		regions[1].onClick();
		Assert.False(CurrentGame.instance.LoadingLock);
		regions[0].onClick();
		GameWorld.Until(() => StandIn.LoadedScenes.Contains("LoadingABPopUPScene"));
		var overlay = new GameObject("LoadingABPopUPScene");
		overlay.AddComponent<LoadingPopupController>();
		Wire(overlay.AddComponent<LoadingABPopUPManager>(), 0);
		Assert.True(GameWorld.Until(() => Scene == "MainMenuScene"));
	}

	static IntroAnimationSceneController Intro()
	{
		var intro = Screen<IntroAnimationSceneController>();
		foreach (Animation clip in new[] { intro.anim1, intro.anim2, intro.anim3 }) clip.clip = new AnimationClip { length = 1 };
		return intro;
	}

	// The intro plays its three clips in turn and then moves the tutorial on once, as skipping
	// does; the comic shows its panel and its Next button goes on to the scene after it.
	[Fact]
	public void IntroAndComic()
	{
		Online();
		Profile.tutorialState = UserProfile.TutorialState.Intro;
		TutorialState.Init();
		var intro = Intro();
		GameWorld.Frames(20);
		Assert.True(intro.anim1GameObject.activeSelf && !intro.anim2GameObject.activeSelf);
		GameWorld.Frames(30);
		Assert.True(intro.anim2GameObject.activeSelf && !intro.anim1GameObject.activeSelf);
		GameWorld.Frames(60);
		Assert.True(intro.anim3GameObject.activeSelf);
		Assert.Equal(TutorialState.Step.PostIntro, TutorialState.CurrentStep);
		var skipped = Intro();
		GameWorld.Frames(2);
		skipped.skipAnimation();
		GameWorld.Frames(100);
		Assert.Equal(TutorialState.Step.Quest1, TutorialState.CurrentStep);

		SceneTransitionManager.PushToScene(SceneRegistry.Scene.ComicScene, new ComicSceneController.ComicModel { levelId = "R001L01", appearMoment = "beginning", nextScene = SceneRegistry.Scene.PreBattleEnemiesScene });
		GameWorld.Frames(2);
		var comic = Screen<ComicSceneController>();
		GameWorld.Frames(3);
		Assert.Equal(1, comic.container.transform.childCount);
		Assert.True(comic.nextButton.activeSelf);
		comic.onClickNext();
		Assert.True(GameWorld.Until(() => Scene == "PreBattleEnemiesScene"));
	}

	// The pre-battle screen shows the quest's name and enemies, opens the trophies popup and
	// goes on to team management.
	[Fact]
	public void PreBattleEnemiesThenTeam()
	{
		Online();
		CurrentGame.instance.currentLevelDefinition = new LevelDefinition("R001L01");
		var screen = PreBattleScene();
		GameWorld.Frames(3);
		Assert.Equal(Localization.instance.Get("R001L01_name"), screen.questName.text);
		List<string> enemies = CurrentGame.instance.currentLevelDefinition.getEnemyPreviewList();
		Assert.Equal(enemies.Select(e => DataModel.current.Enemies[e].AssetName), screen.PreBattleEnemyPreview.GetComponentsInChildren<RenderCharacterController>().Select(r => r.name));
		screen.ShowTrophiesPopup();
		Assert.Equal(SceneRegistry.Scene.PreBattleTrophiesPopup, PopupManager.CurrentPopupDM.scene);
		PopupManager.DestroyPopup(PopupManager.CurrentPopupDM);
		GameWorld.Frames(40);
		screen.NextScene();
		Assert.True(GameWorld.Until(() => Scene == "TeamManagementScene"));
	}

	// The map's collection button opens the collection.
	[Fact]
	public void CollectionButtonOpensCollection()
	{
		Online();
		Screen<HeroesShopCollectionButtonsController>().OnClickCollection();
		Assert.True(GameWorld.Until(() => Scene == "CollectionScene"));
	}

	// The pre-battle trophies popup lists the quest's trophy, past one of no quest before it.
	[Fact]
	public void PreBattleTrophiesOfTheQuest()
	{
		Online();
		CurrentGame.instance.currentLevelDefinition = new LevelDefinition("R001L01");
		Prefab("TrophyPopupItem", typeof(TrophyPopupItemController));
		PopupManager.ShowPopup(SceneRegistry.Scene.PreBattleTrophiesPopup);
		var popup = Screen<PreBattleTrophiesPopupController>();
		GameWorld.Frames(2);
		Assert.Equal(new[] { "Complete your first quest." }, popup.TrophiesContainer.GetComponentsInChildren<TrophyPopupItemController>().Select(t => t.description.text));
	}

	// Achievements count from the start: training a hero three times unlocks the training
	// trophy before any battle is won. The back key, pressed while its popup shows, leaves with the
	// popup; the region list then takes the back key, and the next trophy's popup shows.
	[Fact]
	public void TrainingUnlocksATrophyBeforeAnyWin()
	{
		Online();
		var screen = Training(0);
		for (int i = 0; i < 3; i++)
		{
			string ap = screen.ApCoins.text;
			screen.OnTrainingButton();
			Assert.True(GameWorld.Until(() => screen.ApCoins.text != ap));
		}
		Assert.True(GameWorld.Until(() => PopupManager.CurrentPopupDM is AchievementsUnlockedPopupDataModel));
		Assert.Equal(1, Profile.unlockedAchievements["ach_training"].status);
		Screen<AchievementsUnlockedPopupController>();
		Back();
		Assert.True(GameWorld.Until(() => Scene == "RegionSelectionScene"));
		Assert.Equal(0, PopupManager.PopupCount);
		Screen<RegionSelectionSceneController>();
		Back();
		Assert.Equal(Localization.instance.Get("confirmation"), PopupTitle);
		Singleton<AchievementsListener>.instance.AddEventAchievementTostack(new StackEventAchievement("R001L01", "quest", "R001", "R001L01", new Dictionary<string, int> { { "questPassed", 1 } }));
		Assert.True(GameWorld.Until(() => PopupManager.CurrentPopupDM is AchievementsUnlockedPopupDataModel));
	}

	// The collection counts the heroes not yet looked at; looking at one shows its details,
	// takes it off the count and marks it viewed on the server.
	[Fact]
	public void CollectionMarksHeroesViewed()
	{
		Online();
		var screen = Screen<CollectionController>(c => c.characterItems = Enumerable.Range(0, 6).Select(i =>
		{
			var item = Child(c.gameObject, "item" + i).AddComponent<CharacterColletionItem>();
			Wire(item, 1);
			Picture(item.heroAvatar);
			return item;
		}).ToArray());
		GameWorld.Frames(3);
		Picture(screen.characterImage);
		Assert.Equal("2", screen.heroesNumLabel.text);
		screen.SetHeroesTab();
		CharacterColletionItem first = screen.characterItems[0];
		Assert.True(first.newIcon.activeSelf && !screen.characterItems[2].mainContainer.activeSelf);
		first.OnClicked();
		string hero = first.characterDef.templateId;
		Assert.True(screen.detailsContainer.activeSelf);
		Assert.Equal(Localization.instance.Get(hero + "_name"), screen.nameLabel.text);
		Assert.Equal("1", screen.heroesNumLabel.text);
		Assert.True(GameWorld.Until(() => ServerProfile["collections"]["heroes"].ToJson().Contains("{\"_id\":\"" + hero + "\",\"viewed\":true}")));
	}

	// A hero picked for an empty slot of the second deck fills it, and the decks are saved on
	// the server when the player leaves the deck screen.
	[Fact]
	public void DeckSlotFilledAndSaved()
	{
		Online();
		SceneTransitionManager.PushToScene(SceneRegistry.Scene.DeckManagementScene);
		GameWorld.Frames(2);
		DeckManagementController decks = null;
		Func<DeckHeroItemController[]> slots = () =>
		{
			decks = DeckScene();
			GameWorld.Frames(3);
			return decks.decksList.GetRowInstances()[1].GetComponentsInChildren<DeckHeroItemController>();
		};
		DeckHeroItemController first = slots()[0];
		Assert.True(first.addHero.activeSelf && !first.mainPanel.activeSelf);
		first.OnTap();
		GameWorld.Frames(2);
		GameObject card = Prefab(null, typeof(SingleHeroSelectionController), typeof(UIButton));
		Picture(card.GetComponent<SingleHeroSelectionController>().heroPortrait.AddComponent<RenderCharacterController>());
		GameObject page = Prefab(null, typeof(HeroSelectionPageController));
		page.GetComponent<HeroSelectionPageController>().singleHeroPrefab = card.transform;
		var pick = Screen<HeroSelectionController>(c => c.heroesList = List<ScrollableList>(c, page.transform));
		GameWorld.Frames(3);
		pick.GetComponentsInChildren<SingleHeroSelectionController>()[1].OnTap();
		Assert.True(GameWorld.Until(() => Scene == "DeckManagementScene"));
		first = slots()[0];
		Assert.True(first.mainPanel.activeSelf);
		string archer = Profile.ownedHeroCards.Values.ElementAt(1).id;
		Assert.Equal(Localization.instance.Get(Profile.ownedHeroCards[archer].templateId + "_name"), first.nameLabel.text);
		decks.OnBackButton();
		Assert.True(GameWorld.Until(() => Scene == "RegionSelectionScene"));
		Assert.Equal(archer, (string)ServerProfile["decks"][1]["heroes"][0]);
	}

	// The hero profile's row shows the hero; a stat's add button first shows the next point's AP
	// cost, then places the point: the AP counter drops here (the server keeps its AP: no request
	// carries these points) and the stat bar grows; exactly the point's cost in AP is enough, and with
	// too little AP the button offers the AP store.
	[Fact]
	public void ProfilePointEditor()
	{
		Online();
		string id = Profile.currentDeck.heroCardIds[0];
		SceneTransitionManager.PushToScene(SceneRegistry.Scene.HeroProfileScene, new HeroProfileSceneController.Model { heroId = id, deck = Profile.currentDeck, towerDefinition = Profile.ownedHeroCards[id] });
		GameWorld.Frames(2);
		var screen = HeroProfileScene();
		GameWorld.Frames(3);
		var item = screen.GetComponentInChildren<HeroProfileItemController>();
		Assert.Equal(Profile.ownedHeroCards[id].level.ToString(), item.levelLabel.text);
		Assert.Equal("62", item.hpLabel.text);
		var strength = item.strengthButton.GetComponent<AddAPButton>();
		strength.HandleClick();
		int cost = int.Parse(strength.costLabel.text);
		Assert.True(cost > 0 && strength.costRenderer.activeSelf);
		strength.HandleClick();
		Assert.Equal((10 - cost).ToString(), screen.apAmountLabel.text);
		Assert.Equal(1, item.strengthArray.totalLvl());
		Assert.Equal(1, item.heroUpdateObject.strength);
		Assert.Equal(10, (int)ServerProfile["apAmount"]);
		screen.currentAP = item.GetNextAPPointCost(AddAPButton.APType.agility);
		var agility = item.agilityButton.GetComponent<AddAPButton>();
		agility.HandleClick();
		agility.HandleClick();
		Assert.Equal("0", screen.apAmountLabel.text);
		agility.HandleClick();
		agility.HandleClick();
		Assert.Equal(SceneRegistry.Scene.StoreApPointsPopup, PopupManager.CurrentPopupDM.scene);
		Assert.Equal(1, item.heroUpdateObject.agility);
	}

	// After a defeat the defeat screen offers the continue item, whose use resumes the battle
	// and spends it on the server; at the next defeat, with none left, the continue popup offers to
	// buy one, and the refused purchase grants nothing.
	[Fact]
	public void DefeatContinueThenBuyRefused()
	{
		BattleWorld.Battle();
		EntityFactory.instance.princessEntity.ApplyDamage(1000);
		Assert.True(GameWorld.Until(() => PopupManager.CurrentPopupDM?.scene == SceneRegistry.Scene.DefeatContinueScreen));
		var defeat = Screen<DefeatContinueScreenController>(c => Picture((c.princess = Child(c.gameObject, "princess")).AddComponent<RenderCharacterController>()));
		GameWorld.Frames(2);
		Assert.True(defeat.remainingItemsLabel.enabled && !defeat.buyIcon.activeSelf);
		defeat.OnContinueButton();
		GameWorld.Frames(2);
		((ContinueFrameSceneController.ContinueFrameModel)PopupManager.CurrentPopupDM)._cb();
		BattleWorld.ClosePopups();
		Assert.True(GameWorld.Until(() => MinigameManager.instance.isContinue && !MinigameManager.instance.playerLost));
		Assert.True(GameWorld.Until(() => (int)ServerProfile["continueItems"] == 0));

		EntityFactory.instance.princessEntity.ApplyDamage(1000);
		Assert.True(GameWorld.Until(() => PopupManager.CurrentPopupDM?.scene == SceneRegistry.Scene.DefeatContinueScreen));
		PopupManager.ShowPopup(SceneRegistry.Scene.ContinuePopup);
		var popup = Screen<ContinuePopupController>();
		GameWorld.Frames(2);
		Assert.Equal(Localization.instance.Get("continue_scene_buy"), popup.continueButtonLabel.text);
		popup.OnContinueButton();
		Press(true);
		Assert.True(GameWorld.Until(() => PopupTitle == Localization.instance.Get("purchase_result_title")));
		Assert.Equal(0, (int)ServerProfile["continueItems"]);
	}

	// After a won battle the victory screen shows the trophy and the rank bar rising to the
	// rank the server gave, with its hero capacity; Next then walks the rewards' popups (hero coins,
	// the default reward, coming soon, thanks for playing), which lead to the region list.
	[Fact]
	public void VictoryRewardsAndRankUp()
	{
		BattleWorld.Battle();
		BattleWorld.Until(() =>
		{
			foreach (EnemyEntity e in Level.instance.characterContainer.GetComponentsInChildren<EnemyEntity>()) e.ApplyDamage(e.currentHp);
			// The first win's trophy shows its popup, which closes by itself.
			if (PopupManager.CurrentPopupDM is AchievementsUnlockedPopupDataModel && UnityEngine.Object.FindObjectOfType<AchievementsUnlockedPopupController>() == null) Screen<AchievementsUnlockedPopupController>();
			return PopupManager.CurrentPopupDM?.scene == SceneRegistry.Scene.VictoryRewardsScene;
		}, 3000, 1);
		List<EarnedReward> rewards = MinigameManager.instance.listEarnedRewards;
		rewards.Add(new EarnedReward { type = EarnedReward.COMING_SOON, itemId = "gachaCoin" });
		rewards.Add(new EarnedReward { type = EarnedReward.THANKS_FOR_PLAY, itemId = "gachaCoin" });
		var victory = VictoryScene();
		Assert.True(GameWorld.Until(() => victory.mainVictoryPanel.activeSelf));
		int rank = Profile.level;
		Assert.True(rank > 1);
		Assert.Equal(rank, (int)ServerProfile["level"]);
		Assert.Equal(rank.ToString(), victory.rankNumberLabel.text);
		Assert.Equal(UserProfileManager.getHeroCapacityForLevel(rank).ToString(), victory.heroCapacityChickens.text);
		Assert.Equal("trophy_gold", victory.trophyPopUpSprite.spriteName);
		victory.NextScene();
		Assert.Equal(SceneRegistry.Scene.HeroCoinsReward, PopupManager.CurrentPopupDM.scene);
		Screen<HeroCoinsRewardController>().NextScene();
		for (int i = 1; i < rewards.Count - 2; i++)
		{
			Assert.Equal(SceneRegistry.Scene.DefaultReward, PopupManager.CurrentPopupDM.scene);
			Screen<BaseRewardsController>().NextScene();
		}
		Assert.Equal(SceneRegistry.Scene.ComingSoonPopup, PopupManager.CurrentPopupDM.scene);
		Screen<ComingSoonController>().OnBackButton();
		Screen<ThanksForPlayController>().onPressContinuePlaying();
		Assert.True(GameWorld.Until(() => Scene == "RegionSelectionScene"));
		Assert.Equal(0, PopupManager.PopupCount);
	}
}
