/*
 * Drives the social screens against the backend. Each fact signs a player in, builds the screen
 * controller, adds the grid components and row prefabs the screen fills, shows it, and then uses
 * Until to wait for the server's user document and the UI to agree. Inbox rows come from friend
 * messages seeded with Friend, so the row count, the received label and the server's inbox array
 * must move together. Facebook cases either link an account first or start from a free one, and
 * read the result back from the server profile's fbId. Tap locks are stepped over with Frames, or
 * by waiting on the lock flags, before a second tap.
 */
namespace GameTests;

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using LitJson;
using UnityEngine;
using Vellarix.Helper;
using Xunit;
using static SocialWorld;
using Object = UnityEngine.Object;

// The social screens: inbox, gifts, lives, achievements, profile, sharing, settings, cheats, test scenes, analytics.
public class SocialScreensTests
{
	/// <summary>
	/// The grid gets a UIGrid, and the row template is taken from a freshly built
	/// InboxItemController object before Show, so the rows the screen creates have both a layout
	/// parent and a template.
	/// </summary>
	static InboxSceneController Inbox()
	{
		var inbox = Screen<InboxSceneController>();
		inbox.InboxGrid.AddComponent<UIGrid>();
		inbox.InboxMessage = Prefab(Screen<InboxItemController>().gameObject);
		Show(inbox);
		return inbox;
	}

	static InboxItemController Row(InboxSceneController inbox, int messages)
	{
		// Waits until the grid holds exactly this many rows, then returns the first one; with 2
		// messages it still returns only one row.
		Until(() => inbox.InboxGrid.transform.childCount == messages);
		return inbox.InboxGrid.GetComponentInChildren<InboxItemController>();
	}

	static SettingsSceneController Settings()
	{
		var settings = Show(Screen<SettingsSceneController>());
		// One frame lets the settings screen set its toggles and labels before a fact reads them.
		GameWorld.Frames(1);
		return settings;
	}

	static string ServerFbId()
	{
		// An unlinked account reads here as an empty string, which
		// AnotherPlayersFacebookAccountIsNotLinked relies on.
		return (string)GameWorld.ServerUser()["profile"]["fbId"];
	}

	[Fact]
	public void TheInboxListsAFriendsGiftAndClaimsIt()
	{
		Online("1001");
		LinkFacebook();
		SpendHeart();
		Friend("1001", "giftSent");
		InboxSceneController inbox = Inbox();
		InboxItemController row = Row(inbox, 1);
		Assert.Equal("1", inbox.inboxReceivedLabel.text);
		Assert.Contains("Pal1001", row.messageLabel.text);
		// The server balance of every gift item is taken before the claim, because which item the
		// gift grants is known only from the reward popup; a gift of 3 of an item held at 10 must
		// leave 13.
		var before = DataModel.current.Gifts.Values.ToDictionary(g => g.ItemId, g => UserState.Balance(GameWorld.ServerUser(), g.ItemId));
		row.OnClickClaim();
		Until(() => PopupManager.CurrentPopupDM is BaseRewardsController.RewardModel);
		EarnedReward gift = ((BaseRewardsController.RewardModel)PopupManager.CurrentPopupDM).earnRewards.Single();
		Assert.Equal(before[gift.itemId] + gift.amount, UserState.Balance(GameWorld.ServerUser(), gift.itemId));
		// Claiming removes the message from the server inbox, and afterwards the grid empties and
		// the received counter shows 0.
		Assert.Equal(0, GameWorld.ServerUser()["inbox"].Count);
		Until(() => inbox.InboxGrid.transform.childCount == 0 && inbox.inboxReceivedLabel.text == "0");
	}

	[Fact]
	public void AHeartIsClaimedOnlyBelowFullHearts()
	{
		Online("1002");
		LinkFacebook();
		Friend("1002", "heartGiven");
		InboxItemController row = Row(Inbox(), 1);
		row.OnClickClaim();
		// At full hearts the claim is refused with the full-hearts popup, and the message stays in
		// the server inbox.
		Assert.Equal(Localization.instance.Get("full_hearts_title"), PopupTitle);
		Assert.Equal(1, GameWorld.ServerUser()["inbox"].Count);
		// Spending a heart takes turns from 5 to 4, so the same row now claims and brings turns
		// back to 5, first on the server and then on the local profile.
		SpendHeart();
		row.OnClickClaim();
		Until(() => GameWorld.ServerUser()["inbox"].Count == 0);
		Assert.Equal(5, (int)GameWorld.ServerUser()["profile"]["turns"]);
		Until(() => Profile.turns == 5);
	}

	[Fact]
	public void ClaimAllTakesEveryGiftAndSendsOneBackForEach()
	{
		Online("1003");
		LinkFacebook();
		Friend("1003", "giftClaimAndSent", "giftClaimAndSent");
		InboxSceneController inbox = Inbox();
		Row(inbox, 2);
		inbox.ClaimAll();
		Until(() => PopupTitle == Localization.instance.Get("send_gift_ok_title"));
		Assert.Equal(0, GameWorld.ServerUser()["inbox"].Count);
		// Each claimed giftClaimAndSent message sends one gift back, so the friend's inbox gains
		// two entries.
		Assert.Equal(2, FriendsInbox("1003").Count);
		// Confirming the send popup leads to the reward popup, which lists one reward per claimed
		// gift.
		Popup.rightAction();
		Assert.Equal(2, ((BaseRewardsController.RewardModel)PopupManager.CurrentPopupDM).earnRewards.Count);
		Until(() => inbox.InboxGrid.transform.childCount == 0);
	}

	[Fact]
	public void AMessageIsDeletedUnanswered()
	{
		Online("1004");
		LinkFacebook();
		Friend("1004", "heartRequest");
		InboxSceneController inbox = Inbox();
		// Closing a row deletes the message without a reply, so nothing reaches the friend's
		// inbox.
		Row(inbox, 1).OnClickClose();
		Until(() => inbox.InboxGrid.transform.childCount == 0 && inbox.inboxReceivedLabel.text == "0");
		Assert.Equal(0, GameWorld.ServerUser()["inbox"].Count);
		Assert.Equal(0, FriendsInbox("1004").Count);
	}

	[Fact]
	public void AGiftGoesToEachFriendOnceADay()
	{
		Online("1005");
		Friend("1005");
		LinkFacebook();
		InboxSceneController inbox = Inbox();
		inbox.Sendgift();
		// The wait also covers longLock being cleared, so the second Sendgift runs instead of
		// meeting the lock.
		Until(() => PopupTitle == Localization.instance.Get("send_gift_ok_title") && !CurrentGame.instance.longLock);
		Assert.Equal("giftSent", (string)FriendsInbox("1005")[0]["typeRequest"]);
		// The button stays enabled after a send. The once-a-day rule shows only in the second
		// send, which opens no popup and adds no second message.
		Assert.True(inbox.GiftButton.isEnabled);
		PopupManager.DestroyPopup(Popup);
		inbox.Sendgift();
		Until(() => !CurrentGame.instance.longLock);
		Assert.Null(Popup);
		Assert.Equal(1, FriendsInbox("1005").Count);
	}

	[Fact]
	public void FriendsAreAskedForLivesOnceOnFacebook()
	{
		Online("1006");
		Friend("1006");
		SpendHeart();
		var lives = Screen<GetMoreLifeSceneController>();
		// The lives screen's countdown gets a TimerController on its own object before Show.
		lives.countDownLife = new GameObject().AddComponent<TimerController>();
		Show(lives);
		GameWorld.Frames(2);
		Assert.True(lives.fbButton.enabled);
		Assert.Equal("4", lives.numOfLifes.text);
		// With no linked account, the ask button first shows the social login confirmation; after
		// linking, the same button sends a heartRequest.
		lives.onAskYourFriendsButton();
		Assert.Equal(Localization.instance.Get("login_social_confirmation_title"), PopupTitle);
		LinkFacebook();
		lives.onAskYourFriendsButton();
		Until(() => PopupTitle == Localization.instance.Get("send_heart_ok_title"));
		Assert.Equal("heartRequest", (string)FriendsInbox("1006")[0]["typeRequest"]);
	}

	[Fact]
	public void TheAchievementsScreenListsEveryTrophyTwoARow()
	{
		Online();
		var item = Screen<AchievementsListItemController>();
		Screen<ItemAchievementController>(item.LeftSide);
		Screen<ItemAchievementController>(item.RightSide);
		var screen = Screen<AchievementsSceneController>();
		screen.AchievementListItem = Prefab(item.gameObject);
		Show(screen);
		GameWorld.Frames(1);
		Assert.Equal("3", screen.TotalAchievements.text);
		Assert.Equal("0", screen.unlockedTotalAchievements.text);
		// Three trophies at two per row make two rows, so the second row shows the last trophy on
		// its left side and hides its right side.
		Assert.Equal(2, screen.AchievementsGrid.transform.childCount);
		var last = screen.AchievementsGrid.transform.GetChild(1).GetComponent<AchievementsListItemController>();
		Assert.Equal(DataModel.current.Achievements.Values.Last().Name, last.LeftSide.GetComponent<ItemAchievementController>().trophyName.text);
		Assert.False(last.RightSide.activeSelf);
		// Opening the screen also stamps lastCheckTimeStampAchievements on the server profile with
		// a positive value.
		Until(() => (long)GameWorld.ServerUser()["profile"]["lastCheckTimeStampAchievements"] > 0);
	}

	[Fact]
	public void WinningTheFirstQuestUnlocksItsTrophyWithAPopup()
	{
		Online();
		AchievementsListener listener = Singleton<AchievementsListener>.instance;
		// Reports quest R001L01 of region R001 as passed once, which unlocks ach_first with status
		// 1.
		listener.AddEventAchievementTostack(new StackEventAchievement("R001L01", "quest", "R001", "R001L01", new Dictionary<string, int> { { "questPassed", 1 } }));
		Until(() => PopupManager.CurrentPopupDM is AchievementsUnlockedPopupDataModel);
		var popup = Show(Screen<AchievementsUnlockedPopupController>());
		GameWorld.Frames(1);
		Assert.Equal(DataModel.current.Achievements["ach_first"].Name, popup.titleAchievement.text);
		Assert.Equal(1, Profile.unlockedAchievements["ach_first"].status);
		// The unlocked popup closes on its own and leaves no popup in the queue.
		Until(() => popup == null);
		Assert.Equal(0, PopupManager.PopupCount);
		// Stopped, the listener saves the region trophy's progress too.
		listener.ClearListener();
		Until(() => Profile.unlockedAchievements.ContainsKey("ach_quests"));
	}

	[Fact]
	public void TheProfileShowsTheGuestsNameLevelAndTrophies()
	{
		Online();
		var profile = Show(Screen<PlayerProfileSceneController>());
		Assert.Equal((string)GameWorld.ServerUser()["profile"]["name"], profile.userName.text);
		Assert.Equal("1", profile.level.text);
		// With no gold trophies yet, the count reads X0.
		Assert.Equal("X0", profile.trophiesGoldAmount.text);
	}

	[Fact]
	public void TheProfileScreenshotIsSharedOnFacebook()
	{
		Online();
		FreeFacebook();
		var share = Show(Screen<PlayerProfileShare>());
		share.SendMessage("OnClick");
		// Accepting the confirmation raises the blocker, which stays up until the share-result
		// popup appears.
		Popup.rightAction();
		Assert.True(share.blocker.activeSelf);
		Until(() => PopupTitle == Localization.instance.Get("fb_profile_share_title"));
		Assert.False(share.blocker.activeSelf);
		// Only the first word of the account's user name is shown.
		Assert.Equal(IFacebook.StandInAccount.UserName.Split(' ')[0], share.userName.text);
		Until(() => ServerFbId() == Me);
	}

	[Fact]
	public void TheFeedTestSceneSharesOnFacebook()
	{
		Online();
		FreeFacebook();
		var feed = Show(Screen<TestFacebookFeed>());
		// The logged response of callFeed must report success, and Facebook must stay logged in.
		Assert.Contains("Success Response", Log(feed.callFeed, " Response"));
		Assert.True(FB.IsLoggedIn);
	}

	[Fact]
	public void MusicSwitchedOffStaysOffAfterARestart()
	{
		Online();
		AudioManager.instance.MusicVolume = AudioManager.instance.MaxVolume;
		Settings().OnMusicClick();
		// Turning music off drops the volume to 0; after a fresh Login the toggle is still
		// unchecked and the volume still 0.
		Assert.Equal(0f, AudioManager.instance.MusicVolume);
		GameWorld.Login();
		Assert.False(Settings().musicCheck.gameObject.activeSelf);
		Assert.Equal(0f, AudioManager.instance.MusicVolume);
	}

	[Fact]
	public void SoundSwitchedOffMutesTheGamesSounds()
	{
		Online();
		AudioManager.instance.SfxVolume = AudioManager.instance.MaxVolume;
		SettingsSceneController settings = Settings();
		settings.OnSoundClick();
		Assert.False(settings.soundCheck.gameObject.activeSelf);
		// With sound off, a played sound has volume 0; after toggling it back on, the same sound
		// plays at 1.
		Assert.Equal(0f, AudioManager.instance.playSoundFromStringKey("okPopupButton").volume);
		settings.OnSoundClick();
		Assert.True(settings.soundCheck.gameObject.activeSelf);
		Assert.Equal(1f, AudioManager.instance.playSoundFromStringKey("okPopupButton").volume);
	}

	[Fact]
	public void PushNotificationsAreSwitchedOffAndOn()
	{
		Online();
		SettingsSceneController settings = Settings();
		settings.OnPushClick();
		Assert.False(settings.pushNotificationCheck.gameObject.activeSelf);
		Assert.False(Mobage.RemoteNotification.enabled);
		// Forty frames separate the taps, since a second tap with no gap is ignored, as
		// TheSettingsOpenTheirPagesButNotTwiceInASecond shows.
		GameWorld.Frames(40);
		settings.OnPushClick();
		Assert.True(Mobage.RemoteNotification.enabled);
	}

	[Fact]
	public void TheSettingsOpenTheirPagesButNotTwiceInASecond()
	{
		Online();
		SettingsSceneController settings = Settings();
		// Privacy is tapped in the same frame as terms and is ignored, while support is tapped 40
		// frames later and opens, which ends the capture.
		string log = Log(() =>
		{
			settings.OnTermsClick();
			settings.OnPrivacyClick();
			GameWorld.Frames(40);
			settings.OnSupportClick();
		}, "/support");
		Assert.Contains("OpenURL http://127.0.0.1:8080/terms", log);
		Assert.DoesNotContain("/privacy", log);
	}

	[Fact]
	public void AGuestLinksFacebookFromTheSettings()
	{
		Online();
		FreeFacebook();
		SettingsSceneController settings = Settings();
		Assert.Equal(Localization.instance.Get("settings_login"), settings.facebookActionLabel.text);
		// For a guest, this button links Facebook: the upgrade popup appears, the label becomes
		// Logout, the account logout button hides and the account type becomes facebook.
		settings.OnFacebookLogoutClick();
		Until(() => PopupTitle == Localization.instance.Get("upgrade_guest_fb_title"));
		Assert.Equal(Localization.instance.Get("settings_logout"), settings.facebookActionLabel.text);
		Assert.False(settings.mobageLogoutButton.gameObject.activeSelf);
		Assert.Equal("facebook", Mobage.Auth.currentUser.accountType);
		Until(() => ServerFbId() == Me);
		// The button's Logout then logs the player out, once its tap lock has passed.
		Until(() => !Singleton<CurrentGame>.instance.LoadingLock);
		settings.OnFacebookLogoutClick();
		Until(() => StandIn.LoadedScenes.Contains("LoginScene"));
	}

	[Fact]
	public void AnotherPlayersFacebookAccountIsNotLinked()
	{
		Online();
		FreeFacebook();
		// Another user, owner, takes this Facebook id first, so linking it here is refused with a
		// Warning popup.
		Call(SignIn("owner"), "/user/setFacebookId", "facebookId=" + Me);
		SettingsSceneController settings = Settings();
		settings.OnFacebookLogoutClick();
		Until(() => PopupTitle == "Warning");
		Popup.rightAction();
		GameWorld.Frames(3);
		// After the warning, Facebook is logged out, the server fbId stays empty, the account is
		// still a guest and the label is back to login.
		Assert.False(FB.IsLoggedIn);
		Assert.Equal("", ServerFbId());
		Assert.Equal("guest", Mobage.Auth.currentUser.accountType);
		Assert.Equal(Localization.instance.Get("settings_login"), settings.facebookActionLabel.text);
	}

	[Fact]
	public void AFacebookPlayerLogsOutToTheLoginScreen()
	{
		Online();
		LinkFacebook();
		// Signing in as a Facebook account makes the button read Logout; tapping it returns to the
		// login scene with no current user.
		MobageHelper.Instance.ExecuteLogin(MobageHelper.LoginType.facebook, s => { });
		SettingsSceneController settings = Settings();
		Assert.Equal(Localization.instance.Get("settings_logout"), settings.facebookActionLabel.text);
		settings.OnFacebookLogoutClick();
		Until(() => StandIn.LoadedScenes.Contains("LoginScene"));
		Assert.False(FB.IsLoggedIn);
		Assert.Null(Mobage.Auth.currentUser);
	}

	[Fact]
	public void TheCheatScreenGivesAndClearsGachaCoins()
	{
		Online();
		var cheats = Show(Screen<EasterEggCheatController>());
		int before = UserState.Balance(GameWorld.ServerUser(), "gachaCoin");
		// The give button adds 99 to the server balance, and set0 then brings the local count and
		// the server balance to 0.
		cheats.give99GachaButton();
		Until(() => PopupTitle == "Success cheating gachas");
		Assert.Equal(before + 99, UserState.Balance(GameWorld.ServerUser(), "gachaCoin"));
		cheats.set0GachaButton();
		Until(() => Profile.totalFreeGachasCoins == 0);
		Assert.Equal(0, UserState.Balance(GameWorld.ServerUser(), "gachaCoin"));
	}

	[Fact]
	public void ErasingTheUserRemovesItAndQuits()
	{
		Online();
		string uid = Mobage.Auth.currentUser.uid;
		var cheats = Show(Screen<EasterEggCheatController>());
		// Reset asks for confirmation and then announces the quit. The captured log must reach
		// Application.Quit, and the uid must be gone from the server's users.
		cheats.resetUserButton();
		string log = Log(() =>
		{
			Popup.rightAction();
			Until(() => PopupTitle == "Game will quit");
			Popup.rightAction();
		}, "Application.Quit");
		Assert.False(Users().ContainsKey(uid));
		// Deleting the preferences restores the default audio, so music set to 0 comes back at
		// MaxVolume.
		AudioManager.instance.MusicVolume = 0;
		cheats.DeletePlayerPreferences();
		Assert.Equal(AudioManager.instance.MaxVolume, AudioManager.instance.MusicVolume);
	}

	[Fact]
	public void TheInboxButtonReportsItsTapWithThePlayersState()
	{
		Online();
		var button = Show(Screen<InboxButtonController>());
		// One tap logs exactly one INBOXCLIC event. Its payload carries inbox_clic 1, its player
		// state carries the uid and 5 lives, and with no Facebook link the tap also prompts the
		// social login.
		button.SendMessage("OnClick");
		var tap = Mobage.Analytics.Events.Single(e => e.evid == "INBOXCLIC");
		Assert.Equal("1", (string)JsonMapper.ToObject(tap.payload)["inbox_clic"]);
		JsonData state = JsonMapper.ToObject(tap.playerState);
		Assert.Equal(Profile.getUid(), (string)state["uid"]);
		Assert.Equal("5", (string)state["lives"]);
		Assert.Equal(Localization.instance.Get("login_social_confirmation_title"), PopupTitle);
	}

	[Fact]
	public void TheKeyValueStorageTestScenePassesItsChecks()
	{
		Online();
		// The storage test component runs its checks once created, and the captured log must reach
		// Test Done!.
		Assert.Contains("Test Done!", Log(() => new GameObject().AddComponent<TestScript>(), "Test Done!"));
	}

	[Fact]
	public void TheTileMapTestSceneHidesTheRemovableTileOnZ()
	{
		Online();
		var map = new GameObject("map").AddComponent<TiledImporter.TileMap>();
		map.tileMapId = "map_R001L01";
		new GameObject().AddComponent<TileMapTestSceneController>().tileMap = map;
		// The first tile of the REMOVABLE layer stays visible until Z is held for two frames.
		var layer = (TiledImporter.TileLayer)map.tileMapData.layerList.Single(l => l.name == "REMOVABLE");
		Assert.True(layer.tileList[0].visible);
		Input.SetKey(KeyCode.Z, true);
		GameWorld.Frames(2);
		Input.SetKey(KeyCode.Z, false);
		Assert.False(layer.tileList[0].visible);
	}

	[Fact]
	public void TheAssetTestSceneUpgradesAndAttacks()
	{
		Online();
		File.WriteAllText(Path.Combine(AppContext.BaseDirectory, "Resources", "TestHero.json"),
			"{\"skins\":{\"lv1\":{},\"lv2\":{}},\"animations\":{\"idle\":{\"bones\":{\"root\":{\"rotate\":[{\"time\":1}]}}},\"attack_upper_1\":{\"bones\":{\"root\":{\"rotate\":[{\"time\":0.5}]}}}}}");
		var hero = new GameObject("h_test").AddComponent<CharacterAssetController>();
		var spine = new GameObject("skeleton");
		spine.transform.parent = hero.transform;
		// The skeleton object is kept inactive while its data asset is set. Unity defers Awake
		// until activation, so its setup runs with the data already in place.
		spine.SetActive(false);
		var skeleton = spine.AddComponent<SkeletonAnimation>();
		skeleton.skeletonDataAsset = new SkeletonDataAsset { skeletonJSON = Resources.Load<TextAsset>("TestHero") };
		spine.SetActive(true);
		var scene = Show(Screen<AssetControllerTestScene>());
		GameWorld.Frames(1);
		// Upgrading from level 1 to 2 switches the skin to lv2, and the high attack plays
		// attack_upper_1.
		scene.onUpgradeButton();
		Assert.Equal("Actual lvl:2", scene.lvlLabel.text);
		Assert.Equal("lv2", skeleton.skeleton.Skin.Name);
		scene.OnAttackButtonHigh();
		Assert.Equal("attack_upper_1", skeleton.animationName);
	}

	static void Click(int button)
	{
		// Mouse0 plus the button index gives Mouse0 for 0 and Mouse1 for 1; the key is held for
		// one frame and then released for one.
		Input.SetKey(KeyCode.Mouse0 + button, true);
		GameWorld.Frames(1);
		Input.SetKey(KeyCode.Mouse0 + button, false);
		GameWorld.Frames(1);
	}

	[Fact]
	public void TheTutorialTestSceneSwitchesTextAndHandOnClicks()
	{
		Online();
		// The panels and the hand are registered as prefabs under the names the tutorial scene
		// loads.
		Prefab(Screen<PanelTextController>().gameObject, "PanelTop");
		Prefab(Screen<PanelTextController>().gameObject, "PanelBottom");
		Prefab(Screen<TutorialHandsController>().gameObject, "TutorialHand");
		var scene = Screen<TutorialUIManagerTestController>();
		scene.container = new GameObject("container").transform;
		Show(scene);
		// The first left click shows the tapea text and points the hand at handTarget. The second
		// left click swaps the text and removes the hand, and a right click removes the panel.
		Click(0);
		Assert.Equal("tapea! tapea!", scene.container.GetComponentInChildren<PanelTextController>().label.text);
		Assert.Same(scene.handTarget, Object.FindObjectOfType<TutorialHandsController>().target);
		Click(0);
		Assert.Equal("dummmy", scene.container.GetComponentInChildren<PanelTextController>().label.text);
		Assert.Null(Object.FindObjectOfType<TutorialHandsController>());
		Click(1);
		Assert.Null(scene.container.GetComponentInChildren<PanelTextController>());
	}
}
