/*
 * Checks the store screens against the server: balances and pack popups on the hub, AP packs, the
 * bank top-up, and the regular, premium, daily and tutorial gachas. Purchases succeed only while
 * the bank's pay flag is set. Each fact that sets the flag clears it after its wait, so later
 * facts see unpaid purchases. Results are read from the server's AP and hero counts, from the
 * local Profile, and from the model of the scene opened after a draw.
 */
namespace GameTests;

using System.Linq;
using UnityEngine;
using Xunit;
using static StoreWorld;

public class StoreTests
{
	[Fact]
	public void StoreHubShowsBalancesAndOpensThePackPopups()
	{
		Online();
		// A balance of 7 is pushed to the profile and then shown on the hub.
		Mobage.SocialService.balance = 7;
		Profile.updateUserMobacoins();
		GameWorld.Frames(2);
		var hub = Screen<StoreMainSceneController>();
		hub.eventSpecial.AddComponent<UIButton>();
		GameWorld.Frames(2);
		Assert.Equal(ServerAp().ToString(), hub.apPoints.text);
		Assert.Equal("7", hub.userMobacoins.text);
		hub.OnClickAtributePoints();
		Assert.Equal(SceneRegistry.Scene.StoreApPointsPopup, PopupManager.CurrentPopupDM.scene);
		hub.OnClickHeroScroll();
		GameWorld.Frames(1);
		Assert.Contains("StoreHeroesPopup", StandIn.LoadedScenes);
	}

	[Fact]
	public void UnpaidPackPurchaseShowsTheErrorAndGrantsNothing()
	{
		Online();
		int ap = ServerAp();
		var item = Screen<ApPackItemController>();
		item.Configure(DataModel.current.ItemPacks["1"]);
		item.OnClick();
		// The unpaid purchase shows the Purchase popup rather than Purchase!. Thirty more frames
		// give any late grant time to land, and AP must still be unchanged on the server and in
		// the profile.
		GameWorld.Until(() => PopupTitle != null);
		GameWorld.Frames(30);
		Assert.Equal("Purchase", PopupTitle);
		Assert.Equal(ap, ServerAp());
		Assert.Equal(ap, Profile.apAmount);
	}

	[Fact]
	public void PaidApPackIsGrantedByTheServer()
	{
		Online();
		int ap = ServerAp();
		var item = Screen<ApPackItemController>();
		item.Configure(DataModel.current.ItemPacks["1"]);
		// Pack 1 costs 100 and grants 10 AP, so 50 AP becomes 60.
		Assert.Equal("100", item.coins.text);
		Mobage.BankDebit.StandInPayForTests = true;
		item.OnClick();
		Assert.True(GameWorld.Until(() => PopupTitle != null));
		Mobage.BankDebit.StandInPayForTests = false;
		Assert.Equal("Purchase!", PopupTitle);
		Assert.Equal(ap + 10, ServerAp());
		Assert.Equal(ap + 10, Profile.apAmount);
	}

	[Fact]
	public void APaidTransactionIsRefusedForAnotherItem()
	{
		Online();
		int heroes = ServerHeroes();
		Mobage.BankDebit.StandInPayForTests = true;
		IAPManager.Result paid = IAPManager.Result.Cancelled;
		// Pack 3 is paid for, then its transaction is used to buy item 9; the server refuses it,
		// and the hero count stays the same.
		IAPManager.PurchaseItem(DataModel.current.ItemPacks["3"].BankId, r => paid = r);
		Assert.True(GameWorld.Until(() => paid == IAPManager.Result.Success));
		Singleton<SessionManager>.instance.buyItem("9", r => { });
		Assert.True(GameWorld.Until(() => PopupTitle != null));
		Assert.Equal(heroes, ServerHeroes());
	}

	[Fact]
	public void BankDialogTopUpRefreshesTheMobacoins()
	{
		Online();
		var crystals = Screen<BuyCrystalsCash>();
		GameWorld.Frames(1);
		Assert.Equal("0", crystals.MobaCoins.text);
		// The player tops up 40 in Mobage's own bank dialog.
		Mobage.Mobage.MobageUIVisibleNotificationDelegate topUp = n => { if (n.visible) Mobage.SocialService.balance = 40; };
		Mobage.Mobage.MobageUIVisible += topUp;
		crystals.OnClickCrystal();
		GameWorld.Frames(3);
		Mobage.Mobage.MobageUIVisible -= topUp;
		Assert.Equal(40, Profile.userMobacoins);
	}

	[Fact]
	public void FreeGachaDrawsAHeroForACoin()
	{
		Online();
		var card = Card("REGULAR");
		GameWorld.Frames(1);
		card.clickOnRegular();
		Assert.True(GameWorld.Until(() => SceneModel<GachaResultsController.Model>() != null));
		Assert.True(HasHero(SceneModel<GachaResultsController.Model>().cardId));
		Assert.Equal(0, Profile.totalFreeGachasCoins);
		// Both locks are cleared so the second tap is handled. With the only free coin spent, that
		// tap gets the no-free-coins popup.
		CurrentGame.instance.LoadingLock = CurrentGame.instance.longLock = false;
		card.clickOnRegular();
		Assert.Equal(Localization.instance.Get("gacha_no_free_coins_title"), PopupTitle);
	}

	[Fact]
	public void PremiumGachaIsBoughtThroughTheBank()
	{
		Online();
		int heroes = ServerHeroes();
		var card = Card("PREMIUM");
		GameWorld.Frames(1);
		card.clickOnRegular();
		var confirm = Screen<BuyPremiumGachaController>();
		GameWorld.Frames(1);
		// The premium draw is priced x300; once paid, it adds exactly one hero on the server.
		Assert.Equal("x300", confirm.gemsPriceLabel.text);
		Mobage.BankDebit.StandInPayForTests = true;
		confirm.onPurchaseButtonClick();
		Assert.True(GameWorld.Until(() => SceneModel<GachaResultsController.Model>() != null));
		Mobage.BankDebit.StandInPayForTests = false;
		Assert.Equal(heroes + 1, ServerHeroes());
		Assert.True(HasHero(SceneModel<GachaResultsController.Model>().cardId));
	}

	[Fact]
	public void DailyPinataGivesOnePackADay()
	{
		Online();
		int ap = ServerAp();
		var prefab = Card("FREE").gameObject;
		StandIn.RegisterPrefab("Test/GachaElement", prefab);
		GachaElement daily = GachaStore(prefab);
		Assert.True(daily.freeButtonObj.activeSelf);
		daily.clickOnFreeGacha();
		Assert.True(GameWorld.Until(() => SceneModel<DailyGachaSceneController.Model>() != null));
		string pack = SceneModel<DailyGachaSceneController.Model>().dailyGachaPackId;
		// The gain is the sum of the pack's ap entries, so entries of 5 and 10 ap give 15.
		int gain = DataModel.current.DailyGachaPacks[pack].Content.Where(c => c.ItemId == "ap").Sum(c => c.Amount);
		Assert.Equal(ap + gain, ServerAp());
		daily = GachaStore(prefab);
		// Opening the store a second time shows the timer button in place of the free one.
		Assert.True(GameWorld.Until(() => daily.timerButtonObj.activeSelf));
	}

	// The gacha store with its menu; the daily piñata's card.
	static GachaElement GachaStore(GameObject card)
	{
		var store = Screen<NewGachaStoreSceneController>();
		store.gachaElement = card;
		// Waits for the menu's three entries, then returns the one whose gacha type is FREE.
		GameWorld.Until(() => store.grid.transform.childCount == 3);
		return store.grid.GetComponentsInChildren<GachaElement>().First(e => e.gachaItem.Type == "FREE");
	}

	[Fact]
	public void TutorialGachaGivesTheTutorialHero()
	{
		Online(false);
		// A reward popup with one special reward is shown first, so the hero coins screen has a
		// coin to use; the draw must then give the server's tutorialHeroId.
		PopupManager.ShowPopup(new BaseRewardsController.RewardModel { earnRewards = new System.Collections.Generic.List<EarnedReward> { new EarnedReward { type = EarnedReward.SPECIAL_REWARD, amount = 1 } } }, SceneRegistry.Scene.HeroCoinsReward);
		var coins = Screen<HeroCoinsRewardController>();
		GameWorld.Frames(2);
		coins.UseCoins();
		Assert.True(GameWorld.Until(() => SceneModel<GachaResultsController.Model>() != null));
		Assert.Equal((string)GameWorld.ServerUser()["tutorialHeroId"], SceneModel<GachaResultsController.Model>().cardId);
		Assert.True(HasHero(SceneModel<GachaResultsController.Model>().cardId));
	}

	[Fact]
	public void ApStoreListsTheApPacks()
	{
		Online();
		var row = new GameObject("row");
		Wire(row.AddComponent<ApPackItemController>());
		StandIn.RegisterPrefab("Test/ApPackRow", row);
		PopupManager.ShowPopup(SceneRegistry.Scene.StoreApPointsPopup);
		var popup = Screen<StoreApPopupController>();
		// The scroll list is added to the popup's object alongside a Camera, and it gets the
		// registered row as its template and a fresh items node.
		popup.itemPackScrollableList = popup.gameObject.AddComponent<Camera>().gameObject.AddComponent<ScrollableList>();
		popup.itemPackScrollableList.rowPrefab = row.transform;
		popup.itemPackScrollableList.itemsNode = new GameObject("items");
		GameWorld.Frames(3);
		var titles = popup.itemPackScrollableList.GetRowInstances().Select(r => r.GetComponent<ApPackItemController>().title.text);
		// The rows must list exactly the two AP packs, in this order.
		Assert.Equal(new[] { "AP pack", "Big AP pack" }, titles);
	}
}
