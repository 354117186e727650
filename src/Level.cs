/*
 * Runs one level's wave sequence as a scene singleton. ConfigureLevel stores a LevelDefinition,
 * and GetNextWave consumes that definition's wave queue. StartLevel first waits for tutorial
 * steps, the loading popup and any intro dialog, then spawns the first wave. Each SpawnNextWave
 * dequeues a wave, waits its delay on the mini-game clock, builds one SubWave per subwave
 * definition and shows the wave marker. The first of those subwaves to start spawning calls
 * SpawnNextWave again, so waves chain until the queue is empty. OnEnemyDeadHandler counts deaths
 * against the level total plus enemies added by infinite waves, and ends the game once all of them
 * are dead.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Level: DisposableSingleton<Level>
{

	[HideInInspector]
	public Transform characterContainer;

	[HideInInspector]
	public Transform previewContainer;

	/// <summary>
	/// Set by ConfigureLevel. Its waves queue is drained by GetNextWave, so it holds only the waves
	/// still to come.
	/// </summary>
	private LevelDefinition levelDefinition;

	public event System.Action OnWaveSpawn;

	public event System.Action OnLastWaveSpawn;

	public LevelDefinition Definition { get { return levelDefinition; } }

	public Dictionary<string, int[]> preBattleXps = new Dictionary<string, int[]>();
	public List<SpecialPowerDefinition> activeSpells = new List<SpecialPowerDefinition>();
	public Dictionary<string, int> initSpells = new Dictionary<string, int>();
	private SubWave firstSubWave;
	public SubWave actualSubWave;
	/// <summary>
	/// While true, an infinite wave goes back into the queue after each dequeue. stopInfinite
	/// clears it.
	/// </summary>
	public bool allowInfinite = true;
	/// <summary>
	/// Wave count taken at ConfigureLevel, before any dequeue. It is compared with currentWaveNum
	/// to find the last wave.
	/// </summary>
	public int totalWaves;
	/// <summary>
	/// Incremented only when a wave is actually dequeued, so it is the number of waves spawned so
	/// far.
	/// </summary>
	public int currentWaveNum;
	public int currentLevelDeadEnemies;
	public int xpPool;
	public bool isSpawningWave;
	public float currentWaveInitTime;
	/// <summary>
	/// Enemies added by repeated passes of infinite waves. getEnemyAmount adds this to the level's
	/// fixed enemy count.
	/// </summary>
	public int respawnedMobs;
	public bool readyToStart;

	public void Awake()
	{
		// Both paths must exist in the scene: GameObject.Find returns null otherwise, and reading
		// transform then throws.
		characterContainer = GameObject.Find("Game/Entities/Characters").transform;
		previewContainer = GameObject.Find("Game/Entities/Previews").transform;
	}

	public void ConfigureLevel(LevelDefinition def)
	{
		levelDefinition = def;
		totalWaves = def.waves.Count;
	}

	public void StartLevel()
	{
		StartCoroutine(StartLevelCoroutine());
	}

	IEnumerator StartLevelCoroutine()
	{
		if (levelDefinition == null)
		{
			Log.Error("No LevelDefinition set for this level");
			yield break;
		}

		// A tutorial sitting at Quest22 holds the level here until the tutorial reaches Quest27.
		if (Singleton<UserProfileManager>.instance.userProfile.tutorialState != UserProfile.TutorialState.tutorialDone && TutorialState.CurrentStep == TutorialState.Step.Quest22)
		{
			while (TutorialState.CurrentStep != TutorialState.Step.Quest27)
			{
				yield return 0;
			}
		}

		yield return 0;

		LoadingPopupController popUpcontroller = FindObjectOfType<LoadingPopupController>();

		// Unity's overloaded null comparison turns true once the found popup object is destroyed,
		// which ends this wait. If no popup was found, there is no wait.
		while (popUpcontroller != null)
		{
			yield return 0;
		}

		// At Quest1 the intro dialog is shown, and the first wave is held until every popup is
		// closed.
		if (Singleton<UserProfileManager>.instance.userProfile.tutorialState != UserProfile.TutorialState.tutorialDone && TutorialState.CurrentStep == TutorialState.Step.Quest1)
		{
			PopupManager.ShowPopup(DialogsPopupDataModel.ShowSeveralDialogs(DialogsAccessDataModel.GetQuestDialogByEvent("Tutorial1Start", DialogsAccessDataModel.EventDialog.questInProgress)), SceneRegistry.Scene.DialogScene);

			while (PopupManager.PopupCount > 0)
			{
				yield return null;
			}
		}

		SpawnNextWave();

		// Entry 0 is a wave number and entry 1 a delay in seconds before the level's quest dialog.
		// Both zero shows the dialog at once; an empty list shows none.
		List<float> waitForDialogs = DialogsAccessDataModel.GetNumOfWave(levelDefinition.id);

		if (waitForDialogs.Count > 0)
		{
			if (waitForDialogs[0] == 0 && waitForDialogs[1] == 0)
			{
				PopupManager.ShowPopup(DialogsPopupDataModel.ShowSeveralDialogs(DialogsAccessDataModel.GetQuestDialogByEvent(levelDefinition.id, DialogsAccessDataModel.EventDialog.questInProgress)), SceneRegistry.Scene.DialogScene);
			}
			else
			if (waitForDialogs[0] > 0)
			{
				// For example, {3, 0} shows the dialog once currentWaveNum reaches 3.
				yield return StartCoroutine(WaitForWaves(waitForDialogs[0]));
			}
			else
			if (waitForDialogs[1] > 0)
			{
				yield return StartCoroutine(WaitATime(waitForDialogs[1]));
			}
		}
	}

	/// <summary>
	/// Polls every frame, shows the dialog on the first frame currentWaveNum is at least wave, and
	/// then stops.
	/// </summary>
	IEnumerator WaitForWaves(float wave)
	{
		bool waiting = true;

		while (waiting)
		{
			if (currentWaveNum >= wave)
			{
				PopupManager.ShowPopup(DialogsPopupDataModel.ShowSeveralDialogs(DialogsAccessDataModel.GetQuestDialogByEvent(levelDefinition.id, DialogsAccessDataModel.EventDialog.questInProgress)), SceneRegistry.Scene.DialogScene);

				waiting = false;
			}

			yield return 0;
		}
	}

	IEnumerator WaitATime(float seconds)
	{
		// WaitForSeconds runs on Unity's scaled time, not on the mini-game clock the waves use.
		yield return new WaitForSeconds(seconds);
		PopupManager.ShowPopup(DialogsPopupDataModel.ShowSeveralDialogs(DialogsAccessDataModel.GetQuestDialogByEvent(levelDefinition.id, DialogsAccessDataModel.EventDialog.questInProgress)), SceneRegistry.Scene.DialogScene);
	}

	/// <summary>
	/// Returns null once the queue is empty. An infinite wave is re-enqueued as the same object,
	/// with its factors multiplied by the base values from the data, so they compound: a base
	/// FactorHP of 1.5 gives 2.25 on its first spawn and 3.375 on the next. Each pass also adds the
	/// wave's enemies to respawnedMobs, so the death count needed to finish keeps rising.
	/// </summary>
	WaveDefinition GetNextWave()
	{
		if (levelDefinition.waves.Count <= 0)
		{
			return null;
		}

		WaveDefinition waveDef = levelDefinition.waves.Dequeue();

		if (waveDef.isInfinite && allowInfinite)
		{
			waveDef.factorAD *= DataModel.current.Waves[waveDef.id].FactorAD;
			waveDef.factorAS *= DataModel.current.Waves[waveDef.id].FactorAS;
			waveDef.factorBlock *= DataModel.current.Waves[waveDef.id].FactorBlock;
			waveDef.factorCoins *= DataModel.current.Waves[waveDef.id].FactorCoins;
			waveDef.factorDodge *= DataModel.current.Waves[waveDef.id].FactorDodge;
			waveDef.factorHP *= DataModel.current.Waves[waveDef.id].FactorHP;
			waveDef.factorSpeed *= DataModel.current.Waves[waveDef.id].FactorSpeed;
			waveDef.factorXP *= DataModel.current.Waves[waveDef.id].FactorXP;

			levelDefinition.waves.Enqueue(waveDef);
			respawnedMobs += waveDef.GetTotalEnemyCount();
		}

		return waveDef;
	}

	/// <summary>
	/// Stays true while an infinite wave may re-enqueue, and that keeps the level from finishing.
	/// </summary>
	public bool HasPendingWaves()
	{
		return levelDefinition.waves.Count > 0;
	}

	/// <summary>
	/// Called once by StartLevelCoroutine, and afterwards by SubWave when a wave's first subwave
	/// starts spawning. OnWaveSpawn and the UI notification fire even when the queue is empty. Only
	/// a real wave increments currentWaveNum and schedules its marker.
	/// </summary>
	public void SpawnNextWave()
	{

		// Runs before currentWaveNum is incremented, so its wave checks count the waves already
		// spawned.
		sendAnalytics();

		//Tutorial
		if (Singleton<UserProfileManager>.instance.userProfile.tutorialState != UserProfile.TutorialState.tutorialDone)
		{
			// The timed tutorial advance is skipped in four cases: at Quest13 when the second wave
			// is spawning, at Quest12, at Quest112, and for any step after Quest30_2.
			if (TutorialState.CurrentStep != TutorialState.Step.Quest13 || currentWaveNum != 1)
			{
				if (TutorialState.CurrentStep != TutorialState.Step.Quest12 && TutorialState.CurrentStep != TutorialState.Step.Quest112 && TutorialState.CurrentStep <= TutorialState.Step.Quest30_2)
				{
					StartCoroutine(WaitForAdvance(1f));
				}
			}
		}

		if (Singleton<UserProfileManager>.instance.userProfile.tutorialState != UserProfile.TutorialState.tutorialDone)
		{
			if (TutorialState.CurrentStep == TutorialState.Step.Quest32)
			{
				StartCoroutine(WaitForAdvance(1f));
			}
		}

		if (OnWaveSpawn != null)
		{
			OnWaveSpawn();
		}

		WaveDefinition wave = GetNextWave();

		DisposableSingleton<UIManager>.instance.OnWaveSpawned();

		if (wave == null)
		{
			return;
		}

		isSpawningWave = true;
		currentWaveNum++;
		// The random suffix gives each reported wave a distinct id, even across repeated plays of
		// the same level by the same user.
		int rdm = UnityEngine.Random.Range(int.MinValue, int.MaxValue);
		string userWaveId = Singleton<UserProfileManager>.instance.userProfile.getUid() + Singleton<CurrentGame>.instance.currentLevelDefinition.id + rdm.ToString();

		Reporting.NewWave(userWaveId, currentWaveNum.ToString());

		StartCoroutine(prepareSpawnNextWaveMarker(wave));
	}


	/// <summary>
	/// Marks a tutorial analytics step done when the last reported step and the number of spawned
	/// waves match. For example, after step 26 with two waves spawned, it completes step 27.
	/// </summary>
	private void sendAnalytics()
	{
		if (Reporting.GetLastStep() == Reporting.TUT_STEP_4)
		{
			Reporting.StepCompletion(Reporting.TUT_STEP_5);
		}

		if (Reporting.GetLastStep() == Reporting.TUT_STEP_26 && currentWaveNum == 2)
		{
			Reporting.StepCompletion(Reporting.TUT_STEP_27);
		}

		if (Reporting.GetLastStep() == Reporting.TUT_STEP_27 && currentWaveNum == 3)
		{
			Reporting.StepCompletion(Reporting.TUT_STEP_28);
		}

		if (Reporting.GetLastStep() == Reporting.TUT_STEP_28 && currentWaveNum == 4)
		{
			Reporting.StepCompletion(Reporting.TUT_STEP_29);
		}

		if (Reporting.GetLastStep() == Reporting.TUT_STEP_35 && currentWaveNum == 2)
		{
			Reporting.StepCompletion(Reporting.TUT_STEP_36);
		}

		if (Reporting.GetLastStep() == Reporting.TUT_STEP_36 && currentWaveNum == 3)
		{
			Reporting.StepCompletion(Reporting.TUT_STEP_37);
		}

		if (Reporting.GetLastStep() == Reporting.TUT_STEP_37 && currentWaveNum == 4)
		{
			Reporting.StepCompletion(Reporting.TUT_STEP_38);
		}

		if (Reporting.GetLastStep() == Reporting.TUT_STEP_46 && currentWaveNum == 4)
		{
			Reporting.StepCompletion(Reporting.TUT_STEP_47);
		}

		if (Reporting.GetLastStep() == Reporting.TUT_STEP_51)
		{
			Reporting.StepCompletion(Reporting.TUT_STEP_52);
		}
	}

	/// <summary>
	/// Waits the wave's appear delay on the mini-game clock, then creates and starts every SubWave
	/// before the marker is shown, so each subwave's countdown starts at the same moment. The
	/// last-wave event is scheduled only when this is wave number totalWaves.
	/// </summary>
	IEnumerator prepareSpawnNextWaveMarker(WaveDefinition wave)
	{
		float spawnMarkerTime = Singleton<MiniGameRealTime>.instance.time + wave.getDelayInSecsToAppearAfterLastEvent();

		while (Singleton<MiniGameRealTime>.instance.time < spawnMarkerTime)
		{
			yield return 0;
		}

		int timeToShowMarker = wave.getTimeInSecsToShowMarker();
		List<SubWave> subwavesList = new List<SubWave>();

		foreach (SubWaveDefinition subWaveDef in wave.subWaves)
		{
			SubWave subwave = new SubWave(subWaveDef, timeToShowMarker, wave);
			subwave.StartSpawnWait();

			subwavesList.Add(subwave);
		}

		StartCoroutine(SpawnWaveMarker(wave, subwavesList));

		if (currentWaveNum == totalWaves)
		{
			StartCoroutine(triggerLastWaveMarkerAction(timeToShowMarker));
		}

		yield return null;
	}

	IEnumerator triggerLastWaveMarkerAction(int spawnMarkerTime)
	{
		// Waits the marker duration in seconds on the mini-game clock before firing the event.
		float lastWaveMarkerEndTime = Singleton<MiniGameRealTime>.instance.time + spawnMarkerTime;

		while (Singleton<MiniGameRealTime>.instance.time < lastWaveMarkerEndTime)
		{
			yield return 0;
		}

		if (OnLastWaveSpawn != null)
		{
			OnLastWaveSpawn();
		}
	}

	IEnumerator SpawnWaveMarker(WaveDefinition wave, List<SubWave> subwavesList)
	{
		// The marker is held back while the player is in the lost state.
		while (DisposableSingleton<MinigameManager>.instance.playerLost)
		{
			yield return 0;
		}

		DisposableSingleton<WaveMarkerUI>.instance.CreateWaveMarkerDisplay(wave, subwavesList);
		yield return null;
	}

	IEnumerator WaitForAdvance(float delay)
	{
		yield return new WaitForSeconds(delay);
		TutorialState.Advance();
	}

	IEnumerator Tutorial1WaitingToAdvance()
	{
		yield return new WaitForSeconds(0.3f);
		TutorialState.Advance();
	}

	/// <summary>
	/// Called through each spawned enemy's onEnemyDead event. Returns early until the dead count
	/// reaches getEnemyAmount. After that, the game is finished only if three things hold: the
	/// princess entity exists and is alive, every enemy counted by the current game's level
	/// definition is dead, and no wave is queued.
	/// </summary>
	public void OnEnemyDeadHandler(EnemyEntity e)
	{
		DisposableSingleton<MinigameManager>.instance.OnEnemyDeadHandler(e);

		currentLevelDeadEnemies++;

		if (currentLevelDeadEnemies < getEnemyAmount())
		{
			return;
		}

		if (Singleton<UserProfileManager>.instance.userProfile.tutorialState != UserProfile.TutorialState.tutorialDone && TutorialState.CurrentStep == TutorialState.Step.Quest114)
		{
			TutorialState.Advance();
		}

		isSpawningWave = false;

		if (DisposableSingleton<EntityFactory>.instance.princessEntity != null)
		{
			if (!DisposableSingleton<EntityFactory>.instance.princessEntity.deadFlag)
			{
				if (DisposableSingleton<Level>.instance.currentLevelDeadEnemies >= Singleton<CurrentGame>.instance.currentLevelDefinition.getLevelEnemyAmount() && !DisposableSingleton<Level>.instance.HasPendingWaves())
				{
					// Past Quest30, the tutorial moves forward two steps when the level is
					// completed.
					if (Singleton<UserProfileManager>.instance.userProfile.tutorialState != UserProfile.TutorialState.tutorialDone && TutorialState.CurrentStep > TutorialState.Step.Quest30)
					{
						TutorialState.Advance();
						TutorialState.Advance();
					}

					DisposableSingleton<MinigameManager>.instance.OnGameFinished(false);
				}
			}
		}
	}

	public string getLevelId()
	{
		return levelDefinition.id;
	}

	public void stopInfinite()
	{
		allowInfinite = false;
	}

	/// <summary>
	/// The definition's enemy total, fixed at construction, plus every enemy added by infinite
	/// passes. For example, 40 enemies plus a 10-enemy infinite wave dequeued twice gives 60.
	/// </summary>
	public int getEnemyAmount()
	{
		return DisposableSingleton<Level>.instance.levelDefinition.getLevelEnemyAmount() + respawnedMobs;
	}
}
