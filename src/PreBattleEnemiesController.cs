/*
 * Drives the pre-battle quest screen. Start records achievement state and adjusts the tutorial
 * flow, hiding navigation and forcing a fixed level at the Quest2 and Quest3 steps. It then waits
 * for PrepareToEnterMinigame to load missing hero, enemy and achievement assets, lays out enemy
 * previews, fills the quest labels and clears the loading popup. NextScene either starts the
 * minigame directly for those tutorial steps or pushes team management. Loading and CurrentGame's
 * LoadingLock block repeated taps, and the trophy button opens a popup with a one-second debounce.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using MiniJSON;

public class PreBattleEnemiesController : SceneController
{
    public GameObject renderPanelPrefab;

    public GameObject PreBattleEnemyPreview;
    public GameObject enemiesContainer;

    public UILabel turns;

    public UILabel questName;
    public UILabel questDescription;

    public GameObject back;
    public GameObject backRedButton;
    public GameObject next;
    public GameObject trophies;

    private List<GameObject> enemylist;
    /// <summary>
    /// Set in Start after any tutorial override, and used by the enemy preview and the quest
    /// labels.
    /// </summary>
    private LevelDefinition currentLevel;

    // Variable to prevent the warning because it is too fast
    private bool Loading = false;

    /// <summary>
    /// Debounce flag for the trophies button, cleared one second after a tap by
    /// resetButtonTapedFlag.
    /// </summary>
    private bool _trohpyButtonTapped = false;

    /// <summary>
    /// Loads, one at a time, each asset not yet cached in CurrentGame: hero prefabs for the current
    /// deck, enemy prefabs for the current level's preview list and achievement materials. A bundle
    /// id of 0 or less means there is nothing to load. Only the current level definition is read,
    /// and the break at the end means the outer loop body runs at most once, so an empty levels
    /// list loads nothing.
    /// </summary>
    public IEnumerator PrepareToEnterMinigame()
    {
        foreach (LevelDefinition levelDef in Singleton<CurrentGame>.instance.levels)
        {
            foreach (String cardId in Singleton<UserProfileManager>.instance.userProfile.currentDeck.heroCardIds)
            {
                // Empty deck slots are skipped, and every other id is read directly from
                // ownedHeroCards.
                if (cardId == null || cardId.Equals(String.Empty))
                    continue;
                TowerEntityDefinition heroDef = Singleton<UserProfileManager>.instance.userProfile.ownedHeroCards[cardId];
                if (heroDef.assetBundleId > 0 && !Singleton<CurrentGame>.instance.characterPrefabs.ContainsKey(heroDef.assetBundleId))
                {
                    // Each yield waits for the load coroutine to finish before the next entry is
                    // checked, so loads run one after another.
                    yield return this.StartCoroutine(
                        Singleton<AssetBundleManager>.instance.GetEntityPrefabFromAssetBundle(DataModel.current.AssetBundleDefinitions["heroes"].AssetBundles[heroDef.assetBundleId].AssetName, heroDef.assetBundleId)
                    );
                }
            }

            List<String> enemyList = Singleton<CurrentGame>.instance.currentLevelDefinition.getEnemyPreviewList();
            foreach (String enemyId in enemyList)
            {
                if (enemyId == null || enemyId.Equals(String.Empty))
                    continue;
                Enemy enemyDef = DataModel.current.Enemies[enemyId];
                if (enemyDef.AssetBundleId > 0 && !Singleton<CurrentGame>.instance.characterPrefabs.ContainsKey(enemyDef.AssetBundleId))
                {
                    yield return this.StartCoroutine(
                        Singleton<AssetBundleManager>.instance.GetEntityPrefabFromAssetBundle(DataModel.current.AssetBundleDefinitions["enemies"].AssetBundles[enemyDef.AssetBundleId].AssetName, enemyDef.AssetBundleId)
                    );
                }
            }

            List<String> achvmtsList = Singleton<CurrentGame>.instance.currentLevelDefinition.getAchievementsPreviewList();
            foreach (String achvmtId in achvmtsList)
            {
                if (achvmtId == null || achvmtId.Equals(String.Empty))
                    continue;

                Achievement achvmtDef = DataModel.current.Achievements[achvmtId];
                
                Debug.Log("QWERTY " + achvmtDef.AssetBundleId + " " + achvmtDef.Description + " " + achvmtDef.Id);

                if (achvmtDef.AssetBundleId > 0 && !Singleton<CurrentGame>.instance.achievementMaterials.ContainsKey(achvmtDef.AssetBundleId))
                {
                    yield return this.StartCoroutine(
                        Singleton<AssetBundleManager>.instance.GetAchievementMaterialFromAssetBundle(DataModel.current.AssetBundleDefinitions["achievements"].AssetBundles[achvmtDef.AssetBundleId].AssetName, achvmtDef.AssetBundleId)
                    );
                }
            }

            break;
        }
    }

    IEnumerator Start()
    {
        //Because there's no current scene in this point we have to use this
        Singleton<AchievementsListener>.instance.SetAchievementStateBefore();

        // Until the tutorial is done, the back and trophy buttons are hidden, so the player can
        // only go forward.
        if (Singleton<UserProfileManager>.instance.userProfile.tutorialState != UserProfile.TutorialState.tutorialDone)
        {
            back.SetActive(false);
            backRedButton.SetActive(false);
            trophies.SetActive(false);
        }

        if (Singleton<UserProfileManager>.instance.userProfile.tutorialState != UserProfile.TutorialState.tutorialDone && TutorialState.CurrentStep == TutorialState.Step.Quest2)
        {
            // The server step call is not awaited; its callback only logs an error, and the screen
            // continues either way.
            Singleton<SessionManager>.instance.NextStepTutorial("Quest2", delegate(ServerUtilities.BaseResponse baseResponse)
            {
                if (baseResponse.error != null)
                {
                    Log.Error("NextStepTutorial error: " + baseResponse.error);
                    return;
                }
            });
            TutorialUIManager.ShowHand(TutorialUIManager.handType.tap, TutorialUIManager.handOrientation.west, next, -150, false);
            Singleton<CurrentGame>.instance.currentRegionDefinition = new RegionDefinition(DataModel.current.Regions[0]);
            Singleton<CurrentGame>.instance.currentLevelDefinition = new LevelDefinition("R001L02");

        }
        if (Singleton<UserProfileManager>.instance.userProfile.tutorialState != UserProfile.TutorialState.tutorialDone && TutorialState.CurrentStep == TutorialState.Step.Quest3)
        {
            Singleton<SessionManager>.instance.NextStepTutorial("Quest3", delegate(ServerUtilities.BaseResponse baseResponse)
            {
                if (baseResponse.error != null)
                {
                    Log.Error("NextStepTutorial error: " + baseResponse.error);
                    return;
                }
            });
            Singleton<CurrentGame>.instance.currentRegionDefinition = new RegionDefinition(DataModel.current.Regions[0]);
            Singleton<CurrentGame>.instance.currentLevelDefinition = new LevelDefinition("R001L03");

        }

        // Read only after the tutorial overrides above, so the forced level is the one that is
        // preloaded, previewed and labelled.
        currentLevel = Singleton<CurrentGame>.instance.currentLevelDefinition;
        yield return this.StartCoroutine(this.PrepareToEnterMinigame());
        // Previews are generated only after every asset load has completed.
        this.GenerateEnemyPreview();
        
        // Localization keys are the level id plus a suffix, such as R001L02_name and
        // R001L02_description.
        questName.text = Localization.instance.Get(currentLevel.id + "_name");

        questDescription.text = Localization.instance.Get(currentLevel.id + "_description");

        Log.Warning("LoadingPopupManager.ClearLoadingPopup(LoadingPopupManager.lastId)");
        LoadingPopupManager.ClearLoadingPopup(LoadingPopupManager.lastId);

    }

    public void NextScene()
    {
        // Three guards: this screen's Loading flag, the global longLock and the global
        // LoadingLock. If any one is set, the tap is ignored.
        if (this.Loading)
        {
            return;
        }
        if (Singleton<CurrentGame>.instance.longLock)
        {
            return;
        }
        if (Singleton<CurrentGame>.instance.LoadingLock)
        {
            return;
        }
        this.Loading = true;
        // Both flags and the disabled Next button block further taps; this class does not clear
        // LoadingLock.
        Singleton<CurrentGame>.instance.LoadingLock = true;
        UIButton component = next.GetComponent<UIButton>();
        component.enabled = false;

        // The tutorial steps skip team management and launch their fixed level with the current
        // deck, after Advance moves the tutorial on.
        if (Singleton<UserProfileManager>.instance.userProfile.tutorialState != UserProfile.TutorialState.tutorialDone && TutorialState.CurrentStep == TutorialState.Step.Quest2)
        {
            TutorialState.Advance();
            playSound("nextSceneButton");
            GameState.prebattleDeckEdit = false;
            MiniGameSceneController.Model model = new MiniGameSceneController.Model();
            model.activeDeck = Singleton<UserProfileManager>.instance.userProfile.decks[Singleton<UserProfileManager>.instance.userProfile.currentDeckId];
            model.levelId = "R001L02";
            model.activeSpells = Singleton<CurrentGame>.instance.activeSpells;
            StartCoroutine(GoToMiniGameCoroutine(model));
            Reporting.StepCompletion(Reporting.TUT_STEP_20);
        }
        else if (Singleton<UserProfileManager>.instance.userProfile.tutorialState != UserProfile.TutorialState.tutorialDone && TutorialState.CurrentStep == TutorialState.Step.Quest3)
        {
            TutorialState.Advance();
            playSound("nextSceneButton");
            GameState.prebattleDeckEdit = false;
            MiniGameSceneController.Model model = new MiniGameSceneController.Model();
            model.activeDeck = Singleton<UserProfileManager>.instance.userProfile.decks[Singleton<UserProfileManager>.instance.userProfile.currentDeckId];
            model.levelId = "R001L03";
            // Adds the profile spell with this fixed id to CurrentGame's active spells before they
            // go into the model.
            Singleton<CurrentGame>.instance.activeSpells.Add(Singleton<UserProfileManager>.instance.userProfile.spells["223456789"]);
            model.activeSpells = Singleton<CurrentGame>.instance.activeSpells;
            StartCoroutine(GoToMiniGameCoroutine(model));
            Reporting.StepCompletion(Reporting.TUT_STEP_50);
        }
        else
        {
            // Level R001L05 also reports a tutorial step before taking the normal path.
            if (Singleton<CurrentGame>.instance.currentLevelDefinition.id.Equals("R001L05")){
                Reporting.StepCompletion(Reporting.TUT_STEP_32);
            }
            playSound("nextSceneButton");
            // Normal path: team management is told to show its play button and to allow editing
            // the deck before battle.
            GameState.prebattleDeckEdit = true;
            TeamManagementController.SHOW_PLAY_BUTTON = true;
            StartCoroutine(PushToTeamManagement());
        }
    }

    private IEnumerator GoToMiniGameCoroutine(SceneModel model)
    {
        LoadingPopupManager.ShowLoadingPopup(0f, SceneRegistry.Scene.LoadingPopUPScene.ToString());
        // Checks once per frame until the curtain reports FINISHED, then pushes the minigame
        // scene.
        while (Singleton<CurtainController>.instance.status != CurtainController.CurtainStatus.FINISHED)
        {
            yield return 0;
        }
        SceneTransitionManager.PushToScene(SceneRegistry.Scene.MiniGameScene, model, false);
    }

    private IEnumerator PushToTeamManagement()
    {
        // Polls each frame until no LoadingABPopUPManager instance exists, then pushes team
        // management and clears Loading.
        while (DisposableSingleton<LoadingABPopUPManager>.instance != null)
        {
            yield return 0;
        }

        SceneTransitionManager.PushToScene(SceneRegistry.Scene.TeamManagementScene);
        Loading = false;
    }

    public override void OnBackButton()
    {
        // Back is ignored while any LoadingPopupController exists in the scene, when
        // validateGoBack returns false, or while Loading is set.
        LoadingPopupController lpc = FindObjectOfType<LoadingPopupController>();
        if (lpc != null)
        {
            return;
        }

        if (!validateGoBack())
            return;

        if (Loading)
        {
            return;
        }
        this.Loading = true;

        // The loading popup's id is stored in MainMenuSceneController.popupId before popping to
        // the main menu.
        MainMenuSceneController.popupId = LoadingPopupManager.ShowLoadingPopup(0f, SceneRegistry.Scene.LoadingPopUPScene.ToString());
        SceneTransitionManager.PopToScene(SceneRegistry.Scene.MainMenuScene);
        this.Loading = false;
    }

    public void ShowTrophiesPopup()
    {
        // Both the tap flag and LoadingLock block the popup. The tap flag clears after one second;
        // LoadingLock is left set here.
        if (_trohpyButtonTapped)
            return;

        if (Singleton<CurrentGame>.instance.LoadingLock)
        {
            return;
        }

        Singleton<CurrentGame>.instance.LoadingLock = true;

        _trohpyButtonTapped = true;
        StartCoroutine(resetButtonTapedFlag());
        PopupManager.ShowPopup(SceneRegistry.Scene.PreBattleTrophiesPopup);
    }

    private IEnumerator resetButtonTapedFlag()
    {
        yield return new WaitForSeconds(1.0f);
        _trohpyButtonTapped = false;
    }

    /// <summary>
    /// Lays the enemies out in a grid under PreBattleEnemyPreview: 2 columns, or 3 when there are
    /// more than 6 enemies. More than 4 enemies also shrinks spacing and renders by 0.73. Rows
    /// whose index mod the column count is 1 are shifted right by the row index times a small
    /// interval.
    /// </summary>
    void GenerateEnemyPreview()
    {
        List<String> enemyIds = currentLevel.getEnemyPreviewList();

        float spanseBetweenColumn = enemyIds.Count > 6 ? 65.0f : 90.0f;
        float spanceBeforeSecondRow = enemyIds.Count > 4 ? 100.0f : 115.0f;

        float intervalBtwFirstRow = spanseBetweenColumn / (enemyIds.Count > 6 ? 12 : 8);//sorry crazy estimate, in the middle to make it look nice

        int pos = 0;
        RenderCharacterController.RenderCharacterConfig config = RenderCharacterController.GetDefaultConfig();
        config.animationLoop = true;
        config.previewButton = true;

        float Ecountfix = enemyIds.Count > 4 ? 0.73f : 1f;
        int ecols =  enemyIds.Count > 6 ? 3 : 2;
        foreach (String enemyId in enemyIds)
        {
            int eIntRow = pos / ecols;

            // Example with 5 enemies: 2 columns, spacing 90, row gap 100, factor 0.73, interval
            // 90/8 = 11.25. pos 3 is row 1, column 1, so x = 90 + 11.25 = 101.25 and y = -100 *
            // 0.73 = -73. pos 4 is row 2, which gets no shift, so x = 0 and y = -146.
            float eposX = pos % ecols * spanseBetweenColumn + eIntRow *  ((eIntRow % ecols == 1) ? intervalBtwFirstRow : 0);
            float eposY = -eIntRow * spanceBeforeSecondRow * Ecountfix;
            EnemyEntityDefinition enemyDef = (EnemyEntityDefinition) Singleton<EntityDefinitionFactory>.instance.entityDefinitions[enemyId];
            GameObject render = Instantiate(renderPanelPrefab) as GameObject;
            render.name = enemyDef.assetName;
            render.transform.parent = PreBattleEnemyPreview.transform;
            render.transform.localPosition = new Vector3(eposX, eposY, 0);
            RenderCharacterController rcc = render.GetComponent<RenderCharacterController>();
            rcc.Configure(enemyDef, config);
            // Each later enemy's affinity icon gets a depth one higher, starting at -1, so later
            // icons draw above earlier ones where they overlap.
            rcc.affinityIcon.depth = -1+pos; 
            // The render is scaled by the same factor as the row spacing, so the previews fit the
            // tighter grid.
            render.transform.localScale = new Vector3(Ecountfix,Ecountfix,Ecountfix);

            Transform visualContainer = render.transform.FindChild("Render");
            Vector3 scale = visualContainer.localScale;
            // Enemy scale multiplies the prefab's Render scale on x and y only; z stays 1.
            visualContainer.localScale = new Vector3(enemyDef.scale * scale.x, enemyDef.scale * scale.y, 1);

            // Applied per render, so every child, inactive ones included, uses the preview
            // container's layer.
            SetLayerRecursively(render, PreBattleEnemyPreview.gameObject.layer);
            pos++;
        }
    }

    private void SetLayerRecursively(GameObject go, int layerNumber)
    {
        foreach (Transform trans in go.GetComponentsInChildren<Transform>(true))
        {
            trans.gameObject.layer = layerNumber;
        }
    }

    void playSound(String keySound)
    {
        Singleton<AudioManager>.instance.playSoundFromStringKey(keySound);
    }
}
