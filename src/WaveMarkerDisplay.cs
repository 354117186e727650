/*
 * Places an on-screen marker for an upcoming subwave at the view edge near its spawn point, drains
 * its countdown on a bar, and lets the player tap it to call waves early for coins. Every
 * configured marker joins a static list. When one marker's countdown ends, every marker in that
 * list is destroyed, and a tap force-spawns every listed subwave. Configure must run before the
 * first Update, because position tracking reads the subwave. If the level is not yet spawning, a
 * timer spawns the next wave automatically.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WaveMarkerDisplay : MonoBehaviour
{
	/// <summary>
	/// Seconds of MiniGameRealTime that AutoSpawnCoroutine waits before spawning the wave itself.
	/// </summary>
	public const float FIRST_SUBWAVE_APPEARANCE_TIME = 10;

	public GameObject CoinAwardFeedbackDisplayPrefab;
	public GameObject coinAwardText;
	public Transform skullHolder;
	public UISprite barSprite;
	public Collider myCollider;
	public UIPanel panel;
	
	/// <summary>
	/// Shared by all markers: entries are added in Configure and removed on destroy or when a
	/// countdown ends.
	/// </summary>
	static List<WaveMarkerDisplay> waveMarkersList = new List<WaveMarkerDisplay>();
	
	private Vector3 offset;
	private SubWave subwave;
	SubWaveDefinition _subwaveDef;
    bool onPreviewNextWave;
    PopupDataModel model;
    bool _lastDown;
    /// <summary>
    /// While this is true, startCounterToShowNextWavePreview exits at once without opening the
    /// preview.
    /// </summary>
    bool flagDeactivePreviewNextWave = true;

	/// <summary>
	/// During the tutorial, up to and including the BasicBarracks step, the marker is hidden. The
	/// spawn point picks the edge: x of 0, z of 0 and x on the last grid column rotate the marker
	/// by 90, 180 and 270 degrees, and any other point keeps it unrotated. The skull holder turns
	/// back by the same angle so it stays upright, and the offset shifts the tracked point by half
	/// a tile.
	/// </summary>
	public void Configure(SubWave _subwave)
	{
        if(Singleton<UserProfileManager>.instance.userProfile.tutorialState != UserProfile.TutorialState.tutorialDone && TutorialState.CurrentStep <= TutorialState.Step.BasicBarracks)
            gameObject.SetActive(false);

		subwave = _subwave;
		// Spawn point ids are uppercased before the lookup, so the scenario's keys must be
		// uppercase.
		Point spawnPoint = DisposableSingleton<Scenario>.instance.spawnPoints[subwave.definition.spawnPointId.ToUpper()];
		if (spawnPoint.x == 0)
		{
			transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 90));
			skullHolder.localRotation = Quaternion.Euler(new Vector3(0, 0, -90));
			offset = new Vector3(-0.5f * Grid.TILE_SIZE, 0, 0);
		}
		else if (spawnPoint.z == 0)
		{
			transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 180));
			skullHolder.localRotation = Quaternion.Euler(new Vector3(0, 0, -180));
			offset = new Vector3(0, 0, -0.5f * Grid.TILE_SIZE);
		}
		else if (spawnPoint.x == DisposableSingleton<Scenario>.instance.gridWidth - 1)
		{
			transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 270));
			skullHolder.localRotation = Quaternion.Euler(new Vector3(0, 0, -270));
			offset = new Vector3(-0.5f * Grid.TILE_SIZE, 0, 0);
		}
		else
		{
			offset = new Vector3(0, 0, 0.5f * Grid.TILE_SIZE);
		}
		UpdatePosition();
		if (!DisposableSingleton<Level>.instance.isSpawningWave)
		{
            // If at the start of the whole level it's not spawning the first wave then we need to set a wait time before auto spawning
            StartCoroutine(AutoSpawnCoroutine());
		}
		
		float seconds = subwave.timeToShowMarker;
		
		waveMarkersList.Add(this);
		
		// The countdown runs on Level, so it keeps going after this marker is destroyed, including
		// by the cleanup at its own end.
		DisposableSingleton<Level>.instance.StartCoroutine(UpdateBarCoroutine(seconds));
		
	}

	void Update()
	{
		UpdatePosition();
	}

	void OnDestroy()
	{
		waveMarkersList.Remove(this);
	}
	
	/// <summary>
	/// Projects the spawn tile through the game camera into viewport space and clamps it so the
	/// marker stays on screen, with x in 0..1 and y in 0.15..0.87. It then maps the point back
	/// through the UI camera at that camera's depth.
	/// </summary>
	void UpdatePosition()
	{
		Point spawnPoint = DisposableSingleton<Scenario>.instance.spawnPoints[subwave.definition.spawnPointId.ToUpper()];
		Vector3 position =  Grid.TileCoordToWorldPos(spawnPoint);
		Vector3 viewPosition = DisposableSingleton<Director>.instance.mainCamera.WorldToViewportPoint(position + offset);
		viewPosition.x = Mathf.Clamp(viewPosition.x, 0f, 1f);
		viewPosition.y = Mathf.Clamp(viewPosition.y, 0.15f, 0.87f);
		
		Vector3 newPosition = DisposableSingleton<UIManager>.instance.mainCamera.ViewportToWorldPoint(viewPosition);
		newPosition.Set(newPosition.x, newPosition.y, DisposableSingleton<UIManager>.instance.mainCamera.transform.position.z);
		transform.position = newPosition;
	}
	
	IEnumerator AutoSpawnCoroutine()
	{	
		// If at the beggining of the level we need to wait some time until we auto spawn the wave
		yield return StartCoroutine(Singleton<MiniGameRealTime>.instance.wait(FIRST_SUBWAVE_APPEARANCE_TIME));
		
		// If the wave has not been spawned before we reach the end of the countdown, then autospawn
		if (!DisposableSingleton<Level>.instance.isSpawningWave)
		{
            closeNextWavePreview();
			DisposableSingleton<Level>.instance.SpawnNextWave();
		}
	}
	
	/// <summary>
	/// Waits until the level starts spawning, then drains the bar over totalSeconds of
	/// MiniGameRealTime: with 20 seconds and 5 elapsed, the fill is 0.75. A subwave marked
	/// skipTimer ends the countdown at once.
	/// </summary>
	IEnumerator UpdateBarCoroutine(float totalSeconds)
	{
		while(!DisposableSingleton<Level>.instance.isSpawningWave)
		{
			yield return 0;
		}
		float miniGameRealTimeEnd = Singleton<MiniGameRealTime>.instance.time + totalSeconds;
		
		while(Singleton<MiniGameRealTime>.instance.time < miniGameRealTimeEnd && !subwave.skipTimer)
		{
			float scale = ((miniGameRealTimeEnd - Singleton<MiniGameRealTime>.instance.time) / totalSeconds);
			barSprite.fillAmount = scale;
			yield return 0;
		}
        closeNextWavePreview();
        // Takes markers off the end of the shared list and destroys each one; the null checks skip
        // markers Unity has already destroyed.
        while (waveMarkersList.Count > 0)
        {
            WaveMarkerDisplay wmd = waveMarkersList[waveMarkersList.Count - 1];
            waveMarkersList.RemoveAt(waveMarkersList.Count - 1);
            if (wmd != null && wmd.gameObject != null)
                Destroy(wmd.gameObject);
        }
    }
	
	/// <summary>
	/// Closes the preview and cancels its pending timer, starts the wave if none is spawning, and
	/// force-spawns only this marker's subwave.
	/// </summary>
	public void ForceSpawnWave()
	{
        closeNextWavePreview();
        // Stopping by name affects only coroutines started by name, as OnPress starts this one.
        StopCoroutine("startCounterToShowNextWavePreview");
		if(!DisposableSingleton<Level>.instance.isSpawningWave){
			DisposableSingleton<Level>.instance.SpawnNextWave();
        }
		subwave.ForceSpawn();
	}

    /// <summary>
    /// Receives press and release on the marker, and a second press in a row without a release is
    /// ignored. On release it reports the current and next wave numbers. It cancels if the pointer
    /// is off the marker or a tower or special power is being dragged. Otherwise it force-spawns
    /// every listed subwave and shows a coin award for each reward other than -1. A release while
    /// the preview is open only closes the preview. A press records a speedUpWave achievement event
    /// and starts the preview timer.
    /// </summary>
    public void OnPress(bool isDown)
    {
        if (Singleton<UserProfileManager>.instance.userProfile.tutorialState != UserProfile.TutorialState.tutorialDone && TutorialState.CurrentStep <= TutorialState.Step.BasicBarracks)
            return;

        if (DisposableSingleton<InputManager>.instance.touchStartedOnMap)
        {
            return;
        }
        if (_lastDown && _lastDown == isDown) {return;}
        _lastDown = isDown;

        Ray ray = DisposableSingleton<InputManager>.instance.uiCamera.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit = new RaycastHit();
        // Raycasts up to 100 units against this marker's own collider to tell whether the pointer
        // is still over it.
        bool isHit = myCollider.Raycast(ray, out hit, 100.0f);

        if (!isDown)
        {
            Reporting.HurryWave(Singleton<CurrentGame>.instance.questStartId,DisposableSingleton<Level>.instance.currentWaveNum.ToString(),(DisposableSingleton<Level>.instance.currentWaveNum + 1).ToString(),Singleton<CurrentGame>.instance.currentLevelDefinition.id);
            if(!onPreviewNextWave)
            {
                if (DisposableSingleton<InputManager>.instance.draggedTower != null || DisposableSingleton<InputManager>.instance.draggedSpecialPower != null || !isHit)
                {
                    closeNextWavePreview();
                    StopCoroutine("startCounterToShowNextWavePreview");
                    return;
                }
                playSound("nextWaveMakerButton");
                if (!DisposableSingleton<Level>.instance.isSpawningWave)
                {
		            DisposableSingleton<Level>.instance.SpawnNextWave();
                }
                foreach(WaveMarkerDisplay  wmD in waveMarkersList){
                    int enemyLevel = wmD.subwave.ForceSpawnAndGetWaveReward();
                    if(enemyLevel != -1){
                        showMeTheMoney(enemyLevel);
                    }
                }
            }else{
                closeNextWavePreview();
            }
            StopCoroutine("startCounterToShowNextWavePreview");
        }
        else
        {
            if(DisposableSingleton<InputManager>.instance.isDragging)return;
            if (DisposableSingleton<InputManager>.instance.draggedTower != null || DisposableSingleton<InputManager>.instance.draggedSpecialPower != null){
                return;
            }

            Dictionary<string, int> actions = new Dictionary<string, int>();
            actions.Add(InformationAchievementElement.distinctiveElement.speedUpWave.ToString(),1);
            StackEventAchievement eventStack = new StackEventAchievement(
                InformationAchievementElement.posibleActionsKey.speedUpWave.ToString(),
                InformationAchievementElement.posibleTargetType.action.ToString(),
                Singleton<CurrentGame>.instance.currentRegionDefinition.id,
                DisposableSingleton<Level>.instance.getLevelId(),
                actions);
            Singleton<AchievementsListener>.instance.AddEventAchievementTostack(eventStack);

            StartCoroutine("startCounterToShowNextWavePreview");
        }
        DisposableSingleton<UIManager>.instance.OnEntityUnselected();
    }

    /// <summary>
    /// Spawns the coin effect and the amount text at the skull under the marker's parent; the
    /// amount is passed through DamagePlayerDisplayItem.setDamage.
    /// </summary>
    private void showMeTheMoney (int coins)
	{
        GameObject coinAwardItem = (GameObject)Instantiate(CoinAwardFeedbackDisplayPrefab);
		coinAwardItem.transform.parent = transform.parent;
		coinAwardItem.transform.localScale = Vector3.one;
		coinAwardItem.transform.position = skullHolder.position;
        GameObject damageShow = (GameObject)Instantiate(coinAwardText);
		damageShow.transform.parent = transform.parent;
		damageShow.transform.localScale = Vector3.one;
		damageShow.transform.position = skullHolder.position;
		DamagePlayerDisplayItem controller = damageShow.GetComponent<DamagePlayerDisplayItem>();
		controller.setDamage(coins);
	}

    private void playSound(string keySound){
        Singleton<AudioManager>.instance.playSoundFromStringKey(keySound);
    }

    void configureSubwavePreview(){
    }

    /// <summary>
    /// Destroys the preview popup if one was created and clears the preview flag, so the next
    /// release calls the wave instead of only closing.
    /// </summary>
    void closeNextWavePreview(){
        if(model != null){
            PopupManager.DestroyPopup(model, false);
        }
        onPreviewNextWave = false;
    }

    /// <summary>
    /// After 0.5 seconds of MiniGameRealTime, stores this subwave as Level.actualSubWave, opens the
    /// IncomingEnemiesPopup and marks the preview as open.
    /// </summary>
    IEnumerator startCounterToShowNextWavePreview(){
        if (flagDeactivePreviewNextWave == true) {
            yield break;
        }
        yield return StartCoroutine(Singleton<MiniGameRealTime>.instance.wait(.5f));
        DisposableSingleton<Level>.instance.actualSubWave = subwave;
        model = new PopupDataModel();
        PopupManager.ShowPopup(model, SceneRegistry.Scene.IncomingEnemiesPopup);
        onPreviewNextWave = true;
    }
}
