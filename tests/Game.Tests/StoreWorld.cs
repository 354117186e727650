namespace GameTests;

using System;
using System.Reflection;
using UnityEngine;
using Xunit;

// The store and gacha screens built in code as their scenes hold them, for a signed-in player past
// the tutorial; the Mobage bank answers unpaid unless a test sets it to pay.
static class StoreWorld
{
	public static UserProfile Profile
	{
		get { return Singleton<UserProfileManager>.instance.userProfile; }
	}

	public static void Online(bool pastTutorial = true)
	{
		Mobage.BankDebit.StandInPayForTests = false;
		GameWorld.Login();
		while (PopupManager.PopupCount > 0) PopupManager.DestroyPopup(PopupManager.CurrentPopupDM);
		SceneTransitionManager.PopToScene(SceneRegistry.Scene.MainMenuScene);
		Mobage.SocialService.balance = 0;
		CurrentGame.instance.LoadingLock = CurrentGame.instance.longLock = false;
		// Past the tutorial and the post-tutorial, on the server too.
		if (!pastTutorial) return;
		int steps = 0;
		SessionManager.instance.NextStepTutorial("tutorialDone", r => steps++);
		SessionManager.instance.NextStepPostTutorial("_END", r => steps++);
		GameWorld.Until(() => steps == 2);
	}

	// A scene object: its controller with a widget for each widget field, set before Awake.
	public static T Screen<T>() where T : MonoBehaviour
	{
		return GameWorld.Screen<T>();
	}

	// The engine's and NGUI's widgets named by public fields (the game's own parts are set by the tests).
	public static void Wire(Component c)
	{
		GameWorld.Wire(c, 0);
	}

	// A card of the gacha menu, of the menu item of the given type.
	public static GachaElement Card(string type)
	{
		var card = Screen<GachaElement>();
		card.gachaItem = DataModel.current.GachaMenu.Find(i => i.Type == type);
		card.countDownGacha = card.timerButtonObj.AddComponent<UILabel>().gameObject.AddComponent<TimerController>();
		return card;
	}

	// The gacha results scene's objects: the crane's camera and the drawn hero's picture.
	public static GachaResultsController Reveal()
	{
		var reveal = GameWorld.Screen<GachaResultsController>(null, false);
		reveal.factorZ = 1;
		reveal.sceneCamera.gameObject.AddComponent<Camera>();
		ScreensWorld.Picture(reveal.hero.AddComponent<RenderCharacterController>());
		reveal.gameObject.SetActive(true);
		return reveal;
	}

	// The crane's animation: it lowers the rope and lets the hero go.
	public static void LowerCrane(GachaResultsController reveal)
	{
		reveal.ropeKrane.transform.localPosition = new Vector3(0, 0.5f, -1);
		reveal.kraneAnimationPath.transform.localPosition = new Vector3(0, -0.05f, 0);
		GameWorld.Frames(2);
	}

	public static T SceneModel<T>() where T : SceneModel
	{
		return SceneTransitionManager.CurrentSceneDM as T;
	}

	public static string PopupTitle
	{
		get { return (PopupManager.CurrentPopupDM as StandardPopupDataModel)?.title; }
	}

	public static int ServerAp()
	{
		return (int)GameWorld.ServerUser()["profile"]["apAmount"];
	}

	public static bool HasHero(string id)
	{
		foreach (LitJson.JsonData hero in GameWorld.ServerUser()["profile"]["heroes"]) if ((string)hero["_id"] == id) return true;
		return false;
	}

	public static int ServerHeroes()
	{
		return GameWorld.ServerUser()["profile"]["heroes"].Count;
	}
}
