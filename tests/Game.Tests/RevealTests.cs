/*
 * Drives the store's draws against the server that Online sets up, using the StoreWorld helpers
 * imported statically, and checks what the reveal screens show. The gacha test registers Spine art
 * for every hero first, because the drawn hero is not known ahead. The piñata test builds three
 * PinataObjectController objects on the daily gacha scene's boxes and taps them through
 * UICamera.Notify. The hero-coin test fakes a finished quest and opens the reward popup by hand.
 * Spine gives a component a skeleton read from JSON text, Animations writes that JSON's animation
 * list, and Art combines both into a registered prefab.
 */
namespace GameTests;

using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using static StoreWorld;

// The reveals after a draw: the gacha results' crane, the daily piñatas and the hero-coin popup.
public class RevealTests
{
	[Fact]
	public void GachaResultsRevealTheDrawnHero()
	{
		Online();
		// Every hero gets a prefab under its AssetName with the four animations the reveal may
		// play.
		foreach (Hero h in DataModel.current.Heroes.Values) Art(h.AssetName, "idle", "drag", "incapacitated", "special_ability");
		Card("REGULAR").clickOnRegular();
		// The drawn card comes from the server, so Until waits for the results scene's model to
		// appear.
		Assert.True(GameWorld.Until(() => SceneModel<GachaResultsController.Model>() != null));
		string cardId = SceneModel<GachaResultsController.Model>().cardId;
		var reveal = Reveal();
		// Until the animator's heroCreated flag is set, the drawn hero is not yet in the profile
		// and the labels below are not yet checked.
		Assert.True(GameWorld.Until(() => reveal.animator.GetBool("heroCreated")));
		TowerEntityDefinition card = Profile.ownedHeroCards[cardId];
		Assert.True(HasHero(cardId));
		Assert.Equal(Localization.instance.Get(card.localizedName), reveal.cardNameLabel.text);
		Assert.Equal("icon_" + DataModel.current.Heroes[card.templateId].SkillId, reveal.SkillSprite.spriteName);
		Assert.False(reveal.hero.activeSelf);
		// The hero object stays hidden until the crane is lowered, which the two asserts around
		// this call show.
		LowerCrane(reveal);
		Assert.True(reveal.hero.activeSelf);
		Assert.Equal("Continue", reveal.buttonLabel.text);
		// StartsWith, because the instance's name may carry more after the prefab's AssetName.
		Assert.StartsWith(DataModel.current.Heroes[card.templateId].AssetName, reveal.hero.GetComponentInChildren<CharacterAssetController>().name);
		// The revealed hero plays incapacitated, one of the animations Art gave it.
		Assert.Equal("incapacitated", reveal.hero.GetComponentInChildren<SkeletonAnimation>().animationName);
		reveal.OnContinueButton();
		Assert.True(GameWorld.Until(() => ScreensWorld.Scene == "MainMenuScene"));
	}

	[Fact]
	public void DailyPinatasBurstAfterThreeTapsAndShowTheServersGifts()
	{
		Online();
		// The server's AP before the draw; gifts of item ap must add to it.
		int ap = ServerAp();
		Card("FREE").clickOnFreeGacha();
		Assert.True(GameWorld.Until(() => SceneModel<DailyGachaSceneController.Model>() != null));
		var scene = Screen<DailyGachaSceneController>();
		var pinatas = new[] { scene.box1, scene.box2, scene.box3 }.Select(box =>
		{
			// Unity runs Awake and OnEnable of components on an inactive object only once it
			// becomes active, so the box stays off until the controller and both Spine models are
			// wired.
			box.SetActive(false);
			var p = box.AddComponent<PinataObjectController>();
			p.dailyGachaSceneController = scene;
			// The rope model holds just one bone, rope_attach, placed at y -80.
			p.ropeSkeleton = Spine<SkeletonComponent>(box, "{\"bones\":[{\"name\":\"rope_attach\",\"y\":-80}]}");
			// Six empty skins and the three animations the piñata plays, each with one event at
			// 0.5.
			p.dailyGachaSkeleton = Spine<SkeletonAnimation>(box, "{\"skins\":{\"atakactus\":{},\"batpig\":{},\"croc\":{},\"kraken\":{},\"pigulon\":{},\"yeti\":{}},\"animations\":{" + Animations("loop_pinata", "tap", "explode") + "}}");
			Wire(p);
			// Starts inactive, so the last assertion shows the burst turned it on.
			p.pinataExplodeObject.SetActive(false);
			box.SetActive(true);
			return p;
		}).ToArray();
		GameWorld.Frames(2);
		// A tap on another piñata starts the count again.
		foreach (int i in new[] { 0, 0, 1, 0, 0 }) UICamera.Notify(pinatas[i].gameObject, "OnClick", null);
		// Tracing the taps: 0,0 reaches two, the tap on 1 resets the count, and 0,0 reaches two
		// again, so piñata 0 has not burst and shows no amount.
		Assert.Equal("", pinatas[0].amountOfReward.text);
		// A third tap in a row bursts piñata 0; piñatas 1 and 2 then burst after three taps each.
		UICamera.Notify(pinatas[0].gameObject, "OnClick", null);
		foreach (int i in new[] { 1, 1, 1, 2, 2, 2 }) UICamera.Notify(pinatas[i].gameObject, "OnClick", null);
		var gifts = DataModel.current.DailyGachaPacks[SceneModel<DailyGachaSceneController.Model>().dailyGachaPackId].Content;
		// Read in piñata order, each sprite and amount must match the pack's Content in reverse; a
		// gift with ItemId ap and Amount 5 reads "item_ap x5", and the first piñata shows the last
		// gift.
		Assert.Equal(gifts.Select(g => "item_" + g.ItemId + " x" + g.Amount).Reverse(), pinatas.Select(p => p.rewardSprite.spriteName + " " + p.amountOfReward.text));
		// Only gifts whose ItemId is ap add to the server's AP, as amounts summed.
		Assert.Equal(ap + gifts.Where(g => g.ItemId == "ap").Sum(g => g.Amount), ServerAp());
		// The daily scene's model goes away when the scene is left; the burst state is checked
		// after that.
		Assert.True(GameWorld.Until(() => SceneModel<DailyGachaSceneController.Model>() == null));
		Assert.All(pinatas, p => Assert.True(p.pinataExplodeObject.activeSelf && p.rewardAnimator.GetBool("showAnim")));
	}

	[Fact]
	public void HeroCoinsUseButtonOpensTheGachaStore()
	{
		Online();
		// Back from the quest after which the gacha post-tutorial starts (R001L05; the stand-in's
		// map lacks it, so R001L02's data stands in).
		new GameObject("Game").AddComponent<MinigameManager>().levelDefinitionId = "R001L02";
		CurrentGame.instance.currentLevelDefinition = new LevelDefinition("R001L02") { id = "R001L05" };
		// The popup is given one SPECIAL_REWARD of amount 2.
		PopupManager.ShowPopup(new BaseRewardsController.RewardModel { earnRewards = new() { new EarnedReward { type = EarnedReward.SPECIAL_REWARD, amount = 2 } } }, SceneRegistry.Scene.HeroCoinsReward);
		var coins = Screen<HeroCoinsRewardController>();
		// The label's format is set before the frames, since the controller fills {0} with the
		// amount: x{0} becomes x2.
		coins.rewardAmount.text = "x{0}";
		GameWorld.Frames(2);
		Assert.Equal("x2", coins.rewardAmount.text);
		// The back key leaves the choice on screen.
		ScreensWorld.Back();
		Assert.Equal(SceneRegistry.Scene.HeroCoinsReward, PopupManager.CurrentPopupDM.scene);
		coins.UseCoins();
		Assert.True(GameWorld.Until(() => ScreensWorld.Scene == "NewGachaStoreScene"));
		// The store's model records that it was opened from the game.
		Assert.True(SceneModel<GachaStoreSceneController.GachaStoreModel>().comingFromGame);
		// Using the coins also closes the reward popup.
		Assert.Equal(0, PopupManager.PopupCount);
		// On the server the profile's gachaPostTutorialStep moves to GachaPostTutorial1, which
		// arrives later, hence Until.
		Assert.True(GameWorld.Until(() => (string)ScreensWorld.ServerProfile["gachaPostTutorialStep"] == "GachaPostTutorial1"));
	}

	// A Spine model under the object, as the prefabs hold it.
	static T Spine<T>(GameObject parent, string json) where T : SkeletonComponent
	{
		// A child of the given object named after the component type, such as SkeletonAnimation,
		// carries the component.
		var skeleton = ScreensWorld.Child(parent, typeof(T).Name).AddComponent<T>();
		// TextAsset is made by reflection through its non-public constructor taking a name and
		// bytes; here the name is skeleton and the bytes are the JSON in UTF-8.
		skeleton.skeletonDataAsset = new SkeletonDataAsset { skeletonJSON = (TextAsset)System.Activator.CreateInstance(typeof(TextAsset), BindingFlags.NonPublic | BindingFlags.Instance, null, new object[] { "skeleton", System.Text.Encoding.UTF8.GetBytes(json) }, null) };
		return skeleton;
	}

	static string Animations(params string[] names)
	{
		// Each name becomes an animation with one event at 0.5, so Animations("tap", "explode")
		// gives "tap":{"events":[{"time":0.5}]},"explode":{"events":[{"time":0.5}]}.
		return string.Join(",", names.Select(a => "\"" + a + "\":{\"events\":[{\"time\":0.5}]}"));
	}

	// A character's art as its prefab holds it: the asset controller over a Spine model.
	static void Art(string path, params string[] animations)
	{
		var art = new GameObject(path);
		art.AddComponent<CharacterAssetController>();
		Spine<SkeletonAnimation>(art, "{\"animations\":{" + Animations(animations) + "}}");
		// Registered under path, so loading that asset gives this object with its controller and
		// Spine child.
		StandIn.RegisterPrefab(path, art);
	}
}
