namespace GameTests;

using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;

// The battle scene as the Unity scene and prefabs hold it, built in code, for a new player past the
// tutorial signed in to the backend stand-in (GameWorld).
static class BattleWorld
{
	static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

	// The player as the backend keeps it.
	public static LitJson.JsonData ServerUser
	{
		get { return GameWorld.ServerUser(); }
	}

	// The player's way of placing a hero of the deck's button: a preview put on the tile, then
	// bought there. Null when refused.
	public static TowerEntity Place(int x, int z, int button)
	{
		TowerEntity tower = Arsenal.instance.CreatePreviewTower(TowerButtonsUI.instance.buttons[button].tdef);
		if (tower == null) return null;
		tower.position2D = VectorUtils.GetPosition2D(Grid.TileCoordToWorldPos(x, z));
		if (Arsenal.instance.BuyTower(tower)) return tower;
		UnityEngine.Object.Destroy(tower.gameObject);
		return null;
	}

	// A hero of the deck's button bought on the tile, with no regeneration (so HP changes show).
	public static TowerEntity Hero(int x, int z, int button = 0)
	{
		Wallet.instance.Deposit(200);
		TowerEntity tower = Place(x, z, button);
		tower.towerEntityDefinition.factorList["HPRegen"] = 0;
		return tower;
	}

	// An enemy of the configuration put on the tile, standing still, with the definition its kind
	// shares in waves.
	public static EnemyEntity Enemy(string id, int x, int z)
	{
		EnemyEntity e = (EnemyEntity)EntityFactory.instance.CreateEntity(Singleton<EntityDefinitionFactory>.instance.entityDefinitions[id], Level.instance.characterContainer, new Point(x, z));
		e.speedFactor = 0;
		return e;
	}

	// The configuration's skill added to the entity (with the target an on-hit trigger was given).
	public static Skill AddSkill(Entity executer, string id, CharacterEntity target = null)
	{
		Skill skill = executer.skills.AddComponent<Skill>();
		skill.executerEntity = executer;
		skill.Init(DataModel.current.Skills[id]);
		if (skill.trigger is OnHitTriggerSkillComponent) ((OnHitTriggerSkillComponent)skill.trigger).target = target;
		return skill;
	}

	public static InteractiveEntity Interactive(string type)
	{
		return InteractiveEntityFactory.instance.interactiveEntities.Find(e => e.getType() == type);
	}

	// A new player, past the tutorial, signed in.
	public static void Online()
	{
		SceneTransitionManager.ClearHistory();
		ClosePopups();
		GameWorld.Login();
		bool done = false;
		Singleton<SessionManager>.instance.NextStepTutorial(UserProfile.TutorialState.tutorialDone.ToString(), r => done = true);
		Until(() => done, 2000, 5);
	}

	// Runs frames until done: at most that many, or, waiting ms between them for the server's
	// answers, for as long as the backend may take.
	public static void Until(Func<bool> done, int frames = 600, int ms = 0)
	{
		System.Diagnostics.Stopwatch watch = System.Diagnostics.Stopwatch.StartNew();
		for (int i = 0; !done() && (ms == 0 ? i < frames : watch.Elapsed.TotalSeconds < GameWorld.Patience); i++)
		{
			StandIn.Tick(1f / 30f);
			System.Threading.Thread.Sleep(ms);
		}
		if (!done()) throw new TimeoutException("condition not reached");
	}

	public static void Seconds(float s)
	{
		for (float t = 0; t < s; t += 1f / 30f) StandIn.Tick(1f / 30f);
	}

	// Builds the battle scene for the quest and runs frames until its first wave is scheduled.
	public static void Battle(string questId = "R001L01")
	{
		Online();
		var profile = Singleton<UserProfileManager>.instance.userProfile;
		Singleton<CurrentGame>.instance.currentRegionDefinition = new RegionDefinition(DataModel.current.Regions[0]);
		Singleton<CurrentGame>.instance.currentLevelDefinition = new LevelDefinition(questId);
		SceneTransitionManager.PushToScene(SceneRegistry.Scene.MiniGameScene, new MiniGameSceneController.Model { levelId = questId, activeDeck = profile.currentDeck, activeSpells = new List<SpecialPowerDefinition>(profile.spells.Values) });
		StandIn.Tick(1f / 30f);
		Layout();
		Until(() => Level.instance.currentWaveNum == 1);
		// The player closes the quest's dialog (R001L01 has one), shown once the first wave is under way.
		Until(() => PopupManager.PopupCount > 0 || questId != "R001L01");
		ClosePopups();
	}

	// The battle scene's objects, with the prefabs and art they name.
	public static void Layout()
	{
		Prefabs();
		GameObject game = new GameObject("Game");
		new GameObject("Characters").transform.parent = Child(game, "Entities").transform;
		new GameObject("Previews").transform.parent = game.transform.Find("Entities");
		foreach (Type t in new[] { typeof(Wallet), typeof(Grid), typeof(PathFinder), typeof(Level), typeof(Scenario), typeof(EntityFactory), typeof(PlayerDisplayFactory),
			typeof(InteractActionFactory), typeof(RangeDetectorComponentFactory), typeof(InteractiveEntityFactory), typeof(ObstacleFactory), typeof(SkillFactory),
			typeof(StatusFactory), typeof(StatusDefinitionFactory), typeof(SpecialPowerFactory), typeof(EntityParticleFactory), typeof(ScenarioFactory), typeof(Arsenal),
			typeof(PathIndicatorFactory), typeof(WaveMarkerUI), typeof(TowerButtonsUI), typeof(SpecialPowerUI), typeof(Director), typeof(InputManager), typeof(UIManager),
			typeof(NewEnemyNotificationUI), typeof(MinigameManager), typeof(MiniGameSceneController) })
		{
			Scene(t);
		}
		ScenarioFactory.instance.tileParent.gameObject.AddComponent<BoxCollider>();
		Child(Director.instance.gameObject, "CameraShaker").AddComponent<CameraShaker>().duration = 0.3f;
		UIManager.instance.fastForwardSprite.gameObject.AddComponent<Animator>();
		UIManager.instance.playPauseSprite.gameObject.AddComponent<Animator>();
		// NGUI's UI camera sees from 10 units behind its UI plane.
		InputManager.instance.uiCamera.nearClipPlane = -10;
		Wire(UIManager.instance.statusPrincess.AddComponent<PrincessStatusController>(), 1);
		MinigameManager.instance.tileTypesTextAsset = Resources.Load<TextAsset>("Definitions/TileTypes");
		Scenario.instance.EntitiesContainer = game.transform.Find("Entities");
		// The map's objects stand with the characters.
		InteractiveEntityFactory.instance.interactiveObjectsContainer = Scenario.instance.EntitiesContainer;
	}

	public static void ClosePopups()
	{
		while (PopupManager.PopupCount > 0) PopupManager.DestroyPopup(PopupManager.CurrentPopupDM);
	}

	// A scene object: its controller with every widget and container its public fields name.
	static void Scene(Type type)
	{
		GameObject go = new GameObject(type.Name);
		go.SetActive(false);
		Component c = go.AddComponent(type);
		Wire(c, 2);
		go.SetActive(true);
	}

	static GameObject Child(GameObject parent, string name)
	{
		var go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go;
	}

	static void Wire(Component c, int depth)
	{
		foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			Type t = f.FieldType;
			object v = f.GetValue(c);
			if ((v is UnityEngine.Object && (UnityEngine.Object)v != null) || (v != null && !(v is UnityEngine.Object)) || typeof(Entity).IsAssignableFrom(t) || t == typeof(SpecialPower) || t.IsAbstract) continue;
			GameObject prefab;
			prefabs.TryGetValue(f.Name, out prefab);
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				// Unity gives a serialized list field an empty list.
				f.SetValue(c, v ?? Activator.CreateInstance(t));
			}
			else if (t == typeof(GameObject))
			{
				f.SetValue(c, prefab ?? Child(c.gameObject, f.Name));
				if (prefab == null && f.Name.StartsWith("button")) ((GameObject)f.GetValue(c)).AddComponent<UIButton>();
			}
			else if (t == typeof(Transform))
			{
				f.SetValue(c, (prefab ?? Child(c.gameObject, f.Name)).transform);
			}
			else if (typeof(Component).IsAssignableFrom(t) && (depth > 0 || !typeof(MonoBehaviour).IsAssignableFrom(t)))
			{
				GameObject go = Child(c.gameObject, f.Name);
				go.SetActive(false);
				Component part = Part(go, t);
				if (part is MeshFilter) Part(go, typeof(MeshRenderer));
				if (typeof(MonoBehaviour).IsAssignableFrom(t)) Wire(part, depth - 1);
				go.SetActive(true);
				f.SetValue(c, part);
			}
		}
	}

	static Component Part(GameObject go, Type t)
	{
		// Unity has no bare Collider: a widget's is a box.
		Component part = go.AddComponent(t == typeof(Collider) ? typeof(BoxCollider) : t);
		if (part is Renderer) ((Renderer)part).material = new Material((Shader)null);
		return part;
	}

	// A prefab, kept out of the scene, with its components wired; the scene's fields of the
	// given names hold it.
	static GameObject Prefab(string path, Type[] types, params string[] fields)
	{
		var go = new GameObject(path);
		StandIn.RegisterPrefab(path, go);
		foreach (Type t in types) Wire(Part(go, t), 1);
		foreach (string f in fields) prefabs[f] = go;
		return go;
	}

	// Art: the given components with a CharacterAssetController and its Spine skeleton.
	static GameObject Art(string path, params Type[] types)
	{
		GameObject go = Prefab(path, new List<Type>(types) { typeof(CharacterAssetController) }.ToArray());
		SkeletonAnimation spine = Child(go, "Spine").AddComponent<SkeletonAnimation>();
		spine.skeletonDataAsset = new SkeletonDataAsset { skeletonJSON = Resources.Load<TextAsset>("Test/Skeleton") };
		return go;
	}

	static void Prefabs()
	{
		// The shell every entity is built in (EntityFactory.entityPrefab).
		GameObject shell = Prefab("Test/Entity", new[] { typeof(EntityPrefabBehaviour) }, "entityPrefab");
		GameObject transformer = Child(shell, "Transformer");
		GameObject collider = Child(Child(transformer, "Colliders"), "MainCollider");
		collider.AddComponent<CapsuleCollider>();
		collider.AddComponent<EntityReference>().entityGameObject = shell;
		GameObject render = Child(transformer, "RenderContainer");
		shell.GetComponent<EntityPrefabBehaviour>().container = render;
		shell.GetComponent<EntityPrefabBehaviour>().renderContainer = render.transform;
		Wire(Child(transformer, "RangeDetector").AddComponent<RangeDetector>(), 0);
		foreach (string name in new[] { "Actions", "Skills", "Statuses" }) Child(shell, name);
		// Character art: a Spine skeleton whose animations (every one the game plays) last 0.5 s.
		string skeleton = Path.Combine(AppContext.BaseDirectory, "Resources", "Test", "Skeleton.json");
		Directory.CreateDirectory(Path.GetDirectoryName(skeleton));
		var animations = new List<string>();
		foreach (string a in Enum.GetNames(typeof(CharacterAssetController.AnimationId))) animations.Add("\"" + a + "\":{\"events\":[{\"time\":0.5}]}");
		File.WriteAllText(skeleton, "{\"skins\":{\"default\":{},\"lv1\":{},\"lv2\":{},\"lv3\":{}},\"animations\":{" + string.Join(",", animations) + "}}");
		foreach (string art in new[] { "Heroes/Knight/Knight", "Heroes/Archer/Archer", "Heroes/Mage/Mage", "Enemies/Goblin", "Enemies/Orc", "Enemies/Bat", "Enemies/Tentacle", "Enemies/m_tentacles/m_tentacles", "Princess/PiratePrincess" })
		{
			Art("Entities/" + art);
		}
		Art("Entities/Interactive/TNT", typeof(TNT));
		Art("Entities/Interactive/Cannon", typeof(Cannon));
		Prefab("Entities/Interactive/Rock", new[] { typeof(Rock) });
		// The spells' prefabs, each with its range detector.
		foreach (GameObject spell in new[] { Art("Spells/Mine", typeof(MineSpecialPower), typeof(MineEntity)), Prefab("Spells/Frenzy", new[] { typeof(FrenzySpecialPower), typeof(UIPanel) }), Prefab("Spells/StickyBomb", new[] { typeof(StickyBombSpecialPower) }) })
		{
			Wire(Child(spell, "RangeDetector").AddComponent<RangeDetector>(), 0);
		}
		Prefab("Test/Interactive", new[] { typeof(InteractiveEntity) }, "interactiveObjectPrefab");
		Prefab("Test/Obstacle", new Type[0], "ObstaclePrefab");
		Prefab("Test/Range", new[] { typeof(RangeDetectorPrefabComponent) }, "rangePrefab");
		Prefab("Test/Tile", new[] { typeof(MeshRenderer) }, "tilePrefab");
		Prefab("Test/PathIndicator", new[] { typeof(PathIndicatorBehaviour) }, "pathIndicatorPrefab");
		Prefab("Test/Hp", new[] { typeof(HpPlayerDisplayItem) }, "HpPlayerDisplayPrefab");
		Prefab("Test/Cooldown", new[] { typeof(CooldownPlayerDisplayItem) }, "CooldownPlayerDisplayPrefab");
		Prefab("Test/Damage", new[] { typeof(DamagePlayerDisplayItem) }, "DamagePlayerDisplayPrefab", "coinAwardText");
		Prefab("Test/Coins", new[] { typeof(CoinAmountPlayerDisplayItem) }, "CoinAmountPlayerDisplayPrefab");
		Prefab("Test/CoinAward", new[] { typeof(CoinAwardFeedBackDisplayItem) }, "CoinAwardFeedbackDisplayPrefab");
		Prefab("Test/Chances", new[] { typeof(ChancesPlayerDisplayItem) }, "MissDisplayPrefab", "BlockedDisplayPrefab", "CriticalDisplayPrefab", "WeakDisplayPrefab");
		Child(Prefab("Test/TowerButton", new[] { typeof(BuyTowerButtonBehaviour), typeof(UIButtonLabel), typeof(UIButtonColor) }, "towerButtonPrefab"), "Price").AddComponent<UILabel>();
		Prefab("Test/WaveMarker", new[] { typeof(WaveMarkerDisplay) }, "waveMarkerDisplayPrefab");
		Prefab("Test/NewEnemy", new[] { typeof(NewEnemyNotificationDisplay) }, "newEnemyNotificationDisplayPrefab");
		Prefab("Test/SpellButton", new[] { typeof(SpecialPowerButtonBehaviour) }, "specialPowerButtonPrefab");
	}
}
