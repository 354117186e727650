namespace GameTests;

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

// The meta game's screens built in code as their scenes and prefabs hold them, for a fresh guest
// past the tutorial.
static class ScreensWorld
{
	public static UserProfile Profile
	{
		get { return Singleton<UserProfileManager>.instance.userProfile; }
	}

	public static string PopupTitle
	{
		get { return (PopupManager.CurrentPopupDM as StandardPopupDataModel)?.title; }
	}

	public static string Scene
	{
		get { return StandIn.LoadedScenes.LastOrDefault(); }
	}

	// The player presses the back key.
	public static void Back()
	{
		Input.SetKey(KeyCode.Escape, true);
		GameWorld.Frames(1);
		Input.SetKey(KeyCode.Escape, false);
	}

	public static void Online()
	{
		GameWorld.Login();
		while (PopupManager.CurrentPopupDM != null) PopupManager.DestroyPopup(PopupManager.CurrentPopupDM);
		// A move ends the transition a reset may have cut short; the player starts on the region list.
		SceneTransitionManager.PopToScene(SceneRegistry.Scene.RegionSelectionScene);
		GameWorld.Frames(2);
		Profile.tutorialState = UserProfile.TutorialState.tutorialDone;
		Profile.postTutorialState = PostTutorialState.Step._END;
		TutorialState.Init();
		CurrentGame.instance.LoadingLock = CurrentGame.instance.longLock = false;
		CurrentGame.instance.currentRegionDefinition = new RegionDefinition(DataModel.current.Regions[0]);
		Art();
	}

	// The characters' art: a Spine model with the animations the screens play.
	public static void Art()
	{
		byte[] json = System.Text.Encoding.UTF8.GetBytes("{\"animations\":{\"idle\":{},\"drag\":{},\"special\":{},\"run\":{}}}");
		var skeleton = (TextAsset)Activator.CreateInstance(typeof(TextAsset), BindingFlags.NonPublic | BindingFlags.Instance, null, new object[] { "skeleton", json }, null);
		foreach (string art in DataModel.current.Heroes.Values.Select(h => h.AssetName).Concat(DataModel.current.Enemies.Values.Select(e => e.AssetName)))
		{
			Prefab(art).AddComponent<SkeletonAnimation>().skeletonDataAsset = new SkeletonDataAsset { skeletonJSON = skeleton };
		}
	}

	// A scene object: its controller with the widgets its fields name, set before Awake.
	public static T Screen<T>(Action<T> setUp = null) where T : MonoBehaviour
	{
		return GameWorld.Screen(depth: 2, setUp: setUp);
	}

	// A prefab kept out of the scene (registered under the Resources path when one is given).
	public static GameObject Prefab(string path, params Type[] types)
	{
		var go = new GameObject(path ?? "prefab");
		foreach (Type t in types) Wire(go.AddComponent(t), 1);
		StandIn.RegisterPrefab(path ?? "Test/" + Guid.NewGuid(), go);
		return go;
	}

	public static GameObject Child(GameObject parent, string name)
	{
		return GameWorld.Child(parent, name);
	}

	// Engine and NGUI widgets, and the game's own parts down to depth, for fields still unset.
	public static void Wire(Component c, int depth)
	{
		GameWorld.Wire(c, depth);
	}

	public static LitJson.JsonData ServerProfile
	{
		get { return GameWorld.ServerUser()["profile"]; }
	}

	// A scrolling list of the screen, as its scene holds it, making rows from the prefab.
	public static T List<T>(Component screen, Transform row) where T : ScrollableList
	{
		GameObject go = Child(screen.gameObject, typeof(T).Name);
		go.AddComponent<Camera>().orthographicSize = 1000;
		T list = go.AddComponent<T>();
		list.rowPrefab = row;
		Wire(list, 0);
		return list;
	}

	// The region map scene of the current region, a few frames on.
	public static MainMenuSceneController Map()
	{
		var menu = MapScene();
		GameWorld.Frames(3);
		return menu;
	}

	// The region map scene's objects, with the map art of region R001.
	public static MainMenuSceneController MapScene()
	{
		GameObject map = Prefab("Maps/R001");
		GameObject marks = Child(map, "Levels");
		for (int level = 1; level <= 5; level++) Child(marks, "Level_" + level);
		Transform flag = Prefab(null, typeof(GoToMiniGameSceneButtonController)).transform;
		FlagMarkerController marker = flag.GetComponent<GoToMiniGameSceneButtonController>().flagMarker;
		marker.flagPassed.AddComponent<Animator>();
		marker.flagPending.AddComponent<Animator>();
		var menu = Screen<MainMenuSceneController>(c =>
		{
			c.LevelPrefab = flag;
			c.myCamera = Child(Child(c.gameObject, "UIRoot").AddComponent<UIRoot>().gameObject, "Camera").AddComponent<Camera>();
			c.panelCollider = Child(c.gameObject, "Panel").AddComponent<BoxCollider>();
			c.panelCollider.gameObject.AddComponent<UIPanel>();
		});
		return menu;
	}

	// The team management scene's objects: five team slots and the hero list with its rows.
	public static TeamManagementController TeamScene()
	{
		Transform item = Prefab(null, typeof(HeroListItem)).transform;
		item.gameObject.AddComponent<Animator>();
		GameObject row = Prefab(null);
		row.AddComponent<HeroRow>().heroItemPrefab = item;
		var team = Screen<TeamManagementController>(c =>
		{
			c.currentTeam = Child(c.gameObject, "currentTeam");
			for (int i = 0; i < 5; i++)
			{
				var member = Child(c.currentTeam, "member" + i).AddComponent<TeamMemberController>();
				member.idMember = i;
				member.gameObject.AddComponent<BoxCollider>();
				Wire(member, 1);
			}
			c.deckList = List<CenteredScrollableList>(c, row.transform);
		});
		// The lesson's hero is the one it picks from the list.
		team.tutorialHeroListItem = null;
		return team;
	}

	// The hero profile scene's objects: the list of the deck's heroes, each item with its stat
	// buttons and bars.
	public static HeroProfileSceneController HeroProfileScene()
	{
		var item = Prefab(null, typeof(HeroProfileItemController)).GetComponent<HeroProfileItemController>();
		foreach (GameObject button in new[] { item.strengthButton, item.agilityButton, item.intelligenceButton })
		{
			button.AddComponent<UIButton>();
			Wire(button.AddComponent<AddAPButton>(), 0);
			button.GetComponent<AddAPButton>().controllerHero = item;
			button.GetComponent<AddAPButton>().apType = (AddAPButton.APType)Array.IndexOf(new[] { item.strengthButton, item.agilityButton }, button);
		}
		foreach (ArrayScriptHeroProfile bar in new[] { item.strengthArray, item.agilityArray, item.LuckArray })
		{
			bar.SpriteList = Enumerable.Range(0, 5).Select(i => Child(bar.gameObject, "point" + i).AddComponent<UISprite>()).ToArray();
		}
		return Screen<HeroProfileSceneController>(c => c.list = List<ScrollableList>(c, item.transform));
	}

	// The deck management scene's objects: the deck list, its rows and their hero slots.
	public static DeckManagementController DeckScene()
	{
		GameObject slot = Prefab(null, typeof(DeckHeroItemController));
		Picture(slot.GetComponent<DeckHeroItemController>().hero);
		GameObject row = Prefab(null, typeof(DeckListItemController));
		row.GetComponent<DeckListItemController>().singleHeroPrefab = slot.transform;
		return Screen<DeckManagementController>(c => c.decksList = List<CenteredScrollableList>(c, row.transform));
	}

	// The victory popup's objects, with its trophy prefab; its main panel shows once it is filled.
	public static VictoryRewardsController VictoryScene()
	{
		StandIn.RegisterPrefab("VictoryTrophyItem", Prefab(null, typeof(TrophyPopupItemController)));
		return Screen<VictoryRewardsController>(c =>
		{
			Picture((c.princess = Child(c.gameObject, "princess")).AddComponent<RenderCharacterController>());
			c.reward = Child(c.gameObject, "reward").AddComponent<UIPanel>();
			Wire(c.reward.gameObject.AddComponent<RewardSpriteControler>(), 0);
			c.mainVictoryPanel = Child(c.gameObject, "main");
			c.mainVictoryPanel.SetActive(false);
		});
	}

	// The pre-battle scene's objects, with the enemy picture prefab.
	public static PreBattleEnemiesController PreBattleScene()
	{
		GameObject render = Prefab(null, typeof(RenderCharacterController));
		Picture(render.GetComponent<RenderCharacterController>());
		Child(render, "Render");
		var screen = Screen<PreBattleEnemiesController>(c => c.renderPanelPrefab = render);
		screen.next.AddComponent<UIButton>();
		return screen;
	}

	// Console lines (the engine's log: URLs opened, quitting) written by the action and the frames
	// after it, until one holds the text.
	public static string Log(Action action, string until)
	{
		return GameWorld.Log(action, until);
	}

	// The game talking to a second backend stand-in started with its maintenance switch.
	public static void Maintenance(Action during)
	{
		int port = GameWorld.FreePort();
		Process server = GameWorld.Server(port, "--maintenance");
		AppConfig.tdServer = "http://127.0.0.1:" + port;
		try
		{
			during();
		}
		finally
		{
			AppConfig.tdServer = GameWorld.Url;
			server.Kill();
		}
	}

	// A character picture as the screens' prefabs hold it: its widgets, but not the shop's cost,
	// deck-cost, AP and skill ones.
	public static RenderCharacterController Picture(RenderCharacterController picture)
	{
		Wire(picture, 0);
		picture.costObject = picture.deckCostObject = picture.ApIcon = null;
		picture.skillIcon = null;
		return picture;
	}
}
