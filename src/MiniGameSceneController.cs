/*
 * Runs one minigame level and its tutorial, retreat and "continue" flows. Start waits for
 * online-ready initialization, then either takes the model carried by the scene transition or
 * builds one. It pushes the level id, deck and spells into the minigame manager and level
 * singletons, starts the level, sends stage-start analytics and tells the session server a quest
 * began. The continue flow runs prepareContinuePopupScene to dim and zoom onto the princess, then
 * continueAnimationEffects, whose popup callback restores the view, plays the princess revenge
 * effect and kills the remaining enemies one by one. The OnQuest handlers each drive one tutorial
 * step with text, a pointing hand, dialogs, enabled tower buttons and step reports.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using System;
using LitJson;

public class MiniGameSceneController : SceneController {
    /// <summary>
    /// Static handle to the live controller. It is assigned at the top of Start, before the
    /// initialization wait, and cleared in OnDestroy, so it is null before Start runs and after the
    /// object is destroyed.
    /// </summary>
    public static MiniGameSceneController instance;

    // Continue Animation.
    public AudioClip bgMusic;
    /// <summary>
    /// Dimmer behind the continue dialog, faded to alpha 1 while the dialog shows.
    /// _setupContinueDialog sets its y from the princess's height.
    /// </summary>
    public UITexture blackBackground;
    /// <summary>
    /// Camera tweened toward the princess in prepareContinuePopupScene and back to
    /// originalCameraPosition in afterContinueCoroutine.
    /// </summary>
    public Camera mainCamera;
    /// <summary>
    /// Spotlight placed 4.5 units above the princess in the dimmer's local space, and faded
    /// together with the dialog.
    /// </summary>
    public UITexture princessSpotlight;
    /// <summary>
    /// A scene object that is moved and faded directly. It sits at the spotlight position offset by
    /// (+4, +2, -2).
    /// </summary>
    public GameObject continueDialogPrefab;
    /// <summary>
    /// configureBuyOrUseContinues shows only one of these two icons, depending on whether continue
    /// items remain; afterContinueCoroutine hides both.
    /// </summary>
    public GameObject continueIcon;
    public GameObject buyContinueIcon;
    /// <summary>
    /// Shows the remaining continue item count, written only when that count is nonzero.
    /// </summary>
    public UILabel useContinuesLabel;
    /// <summary>
    /// Hidden in Start together with fastForwardButton until the tutorial is done.
    /// </summary>
    public GameObject playPauseButton;
    public GameObject fastForwardButton;
    /// <summary>
    /// Its material alpha is forced to 1 when the continue effects start and tweened back to 0
    /// after the enemies are killed.
    /// </summary>
    public MeshRenderer continueAnimationbkGround;
    /// <summary>
    /// Overlay faded in and then out to cover the moment the obstacles and tile maps come back.
    /// </summary>
    public GameObject continuebkGroundTransition;
    /// <summary>
    /// Both nodes are hidden from continueAnimationEffects until the end of
    /// playDestroyEnemiesAfterContinue.
    /// </summary>
    public GameObject obstaclesNode;
    public GameObject tileMapsNode;
    /// <summary>
    /// Parent transform for the revenge particle instance created in _setPrincesRevengeParticles.
    /// </summary>
    public GameObject continueBersekRevengeFxGameObject;
    /// <summary>
    /// Audio path resolved from the princess sound data in _setupContinueDialog and played after
    /// the revenge particles appear.
    /// </summary>
    private string _continueFxAudioKey;
    /// <summary>
    /// Fallback asset key for the revenge effect, used when the level's particle name is not in the
    /// preloaded hash group.
    /// </summary>
    private string _continueAnimationKey;
    /// <summary>
    /// Particle instance created for each continue and destroyed once the enemy kills finish.
    /// </summary>
    private GameObject bersekRevengeAnim;
    /// <summary>
    /// Total seconds spread over the enemy kills. With 3 enemies each kill waits 2.13 / 3 = 0.71 s.
    /// </summary>
    private const float continueRevengeAnimDuration = 2.13f;

    /// <summary>
    /// Seconds used by every fade and camera tween of the continue flow, and also the wait before
    /// enemies are destroyed.
    /// </summary>
    float fadeInFadeOutContinueAnimTime = 0.3f;
    /// <summary>
    /// Camera local position captured just before the zoom, so the camera can tween back to it.
    /// </summary>
    Vector3 originalCameraPosition = new Vector3();
    // Continue Animation end.

    public Transform tutorialUIContainer;
    /// <summary>
    /// Parent and prefab for the attack effect spawned in ShotHero.
    /// </summary>
    public Transform pigulonAttackContainer;
    public GameObject pigulonAttackPrefab;
    /// <summary>
    /// Anchors the tutorial hand points at. Note that OnQuest24 uses handQuest23 and OnQuest25 uses
    /// handQuest24.
    /// </summary>
    public Transform handQuest11;
    public Transform handQuest12;
    public Transform handQuest14;
    public Transform handQuest15;
    public Transform handQuest152;
    public Transform handQuest19;
    public Transform handQuest110;
    public Transform handQuest113;
    public Transform handQuest23;
    public Transform handQuest24;
    public Transform handQuest261;
    public Transform handQuest322;
    /// <summary>
    /// Current scene model. sendStageStartAnalytics and the tutorial coroutines read its deck and
    /// spells, so it must be set before they run.
    /// </summary>
    Model model;


    // Dialog texts configured by prefab.
    public UILabel textAboutUseContinue;
    /// <summary>
    /// Its text is switched between "buy" and "use" by configureBuyOrUseContinues.
    /// </summary>
    public UILabel textContinueButton;
    public UILabel textAboutGiveUp;
    public UILabel textGiveUpButton;

    // Use this for initialization
    IEnumerator Start() {
        // Set before waiting, so other code can reach the controller while initialization is still
        // pending.
        instance = this;

        // Polls once per frame; nothing below runs until the state is OnlineReady.
        while( Singleton<InitializationManager>.instance.CurrentState != InitializationManager.State.OnlineReady ) {
            yield return 0;
        }

        // The play/pause and fast-forward controls stay hidden while any tutorial state other than
        // tutorialDone is active.
        if( Singleton<UserProfileManager>.instance.userProfile.tutorialState != UserProfile.TutorialState.tutorialDone ) {
            fastForwardButton.gameObject.SetActive( false );
            playPauseButton.gameObject.SetActive( false );
        }


        // At the PostIntro step Start only advances the tutorial and stops. No model, level start,
        // analytics or QuestBegin happen on this path.
        if (Singleton<UserProfileManager>.instance.userProfile.tutorialState != UserProfile.TutorialState.tutorialDone && TutorialState.CurrentStep == TutorialState.Step.PostIntro)
        {
            TutorialState.Advance();
            yield break;
        }

        // Reuses the model carried by the scene transition. If that is missing or of another type,
        // a new model holding only the level id from the minigame manager is registered.
        model = SceneTransitionManager.CurrentSceneDM as Model;

        if (model == null) {
            model = new Model() {
                levelId = DisposableSingleton<MinigameManager>.instance.levelDefinitionId,
            };
            SceneTransitionManager.ReplaceCurrentSceneModel( model );
        }

        // Written back so the manager agrees with the model's level even when the model came from
        // the transition.
        DisposableSingleton<MinigameManager>.instance.levelDefinitionId = model.levelId;

        // The spells and the ready flag must be on the Level before StartLevel is called below.
        DisposableSingleton<Level>.instance.activeSpells = model.activeSpells;
        DisposableSingleton<Level>.instance.readyToStart = true;

        Constants.currentLevel = model.levelId;
        DisposableSingleton<MinigameManager>.instance.MiniGameStart();
        DisposableSingleton<UIManager>.instance.OnEquippedCardsLoaded(model.activeDeck);
        DisposableSingleton<UIManager>.instance.ShowMainUI(true);

        // StartLevel runs after the UI has the equipped cards and is shown.
        DisposableSingleton<Level>.instance.StartLevel();

        // Runs after StartLevel. Besides reporting, it sets the manager's initTime and fills
        // Level.initSpells.
        sendStageStartAnalytics();

        // The Quest22 step advances only once the level has started.
        if (Singleton<UserProfileManager>.instance.userProfile.tutorialState != UserProfile.TutorialState.tutorialDone && TutorialState.CurrentStep == TutorialState.Step.Quest22)
        {
            TutorialState.Advance();
        }

        // At the Quest32 step, tutorial step 33 is only reported; the tutorial is not advanced.
        if (Singleton<UserProfileManager>.instance.userProfile.tutorialState != UserProfile.TutorialState.tutorialDone && TutorialState.CurrentStep == TutorialState.Step.Quest32)
        {
            Reporting.StepCompletion(Reporting.TUT_STEP_33);
        }

        // Spell ids come from the current level definition, not from model.activeSpells. During
        // the tutorial an empty array is sent.
        List<string> activeSpellsIds = new List<string>();
        if (Singleton<UserProfileManager>.instance.userProfile.tutorialState == UserProfile.TutorialState.tutorialDone) {
            foreach (SpecialPowerDefinition spell in Singleton<CurrentGame>.instance.currentLevelDefinition.spells) {
                activeSpellsIds.Add(spell.id);
            }    
        }

        // The server reply is not awaited; an error is only logged, and the level keeps running
        // either way.
        Singleton<SessionManager>.instance.QuestBegin(
            activeSpellsIds.ToArray(), // List of active spells on quest 
            Singleton<CurrentGame>.instance.currentLevelDefinition.id, // Levels ID
            (ServerUtilities.BaseResponse response) => {
                if (response.error != null) {
                    Log.Error("QuestBegin error: " + response.error);
                    return;
                }
            } ); 
        
        // Must run after the level starts, because it reads the princess entity's position and
        // definition.
        _setupContinueDialog();
        Singleton<CurrentGame>.instance.LoadingLock = true;
        // After 0.5 s this clears CurrentGame.longLock; LoadingLock, set on the line above, is a
        // separate flag.
        StartCoroutine(unlockLongLock());
        LoadingPopupManager.ClearLoadingPopup(LoadingPopupManager.lastId);
    }

    /// <summary>
    /// Fills the dialog labels, places the dimmer, spotlight and dialog around the princess, and
    /// resolves the princess's continue sound and revenge animation key.
    /// </summary>
    void _setupContinueDialog() {
        textAboutUseContinue.text = Localization.instance.Get("use_continue_item");
        textContinueButton.text = Localization.instance.Get("common_button_use");
        textAboutGiveUp.text = Localization.instance.Get("common_give_up");
        textGiveUpButton.text = Localization.instance.Get("common_button_quit");

        // Positioning continue Dialog.
        Vector3 princessScreenPosition = blackBackground.gameObject.transform.InverseTransformPoint(
            DisposableSingleton<EntityFactory>.instance.princessEntity.gameObject.transform.position
            );
        // Keeps x and z, and uses the princess's world y minus 0.5 as the dimmer's local y.
        blackBackground.gameObject.transform.localPosition = new Vector3(
            blackBackground.gameObject.transform.localPosition.x,
            DisposableSingleton<EntityFactory>.instance.princessEntity.gameObject.transform.position.y - 0.5f,
            blackBackground.gameObject.transform.localPosition.z
            );

        // princessScreenPosition was computed before the dimmer moved, so it is relative to the
        // old placement. Example: a local y of 1.0 puts the spotlight at 5.5 and the dialog at y
        // 7.5.
        princessScreenPosition.y = princessScreenPosition.y + 4.5f;
        // The spotlight keeps its own depth; only x and y follow the princess.
        princessScreenPosition.z = princessSpotlight.gameObject.transform.localPosition.z;
        princessSpotlight.gameObject.transform.localPosition = princessScreenPosition;
        continueDialogPrefab.gameObject.transform.localPosition = new Vector3(
            princessScreenPosition.x + 4f,
            princessScreenPosition.y + 2f,
            princessScreenPosition.z - 2f 
            );

        string idPrincess = DisposableSingleton<EntityFactory>.instance.princessEntity.characterDefinition.id;
        // Sound entries are keyed by the princess id plus "_sound".
        _continueFxAudioKey = DataModel.current.PrincessesSounds[idPrincess + "_sound"].ContinueSfx;
        string continueAnimationKey = DataModel.current.Princesses[ idPrincess ].RevengeParticleName;
        // An empty RevengeParticleName falls back to the default anchors animation key.
        _continueAnimationKey = continueAnimationKey.Equals(string.Empty) ? "ContinueRevengeAnimation_Anchors" : continueAnimationKey;
    }


    /// <summary>
    /// Starts the tutorial level R001L01 with a fixed model: the first deck in the profile and no
    /// spells. It uses TutorialMiniGameStart and skips QuestBegin and the tutorial-step checks that
    /// Start has.
    /// </summary>
    void TutorialStartQuest1() {
        Deck deck = new Deck();
        // The deck is whichever key the dictionary enumerates first. If the profile has no decks,
        // keys[0] throws.
        List<string> keys = new List<string> (Singleton<UserProfileManager>.instance.userProfile.decks.Keys);
        deck = Singleton<UserProfileManager>.instance.userProfile.decks[keys[0]];

        model = new Model() {
            levelId = "R001L01",
            activeDeck = deck,
            activeSpells = new List<SpecialPowerDefinition>() {
            },
        };
        
        // Registered as the current scene model, as Start does for its fallback model.
        SceneTransitionManager.ReplaceCurrentSceneModel( model );

        DisposableSingleton<MinigameManager>.instance.levelDefinitionId = model.levelId;

        DisposableSingleton<Level>.instance.activeSpells = model.activeSpells;
        DisposableSingleton<Level>.instance.readyToStart = true;

        Constants.currentLevel = model.levelId;
        DisposableSingleton<MinigameManager>.instance.TutorialMiniGameStart();
        DisposableSingleton<UIManager>.instance.OnEquippedCardsLoaded(model.activeDeck);
        DisposableSingleton<UIManager>.instance.ShowMainUI(true);

        DisposableSingleton<Level>.instance.StartLevel();

        sendStageStartAnalytics();
    }

    void OnDestroy() {
        instance = null;
    }

    /// <summary>
    /// Records the start time and gathers data for Reporting.StageStarted: level id, per-slot hero
    /// stats, spell ids, trophy tier, a quest start id and a repeat flag. Each call also adds every
    /// active spell's quantity to Level.initSpells.
    /// </summary>
    private void sendStageStartAnalytics() 
    {
        DisposableSingleton<MinigameManager>.instance.initTime = DateTime.Now;

        JsonData effectsData = new JsonData();
        effectsData.SetJsonType(JsonType.Object);

        string levelId = model.levelId;
        List<string> heroTypes = new List<string>();
        string spells = string.Empty;
        string xp = "0";
        string questNumber = "0";
        string questStartId = string.Empty;
        string initialCoins = string.Empty;
        string repeatedQuest = "1";

        // One entry per deck slot; null or empty slots stay "" so positions match slot indices.
        // Example: ids [a, null, c] give [descA, "", descC].
        for (int i = 0; i < model.activeDeck.heroCardIds.Count; i++)
        {           
            heroTypes.Add(string.Empty);
            if (model.activeDeck.heroCardIds[i] != null && model.activeDeck.heroCardIds[i] != string.Empty)
            {
                heroTypes[i] = Singleton<UserProfileManager>.instance.userProfile.ownedHeroCards[model.activeDeck.heroCardIds[i]].StatDescription();
            }
        }
        List<string> activeSpellsIds = new List<string>();
        foreach (SpecialPowerDefinition spell in model.activeSpells)
        {
            DisposableSingleton<Level>.instance.initSpells.Add(spell.id, spell.quantity);
            activeSpellsIds.Add(spell.id);
        }
        // Example: ["fire", "ice"] becomes "fire,ice"; no spells gives "".
        spells = string.Join(",", activeSpellsIds.ToArray() );

        xp = Singleton<CurrentGame>.instance.currentLevelTrophie;
        initialCoins =  Singleton<CurrentGame>.instance.currentLevelDefinition.initialCoins.ToString();
        // The random part can be negative, so the id may contain a minus sign. The id is uid +
        // level id + random, and it is stored on CurrentGame.
        int random = UnityEngine.Random.Range(Int32.MinValue, Int32.MaxValue);
        questStartId = Singleton<UserProfileManager>.instance.userProfile.getUid() + model.levelId + random.ToString();
        Singleton<CurrentGame>.instance.questStartId = questStartId;
        // "1" only when the profile already has progress recorded for this level id.
        repeatedQuest = "0";
        if (Singleton<UserProfileManager>.instance.userProfile.questsProgress.ContainsKey(Singleton<CurrentGame>.instance.currentLevelDefinition.id))
        {
            repeatedQuest = "1";
        }
        
        // Trophy to tier: gold 3, silver 2, bronze 1, anything else 0. This replaces the raw
        // trophy string assigned above.
        switch (Singleton<CurrentGame>.instance.currentLevelTrophie)
        {
            case "trophy_gold":
                xp = "3";
                break;
            case "trophy_silver":
                xp = "2";
                break;
            case "trophy_bronze":
                xp = "1";
                break;
            default:
                xp = "0";
                break;
        }

        Reporting.StageStarted(levelId, heroTypes, spells, questNumber, questStartId, initialCoins, repeatedQuest, xp);
    }

    // OnBack Events.

    public override void OnBackButton()
    {
        // The inherited validateGoBack check comes first; then a loading lock blocks the prompt.
        if(!validateGoBack()) return;
        if( Singleton<CurrentGame>.instance.LoadingLock ) {
            return;
        }

        // The prompt is offered only when no popup is open, so back presses during dialogs do
        // nothing here.
        if (PopupManager.PopupCount == 0) {
            string title = Localization.instance.Get("retreat_title");
            string text = Localization.instance.Get("retreat_message");

            // The game is paused before the retreat prompt; "no" unpauses it, and "yes" finishes
            // the game as a retreat, puts the clock back and returns to the main menu.
            StartCoroutine(DisposableSingleton<MinigameManager>.instance.ForcePauseMinigame(true));
            PopupManager.ShowPopup(StandardPopupDataModel.NoYes(title, text,
                () => { OnCancelMissionButtonConfirmation(); },
                () => { OnContinueButtonNo(); }
             ));
        }
    }

    void OnCancelMissionButtonConfirmation()
    {
        DisposableSingleton<MinigameManager>.instance.OnGameFinished(true);
        Singleton<MiniGameRealTime>.instance._factor = 1;
        SceneTransitionManager.PopToScene(SceneRegistry.Scene.MainMenuScene);
    }

    void OnContinueButtonNo()
    {
        StartCoroutine(DisposableSingleton<MinigameManager>.instance.ForcePauseMinigame(false));
    }

    // OnBack events end.

    // Continue Animation. 

    public void prepareContinuePopupScene() {

        // Colliders are turned off on every EnemyEntity under the character container;
        // afterContinueCoroutine turns them back on.
        foreach(EnemyEntity ee in DisposableSingleton<Level>.instance.characterContainer.GetComponentsInChildren<EnemyEntity>()) {
            ee.colliders.SetActive(false);

        }


        // Screen dragging stays locked until afterContinueCoroutine.
        DisposableSingleton<InputManager>.instance.screenDragLocked = true;
        // Both icons are activated first, and configureBuyOrUseContinues then hides the one that
        // does not apply.
        buyContinueIcon.SetActive(true);
        continueIcon.SetActive(true);
        configureBuyOrUseContinues();

        DisposableSingleton<UIManager>.instance.ShowMainUI(false);

        // Animation.
        TweenAlpha.Begin(princessSpotlight.gameObject, fadeInFadeOutContinueAnimTime, 1.0f );
        TweenAlpha.Begin(continueDialogPrefab, fadeInFadeOutContinueAnimTime, 1.0f );
        TweenAlpha.Begin(blackBackground.gameObject, fadeInFadeOutContinueAnimTime, 1.0f );
        // Must be saved before the tween starts, or the restore would return to a position
        // mid-zoom.
        originalCameraPosition = mainCamera.gameObject.transform.localPosition;
        Vector3 princessCamPosition = mainCamera.gameObject.transform.InverseTransformPoint(
            DisposableSingleton<EntityFactory>.instance.princessEntity.gameObject.transform.position
            );

        // Example: with gridOffset.y = 1 the y shift is -(1 - 0.75) = -0.25. The z stays at the
        // camera's current depth.
        princessCamPosition.x = princessCamPosition.x + 0.5f;
        princessCamPosition.y -= DisposableSingleton<EntityFactory>.instance.princessEntity.princessEntityDefinition.gridOffset.y - 0.75f;

        princessCamPosition.z = mainCamera.gameObject.transform.localPosition.z;
        TweenPosition.Begin(mainCamera.gameObject, fadeInFadeOutContinueAnimTime, princessCamPosition );
        // Zooms to ortho size 2. The restore tweens to a fixed 4, not to the saved size.
        TweenOrthoSize.Begin(mainCamera.gameObject, fadeInFadeOutContinueAnimTime, 2);
    }

    /// <summary>
    /// Zero items switches to the buy label and icon. Any other count, even a negative one, takes
    /// the use branch and is shown on useContinuesLabel.
    /// </summary>
    protected void configureBuyOrUseContinues() {
        // Configure relevant buttons.
        int itemCount = DisposableSingleton<MinigameManager>.instance.RemainingContinueItems();

        if(itemCount == 0) {
            textContinueButton.text = Localization.instance.Get("common_button_buy");
            buyContinueIcon.SetActive(true);
            continueIcon.SetActive(false);
        } else {
            textContinueButton.text = Localization.instance.Get("common_button_use");
            buyContinueIcon.SetActive(false);
            continueIcon.SetActive(true);
            useContinuesLabel.text = itemCount.ToString();
        }
    }

    /// <summary>
    /// Plays the retreat sound, then hands the retreat to the minigame manager.
    /// </summary>
    public void giveUpButtonAction() {
        playSound("retreatButton");
        DisposableSingleton<MinigameManager>.instance.Retreat();
    }

    /// <summary>
    /// Opens the continue frame popup with afterContinuePopupScene as its callback. It then makes
    /// the background opaque and hides obstacles and tile maps, and yields once.
    /// </summary>
    public IEnumerator continueAnimationEffects() {

        // Show continue frame.

        PopupManager.ShowPopup(
            new ContinueFrameSceneController.ContinueFrameModel() {
                _cb = afterContinuePopupScene
            }, 
            SceneRegistry.Scene.ContinueFrameScene
        );

        // Color is a struct, so it is rebuilt with alpha 1 and assigned back to the material to
        // take effect.
        Color newC = continueAnimationbkGround.material.color;
        newC = new Color(newC.r, newC.g, newC.b, 1);
        continueAnimationbkGround.material.color = newC;
        obstaclesNode.SetActive(false);
        tileMapsNode.SetActive(false);

        yield return 0;
    }

    public void continueButtonAction() {
        DisposableSingleton<MinigameManager>.instance.continueButtonAction();
    }

    /// <summary>
    /// The popup's callback; starting the coroutine here ties it to this controller's lifetime.
    /// </summary>
    void afterContinuePopupScene() {
        StartCoroutine(afterContinueCoroutine());
    }

    /// <summary>
    /// Undoes prepareContinuePopupScene by restoring colliders, drag input, icons and main UI, then
    /// begins the enemy destruction.
    /// </summary>
    IEnumerator afterContinueCoroutine() {

        foreach(EnemyEntity ee in DisposableSingleton<Level>.instance.characterContainer.GetComponentsInChildren<EnemyEntity>()) {
            ee.colliders.SetActive(true);
        }

        DisposableSingleton<InputManager>.instance.screenDragLocked = false;
        continueIcon.SetActive(false);
        buyContinueIcon.SetActive(false);
        DisposableSingleton<UIManager>.instance.ShowMainUI(true);


        // The fades and camera reset run only when the manager's flag is false; the wait below
        // runs either way.
        if(!DisposableSingleton<MinigameManager>.instance.USE_OLD_DEFEAT_SCENE_FLAG) {
            TweenAlpha.Begin(princessSpotlight.gameObject, fadeInFadeOutContinueAnimTime, 0 );
            TweenAlpha.Begin(continueDialogPrefab, fadeInFadeOutContinueAnimTime, 0 );
            TweenAlpha.Begin(blackBackground.gameObject, fadeInFadeOutContinueAnimTime, 0 );
            TweenPosition.Begin(mainCamera.gameObject, fadeInFadeOutContinueAnimTime, originalCameraPosition);
            TweenOrthoSize.Begin(mainCamera.gameObject, fadeInFadeOutContinueAnimTime, 4);
        }

        yield return new WaitForSeconds(fadeInFadeOutContinueAnimTime);
        // Started without yielding, so the cooldown reset below runs immediately.
        StartCoroutine(playDestroyEnemiesAfterContinue());

        // Clears each tower button's cooldown fill.
        foreach(BuyTowerButtonBehaviour btbb in DisposableSingleton<TowerButtonsUI>.instance.buttons) {
            btbb.cooldownSprite.fillAmount = 0;
        }
    }

    /// <summary>
    /// Order matters: particles appear, the sound plays, the game is unpaused, then enemies die one
    /// at a time. Then the background alpha tweens to 0 over 1 s while the overlay fades in, the
    /// particles are destroyed, and the overlay fades out. Obstacles and tile maps return 0.3 s
    /// into that 0.5 s fade-out, and the flag is cleared last.
    /// </summary>
    IEnumerator playDestroyEnemiesAfterContinue() {

        yield return StartCoroutine( _setPrincesRevengeParticles() );

        AudioClip sfx = Singleton<AudioManager>.instance.createAudioClipFromPath( _continueFxAudioKey );
        Singleton<AudioManager>.instance.PlaySfx(sfx);

        // The unpause starts before the kills, which are paced with WaitForSeconds.
        StartCoroutine(DisposableSingleton<MinigameManager>.instance.ForcePauseMinigame(false));

        yield return StartCoroutine( killAllEnemies() );

        Color newC = continueAnimationbkGround.material.color;
        newC = new Color(newC.r, newC.g, newC.b, 0);
        TweenColor.Begin(continueAnimationbkGround.gameObject, 1, newC);
        // The tweener returned by Begin gets an ease-in curve.
        TweenAlpha.Begin(continuebkGroundTransition, 0.5f, 1.0f).method = UITweener.Method.EaseIn;
        Destroy(bersekRevengeAnim);
        yield return new WaitForSeconds(1f);


        TweenAlpha.Begin(continuebkGroundTransition, 0.5f, 0);
        yield return new WaitForSeconds(0.3f);
        obstaclesNode.SetActive(true);
        tileMapsNode.SetActive(true);
        DisposableSingleton<MinigameManager>.instance.playingContinueAnimation = false;
    }

    /// <summary>
    /// Runs to completion in one step. If the level's particle name is a key of the
    /// "princessRevengeParticles" group, the preloaded prefab is instantiated. Otherwise the asset
    /// is created by _continueAnimationKey.
    /// </summary>
    IEnumerator _setPrincesRevengeParticles() {

        // Set Princess revenge particle effect.
        string spriteName = Singleton<CurrentGame>.instance.currentLevelDefinition.getPrincessRevengeParticleName();
        // Only null gets the default here; an empty name goes on to the hash lookup.
        if (spriteName == null)
        {
            spriteName = "ContinueRevengeAnimation_Anchors";
        }

    
        if (DataModel.current.AssetBundleHashGroups["princessRevengeParticles"].AssetBundleHashes.ContainsKey(spriteName))
        {
            bersekRevengeAnim = Singleton<AssetFactory>.instance.CreateAsset(
                Singleton<CurrentGame>.instance.princessRevengeParticlesPrefabs[spriteName], 
                continueBersekRevengeFxGameObject.transform
            );
        } else {
            bersekRevengeAnim = Singleton<AssetFactory>.instance.CreateAsset(
                _continueAnimationKey, continueBersekRevengeFxGameObject.transform, true
            );
        }
        yield break;
    }

    IEnumerator killAllEnemies() {
        EnemyEntity[] enemiesEntities = DisposableSingleton<Level>.instance.characterContainer.GetComponentsInChildren<EnemyEntity>();
        List<EnemyEntity> enemiesEntitiesAlive = new List<EnemyEntity>();

        // Keeps only non-null, active, not-yet-dead members of the ENEMY team, as a snapshot, so
        // enemies appearing later are not killed.
        foreach(EnemyEntity ee in DisposableSingleton<Level>.instance.characterContainer.GetComponentsInChildren<EnemyEntity>()) {
            if(ee == null) {
                continue;
            }
            if(ee.team != Entity.TEAM.ENEMY) continue;
            if(ee.gameObject.activeInHierarchy == false) continue;
            if(ee.deadFlag) continue;
            enemiesEntitiesAlive.Add(ee);
        }

        // Two or more enemies share 2.13 s, e.g. 4 enemies give 0.5325 s each. Zero or one enemy
        // uses 1 s.
        float waitTime = enemiesEntitiesAlive.Count > 1
            ? continueRevengeAnimDuration / enemiesEntitiesAlive.Count
            : 1;

        foreach(EnemyEntity ee in enemiesEntitiesAlive) {
            // Each kill also triggers a camera shake before the wait.
            ee.OnDead(true);
            DisposableSingleton<Director>.instance.cameraShaker.Activate();
            yield return new WaitForSeconds(waitTime);
        }

        yield return 0;
    }

    void playSound( string keySound ) {
        Singleton<AudioManager>.instance.playSoundFromStringKey( keySound );
    }

    /// <summary>
    /// Clears the last loading popup and starts the fixed tutorial level.
    /// </summary>
    public void OnQuest1()
    {
        LoadingPopupManager.ClearLoadingPopup(LoadingPopupManager.lastId);
        TutorialStartQuest1();
    }

    /// <summary>
    /// Disables every tower button except the first. Text and hand style follow draggTowerOn: a
    /// drag hand or a tap hand.
    /// </summary>
    public void OnQuest11()
    {
        
        foreach(BuyTowerButtonBehaviour btbb in DisposableSingleton<TowerButtonsUI>.instance.buttons) {
            btbb.enabled = false;
        }

        DisposableSingleton<TowerButtonsUI>.instance.buttons[0].enabled = true;

        if (Singleton<UserProfileManager>.instance.userProfile.draggTowerOn)
        {
            TutorialUIManager.ShowText( Localization.instance.Get( "tut_tap_hero_icon" ), TutorialUIManager.position.top, tutorialUIContainer, true);
        }
        else
        {
            TutorialUIManager.ShowText( Localization.instance.Get( "tut_click_hero_icon" ), TutorialUIManager.position.top, tutorialUIContainer, true);
        }


        if (Singleton<UserProfileManager>.instance.userProfile.draggTowerOn)
        {
            TutorialUIManager.ShowHand(TutorialUIManager.handType.drag, TutorialUIManager.handOrientation.south, DisposableSingleton<TowerButtonsUI>.instance.buttons[0].gameObject, 100, false);
        }
        else
        {
            TutorialUIManager.ShowHand(TutorialUIManager.handType.tap, TutorialUIManager.handOrientation.south, DisposableSingleton<TowerButtonsUI>.instance.buttons[0].gameObject, 100, false);
        }
    }

    /// <summary>
    /// Points at the handQuest12 anchor: a south drag-release hand when dragging is on, otherwise
    /// an east tap hand. Reports tutorial step 3.
    /// </summary>
    public void OnQuest12()
    {
        if (Singleton<UserProfileManager>.instance.userProfile.draggTowerOn)
        {
            TutorialUIManager.ShowText(Localization.instance.Get("tut_drag_hero"), TutorialUIManager.position.top, tutorialUIContainer, true);
            TutorialUIManager.ShowHand(TutorialUIManager.handType.dragRelease, TutorialUIManager.handOrientation.south, handQuest12.gameObject, 20, true);
        }
        else
        {
            TutorialUIManager.ShowText(Localization.instance.Get("tut_click_hero"), TutorialUIManager.position.top, tutorialUIContainer, true);
            TutorialUIManager.ShowHand(TutorialUIManager.handType.tap, TutorialUIManager.handOrientation.east, handQuest12.gameObject, 20, true);
            
        }

        Reporting.StepCompletion(Reporting.TUT_STEP_3);
    }

    private IEnumerator ShowTutorial1PopUp()
    {
        // Waits while the time factor is 0, then shows the Tutorial1 dialogs.
        while (Singleton<MiniGameRealTime>.instance._factor == 0)
			yield return 0;
        PopupManager.ShowPopup(DialogsPopupDataModel.ShowSeveralDialogs(
                DialogsAccessDataModel.GetQuestDialogByEvent("Tutorial1", DialogsAccessDataModel.EventDialog.questInProgress)),
                SceneRegistry.Scene.DialogScene
            );
    }

    /// <summary>
    /// Disables the first tower button, hides the guides and queues the Tutorial1 dialog.
    /// </summary>
    public void OnQuest13()
    {
        Reporting.StepCompletion(Reporting.TUT_STEP_4);
        DisposableSingleton<TowerButtonsUI>.instance.buttons[0].enabled = false;

        TutorialUIManager.HideText();
        TutorialUIManager.HideHand();

        StartCoroutine( ShowTutorial1PopUp() );


    }

    /// <summary>
    /// Guides the tap on the hero to upgrade and reports step 6.
    /// </summary>
    public void OnQuest14()
    {
        TutorialUIManager.ShowText(Localization.instance.Get("tut_hero_upgrade"), TutorialUIManager.position.top, tutorialUIContainer, true);
        TutorialUIManager.ShowHand(TutorialUIManager.handType.tap, TutorialUIManager.handOrientation.south, handQuest14.gameObject, 50, true);

        Reporting.StepCompletion(Reporting.TUT_STEP_6);
    }

    /// <summary>
    /// Guides the tap on the upgrade button and reports step 7.
    /// </summary>
    public void OnQuest15()
    {
        TutorialUIManager.ShowText(Localization.instance.Get("tut_hero_upgrade_button"), TutorialUIManager.position.top, tutorialUIContainer, true);
        TutorialUIManager.ShowHand(TutorialUIManager.handType.tap, TutorialUIManager.handOrientation.south, handQuest15.gameObject, 100, true);

        Reporting.StepCompletion(Reporting.TUT_STEP_7);
    }

    /// <summary>
    /// Guides closing the upgrade menu and reports step 8.
    /// </summary>
    public void OnQuest152()
    {
        TutorialUIManager.ShowText(Localization.instance.Get("tut_hide_upgrade_menu"), TutorialUIManager.position.top, tutorialUIContainer, true);
        TutorialUIManager.ShowHand(TutorialUIManager.handType.regular, TutorialUIManager.handOrientation.south, handQuest152.gameObject, 50, true);
    
        Reporting.StepCompletion(Reporting.TUT_STEP_8);
    }

    public void OnQuest16()
    {
        TutorialUIManager.HideText();
        TutorialUIManager.HideHand();
    }

    /// <summary>
    /// Shows the Tutorial2 dialogs and reports step 9.
    /// </summary>
    public void OnQuest17()
    {
        PopupManager.ShowPopup(DialogsPopupDataModel.ShowSeveralDialogs(
            DialogsAccessDataModel.GetQuestDialogByEvent("Tutorial2", DialogsAccessDataModel.EventDialog.questInProgress)),
            SceneRegistry.Scene.DialogScene);
    
        Reporting.StepCompletion(Reporting.TUT_STEP_9);
    }

    public void OnQuest18()
    {
        StartCoroutine( ShotHero() );
    }

    /// <summary>
    /// Spawns the attack effect, then after 0.5 s plays the cannon sound and deals 1000 damage to
    /// the tower of deck slot 0. After another second it advances the tutorial and reports step 10.
    /// </summary>
    private IEnumerator ShotHero()
    {
        GameObject fireParticles = (GameObject)Instantiate(pigulonAttackPrefab, Vector3.zero, Quaternion.identity);
        // Setting transform.parent keeps the world scale and so changes localScale; reapplying the
        // saved scale keeps the prefab's own scale under the container.
        Vector3 originalScale = fireParticles.transform.localScale;
        fireParticles.transform.parent = pigulonAttackContainer;
        fireParticles.transform.localScale = originalScale;
        fireParticles.transform.localPosition = new Vector3(-1.592237f, 0f, -0.5333238f);
        
        yield return new WaitForSeconds(0.5f);      
        Singleton<AudioManager>.instance.playSoundFromStringKey("pigulonCannon");
        // The tower is found by a GameObject named with the slot-0 card's template id.
        GameObject.Find(Singleton<UserProfileManager>.instance.userProfile.ownedHeroCards[model.activeDeck.heroCardIds[0]].templateId).GetComponent<TowerEntity>().ApplyDamage(1000);
        
        yield return new WaitForSeconds(1f);
        TutorialState.Advance();  
        Reporting.StepCompletion(Reporting.TUT_STEP_10);
    }

    public void OnQuest19()
    {

        // Enables the second tower button; the state of other buttons is left as is.
        DisposableSingleton<TowerButtonsUI>.instance.buttons[1].enabled = true;

        if (Singleton<UserProfileManager>.instance.userProfile.draggTowerOn)
        {
            TutorialUIManager.ShowText(Localization.instance.Get("tut_wizard_put"), TutorialUIManager.position.top, tutorialUIContainer, true);
        }
        else
        {
            TutorialUIManager.ShowText(Localization.instance.Get("tut_wizard_put_click"), TutorialUIManager.position.top, tutorialUIContainer, true);
        }
        if (Singleton<UserProfileManager>.instance.userProfile.draggTowerOn)
        {
            TutorialUIManager.ShowHand(TutorialUIManager.handType.drag, TutorialUIManager.handOrientation.south, DisposableSingleton<TowerButtonsUI>.instance.buttons[1].gameObject, 50, false);      
        }
        else
        {
            TutorialUIManager.ShowHand(TutorialUIManager.handType.tap, 
                                       TutorialUIManager.handOrientation.south, 
                                       DisposableSingleton<TowerButtonsUI>.instance.buttons[1].gameObject, 
                                       50, 
                                       false);      
        }
    }

    /// <summary>
    /// Same choice as OnQuest12, but aimed at handQuest110 with offset 50. Reports step 11.
    /// </summary>
    public void OnQuest110()
    {
        if (Singleton<UserProfileManager>.instance.userProfile.draggTowerOn)
        {
            TutorialUIManager.ShowText(Localization.instance.Get("tut_drag_hero"), TutorialUIManager.position.top, tutorialUIContainer, true);
        }
        else
        {
            TutorialUIManager.ShowText(Localization.instance.Get("tut_click_hero"), TutorialUIManager.position.top, tutorialUIContainer, true);
        }

        if (Singleton<UserProfileManager>.instance.userProfile.draggTowerOn)
        {
            TutorialUIManager.ShowHand(TutorialUIManager.handType.dragRelease, TutorialUIManager.handOrientation.south, handQuest110.gameObject, 50, true);
        }
        else
        {
            TutorialUIManager.ShowHand(TutorialUIManager.handType.tap, 
                TutorialUIManager.handOrientation.east, 
                handQuest110.gameObject, 
                50, 
                true);
        }

        Reporting.StepCompletion(Reporting.TUT_STEP_11);
    }

    /// <summary>
    /// Waits until the time factor is nonzero, shows the Tutorial3 dialogs, waits until every popup
    /// is closed, then executes the trigger skill of the slot-1 tower, found by its template id
    /// name.
    /// </summary>
    IEnumerator Tutorial3Dialog()
    {
        while( Singleton<MiniGameRealTime>.instance._factor == 0 ) {
            yield return 0;
        }
        PopupManager.ShowPopup(DialogsPopupDataModel.ShowSeveralDialogs(
            DialogsAccessDataModel.GetQuestDialogByEvent("Tutorial3", DialogsAccessDataModel.EventDialog.questInProgress)),
            SceneRegistry.Scene.DialogScene
        );
        
        while( PopupManager.PopupCount > 0 ) {
            yield return 0;
        }

        Transform actionsParent = GameObject.Find(
            Singleton<UserProfileManager>.instance.userProfile.ownedHeroCards[model.activeDeck.heroCardIds[1]].templateId).transform;
        Transform actionsObject = actionsParent.FindChild("Actions");

        GameObject.Find(Singleton<UserProfileManager>.instance.userProfile.ownedHeroCards[model.activeDeck.heroCardIds[1]].templateId).GetComponent<TowerEntity>().skills.GetComponent<TriggerSkillComponent>().execute();
    }

    /// <summary>
    /// Pauses the game, hides the guides, starts Tutorial3Dialog and reports step 12.
    /// </summary>
    public void OnQuest111()
    {
        if(!DisposableSingleton<MinigameManager>.instance.isPaused) {
            DisposableSingleton<MinigameManager>.instance.isPaused = true;
        }

        TutorialUIManager.HideText();
        TutorialUIManager.HideHand();
        StartCoroutine( Tutorial3Dialog() );

        Reporting.StepCompletion(Reporting.TUT_STEP_12);
    }

    public void OnQuest112()
    {
        StartCoroutine(WaitForMagicianHeal());
    }

    /// <summary>
    /// Advances the tutorial 2 seconds after OnQuest112.
    /// </summary>
    IEnumerator WaitForMagicianHeal()
    {

        yield return new WaitForSeconds(2);
        TutorialState.Advance();
    }

    /// <summary>
    /// Re-enables every tower button and points at the first one. Reports step 13.
    /// </summary>
    public void OnQuest113()
    {
        foreach(BuyTowerButtonBehaviour btbb in DisposableSingleton<TowerButtonsUI>.instance.buttons) {
            btbb.enabled = true;
        }

        if (Singleton<UserProfileManager>.instance.userProfile.draggTowerOn)
        {
            TutorialUIManager.ShowText(Localization.instance.Get("tut_drag_another_hero"), TutorialUIManager.position.top, tutorialUIContainer, true);
            TutorialUIManager.ShowHand(TutorialUIManager.handType.drag, TutorialUIManager.handOrientation.south, DisposableSingleton<TowerButtonsUI>.instance.buttons[0].gameObject, 100, false);
        }
        else
        {
            TutorialUIManager.ShowText(Localization.instance.Get("tut_place_another_hero"), TutorialUIManager.position.top, tutorialUIContainer, true);
            TutorialUIManager.ShowHand(TutorialUIManager.handType.tap, TutorialUIManager.handOrientation.south, DisposableSingleton<TowerButtonsUI>.instance.buttons[0].gameObject, 100, false);
        }

        Reporting.StepCompletion(Reporting.TUT_STEP_13);
    }

    public void OnQuest114()
    {
        TutorialUIManager.HideText();
        TutorialUIManager.HideHand();
    }

    /// <summary>
    /// Reports step 15 and shows the Tutorial4 dialogs.
    /// </summary>
    public void OnQuest115()
    {
        Reporting.StepCompletion(Reporting.TUT_STEP_15);

        PopupManager.ShowPopup(DialogsPopupDataModel.ShowSeveralDialogs(
            DialogsAccessDataModel.GetQuestDialogByEvent("Tutorial4", DialogsAccessDataModel.EventDialog.questInProgress)),
            SceneRegistry.Scene.DialogScene);
    }


    public void OnQuest116()
    {
    }

    /// <summary>
    /// Reports step 21, disables all tower buttons and shows the rock-breaking dialog.
    /// </summary>
    public void OnQuest23()
    {
        Reporting.StepCompletion(Reporting.TUT_STEP_21);

        foreach(BuyTowerButtonBehaviour btbb in DisposableSingleton<TowerButtonsUI>.instance.buttons) {
            btbb.enabled = false;
        }

        PopupManager.ShowPopup(DialogsPopupDataModel.ShowSeveralDialogs(
            DialogsAccessDataModel.GetQuestDialogByEvent("TutorialPrincessLetsBrakeRocks", DialogsAccessDataModel.EventDialog.questInProgress)),
            SceneRegistry.Scene.DialogScene);
    }

    /// <summary>
    /// Pauses the game and points a tap hand at the handQuest23 anchor, with the text at the
    /// bottom.
    /// </summary>
    public void OnQuest24()
    {    
        DisposableSingleton<MinigameManager>.instance.isPaused = true;
        TutorialUIManager.ShowText(Localization.instance.Get("tut_tap_rock"), TutorialUIManager.position.bot, tutorialUIContainer, true);
        TutorialUIManager.ShowHand(TutorialUIManager.handType.tap, TutorialUIManager.handOrientation.south, handQuest23.gameObject, -50, true);
    }

    /// <summary>
    /// Reports step 22 and moves the hand to the handQuest24 anchor.
    /// </summary>
    public void OnQuest25()
    {
        Reporting.StepCompletion(Reporting.TUT_STEP_22);

        TutorialUIManager.ShowText(Localization.instance.Get("tut_tap_pickaxe"), TutorialUIManager.position.bot, tutorialUIContainer, true);
        TutorialUIManager.ShowHand(TutorialUIManager.handType.tap, TutorialUIManager.handOrientation.south, handQuest24.gameObject, -50, true);
    }

    /// <summary>
    /// Reports step 23, clears the guides, unpauses, and 2.5 s later guides the next hero
    /// placement.
    /// </summary>
    public void OnQuest26()
    {
        Reporting.StepCompletion(Reporting.TUT_STEP_23);

        TutorialUIManager.HideText();
        TutorialUIManager.HideHand();
        DisposableSingleton<MinigameManager>.instance.isPaused = false;



        StartCoroutine(WaitToShovelRock());

    }

    private IEnumerator WaitToShovelRock(){
        yield return new WaitForSeconds(2.5f);

        TutorialUIManager.ShowText(Localization.instance.Get("tut_def_princess"), TutorialUIManager.position.top, tutorialUIContainer, true);

        foreach(BuyTowerButtonBehaviour button in DisposableSingleton<TowerButtonsUI>.instance.buttons) {
            button.enabled = false;
        }


        // Let's show the tutorial hand for the last button.
        int buttonCount = DisposableSingleton<TowerButtonsUI>.instance.buttons.Count;
        // Only the last tower button is enabled; with an empty list, Count - 1 would index -1.
        DisposableSingleton<TowerButtonsUI>.instance.buttons[buttonCount - 1].enabled = true;

        if (Singleton<UserProfileManager>.instance.userProfile.draggTowerOn)
        {
            TutorialUIManager.ShowHand(TutorialUIManager.handType.drag, TutorialUIManager.handOrientation.south, DisposableSingleton<TowerButtonsUI>.instance.buttons[buttonCount - 1].gameObject, 100, false);
        }
        else
        {
            TutorialUIManager.ShowHand(TutorialUIManager.handType.tap, TutorialUIManager.handOrientation.south, DisposableSingleton<TowerButtonsUI>.instance.buttons[buttonCount - 1].gameObject, 100, false);
        }
    }

    /// <summary>
    /// Reports step 24 and points at the handQuest261 anchor.
    /// </summary>
    public void OnQuest261()
    {
        Reporting.StepCompletion(Reporting.TUT_STEP_24);

        TutorialUIManager.ShowText(Localization.instance.Get("tut_place_hero"), TutorialUIManager.position.bot, tutorialUIContainer, true);
        TutorialUIManager.ShowHand(TutorialUIManager.handType.tap, TutorialUIManager.handOrientation.south, handQuest261.gameObject, -50, true);
    }

    /// <summary>
    /// Reports step 26, hides the guides, enables button index 2 and shows the dialog.
    /// </summary>
    public void OnQuest27()
    {
        Reporting.StepCompletion(Reporting.TUT_STEP_26);

        TutorialUIManager.HideText();
        TutorialUIManager.HideHand();

        DisposableSingleton<TowerButtonsUI>.instance.buttons[2].enabled = true;

        PopupManager.ShowPopup(DialogsPopupDataModel.ShowSeveralDialogs(
            DialogsAccessDataModel.GetQuestDialogByEvent("KnightpussAtYourService", DialogsAccessDataModel.EventDialog.questInProgress)),
            SceneRegistry.Scene.DialogScene);
    }

    /// <summary>
    /// Points a flipped, north-facing drag hand at the first spell UI element.
    /// </summary>
    public void OnQuest321()
    {
        TutorialUIManager.ShowText(Localization.instance.Get("tut_tap_landmine"), TutorialUIManager.position.bot, tutorialUIContainer, true);
        TutorialUIManager.ShowHand(TutorialUIManager.handType.drag, TutorialUIManager.handOrientation.north, DisposableSingleton<SpecialPowerUI>.instance.spells[0], -60, false);
        TutorialUIManager.FlipHandHorizontal();


    }

    public void OnQuest322()
    {
        TutorialUIManager.ShowText(Localization.instance.Get("tut_put_landmine"), TutorialUIManager.position.top, tutorialUIContainer, true);
        TutorialUIManager.ShowHand(TutorialUIManager.handType.dragRelease, TutorialUIManager.handOrientation.south, handQuest322.gameObject, 30, false);
    }

    /// <summary>
    /// Reports step 35, hides the guides and schedules the final hint.
    /// </summary>
    public void OnQuest323()
    {
        Reporting.StepCompletion(Reporting.TUT_STEP_35);

        TutorialUIManager.HideText();
        TutorialUIManager.HideHand();
        StartCoroutine(HideLastText());
    }

    /// <summary>
    /// After 1 s shows the place-heroes hint for 3 s, passing false as ShowText's last argument,
    /// then hides it.
    /// </summary>
    public IEnumerator HideLastText()
    {
        yield return new WaitForSeconds(1f);

        TutorialUIManager.ShowText(Localization.instance.Get("tut_place_heroes"), TutorialUIManager.position.top, tutorialUIContainer, false);

        yield return new WaitForSeconds(3f);

        TutorialUIManager.HideText();
    }

    /// <summary>
    /// Clears CurrentGame.longLock half a second after the level starts.
    /// </summary>
    IEnumerator unlockLongLock() {
        yield return new WaitForSeconds(0.5f);
        Singleton<CurrentGame>.instance.longLock = false;
    }

    #region Model Classes
    /// <summary>
    /// Scene data carried through SceneTransitionManager, holding the level id, deck and spells
    /// Start uses to set up the level.
    /// </summary>
    public class Model : SceneModel {
        public string levelId; // Id of the level's definition.
        /// <summary>
        /// Its heroCardIds are indexed by deck slot and used for analytics and for finding tower
        /// objects in the tutorial.
        /// </summary>
        public Deck activeDeck;
        public List<SpecialPowerDefinition> activeSpells;
    }
    #endregion
}
