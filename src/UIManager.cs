/*
 * Runs the in-game HUD and turns button presses into game actions. It keeps the wave, status and
 * coin labels current, with coins refreshed through the Wallet event it subscribes to in Awake.
 * Tower buttons, upgrade, sell and the pause, fast-forward and settings buttons read and reset the
 * shared selection state held in InputManager, and most of them first call OnEntityUnselected to
 * close the tap panels. PreviewMode couples the tile grid with the path indicators. OnGameFinished
 * blocks taps, hides the HUD and shows the result popup once other popups close.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIManager : DisposableSingleton<UIManager>
{
    public UILabel wavesLabel;
    public UILabel statusLabel;
    public UILabel coinsLabel;
    public GameObject tapBlocker;
    public GameObject mainUIGroup;

    public GameObject statusPrincess;

    public UISprite playPauseSprite;
    public UISprite fastForwardSprite;


    public TapTowerController tapTowerPanel;
    public TapInteractiveObjectController tapInteractiveObjectPanel;

    public UIButton ShovelButton;

    public Camera mainCamera;
    public TileGrid tileGrid;

    public float waitForSeconds;

    private bool _settingsButtonFlag;

    void Awake()
    {
        
        // Subscribed in Awake, so the Wallet singleton must exist by then; the coins label is only
        // rewritten when the wallet raises this event.
        Wallet.instance.onWalletFundsChangedHandler += WalletFundsChangedHandler;
    }

    void Start()
    {
        statusLabel.SetLocalizationParameters(
                "Press Play To Begin..."
            );
        // Taps pass through until OnGameFinished turns the blocker on.
        tapBlocker.SetActive(false);
    }

    public void Init()
    {
        wavesLabel.SetLocalizationParameters(
            Level.instance.currentWaveNum, 
            Level.instance.totalWaves
        );
        StartCoroutine(SpecialPowerUI.instance.Init());
    }

    void WalletFundsChangedHandler()
    {
        coinsLabel.SetLocalizationParameters(
                Wallet.instance.coins
            );
        // Tower button prices are refreshed on every coin change, not only on purchases.
        TowerButtonsUI.instance.UpdatePrices();
    }

    public void ShowMainUI(bool show)
    {
        mainUIGroup.SetActive(show);
    }

    public void OnGameFinished()
    {
        OnEntityUnselected();
        tapBlocker.SetActive(true);

        UIManager.instance.ShowMainUI(false);

        StartCoroutine(ShowFinishGamePopupCoroutine());
    }

    public IEnumerator ShowFinishGamePopupCoroutine()
    {
        // Waits one second and forces the minigame pause. It then checks once per frame until
        // every popup is closed before choosing the result screen.
        yield return new WaitForSeconds(1.0f);

        StartCoroutine(MinigameManager.instance.ForcePauseMinigame(true));
        while (PopupManager.PopupCount > 0)
        {
            yield return 0;
        }

        // A win shows the victory rewards only after the achievements listener finishes and shows
        // all its entries, restarting the listener first. A loss shows either the old defeat
        // screen or the continue popup, chosen by USE_OLD_DEFEAT_SCENE_FLAG.
        if (MinigameManager.instance.playerWon)
        {
			AchievementsListener.instance.WaitUntilListenerEndCorrutine(delegate {
				AchievementsListener.instance.WaitToShowAll(delegate {
					AchievementsListener.instance.InitListener();
					PopupManager.ShowPopup(SceneRegistry.Scene.VictoryRewardsScene);
				});
			});
        }
        else if (MinigameManager.instance.USE_OLD_DEFEAT_SCENE_FLAG)
        {
            PopupManager.ShowPopup(SceneRegistry.Scene.DefeatContinueScreen);
        }
        else
        {
            MiniGameSceneController.instance.prepareContinuePopupScene();
        }


    }

    public void OnEquippedCardsLoaded(Deck deck)
    {
        TowerButtonsUI.instance.Init(deck);
        TowerButtonsUI.instance.UpdatePrices();
    }

    public void OnClickBuyTower(TowerEntityDefinition tdef)
    {
		OnEntityUnselected();
		// Pressing the button whose definition id matches the preview tower already held cancels
		// that preview instead of creating another.
		if (InputManager.instance.clickedTower != null && tdef.id.Equals(InputManager.instance.clickedTower.entityDefinition.id))
        {
            // Si estaba clickeada una torre de esta misma definicion y se aprieta de vuelta, DESHACEMOS todo
            Destroy(InputManager.instance.clickedTower.gameObject);
            InputManager.instance.clickedTower = null;

            InputManager.instance.towerWasOnOccupableTileAtLeastOneTime = false;

            PreviewMode(false);

            // In the tutorial, cancelling right after step 12 was reported completes step 13.
            if(Reporting.GetLastStep() == Reporting.TUT_STEP_12)
            {
                Reporting.StepCompletion(Reporting.TUT_STEP_13);
            }

            return;
        }
        else if (InputManager.instance.touchStartedOnMap)
        {
            // A touch begun on the map makes the press do nothing, as do a different preview tower
            // already held or a dragged special power below.
            return;
        }
        else if (InputManager.instance.clickedTower != null)
        {
            return;
        }
        else if(InputManager.instance.draggedSpecialPower != null)
        {
            return;
        }
        else
        {
            playSound("tapOnHero");
            
            // Preview mode starts before the preview tower exists, so the grid and path indicators
            // appear first.
            UIManager.instance.PreviewMode(true);
            InputManager.instance.clickedTower = Arsenal.instance.CreatePreviewTower(tdef);
        }
    }

    public void OnPressBuyTower(TowerEntityDefinition tdef)
    {
		OnEntityUnselected();
        // Mirrors OnClickBuyTower for the drag path, but checks only draggedTower, so a clicked
        // preview tower does not block it.
        if (InputManager.instance.draggedTower != null && tdef.id.Equals(InputManager.instance.draggedTower.entityDefinition.id))
        {
            // Si estaba draggeada una torre de esta misma definicion y se aprieta de vuelta, DESHACEMOS todo
            Destroy(InputManager.instance.draggedTower.gameObject);
            InputManager.instance.draggedTower = null;

            InputManager.instance.towerWasOnOccupableTileAtLeastOneTime = false;

            PreviewMode(false);

            if (Reporting.GetLastStep() == Reporting.TUT_STEP_12)
            {
                Reporting.StepCompletion(Reporting.TUT_STEP_13);
            }

            return;
        }
        else if (InputManager.instance.touchStartedOnMap)
        {
            return;
        }
        else if (InputManager.instance.draggedTower != null)
        {
            return;
        }
        else if (InputManager.instance.draggedSpecialPower != null)
        {
            return;
        }
        else
        {
            playSound("tapOnHero");

            UIManager.instance.PreviewMode(true);
            InputManager.instance.draggedTower = Arsenal.instance.CreatePreviewTower(tdef);
        }
    }

    public void OnWaveSpawned()
    {
        // An empty string clears the status text set in Start once a wave spawns.
        statusLabel.SetLocalizationParameters(
             string.Empty
         );
        wavesLabel.SetLocalizationParameters(
            Level.instance.currentWaveNum,
            Level.instance.totalWaves
        );
    }

    public void OnClickQuitLevel()
    {
        // The loading popup id is kept in MainMenuSceneController before the scene stack is popped
        // to the main menu.
        MainMenuSceneController.popupId = LoadingPopupManager.ShowLoadingPopup(0f, SceneRegistry.Scene.LoadingPopUPScene.ToString());
        SceneTransitionManager.PopToScene(SceneRegistry.Scene.MainMenuScene);
    }

    public void OnEntityUnselected()
    {

        // At tutorial step Quest25 nothing is unselected, so every caller keeps its selection and
        // open panels during that step.
        if(UserProfileManager.instance.userProfile.tutorialState != UserProfile.TutorialState.tutorialDone &&
           TutorialState.CurrentStep == TutorialState.Step.Quest25)
        {
            return;
        }    

        if (InputManager.instance.selectedEntity != null)
        {
            // The entity is told before the reference is cleared.
            InputManager.instance.selectedEntity.OnUnTap();
        }

        InputManager.instance.selectedEntity = null;
        tapTowerPanel.HideTapTowerPanel();
        tapInteractiveObjectPanel.HideTapTowerPanel();
    }

    public void OnTowerTapped(TowerEntity tower)
    {
        tapTowerPanel.ShowTapTowerPanel(tower);
    }

    public void onInteractiveObjectTapped(InteractiveEntity interactiveObject)
    {
        if(UserProfileManager.instance.userProfile.tutorialState != UserProfile.TutorialState.tutorialDone)
        {
            if (TutorialState.CurrentStep == TutorialState.Step.Quest24)
            {
                // The tap passes when x is 4 or z is 3: an object at (4, 1) advances the step,
                // while one at (2, 5) is ignored.
                if (interactiveObject.tile.point.x != 4 && interactiveObject.tile.point.z != 3)
                {
                    return;
                }
                else
                {
                    TutorialState.Advance();
                }
            }

            // During these tutorial steps, interactive objects open no panel at all.
            if(TutorialState.CurrentStep == TutorialState.Step.Quest21 ||
               TutorialState.CurrentStep == TutorialState.Step.Quest22 ||
               TutorialState.CurrentStep == TutorialState.Step.Quest261 ||
               TutorialState.CurrentStep == TutorialState.Step.Quest321 ||
               TutorialState.CurrentStep == TutorialState.Step.Quest322)
            {
                return;
            }
        }
        
        tapInteractiveObjectPanel.ShowTapObjectPanel(interactiveObject);
    }

    public void OnUpgradeTower()
    {
        // Only a selected tower can be upgraded; with nothing or another entity selected, the
        // method does nothing.
        TowerEntity towerEntity = InputManager.instance.selectedEntity as TowerEntity;

        if (towerEntity == null)
        {
            return;
        }

        playSound("upgradeSound");

        Wallet.instance.Withdraw(towerEntity.upgradeValue);
        // The argument is built from rarityId and actualStage before Upgrade runs.
        towerEntity.Upgrade(EntityUpgradeManager.GetUpgradeDefinition(towerEntity.rarityId, towerEntity.actualStage));
        Reporting.HeroAction(Reporting.heroAction.upgrade.ToString(), towerEntity.towerEntityDefinition.templateId, towerEntity.tile.point.x, towerEntity.tile.point.z);

        //Solucion a que el personaje resetea la vida al mejorar (INETB-175, PSP-45146)
        towerEntity.setCurrentHP(towerEntity.hp, CharacterEntity.HP_MODIFY_ORIGIN.UPGRADE);

        // actualStage is read here after Upgrade ran, and the pair is kept in
        // MinigameManager.evolves.
        KeyValuePair<string, int> dataEvolved = new KeyValuePair<string, int>(towerEntity.towerEntityDefinition.templateId, towerEntity.actualStage);

        MinigameManager.instance.evolves.Add(dataEvolved);

        Dictionary<string, int> listEvents = new Dictionary<string, int>();
        // Each upgrade stacks one evolvedTimes achievement event for this character in the current
        // region and level.
        listEvents.Add(InformationAchievementElement.distinctiveElement.evolvedTimes.ToString(), 1);

        StackEventAchievement newAchievement = new StackEventAchievement(towerEntity.characterDefinition.templateId,
                                                                         InformationAchievementElement.posibleTargetType.hero.ToString(),
                                                                         CurrentGame.instance.currentRegionDefinition.id,
                                                                         Level.instance.getLevelId(), listEvents);
        AchievementsListener.instance.AddEventAchievementTostack(newAchievement);

        // The upgrade button coroutine starts before OnEntityUnselected clears the selection and
        // hides the panel.
        StartCoroutine(tapTowerPanel.UpdateUpgradeButton());
        UIManager.instance.OnEntityUnselected();
    }

    public void OnSellTower()
    {
        TowerEntity towerEntity = InputManager.instance.selectedEntity as TowerEntity;

        if (towerEntity == null)
        {
            return;
        }

        Dictionary<string, int> listEvents = new Dictionary<string, int>();
        // Each sale stacks one sellTower achievement event.
        listEvents.Add(InformationAchievementElement.distinctiveElement.sellTower.ToString(), 1);

        StackEventAchievement newAchievement = new StackEventAchievement(towerEntity.characterDefinition.templateId,
                                                                         InformationAchievementElement.posibleTargetType.hero.ToString(),
                                                                         CurrentGame.instance.currentRegionDefinition.id,
                                                                         Level.instance.getLevelId(), listEvents);
        AchievementsListener.instance.AddEventAchievementTostack(newAchievement);

        playSound("recycleHeroButton");

        // The sell value goes back to the wallet, which raises the coin refresh;
        // HeroSaleInGameAnalytics then adds it to the sale totals.
        Wallet.instance.Deposit(towerEntity.sellValue);

        HeroSaleInGameAnalytics(towerEntity);

        Reporting.HeroAction(Reporting.heroAction.sell.ToString(), towerEntity.towerEntityDefinition.templateId, towerEntity.tile.point.x, towerEntity.tile.point.z);


        // Removed from the factory before the tile is released and the object destroyed.
        EntityFactory.instance.RemoveCharacter(towerEntity);

		//this check if by some reason the tile has still a reference, this should never happen but the game
		//breaks if player tries to sell or upgrade during some animations.
		towerEntity.tile.UnOccupy();
        Destroy(towerEntity.gameObject);
		// Unity destroys the object only at the end of the frame, so OnEntityUnselected can still
		// call OnUnTap on the sold tower.
		OnEntityUnselected();
    }

    public void ShowTileGrid()
    {
        tileGrid.Refresh();
        tileGrid.gameObject.SetActive(true);
    }

    public void HideTileGrid()
    {
        tileGrid.gameObject.SetActive(false);
    }

    /// <summary>
    /// Entering and leaving tower preview: the tile grid and path indicators are always shown and
    /// hidden together.
    /// </summary>
    public void PreviewMode(bool active)
    {
        if (active)
        {
            UIManager.instance.ShowTileGrid();

            PathIndicatorFactory.instance.StartGeneratingIndicators();
        }
        else
        {
            UIManager.instance.HideTileGrid();
            PathIndicatorFactory.instance.StopGeneratingIndicators();
        }
    }

    public void OnPauseButton()
    {
        // Ignored while any popup is open, like the settings and fast-forward buttons.
        if (PopupManager.PopupCount > 0)
        {
            return;
        }

        playSound("pauseButton");

        OnEntityUnselected();
        // The pause state reported is the one before the toggle below.
        Reporting.PauseClick(MinigameManager.instance.isPaused, CurrentGame.instance.questStartId, Level.instance.currentWaveNum.ToString(), CurrentGame.instance.currentLevelDefinition.id);
        MinigameManager.instance.isPaused = !MinigameManager.instance._isPaused;
        // The sprite offers Play while paused and Pause while running.
        playPauseSprite.spriteName = MinigameManager.instance.isPaused ? "PlayButton" : "PauseButton";
    }

    private void playSound(string keySound)
    {
        AudioManager.instance.playSoundFromStringKey(keySound);
    }

    public void OnSettingsButton()
    {
        if (PopupManager.PopupCount > 0)
        {
            return;
        }

        // A second press within the one second before enableSettingsButtonFlagCoroutine clears the
        // flag is ignored.
        if (_settingsButtonFlag)
        {
            return;
        }
        _settingsButtonFlag = true;
        
        playSound("settingsButton");
        OnEntityUnselected();

        Reporting.ConfigClick(CurrentGame.instance.questStartId, Level.instance.currentWaveNum.ToString(), CurrentGame.instance.currentLevelDefinition.id);
        PopupManager.ShowPopup(SceneRegistry.Scene.PauseScene);
        StartCoroutine(enableSettingsButtonFlagCoroutine());
    }

    private IEnumerator enableSettingsButtonFlagCoroutine()
    {
        yield return new WaitForSeconds(1.0f);
        _settingsButtonFlag = false;
    }

    public void OnFastForwardButton()
    {
        if (PopupManager.PopupCount > 0)
        {
            return;
        }

        // Reports the fast-forward state as it was before this press.
        Reporting.FastForwardClick(MinigameManager.instance.isFastForward, CurrentGame.instance.questStartId, Level.instance.currentWaveNum.ToString(), CurrentGame.instance.currentLevelDefinition.id);

        if (MinigameManager.instance.isFastForward)
        {
            fastForwardSprite.GetComponent<Animator>().SetBool("animated", false);

            playSound("forwardButton");
        }
        else
        {
            // The button animation runs only while fast-forward is on.
            fastForwardSprite.GetComponent<Animator>().SetBool("animated", true);

            playSound("forwardButton");
        }

        OnEntityUnselected();
        MinigameManager.instance.isFastForward = !MinigameManager.instance.isFastForward;
    }

    public void SetPrincessHP(float hp)
    {
        statusPrincess.GetComponent<PrincessStatusController>().SetLifeToPrincess(hp);
    }

    public void SetPrincessIcon()
    {
        statusPrincess.GetComponent<PrincessStatusController>().SetPrincessIcon();
    }

    public void ApplyDamageToPrincess(float damage)
    {
        // Hits are counted and animated only while the princess status is active in the hierarchy;
        // nPrincessHits counts calls, not damage.
        if (statusPrincess.activeInHierarchy)
        {
            MinigameManager.instance.nPrincessHits++;
            statusPrincess.GetComponent<PrincessStatusController>().SetAnimationDamage(damage);
        }
        
    }

    private void HeroSaleInGameAnalytics(TowerEntity tower)
    {
        MinigameManager.instance.nSold++;
        // Selling towers worth 40 and 60 leaves nSold at 2 and coinsSold at 100.
        MinigameManager.instance.coinsSold += tower.sellValue;
    }
}
