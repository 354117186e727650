namespace GameTests;

using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using Xunit;

// The battle's jobs, played frame by frame on quest R001L01 of the backend's configuration: a 10x8
// map whose road runs from SPAWNPOINT1 (0,6) east along z=6, down x=7 and west along z=2 to the
// princess at (2,2); three waves of two subwaves of three enemies (Goblin: 30 HP, 10 coins, 10
// damage to the princess); 450 starting coins (what the tutorial's lessons spend); the player's deck
// holds the Knight (100 coins) and the Archer (200).
public class BattleTests
{
	static EnemyEntity FirstEnemy()
	{
		EnemyEntity found = null;
		BattleWorld.Until(() => (found = Object.FindObjectOfType<EnemyEntity>()) != null, 900);
		return found;
	}

	[Fact]
	public void BattleStarts()
	{
		BattleWorld.Battle();
		Assert.Equal(10, Scenario.instance.gridWidth);
		Assert.Equal("2,2", Scenario.instance.princessSpawnPoint.x + "," + Scenario.instance.princessSpawnPoint.z);
		Point spawn = Scenario.instance.spawnPoints["SPAWNPOINT1"];
		List<Vector2> path = PathFinderAdaptor.GetPath(spawn, Scenario.instance.princessSpawnPoint, false, true, true, 2);
		Assert.Equal(new Vector2(2.5f, 2.5f), path[path.Count - 1]);
		Assert.Equal(16, path.Count);
		Assert.Equal(100f, EntityFactory.instance.princessEntity.currentHp);
		Assert.Equal(450, Wallet.instance.coins);
		Assert.Equal(new[] { Config.Knight, Config.Archer }, TowerButtonsUI.instance.buttons.ConvertAll(b => b.tdef.templateId));
		EnemyEntity enemy = FirstEnemy();
		Assert.Equal(spawn.x, enemy.positionPoint.x);
		Assert.Equal(spawn.z, enemy.positionPoint.z);
	}

	// Enemies of one kind asked of the pool in one frame, as a subwave's spawns may be, are all
	// handed out: a queue emptied by one take is filled again for the next.
	[Fact]
	public void ThePoolHandsOutEveryEnemyAskedForInOneFrame()
	{
		BattleWorld.Battle();
		EntityDefinition goblin = Singleton<EntityDefinitionFactory>.instance.entityDefinitions[Config.Goblin];
		var taken = new HashSet<Entity>();
		for (int i = 0; i < 20; i++) taken.Add(EntityPool.instance.GetEntity(goblin, Level.instance.characterContainer, Scenario.instance.spawnPoints["SPAWNPOINT1"]));
		Assert.Equal(20, taken.Count);
	}

	[Fact]
	public void EnemiesWalkToThePrincessHurtHerAndTheBattleIsLost()
	{
		BattleWorld.Battle();
		EnemyEntity enemy = FirstEnemy();
		Vector2 start = enemy.position2D;
		BattleWorld.Seconds(2);
		Assert.True(enemy.position2D.x > start.x + 1.5f);
		PrincessEntity princess = EntityFactory.instance.princessEntity;
		BattleWorld.Until(() => princess.currentHp < 100, 1800);
		Assert.Equal(90f, princess.currentHp);
		Assert.True(enemy == null && Wallet.instance.coins == 450);
		BattleWorld.Until(() => MinigameManager.instance.playerLost, 3000);
		Assert.Equal(0f, princess.currentHp);
	}

	[Fact]
	public void HeroIsPaidForOnABuildableTileAndRefusedOnARoadOrWithoutCoins()
	{
		BattleWorld.Battle();
		Assert.Null(BattleWorld.Place(4, 6, 0));
		Assert.Equal(450, Wallet.instance.coins);
		TowerEntity knight = BattleWorld.Place(6, 5, 0);
		Assert.Equal(350, Wallet.instance.coins);
		Assert.Same(knight, Scenario.instance.GetTile(new Point(6, 5)).occupantEntity);
		Wallet.instance.Withdraw(251);
		Assert.Null(BattleWorld.Place(5, 5, 0));
		Assert.Equal(99, Wallet.instance.coins);
	}

	[Fact]
	public void TowerAttacksAnEnemyInRangeUntilItDiesAndItsCoinsArePaid()
	{
		BattleWorld.Battle();
		TowerEntity knight = BattleWorld.Place(6, 5, 0);
		var lost = new Dictionary<EnemyEntity, float>();
		EnemyEntity killed = null;
		BattleWorld.Until(() =>
		{
			foreach (EnemyEntity e in Level.instance.characterContainer.GetComponentsInChildren<EnemyEntity>())
			{
				if (lost.ContainsKey(e)) continue;
				EnemyEntity enemy = e;
				lost[e] = 0;
				e.onModifiedHp += (delta, flag) => lost[enemy] -= delta;
				e.onEnemyDead += dead => killed = dead.wasSelfDestroyed ? killed : dead;
			}
			return killed != null;
		}, 3000);
		Assert.Equal(30f, lost[killed]);
		Assert.Same(knight, killed.attacker);
		Assert.Equal(350 + 10 * MinigameManager.instance.nKills, Wallet.instance.coins);
	}

	// On a phone whose language writes decimals with a comma, as the stored "0.5" sell factor is not.
	[Fact]
	public void TowerIsUpgradedAndSold()
	{
		CultureInfo comma = (CultureInfo)CultureInfo.InvariantCulture.Clone();
		comma.NumberFormat.NumberDecimalSeparator = ",";
		comma.NumberFormat.NumberGroupSeparator = ".";
		CultureInfo.CurrentCulture = comma;
		BattleWorld.Battle();
		TowerEntity knight = BattleWorld.Place(6, 5, 0);
		Wallet.instance.Deposit(100);
		float hp = knight.hp;
		InputManager.instance.selectedEntity = knight;
		UIManager.instance.OnUpgradeTower();
		Assert.Equal(1, knight.actualStage);
		Assert.Equal(400, Wallet.instance.coins);
		Assert.True(knight.hp > hp);
		Assert.Equal(knight.hp, knight.currentHp);
		InputManager.instance.selectedEntity = knight;
		UIManager.instance.OnSellTower();
		Assert.Equal(400 + 75, Wallet.instance.coins);
		BattleWorld.Seconds(0.1f);
		Assert.True(knight == null);
		Assert.True(Scenario.instance.GetTile(new Point(6, 5)).isFree);
	}

	// The player presses and releases the marker where the UI camera draws it; the tutorial's
	// dialog calls the wave itself.
	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void CallingAWaveEarlyPaysItsReward(bool pressed)
	{
		BattleWorld.Battle();
		WaveMarkerDisplay marker = null;
		BattleWorld.Until(() => (marker = Object.FindObjectOfType<WaveMarkerDisplay>()) != null);
		if (pressed)
		{
			Input.mousePosition = InputManager.instance.uiCamera.WorldToScreenPoint(marker.myCollider.transform.position);
			Input.SetKey(KeyCode.Mouse0, true);
			StandIn.Tick(1f / 30f);
			UICamera.Notify(marker.gameObject, "OnPress", true);
			Input.SetKey(KeyCode.Mouse0, false);
			UICamera.Notify(marker.gameObject, "OnPress", false);
		}
		else marker.ForceSpawnWave();
		// The wave's 100 coins scaled by the 3 s marker time left, called at once, paid once for its two
		// markers.
		Assert.InRange(Wallet.instance.coins, 450 + 97, 450 + 100);
		BattleWorld.Until(() => Level.instance.currentWaveNum == 2, 60);
	}

	// Every enemy on the map beaten; R002L01's Kraken only once more than its 12 counted are dead.
	static void BeatTheEnemiesTheKrakenPast12()
	{
		foreach (EnemyEntity e in Level.instance.characterContainer.GetComponentsInChildren<EnemyEntity>())
		{
			if (!(e is NPCEnemyEntity) || Level.instance.currentLevelDeadEnemies > 12) e.ApplyDamage(e.currentHp);
		}
	}

	// R002L01's last wave is infinite: it comes again past the 12 enemies pooled for both waves, as
	// long as the Kraken lives; killed then, the quest is won once the enemies counted are dead.
	[Fact]
	public void TheInfiniteWaveComesAgainUntilTheKrakenDies()
	{
		BattleWorld.Battle("R002L01");
		BattleWorld.Until(() =>
		{
			BeatTheEnemiesTheKrakenPast12();
			return MinigameManager.instance.playerWon;
		}, 3000);
		// The first wave and four passes of the infinite one: the Kraken died during the second.
		Assert.Equal(30, Level.instance.currentLevelDeadEnemies);
	}

	[Fact]
	public void PauseAndFastForwardChangeGameTime()
	{
		BattleWorld.Battle();
		float t = MiniGameRealTime.instance.time;
		UIManager.instance.OnFastForwardButton();
		BattleWorld.Seconds(1);
		Assert.Equal(t + 2, MiniGameRealTime.instance.time, 1);
		UIManager.instance.OnPauseButton();
		t = MiniGameRealTime.instance.time;
		BattleWorld.Seconds(1);
		Assert.Equal(t, MiniGameRealTime.instance.time);
		UIManager.instance.OnPauseButton();
		UIManager.instance.OnFastForwardButton();
		BattleWorld.Seconds(1);
		Assert.Equal(t + 1, MiniGameRealTime.instance.time, 1);
	}

	[Fact]
	public void WinningTheLastWaveEndsTheQuestOnTheServerWithItsTrophies()
	{
		BattleWorld.Battle();
		BattleWorld.Until(() =>
		{
			foreach (EnemyEntity e in Level.instance.characterContainer.GetComponentsInChildren<EnemyEntity>()) e.ApplyDamage(e.currentHp);
			return MinigameManager.instance.playerWon && MinigameManager.instance.listEarnedRewards.Count > 0;
		}, 3000, 1);
		LitJson.JsonData progress = BattleWorld.ServerUser["profile"]["questsProgress"][0];
		Assert.Equal("R001L01", (string)progress["_id"]);
		Assert.Equal("[\"bronze\",\"silver\",\"gold\"]", progress["earnTrophies"].ToJson());
		Assert.Equal(18, MinigameManager.instance.nKills);
	}

	// A lost battle goes on after a continue; in R002L01, lost once the Kraken is dead and the
	// infinite wave's last pass has come, its enemies are still to beat.
	[Theory]
	[InlineData("R001L01")]
	[InlineData("R002L01")]
	public void ALostBattleContinuesWithAnItem(string questId)
	{
		BattleWorld.Battle(questId);
		BattleWorld.Until(() =>
		{
			if (questId == "R001L01" || !Level.instance.HasPendingWaves()) return true;
			BeatTheEnemiesTheKrakenPast12();
			return false;
		}, 3000);
		PrincessEntity princess = EntityFactory.instance.princessEntity;
		princess.ApplyDamage(1000);
		Assert.True(MinigameManager.instance.playerLost);
		MinigameManager.instance.continueButtonAction();
		// The continue frame, played to its end.
		((ContinueFrameSceneController.ContinueFrameModel)PopupManager.CurrentPopupDM)._cb();
		BattleWorld.ClosePopups();
		BattleWorld.Until(() => MinigameManager.instance.isContinue, 600, 1);
		Assert.False(MinigameManager.instance.playerLost);
		Assert.False(MinigameManager.instance.isGameFinished);
		Assert.Equal(100f, princess.currentHp);
		BattleWorld.Until(() => (int)BattleWorld.ServerUser["profile"]["continueItems"] == 0, 2000, 5);
	}

	[Fact]
	public void ARetreatCountsAsALoss()
	{
		BattleWorld.Battle();
		BattleWorld.Until(() => (string)BattleWorld.ServerUser["questInProgress"] == "R001L01", 2000, 5);
		MinigameManager.instance.Retreat();
		((StandardPopupDataModel)PopupManager.CurrentPopupDM).rightAction();
		BattleWorld.ClosePopups();
		new GameObject("LoadingPopUPScene").AddComponent<LoadingPopupController>();
		BattleWorld.Until(() => (string)BattleWorld.ServerUser["questInProgress"] == "", 2000, 5);
		Assert.Equal(0, BattleWorld.ServerUser["profile"]["questsProgress"].Count);
		BattleWorld.Until(() => StandIn.LoadedScenes.Contains(SceneRegistry.Scene.MainMenuScene.ToString()), 2000, 5);
	}
}
