/*
 * Drives one subwave's spawning at runtime. Level creates one SubWave per subwave definition and
 * starts SpawnCoroutine. That coroutine waits the marker time plus the subwave's delay on the
 * mini-game clock, triggers the next wave once per wave key, then spawns each enemy with the
 * subwave's spacing. ForceSpawnAndGetWaveReward lets the player call the wave early: it pays gold
 * for the time left and moves the start time forward. Spawned and rewarded keys are kept in
 * CurrentGame, so all subwaves of a wave share them.
 */
using System.Collections;
using System.Collections.Generic;


public class SubWave
{
	public SubWaveDefinition definition;
	public float startTime;
	public int timeToShowMarker;
	public bool skipTimer;
	public WaveDefinition waveDefiniton;

	private List<string> waveSpawnedIds
	{
		get{ return Singleton<CurrentGame>.instance.waveSpawnedIds; }

	}
	#region lastWaveIdSpawned
	private string lastWaveIdSpawned
	{
		get{ return Singleton<CurrentGame>.instance.lastWaveIdSpawned; }
		set{ Singleton<CurrentGame>.instance.lastWaveIdSpawned = value; }

	}
	#endregion


	/// <summary>
	/// Shared across all subwaves through CurrentGame so a wave pays its early call only once.
	/// </summary>
	private List<string> waveRewardedIds
	{
		get{ return Singleton<CurrentGame>.instance.waveRewardedIds; }
	}

	/// <summary>
	/// The wave's id with the number Level gave it, so each pass of an infinite wave counts as a wave.
	/// </summary>
	private string waveKey;

	public SubWave(SubWaveDefinition _definition, int _timeToShowMarker, WaveDefinition _wave)
	{
		definition = _definition;
		timeToShowMarker = _timeToShowMarker;
		waveDefiniton = _wave;
		waveKey = _wave.id + "#" + DisposableSingleton<Level>.instance.currentWaveNum;
	}

	public void StartSpawnWait()
	{
		DisposableSingleton<Level>.instance.StartCoroutine(SpawnCoroutine());
	}

	#region wave spawn marker calculus
	/// <summary>
	/// The numerator is the marker time still remaining, since startTime was set to start time plus
	/// marker time plus initDelay. For example, maxGold 100, a 10-second marker and 4 seconds left
	/// give 40, clamped to 0..maxGold. Only the first subwave of a wave deposits; the rest return
	/// -1. Either way, the subwave then starts after its own initDelay.
	/// </summary>
	public int ForceSpawnAndGetWaveReward()
	{

		int totalGoldAmount = waveDefiniton.maxGold;

		int resultReward = (int)(totalGoldAmount *
			(startTime - definition.initDelay - Singleton<MiniGameRealTime>.instance.time)
			/ timeToShowMarker);

		resultReward = UnityEngine.Mathf.Clamp(resultReward, 0, totalGoldAmount);

		if (!waveRewardedIds.Contains(waveKey))
		{
			waveRewardedIds.Add(waveKey);
			DisposableSingleton<Wallet>.instance.Deposit(resultReward);
		}
		else
		{
			// this wave was already skipped by click over a further one
			resultReward = -1;
		}

		startTime = Singleton<MiniGameRealTime>.instance.time + definition.initDelay;
		skipTimer = true;

		return resultReward;
	}
	#endregion



	public void ForceSpawn()
	{
		int goldReward = ForceSpawnAndGetWaveReward();
	}



	IEnumerator SpawnCoroutine()
	{
		startTime = Singleton<MiniGameRealTime>.instance.time + timeToShowMarker + definition.initDelay;

		while (Singleton<MiniGameRealTime>.instance.time < startTime)
		{
			yield return 0;
		}

		// Only the first subwave of the wave to start calls SpawnNextWave, so its sibling subwaves
		// do not chain extra waves.
		if (!waveSpawnedIds.Contains(waveKey))
		{
			waveSpawnedIds.Add(waveKey);
			lastWaveIdSpawned = waveDefiniton.id;
			DisposableSingleton<Level>.instance.SpawnNextWave();
		}

		for (int i = 0; i < definition.enemyList.Count; i++)
		{
			// Holds each spawn while the continue animation plays.
			while (DisposableSingleton<MinigameManager>.instance.playingContinueAnimation)
			{
				yield return 0;
			}

			EnemyEntity e = (EnemyEntity)Singleton<EntityPool>.instance.GetEntity(
				Singleton<EntityDefinitionFactory>.instance.entityDefinitions[definition.enemyList[i]],
				DisposableSingleton<Level>.instance.characterContainer,
				DisposableSingleton<Scenario>.instance.spawnPoints[definition.spawnPointId.ToUpper()],
				waveDefiniton);

			e.deadFlag = false;
			e.UpdateTargetPoint();
			// Shifts the enemy by -1, 0 or 1 quarter tile on both axes, so enemies from one spawn
			// point do not sit exactly on top of each other.
			e.tileOffset = UnityEngine.Random.Range(-1, 2) * Grid.TILE_SIZE * 0.25f * UnityEngine.Vector2.one;
			e.position2D += e.tileOffset;
			e.onEnemyDead += DisposableSingleton<Level>.instance.OnEnemyDeadHandler;

			if (!Singleton<UserProfileManager>.instance.userProfile.hasSeenEnemyId(e.entityDefinition.id))
			{
				DisposableSingleton<MinigameManager>.instance.addNewEnemyToNewEnemyList(e.enemyEntityDefinition);
			}

			// The spacing between enemies is measured on the mini-game clock.
			yield return DisposableSingleton<Level>.instance.StartCoroutine(Singleton<MiniGameRealTime>.instance.wait(definition.spawnDelay));
		}
	}
}
