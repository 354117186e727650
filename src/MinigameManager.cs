/*
 * Sets up and runs a single battle, keeps its statistics, and reports the result at the end.
 * `_startGame` loads the tile types, map, level, UI, princess, starting coins and audio,
 * pre-creates pooled entities and particles for the deck and the level, then snapshots values for
 * analytics. During play, handlers count kills, queue new-enemy notifications and track loss,
 * while the `isPaused` and `isFastForward` properties both set the shared clock factor on
 * `MiniGameRealTime`. A defeat can be undone through `useContinueItem`, either directly or after
 * an in-app purchase. `OnGameFinishedCoroutine` runs once per battle: it stores progress keys,
 * calls `QuestEnd` on the server, waits for the reply and then sends the stage-end report.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MinigameManager : DisposableSingleton<MinigameManager>
{
    /// <summary>
    /// Raised by `OnPlayerLost` after `playerLost` is set and before the UI is told the game
    /// finished.
    /// </summary>
    public delegate void PlayerLostHandler();
    public event PlayerLostHandler onPlayerLost;

    /// <summary>
    /// Raised by `useContinueItem` once the continue animation ends and `playerLost` has been
    /// cleared, before the continue item is consumed.
    /// </summary>
    public delegate void MinigameContinueHandler();
    public event MinigameContinueHandler onMinigameContinue;
    
    /// <summary>
    /// Its text is parsed by `TileType.LoadTileTypes` at every start, before the map is loaded.
    /// </summary>
    public TextAsset tileTypesTextAsset;
    /// <summary>
    /// Quest key used when the battle finishes and sent to `QuestEnd`; this class only reads it, so
    /// it must be set before a game ends, separately from `levelDef`.
    /// </summary>
    public string levelDefinitionId;
    /// <summary>
    /// Replaced with an empty list when a win is reported, then with the server's `showReward` if
    /// the reply has no error; read by `GenerateEarnedReward` and by the stage-end report.
    /// </summary>
    public List<ServerUtilities.EarnRewardsItems> earnRewards = new List<ServerUtilities.EarnRewardsItems>();
    
    /// <summary>
    /// Filled by `_startGame`: a fixed definition in the tutorial, otherwise the one held by
    /// `CurrentGame`.
    /// </summary>
    public LevelDefinition levelDef;
    private RegionDefinition regionDef;

    /// <summary>
    /// Each enemy id is added once per game and never removed, so it both blocks duplicate
    /// notifications and lists what `reportDiscoveredEnemies` sends.
    /// </summary>
    List<string> newEnemiesIds = new List<string>();
    /// <summary>
    /// Definitions still waiting for their notification; they are dequeued one at a time as each
    /// notification is shown.
    /// </summary>
    Queue<EnemyEntityDefinition> newEnemies = new Queue<EnemyEntityDefinition> ();

    public bool playerLost;
    public bool isGameFinished;
    public bool hasEarnedNewTrophy;

    /// <summary>
    /// Keys into `KeyValueStorage`: the furthest quest whose trophy was animated, the last quest
    /// played, and whether the trophy animation is due.
    /// </summary>
    private string lastQuestCompletedKey = "lastQuestCompleted";
    private string lastQuestCompletedKey2 = "lastQuestCompletedKey2";
    private string hasToPlayAnimationTrophyKey = "hasToPlayAnimationTrophy";

    /// <summary>
    /// Built only by `GenerateEarnedReward`, after a won quest gets a reply from the server without
    /// an error.
    /// </summary>
    public List<EarnedReward> listEarnedRewards;
    /// <summary>
    /// True while a new-enemy notification is on screen; it keeps the queue to one display at a
    /// time and is cleared by `newEnemyNotificationClosed`.
    /// </summary>
    public bool showingAnNewEnemyNotification;

    /// <summary>
    /// `useContinueItem` waits frame by frame until this turns false; this class never clears it,
    /// so the code that plays the continue animation has to, or the continue never completes.
    /// </summary>
    public bool _playingContinueAnimation;
    public bool started;

    /// <summary>
    /// Count of reward keys in the profile, taken at game end before the server reply arrives.
    /// </summary>
    public int rewardsCount;

	public bool _isPaused;
    public bool isContinue;


    /// <summary>
    /// Pausing sets the clock factor to 0, and unpausing sets it to 1 even if fast forward was on.
    /// In that case `_isFastForward` stays true while the clock runs at 1x.
    /// </summary>
    public bool isPaused {
        get {
            return _isPaused;
        }
        set {
            _isPaused = value;
            Singleton<MiniGameRealTime>.instance._factor = _isPaused ? 0 : 1;
        }
    }

    public bool _isFastForward;

    /// <summary>
    /// Ignored while paused, so fast forward cannot restart a stopped clock; otherwise it sets the
    /// factor to 2 or 1.
    /// </summary>
    public bool isFastForward
    {
        get
        {
			return _isFastForward;
        }
        set
        {
            if (_isPaused)
                return;

			_isFastForward = value;
			Singleton<MiniGameRealTime>.instance._factor = _isFastForward ? 2 : 1;
        }
    }
    
    public bool playingContinueAnimation
    {
        get
        {
            return _playingContinueAnimation;
        }
        set
        {
            _playingContinueAnimation = value;
        }
    }
    
    /// <summary>
    /// Handle to the looping ambient sound started in `_startGame` and stopped in
    /// `OnGameFinishedCoroutine`; it is unset until a game starts.
    /// </summary>
    AudioManager.RepeatingSfx _rsf;
    
    public AudioManager.RepeatingSfx rsf
    {
        get
        {
            return _rsf;
        }
    }

    private Director _director;
    private Director director
    {
        get
        {
            if (_director == null)
            {
                _director = (Director) FindObjectOfType(typeof(Director));
            }
            return _director;
        }
    }
    
    /// <summary>
    /// True only after the game has finished without a loss; a running game counts as neither won
    /// nor lost.
    /// </summary>
    public bool playerWon
    {
        get
        {
            return !playerLost &&
                  isGameFinished;
        }
    }
    
    /// <summary>
    /// Per-battle counters sent in the stage-end report; of these, only `nKills` and `nContinue`
    /// are incremented in this class.
    /// </summary>
    public int nKills;
	public int nSold;
    public int coinsSold;
    public int nPrincessHits;
    public int nContinue;
    public int nCoinsUsed;

    /// <summary>
    /// XP and level are captured in `initAnalytics` so `sendRankUpAnalytics` can compare them at
    /// the end. `initTime` is not assigned here, yet the report measures elapsed seconds from it.
    /// </summary>
    public int initXP;
    public int initUserLevel;
	public System.DateTime initTime;

    /// <summary>
    /// `usedCards` is matched against each deck slot to count plays. `spells_used` is tallied per
    /// spell id for the report.
    /// </summary>
    public List<string> usedCards = new List<string>();
    public List<string> spells_used = new List<string>();

    public void MiniGameStart()
    {
        bool isTutorialGame = false;
        _startGame (isTutorialGame);
    }
    
    public void TutorialMiniGameStart()
    {
        bool isTutorialGame = true;
        _startGame (isTutorialGame);
    }

    /// <summary>
    /// Pairs of template id and evolution stage; the report counts stages 1, 2 and 3 per deck card
    /// and ignores any other value.
    /// </summary>
    public List<KeyValuePair<string, int>> evolves = new List<KeyValuePair<string, int>> ();

    /// <summary>
    /// Hooks into the defeat screen; each is called only when `USE_OLD_DEFEAT_SCENE_FLAG` is set
    /// and the hook is not null, and close and show also need `USE_DEFEAT_SCENE_BUY_METHOD`.
    /// </summary>
    public System.Action closeOldDefeatSceneAction;
    public System.Action hideOldDefeatSceneAction;
    public System.Action showOldDefeatSceneAction;

    public bool USE_OLD_DEFEAT_SCENE_FLAG = true;
    public bool USE_DEFEAT_SCENE_BUY_METHOD = true;

    /// <summary>
    /// Order matters: the level definition must be chosen before the map is loaded, the map must
    /// exist before the princess spawns, and the princess must exist before her HP is shown. Pools
    /// are filled before `initAnalytics` scans the board.
    /// </summary>
    private void _startGame(bool isTutorialGame)
    {
        started = true;

        // The tutorial forces a fixed level and the first region and writes both back into
        // `CurrentGame`, so the enemy lists read from `CurrentGame` below match this level.
        if (isTutorialGame)
        {
            Reporting.StepCompletion(Reporting.TUT_STEP_2);
            // reset level definition and level number
            this.levelDef = new LevelDefinition("R001L01");
            Singleton<CurrentGame>.instance.currentLevelDefinition = this.levelDef;
            // reset region definition and region number
            regionDef = new RegionDefinition(DataModel.current.Regions[0]);
            Singleton<CurrentGame>.instance.currentRegionDefinition = regionDef;
        }


        // Tile types are parsed before the map for this level is loaded and rendered.
        TileType.LoadTileTypes(tileTypesTextAsset.text);
        
        //load current level definition
        if (!isTutorialGame)
        {
            this.levelDef = Singleton<CurrentGame>.instance.currentLevelDefinition;
        }

        DisposableSingleton<Scenario>.instance.LoadMap(this.levelDef.mapId);

        DisposableSingleton<Scenario>.instance.RenderScenario();
        DisposableSingleton<Level>.instance.ConfigureLevel(this.levelDef);
        DisposableSingleton<UIManager>.instance.Init();
        
        Tile startTile = DisposableSingleton<Scenario>.instance.GetTile(DisposableSingleton<Scenario>.instance.princessSpawnPoint);
        
        // The princess is created on the scenario's spawn tile, which is then occupied by her.
        // Later lines read `princessEntity`, so this call has to set it.
        DisposableSingleton<EntityFactory>.instance.CreateEntity(Singleton<EntityDefinitionFactory>.instance.GetPrincessEntityDefinition(DataModel.current.Quests[this.levelDef.id].PrincessId), DisposableSingleton<Level>.instance.characterContainer, startTile.point, null); 
        startTile.Occupy(DisposableSingleton<EntityFactory>.instance.princessEntity);
        DisposableSingleton<UIManager>.instance.SetPrincessIcon();
        
        // Adds the level's starting coins to the wallet.
        DisposableSingleton<Wallet>.instance.Deposit(this.levelDef.initialCoins);
        
        DisposableSingleton<UIManager>.instance.SetPrincessHP(DisposableSingleton<EntityFactory>.instance.princessEntity.currentHp);

        // Music
        string musicId = DataModel.current.Quests[this.levelDef.id].MusicBackgroundId;
        string pathMusic = DataModel.current.GameSoundDefinitions[musicId].Value;

        AudioClip acMusic = Singleton<AudioManager>.instance.createAudioClipFromPath(pathMusic);
        Singleton<AudioManager>.instance.PlayMusic(acMusic);
        
        // SFX
        string sfxId = DataModel.current.Quests[this.levelDef.id].SoundBackgroundId;
        string pathSfx = DataModel.current.GameSoundDefinitions[sfxId].Value;
        AudioClip acSfx = Singleton<AudioManager>.instance.createAudioClipFromPath(pathSfx);
        
        this._rsf = Singleton<AudioManager>.instance.PlayRepeatingSfx(acSfx, 0f);

        // The achievement baseline is recorded only for regular games, not the tutorial.
        if (!isTutorialGame)
        {
            Singleton<AchievementsListener>.instance.SetAchievementStateBefore();
        }

        // Pre-creates a pooled entity for every deck card at a point far outside the map; empty or
        // null slots are skipped.
        foreach(string cardId in Singleton<UserProfileManager>.instance.userProfile.currentDeck.heroCardIds) {
            if(cardId == null || cardId.Equals(string.Empty))
                continue;
            
            TowerEntityDefinition tower = Singleton<UserProfileManager>.instance.userProfile.ownedHeroCards[cardId];
            Singleton<EntityPool>.instance.CreateEntity(tower, DisposableSingleton<Level>.instance.characterContainer,new Point(999999,999999), null, true);
        }

        // Pre-creates every enemy in the level's full enemy list, passing `false` where the hero
        // pass passes `true`.
        foreach(string enemyId in Singleton<CurrentGame>.instance.currentLevelDefinition.getTotalEnemyList()) {
            EntityDefinition enemy = Singleton<EntityDefinitionFactory>.instance.entityDefinitions[enemyId];
            Singleton<EntityPool>.instance.CreateEntity(enemy, DisposableSingleton<Level>.instance.characterContainer,new Point(999999,999999), null, false);
        }
        

        // Pools every particle the deck's heroes can show: the skill's damage, self and target
        // prefabs, plus each non-empty entry in the hero's particle set. The `ContainsParticle`
        // checks mean a particle shared by several heroes is created once.
        foreach(string cardId in Singleton<UserProfileManager>.instance.userProfile.currentDeck.heroCardIds) {
            
            if(cardId == null || cardId.Equals(string.Empty))
                continue;
            
            TowerEntityDefinition tower = Singleton<UserProfileManager>.instance.userProfile.ownedHeroCards[cardId];

            if (tower.towerTemplate.skillId != null && !tower.towerTemplate.skillId.Equals(string.Empty) && DataModel.current.Skills[(string) tower.towerTemplate.skillId].Asset.DamagePrefab != null) {
                string particleId = ((string) DataModel.current.Skills[(string) tower.towerTemplate.skillId].Asset.DamagePrefab);
                if(!Singleton<ParticlePool>.instance.ContainsParticle(particleId)) {
                    Singleton<ParticlePool>.instance.CreateParticle(particleId);
                }
            }

            if (tower.towerTemplate.skillId != null && !tower.towerTemplate.skillId.Equals(string.Empty) && DataModel.current.Skills[(string) tower.towerTemplate.skillId].Asset.SelfPrefab != null) {
                string particleId = ((string) DataModel.current.Skills[(string) tower.towerTemplate.skillId].Asset.SelfPrefab);
                if(!Singleton<ParticlePool>.instance.ContainsParticle(particleId)) {
                    Singleton<ParticlePool>.instance.CreateParticle(particleId);
                }
            }

            if (tower.towerTemplate.skillId != null && !tower.towerTemplate.skillId.Equals(string.Empty) && DataModel.current.Skills[(string) tower.towerTemplate.skillId].Asset.TargetPrefab != null) {
                string particleId = ((string) DataModel.current.Skills[(string) tower.towerTemplate.skillId].Asset.TargetPrefab);
                if(!Singleton<ParticlePool>.instance.ContainsParticle(particleId)) {
                    Singleton<ParticlePool>.instance.CreateParticle(particleId);
                }
            }

            string particlesId = (string) tower.towerTemplate.particlesId;
            foreach(KeyValuePair<int, ParticleReference> particleIdStruct in DataModel.current.EntityParticles[particlesId].Particles) {
                ParticleReference particleId = particleIdStruct.Value;
                if(particleId.ParticleId != null && !particleId.ParticleId.Equals(string.Empty) && !Singleton<ParticlePool>.instance.ContainsParticle(particleId.ParticleId)) {
                    Singleton<ParticlePool>.instance.CreateParticle(particleId.ParticleId);
                }
            }
        }

        // Same particle pooling for the enemies in the level's preview list, skipping null or
        // empty ids.
        List<string> previewList = Singleton<CurrentGame>.instance.currentLevelDefinition.getEnemyPreviewList();
        foreach(string enemyId in previewList) {
            if(enemyId == null || enemyId.Equals(string.Empty))
                continue;

            Enemy enemy = DataModel.current.Enemies[enemyId];

            if (enemy.SkillId != null && !enemy.SkillId.Equals(string.Empty) && DataModel.current.Skills[(string) enemy.SkillId].Asset.DamagePrefab != null) {
                string particleId = ((string) DataModel.current.Skills[(string) enemy.SkillId].Asset.DamagePrefab);
                if(!Singleton<ParticlePool>.instance.ContainsParticle(particleId)) {
                    Singleton<ParticlePool>.instance.CreateParticle(particleId);
                }
            }

            if (enemy.SkillId != null && !enemy.SkillId.Equals(string.Empty) && DataModel.current.Skills[(string) enemy.SkillId].Asset.SelfPrefab != null) {
                string particleId = ((string) DataModel.current.Skills[(string) enemy.SkillId].Asset.SelfPrefab);
                if(!Singleton<ParticlePool>.instance.ContainsParticle(particleId)) {
                    Singleton<ParticlePool>.instance.CreateParticle(particleId);
                }
            }

            if (enemy.SkillId != null && !enemy.SkillId.Equals(string.Empty) && DataModel.current.Skills[(string) enemy.SkillId].Asset.TargetPrefab != null) {
                string particleId = ((string) DataModel.current.Skills[(string) enemy.SkillId].Asset.TargetPrefab);
                if(!Singleton<ParticlePool>.instance.ContainsParticle(particleId)) {
                    Singleton<ParticlePool>.instance.CreateParticle(particleId);
                }
            }

            string particlesId = enemy.ParticlesId;
            foreach(KeyValuePair<int, ParticleReference> particleIdStruct in DataModel.current.EntityParticles[particlesId].Particles) {
                ParticleReference particleId = particleIdStruct.Value;
                if(particleId.ParticleId != null && !particleId.ParticleId.Equals(string.Empty) && !Singleton<ParticlePool>.instance.ContainsParticle(particleId.ParticleId)) {
                    Singleton<ParticlePool>.instance.CreateParticle(particleId.ParticleId);
                }
            }
        }

        // One particle from the "MineParticles" set, under key 6, is always pooled as well.
        if(!Singleton<ParticlePool>.instance.ContainsParticle(DataModel.current.EntityParticles["MineParticles"].Particles[6].ParticleId)) {
            Singleton<ParticlePool>.instance.CreateParticle(DataModel.current.EntityParticles["MineParticles"].Particles[6].ParticleId);
        }
        // Runs last, so the board it scans already holds the map's starting occupants.
        initAnalytics();

    }

    /// <summary>
    /// Buildable tiles that were occupied at the start of the game, recorded by `initAnalytics` and
    /// compared at the end.
    /// </summary>
    List<Point> originalRocks = new List<Point>();
    /// <summary>
    /// Scans every tile in the map's width by height grid and records buildable tiles that are
    /// already occupied.
    /// </summary>
    private void initAnalytics()
    {
        initXP = Singleton<UserProfileManager>.instance.userProfile.xp;
        initUserLevel = Singleton<UserProfileManager>.instance.userProfile.level;

        for(int i=0; i< DisposableSingleton<Scenario>.instance.mapWidth; i++) {
            for(int j=0; j < DisposableSingleton<Scenario>.instance.mapHeight; j++) {
                Tile tile = DisposableSingleton<Scenario>.instance.GetTile(new Point(i,j));
                if(tile != null) {
                    if(tile.isBuildable) {
                        if(tile.isOccupiedByEntity) {
                            originalRocks.Add(new Point(i,j));
                        }
                    }
                }
            }
        }

    }
    
    /// <summary>
    /// Must be started as a coroutine; it sets the pause one frame later, through the singleton
    /// instance.
    /// </summary>
    public IEnumerator ForcePauseMinigame(bool pause)
    {
        yield return 0;
        
        DisposableSingleton<MinigameManager>.instance.isPaused = pause;
    }
    
    /// <summary>
    /// Deposits the enemy's coin drop and counts a kill, unless the enemy destroyed itself, in
    /// which case neither happens.
    /// </summary>
    public void OnEnemyDeadHandler(EnemyEntity e)
    {
        if(e == null) {
            Log.Error("OnEnemyDeadHandler: enemy NULL");
        }

        if(e.entityDefinition == null) {
            Log.Error("OnEnemyDeadHandler: enemy.entityDefinition NULL");
        }

        if (!e.wasSelfDestroyed){//coins are not gained if self destroyed
            DisposableSingleton<Wallet>.instance.Deposit(e.coinDrop);
            nKills ++;
        }
    }
    
    /// <summary>
    /// Reads the count straight from the user profile; any value above zero allows a continue.
    /// </summary>
    public bool HasContinueItems()
    {
        return Singleton<UserProfileManager>.instance.userProfile.continueItems>0;
    }
    
    public int RemainingContinueItems()
    {
        return Singleton<UserProfileManager>.instance.userProfile.continueItems;
    }
    
    /// <summary>
    /// Continue flow: close the defeat screen, check for an item, play the animation and wait for
    /// it, then restore play. The game is only resumed after the animation ends, so the player sees
    /// it before input returns.
    /// </summary>
    public IEnumerator useContinueItem()
    {
        // This runs before the item check, so the defeat screen is closed even when the method
        // stops for lack of items.
        if (USE_OLD_DEFEAT_SCENE_FLAG && DisposableSingleton<MinigameManager>.instance.closeOldDefeatSceneAction != null && USE_DEFEAT_SCENE_BUY_METHOD) { 
            DisposableSingleton<MinigameManager>.instance.closeOldDefeatSceneAction();
        }
        if (!HasContinueItems())
        {
            Log.Error("MinigameManager.UseContinueItem(): player doesn't have continue items.");
            yield break;
        }
        
        // Set before the animation coroutine starts so the wait loop below cannot pass before the
        // animation begins.
        playingContinueAnimation = true;
        StartCoroutine(MiniGameSceneController.instance.continueAnimationEffects());
        
        while (playingContinueAnimation)
        {
            yield return 0;
        }
        
        playerLost = false;

        if(onMinigameContinue != null) {
            onMinigameContinue();
        }
        
        // The session manager is called with no callback, so play resumes without waiting for the
        // server.
        Singleton<SessionManager>.instance.ConsumeContinueItem(null);

        DisposableSingleton<UIManager>.instance.ShowMainUI(true);
        DisposableSingleton<UIManager>.instance.SetPrincessHP(DisposableSingleton<EntityFactory>.instance.princessEntity.currentHp);

        // Resets the clock factor to 1 unless the game is paused.
        isFastForward = false;
        // Makes a later win report a final HP of 1.0 instead of the princess's current HP.
        isContinue = true;

        DisposableSingleton<UIManager>.instance.tapBlocker.SetActive(false);
        nContinue ++;

        // If the loss happened after every enemy was dead and no wave is pending, the game is
        // finished as a win at once; for example, 20 dead of 20 with no waves left.
        if((DisposableSingleton<Level>.instance.currentLevelDeadEnemies >= DisposableSingleton<Level>.instance.getEnemyAmount()) && !DisposableSingleton<Level>.instance.HasPendingWaves()){
            OnGameFinished(false);
        }
    }
    
    /// <summary>
    /// Stops input, clears the selection and drops fast forward before marking the loss.
    /// `isGameFinished` is not set here, so the battle either resumes through `useContinueItem` or
    /// ends through `OnGameFinished`, for example when a retreat is confirmed.
    /// </summary>
    public void OnPlayerLost()
    {
        DisposableSingleton<InputManager>.instance.CancelInputFunctions();
        DisposableSingleton<UIManager>.instance.OnEntityUnselected();
        isFastForward = false;

        playerLost = true;

        if(onPlayerLost != null) {
            onPlayerLost();
        }

        DisposableSingleton<UIManager>.instance.OnGameFinished();
    }

    /// <summary>
    /// The cache clear and input cancel run on every call; only the coroutine it starts is guarded
    /// against running twice.
    /// </summary>
    public void OnGameFinished(bool _playerLost)
    {
        TexturePackerSprite.clearCache();
        DisposableSingleton<InputManager>.instance.CancelInputFunctions();
        DisposableSingleton<UIManager>.instance.OnEntityUnselected();

        StartCoroutine (OnGameFinishedCoroutine (_playerLost));
    }
    
    public IEnumerator OnGameFinishedCoroutine(bool _playerLost)
    {

        // Only the first finish goes on; later calls end here.
        if(isGameFinished)
            yield break;

        isGameFinished = true;

        // The stored quest is replaced when none is stored, when it is not a known quest, when it
        // is in another region, or when the current quest has a higher `Seq`. For example, stored
        // `Seq` 3 and current `Seq` 5 in the same region replaces it, while current `Seq` 2 keeps
        // it. This happens on losses too.
        string lastQuest = KeyValueStorage.Instance(KeyValueStorage.Storage.LAST_TROPHY_ANIMATED).GetValue<string>(lastQuestCompletedKey, string.Empty);
        Quest lastQ = null;
        if (DataModel.current.Quests.ContainsKey(lastQuest)) 
            lastQ = DataModel.current.Quests[lastQuest];
        
        Quest currentQ = DataModel.current.Quests[levelDefinitionId];
        if (lastQ == null || lastQ.RegionId != currentQ.RegionId || lastQ.Seq < currentQ.Seq) {
            KeyValueStorage.Instance (KeyValueStorage.Storage.LAST_TROPHY_ANIMATED).SetValue<string> (lastQuestCompletedKey, this.levelDefinitionId); 
        }
        KeyValueStorage.Instance (KeyValueStorage.Storage.LAST_PLAYED_QUEST).SetValue<string> (lastQuestCompletedKey2, this.levelDefinitionId);
        

        // Records each deck hero's XP and level before the server applies battle results; ids
        // missing from the owned cards are skipped.
        foreach(string heroId in Singleton<UserProfileManager>.instance.userProfile.decks[Constants.currentDeckId].heroCardIds) {
            if(heroId != null && heroId.Length > 0) {
                if(Singleton<UserProfileManager>.instance.userProfile.ownedHeroCards.ContainsKey(heroId)) {
                    TowerEntityDefinition tower = Singleton<UserProfileManager>.instance.userProfile.ownedHeroCards[heroId];
                    DisposableSingleton<Level>.instance.preBattleXps.Add(heroId, new int[]{tower.xp,tower.level});
                }
            }
        }

        // Cleared by the server callback in either branch; the coroutine waits on it before
        // sending analytics.
        bool waiting = true;
        
        string usedDeckId = Singleton<UserProfileManager>.instance.userProfile.currentDeck.id;
        
        rewardsCount = Singleton<UserProfileManager>.instance.userProfile.rewards.Keys.Count;
        playerLost = _playerLost;


        if (!_playerLost) {
            // After a continue the win is reported with a final HP of 1.0; otherwise with the
            // princess's current HP.
            float finalHp = 0f;
            if(isContinue) {
                finalHp = 1.0f;
            } else {
                finalHp = DisposableSingleton<EntityFactory>.instance.princessEntity.currentHp;
            }

            // Two achievement events are stacked for a win: one quest passed, and the number of
            // coins left in the wallet.
            Dictionary<string, int> eventParameters = new Dictionary<string, int>();
                eventParameters.Add(InformationAchievementElement.distinctiveElement.questPassed.ToString(),1);
            
            StackEventAchievement achEvent = new StackEventAchievement(levelDefinitionId, InformationAchievementElement.posibleTargetType.quest.ToString(), Singleton<CurrentGame>.instance.currentRegionDefinition.id, levelDefinitionId, eventParameters);
            Singleton<AchievementsListener>.instance.AddEventAchievementTostack(achEvent);
            

            eventParameters = new Dictionary<string, int>();
                eventParameters.Add(InformationAchievementElement.distinctiveElement.coinsLeft.ToString(),DisposableSingleton<Wallet>.instance.coins);
            
            achEvent = new StackEventAchievement("coin", InformationAchievementElement.posibleTargetType.quest.ToString(), Singleton<CurrentGame>.instance.currentRegionDefinition.id, levelDefinitionId, eventParameters);
            Singleton<AchievementsListener>.instance.AddEventAchievementTostack(achEvent);
            
            // Emptied before the request so an error reply leaves no rewards from an earlier game.
            earnRewards = new List<ServerUtilities.EarnRewardsItems>();
            
            // `waiting` is cleared first, so the coroutine goes on even when the reply has an
            // error. An error skips rewards, the UI update and the trophy flag.
            Singleton<SessionManager>.instance.QuestEnd(levelDefinitionId, true, finalHp, usedDeckId, DisposableSingleton<Level>.instance.xpPool, delegate(ServerUtilities.QuestEndRequest response) {
                waiting = false;
                if (response.error != null) {
                    Log.Error("response error in MiniGame Start");
                    return;
                } 
                earnRewards = response.showReward; 
                GenerateEarnedReward();
                DisposableSingleton<UIManager>.instance.OnGameFinished();
                KeyValueStorage.Instance(KeyValueStorage.Storage.LAST_TROPHY_ANIMATED).SetValue<bool>(hasToPlayAnimationTrophyKey, response.hasEarnedTrophy);

                Log.Debug("response : " + response.ToString());
                
                // During the tutorial, one step is advanced when the current step is before
                // `GACHA_RESULT`, and another when it is after `TUT_GACHASHA_END`.
                if(Singleton<UserProfileManager>.instance.userProfile.tutorialState != UserProfile.TutorialState.tutorialDone && (int) TutorialState.CurrentStep < (int) TutorialState.Step.GACHA_RESULT) {
                Singleton<SessionManager>.instance.NextStepTutorial("GachaResult", delegate(ServerUtilities.BaseResponse resp) {
                        if (resp.error != null) {
                            Log.Error("NextStepTutorial error: " + resp.error);
                        } 
                    });
                    
                }
                if(Singleton<UserProfileManager>.instance.userProfile.tutorialState != UserProfile.TutorialState.tutorialDone && (int) TutorialState.CurrentStep > (int) TutorialState.Step.TUT_GACHASHA_END) {
                Singleton<SessionManager>.instance.NextStepTutorial("Gasha1", delegate(ServerUtilities.BaseResponse resp) {
                        if (resp.error != null) {
                            Log.Error("NextStepTutorial error: " + resp.error);
                        } 
                    });
                    
                }
                
                
            });
            
            
        } else {
            // On a loss a loading popup is shown and its id is handed to the main menu. An error
            // reply clears the latest popup; a good reply returns to the main menu.
            int idLodingPopUp = LoadingPopupManager.ShowLoadingPopup(0f, SceneRegistry.Scene.LoadingPopUPScene.ToString());
            MainMenuSceneController.popupId = idLodingPopUp;
            Singleton<SessionManager>.instance.QuestEnd(levelDefinitionId, false, 0.0f, usedDeckId, DisposableSingleton<Level>.instance.xpPool, delegate(ServerUtilities.QuestEndRequest response) {

                waiting = false;
                if (response.error != null) {
                    LoadingPopupManager.ClearLoadingPopup(LoadingPopupManager.lastId);
                    Log.Error("response error in MiniGame Start");
                    return;
                } 

                Log.Debug("response : " + response.ToString());
                
                StartCoroutine(PopToManinMenu());
            });
        }
        
        // These run right after the request is sent, without waiting for the reply.
        reportDiscoveredEnemies();
        
        rsf.Stop(0);
        
        // `sendStageEndAnalytics` reads `earnRewards`, so it has to wait until the reply has set
        // them.
        while (waiting)
        {
            yield return 0;
        }
        sendStageEndAnalytics();
        // A retreat, from the back key, the pause popup or the defeat screen, leaves the game
        // paused; it is unpaused so the next battle's clock runs. The final isFastForward
        // assignment resets the clock factor to 1 unless the game is paused.
        if (_playerLost) isPaused = false;
        isFastForward = false;
    }

    
    /// <summary>
    /// Waits frame by frame while no `LoadingPopupController` exists and the curtain is not
    /// finished, then returns to the main menu scene.
    /// </summary>
    private IEnumerator PopToManinMenu()
    {
        LoadingPopupController controller = FindObjectOfType<LoadingPopupController>();
        while(controller == null && Singleton<CurtainController>.instance.status != CurtainController.CurtainStatus.FINISHED) {
            yield return 0;
            controller = FindObjectOfType<LoadingPopupController>();
        }
        
        SceneTransitionManager.PopToScene(SceneRegistry.Scene.MainMenuScene);
    }

    /// <summary>
    /// Adds an unviewed collection record for each id not yet in the profile, then sends the whole
    /// id list to the server, including ids the profile already had.
    /// </summary>
    public void reportDiscoveredEnemies () {
        foreach(string enemy in this.newEnemiesIds) {

            CharacterCollectionRecord record = new CharacterCollectionRecord();
            record.templateId = enemy;
            record.viewed = false;
            if (!Singleton<UserProfileManager>.instance.userProfile.enemyCollectionRecords.ContainsKey(enemy)) {
                Singleton<UserProfileManager>.instance.userProfile.enemyCollectionRecords.Add(enemy, record);
            }
        }

        Singleton<SessionManager>.instance.addCharactersToCollection(newEnemiesIds.ToArray(), "enemies", delegate() {
            Debug.Log("Marking Heroes as viewed in collection..!: newEnemiesIds.ToArray(): " + newEnemiesIds.ToArray());
        });
    }

    
    /// <summary>
    /// Does nothing until the tutorial is done, judged by the enum order of `tutorialState`; an id
    /// already seen this game is ignored.
    /// </summary>
    public void addNewEnemyToNewEnemyList(EnemyEntityDefinition e){
        if(Singleton<UserProfileManager>.instance.userProfile.tutorialState < UserProfile.TutorialState.tutorialDone) {
            return;
        }

        if(!this.newEnemiesIds.Contains(e.id)) {
            this.newEnemies.Enqueue(e);
            this.newEnemiesIds.Add(e.id);

            showNewEnemyNotification();
        }
    }

    private void showNewEnemyNotification()
    {
        StartCoroutine(showNewEnemyNotificationCoroutine());
    }

    /// <summary>
    /// Waits 0.5 seconds on the minigame clock. If a notification is already showing, this call
    /// shows nothing, and the next one is started by `newEnemyNotificationClosed`.
    /// </summary>
    private IEnumerator showNewEnemyNotificationCoroutine()
    {
        yield return StartCoroutine(Singleton<MiniGameRealTime>.instance.wait(0.5f));
        if (newEnemies.Count > 0 && !showingAnNewEnemyNotification)
        {
            showingAnNewEnemyNotification = true;
            EnemyEntityDefinition neDef = newEnemies.Dequeue();
            Singleton<NewEnemyNotificationUI>.instance.CreateNewEnemyNotificationDisplay(neDef);
        }
    }

    /// <summary>
    /// Frees the slot and tries the next queued enemy, so queued notifications appear one after
    /// another.
    /// </summary>
    public void newEnemyNotificationClosed()
    {
        showingAnNewEnemyNotification = false;
        showNewEnemyNotification();
    }


    /// <summary>
    /// Reports a rank-up only when the user's level is higher than at the start of the battle.
    /// </summary>
    private void sendRankUpAnalytics()
    {
        int currentXP = Singleton<UserProfileManager>.instance.userProfile.xp; 
        int currentLevel = Singleton<UserProfileManager>.instance.userProfile.level; 

        if(currentLevel > initUserLevel) {
            string qid = DisposableSingleton<Level>.instance.getLevelId();
            Reporting.UserRankUP(initUserLevel.ToString(), currentLevel.ToString(), initXP.ToString(), currentXP.ToString(), qid);
        }
    }

    /// <summary>
    /// Flattens the battle's data into strings for `Reporting.StageEnded`. Lists use "key:count"
    /// entries joined by commas; for example, `spells_used` of a, b, a gives the entries "a:2" and
    /// "b:1".
    /// </summary>
    private void sendStageEndAnalytics()
    {
        sendRankUpAnalytics();

        Dictionary<string, int> spellsCounter = new Dictionary<string, int>();
        foreach(string spellUsedId in spells_used) {
            if(spellsCounter.ContainsKey(spellUsedId)) {
                int val = (int) spellsCounter[spellUsedId];
                val ++;
                spellsCounter[spellUsedId] = val;
            } else {
                spellsCounter.Add(spellUsedId, 1);                
            }
        }

        List<string> spellsUsedFreq = new List<string>();
        foreach(var spellUsedCounter in spellsCounter) {
            spellsUsedFreq.Add(spellUsedCounter.Key + ":" + spellUsedCounter.Value.ToString());
        }
        string usedSpells = string.Join(",", spellsUsedFreq.ToArray());

        string usedCoins = DisposableSingleton<Wallet>.instance.coins_used.ToString();
        string levelProgress = DisposableSingleton<Level>.instance.currentWaveNum.ToString();
        string levelEndSeconds = (System.DateTime.Now - initTime).TotalSeconds.ToString();

        
        // The slot number starts at 1 and goes up for every slot, empty or not, so labels keep the
        // slot's position. For example, deck x, empty, y with x played twice gives x's template
        // "_1:2" and y's "_3:0".
        List<string> usedFreq = new List<string>();
        int idCounter=1;
        foreach(string selectedCard in Singleton<UserProfileManager>.instance.userProfile.currentDeck.heroCardIds) {

            int freq = 0;
            foreach (string usedCard in usedCards)
            {
                if (selectedCard == usedCard)
                {
                    freq++;
                }
            }

            if(selectedCard != null && selectedCard != string.Empty && Singleton<UserProfileManager>.instance.userProfile.ownedHeroCards.ContainsKey(selectedCard)) {
                TowerEntityDefinition char_used = Singleton<UserProfileManager>.instance.userProfile.ownedHeroCards[selectedCard];
                usedFreq.Add(char_used.templateId + "_" + idCounter.ToString() + ":" + freq);
            }
            idCounter++;
        }

        string charactersUsedFreq = string.Join(",", usedFreq.ToArray());

        List<string> initialEvFreq = new List<string>();
        List<string> firstEvFreq = new List<string>();
        List<string> secondEvFreq = new List<string>();


        // Numbering here starts at 0, unlike the list above; each card gets three entries,
        // counting its evolutions to stage 1, 2 and 3.
        idCounter=0;
        foreach(string selectedCard in Singleton<UserProfileManager>.instance.userProfile.currentDeck.heroCardIds) {

            if(selectedCard != null && selectedCard != string.Empty) {
                TowerEntityDefinition char_used = Singleton<UserProfileManager>.instance.userProfile.ownedHeroCards[selectedCard];

                int initialEvolutions = 0;
                int firstEvolution = 0;
                int secondEvolution = 0;

                foreach(KeyValuePair<string, int> evolveRecord in evolves) {  
                    if(evolveRecord.Key == char_used.templateId) {
                        if(evolveRecord.Value == 1) {
                            initialEvolutions ++;
                        } else if(evolveRecord.Value == 2) {
                            firstEvolution ++;
                        } else if(evolveRecord.Value == 3) {
                            secondEvolution ++;
                        }
                    }
                }


                if(Singleton<UserProfileManager>.instance.userProfile.ownedHeroCards.ContainsKey(selectedCard)) {
                    initialEvFreq.Add(char_used.templateId + "_" + idCounter.ToString() + ":" + initialEvolutions);
                    firstEvFreq.Add(char_used.templateId + "_" + idCounter.ToString() + ":" + firstEvolution);
                    secondEvFreq.Add(char_used.templateId + "_" + idCounter.ToString() + ":" + secondEvolution);
                }
            }
            idCounter++;
        }


        string charactersEvolved1sTimeFreq = string.Join(",", initialEvFreq.ToArray());
        string charactersEvolved2ndTimeFreq = string.Join(",", firstEvFreq.ToArray());
        string charactersEvolved3rdTimeFreq = string.Join(",", secondEvFreq.ToArray());

        // The list is emptied after joining, so the next battle reports only its own achievements.
        string achievementsObtained = string.Join(",", Singleton<AchievementsListener>.instance.achievementsObtained.ToArray());
        Singleton<AchievementsListener>.instance.achievementsObtained = new List<string> ();
        
        List<string> dropRatesFreq = new List<string>();
        foreach(ServerUtilities.EarnRewardsItems item in earnRewards) {
            dropRatesFreq.Add(item.itemId + ":" + item.amount.ToString());
        }
        
        string itemsGained = string.Join(",", dropRatesFreq.ToArray());


        string mobaCoinCount = DisposableSingleton<Wallet>.instance.coins.ToString();
        string princTimesHit = nPrincessHits.ToString();
        string princeLife = DisposableSingleton<EntityFactory>.instance.princessEntity.currentHp.ToString();
        string gameEndCond = string.Empty;

        // "1" means a won game and "2" any other ending.
        if (playerWon) {
            gameEndCond = "1";
        }
        else {
            gameEndCond = "2";
        }
        string trophy = this.getCurrentTrophy();

        // The board is compared with its start. Tiles occupied now, minus start-occupied tiles
        // still occupied, gives the hero count; buildable tiles minus start-occupied tiles gives
        // the other figure. For example, 30 buildable, 5 at start, and 12 occupied now of which 4
        // are originals give 8 and 25.
        int boardTotalTiles = 0;
        int boardTotalOccupiedTiles = 0;
        int boardTotalOriginalTiles = originalRocks.Count;
        int boardUnoccupiedOriginalTiles = 0;

        for(int i=0; i < DisposableSingleton<Scenario>.instance.mapWidth; i++) {
            for(int j=0; j< DisposableSingleton<Scenario>.instance.mapHeight; j++) {
                Tile tile = DisposableSingleton<Scenario>.instance.GetTile(new Point(i,j));
                if(tile != null) {
                    if(tile.isBuildable) {
                        boardTotalTiles ++;
                        if(tile.isOccupiedByEntity) {
                            boardTotalOccupiedTiles ++;
                        }
                    }
                }
            }
        }

        // Counts tiles that were occupied at the start and are still occupied.
        foreach(Point originalTilePoint in originalRocks) {
            Tile tile = DisposableSingleton<Scenario>.instance.GetTile(originalTilePoint);
            if(tile.isOccupiedByEntity) {
                boardUnoccupiedOriginalTiles ++;
            }
        }
        string boardTilesOccupiedByHeroIcons = (boardTotalOccupiedTiles - boardUnoccupiedOriginalTiles).ToString();
        string boardTilesUnoccupiedByHeroIcons = (boardTotalTiles - boardTotalOriginalTiles).ToString();

        Reporting.StageEnded(
                             nKills.ToString(),
                             usedSpells,
                             nContinue.ToString(),
                             usedCoins,
                             levelProgress,
                             levelEndSeconds, 

                             charactersUsedFreq,
                             
                             charactersEvolved1sTimeFreq, 
                             charactersEvolved2ndTimeFreq, 
                             charactersEvolved3rdTimeFreq,
                             
                             achievementsObtained,
                             itemsGained, 
                             mobaCoinCount, 
                             princTimesHit,
                             gameEndCond,
                             princeLife,
                             
                             nSold.ToString(),
                             coinsSold.ToString(),
                             trophy,
                             
                             boardTilesUnoccupiedByHeroIcons,
                             boardTilesOccupiedByHeroIcons,
                             boardTotalOriginalTiles.ToString(),
                             boardUnoccupiedOriginalTiles.ToString()
                             );
    }
    
    
    /// <summary>
    /// Uses `Constants.currentLevel`, not `levelDefinitionId`. Sorting the quest's trophy list
    /// ascending by `Condition` changes the shared data in place. The loop keeps the last trophy
    /// whose condition is below the princess HP, which is the highest one reached. For example,
    /// conditions 0, 50 and 80 with HP 60 pick the 50 trophy.
    /// </summary>
    private string getCurrentTrophy()
    {
        string levelId = Constants.currentLevel;
        Dictionary<string, Quest> quests = DataModel.current.Quests;
        Dictionary<string, Trophy> trophies = DataModel.current.Trophies;
        
        int trophies_number = DataModel.current.Quests[levelId].Trophies.Count;
        quests[levelId].Trophies.Sort(SortTrophy);

        Trophy myTrophy = null;
        for (int i = 0; i < trophies_number; i++) {
            //if the curr HP is greater than the one you need to get the trophy, you get that trophy 
			if (DisposableSingleton<EntityFactory>.instance.princessEntity.currentHp > quests[levelId].Trophies[i].Condition)
                myTrophy = (Trophy) trophies[(string) quests[levelId].Trophies[i].Id];
        }
        string toReturn = "0";
        if (myTrophy != null) {
            // The trophy's sprite name maps to a rank of 3, 2 or 1; an unknown sprite, or no
            // trophy, gives "0".
            switch (myTrophy.SpriteAsset) {
            case "trophy_gold":
                toReturn = "3";
                break;
            case "trophy_silver":
                toReturn = "2";
                break;
            case "trophy_bronze":
                toReturn = "1";
                break;
            default:
                toReturn = "0";
                break;
            }
            
        }
        return toReturn;
    }
    
    /// <summary>
    /// Ascending by `Condition`, so `getCurrentTrophy` can keep overwriting and end on the best
    /// trophy earned.
    /// </summary>
    private static int SortTrophy(ItemTrophy t1, ItemTrophy t2) {
        return t1.Condition.CompareTo(t2.Condition);
    }
    
    /// <summary>
    /// Uses an owned continue item straight away; otherwise it asks whether to buy, and only a Yes
    /// starts the purchase.
    /// </summary>
    public void continueButtonAction()
    {
        if (DisposableSingleton<MinigameManager>.instance.HasContinueItems())
        {
            StartCoroutine(useContinueItem());
        }
        else
        {
            string popupTitle = Localization.instance.Get("continueConfirmationTitleText");
            string popupDialog = Localization.instance.Get("continueConfirmationDialogText");
            
            PopupManager.ShowPopup(StandardPopupDataModel.NoYes(popupTitle, popupDialog, delegate(){
                StartCoroutine(DisposableSingleton<MinigameManager>.instance.OnBuyButtonConfirmation());
            }, null)); 
        }
    }
    
    /// <summary>
    /// `StopAllCoroutines` ends every coroutine on this component before the popup opens, including
    /// a pending continue or purchase wait. Cancelling only plays a sound.
    /// </summary>
    public void Retreat()
    {
        StopAllCoroutines();
        
        string popupTitle = Localization.instance.Get("retreat_title");
        string popupDialog = Localization.instance.Get("retreat_message");
        
        PopupManager.ShowPopup(StandardPopupDataModel.NoYes(popupTitle, popupDialog, delegate(){
            OnRetreatButtonConfirmation();
        }, delegate(){
            Singleton<AudioManager>.instance.playSoundFromStringKey("cancelPopupButton");
        })); 
    }

    /// <summary>
    /// Finishes the game as a loss.
    /// </summary>
    public void OnRetreatButtonConfirmation()
    {
        playSound("retreatButton");
        DisposableSingleton<MinigameManager>.instance.OnGameFinished(true);
    }
    
    /// <summary>
    /// Hides the defeat screen and shows a loading popup while the store purchase runs. Error and
    /// cancel end the wait at once and restore the defeat screen after their popup. Success ends
    /// the wait only when the server's `buyItem` reply comes back.
    /// </summary>
    public IEnumerator OnBuyButtonConfirmation()
    {

        if (USE_OLD_DEFEAT_SCENE_FLAG && DisposableSingleton<MinigameManager>.instance.hideOldDefeatSceneAction != null) {
            hideOldDefeatSceneAction();
        }

        int id = LoadingPopupManager.ShowLoadingPopup(0f,SceneRegistry.Scene.LoadingPopUPScene.ToString());
        bool waiting = true;
        bool errorTransaction = true;
        
        IAPManager.PurchaseItem ("TD_100xCoins", delegate(IAPManager.Result error) {
            if (error == IAPManager.Result.Error) {
                
                waiting = false;
                errorTransaction = true;
                string title = Localization.instance.Get ("purchase_result_title");
                string message = Localization.instance.Get ("purchase_errors_text");
                PopupManager.ShowPopup (StandardPopupDataModel.Ok(title, message, delegate() {
                    if (USE_OLD_DEFEAT_SCENE_FLAG && DisposableSingleton<MinigameManager>.instance.showOldDefeatSceneAction != null && USE_DEFEAT_SCENE_BUY_METHOD) { 
                        showOldDefeatSceneAction(); 
                    }
                }));
                Log.Error("Error in request");
            } else if (error == IAPManager.Result.Success) {
                
                errorTransaction = false;
                Singleton<SessionManager>.instance.buyItem("8", delegate(ServerUtilities.BuyItemResponse response) {
                    waiting = false;
                });
                Log.Warning("OK request");               
            } else {
                waiting = false;
                errorTransaction = true;
                string title = Localization.instance.Get ("purchase_result_title");
                string message = Localization.instance.Get ("purchase_cancel_text");
                PopupManager.ShowPopup (StandardPopupDataModel.Ok(title, message, delegate() {
                    if (USE_OLD_DEFEAT_SCENE_FLAG && DisposableSingleton<MinigameManager>.instance.showOldDefeatSceneAction != null && USE_DEFEAT_SCENE_BUY_METHOD) { 
                        showOldDefeatSceneAction(); 
                    }
                }));
                Log.Warning("Cancel request");
            }
            
        } );
        while (waiting) {
            yield return 0;
        }
        
        LoadingPopupManager.ClearLoadingPopup(id);
        
        // The continue is used only after a successful purchase, and the profile's coin balance is
        // refreshed.
        if (!errorTransaction) {
            StartCoroutine(useContinueItem());
            UserProfileManager.instance.userProfile.updateUserMobacoins();
        }
    }
    
    /// <summary>
    /// Turns the server's reward items into display entries, with a name localized under "item_"
    /// plus the id and type, sprite, comic and region fields from the item data, then sorts them
    /// with `EarnedReward.SortRewards`.
    /// </summary>
    private void GenerateEarnedReward() {
        listEarnedRewards = new List<EarnedReward>();
        foreach (ServerUtilities.EarnRewardsItems item in earnRewards) {
            EarnedReward earned = new EarnedReward();
            earned.itemId = item.itemId;
            earned.amount = item.amount;
            earned.itemName = Localization.instance.Get ("item_" + earned.itemId);
            earned.type = DataModel.current.Items[item.itemId].Type as string;
            earned.spriteName = DataModel.current.Items[item.itemId].SpriteName as string;
            earned.comicValue = (bool) DataModel.current.Items [item.itemId].ComicValue;
            earned.regionValueOnList = (int) DataModel.current.Items [item.itemId].RegionValueOnList;
            listEarnedRewards.Add (earned);
        }
        listEarnedRewards.Sort (EarnedReward.SortRewards);
    }
    
    private void playSound(string keySound)
    {
        Singleton<AudioManager>.instance.playSoundFromStringKey (keySound);
    }
}
