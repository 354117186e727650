/*
 * Drives the screen shown before a battle: it shows currency balances, builds the spell buttons
 * for the current level, and lets the player page through saved decks before starting the
 * mini-game. Start is a coroutine that waits for the initialization manager to reach the
 * online-ready state before any tutorial, spell or deck setup. Paging the deck list calls
 * UpdateDeck, which writes the chosen deck into both the user profile and the model later pushed
 * to the mini-game scene. Tutorial steps change which spell prefabs are built and which buttons
 * are shown, and SpellClick advances or reverses the tutorial state as a spell is toggled.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using Mobage;

public class PreBattleHeroesController : SceneController {
    public GameObject LeftArrowButton;
    public GameObject RightArrowButton;
    public UILabel deckLabel;
    public Transform heroPrefab;
    public GameObject spellsPrefab;
    public GameObject spellDisabledPrefab;
    public GameObject listContainer;
    public GameObject spellsContainer;
    public GameObject editDeck;
    public GameObject playButton;
    public GameObject spellsSign;
    public GameObject backButton;
    public GameObject backRedButton;
    public GameObject spellBackground;
    public GameObject newHero;
    public UILabel ApCoins;
    public UILabel MobaCoins;


    /// <summary>
    /// Spell button that the tutorial hands point at; it is assigned only when OnQuest31 builds the
    /// spell with the matching id.
    /// </summary>
    GameObject pickaxe;
    public CenteredScrollableList deckList;
    LevelDefinition currentLevel;
    List<PreBattleDeckItem> heroItems;
    private bool battleStarted = false;
    List<Deck> decks;
    /// <summary>
    /// Position in decks of the profile's current deck; stays 0 when no deck id matches.
    /// </summary>
    int deckIndex = 0;
    /// <summary>
    /// Carries the level id, active deck and active spells to the mini-game scene; created in
    /// Start, filled by UpdateDeck and the start button coroutine.
    /// </summary>
    private MiniGameSceneController.Model model;

    private UserProfile userProfile {
        get { return UserProfileManager.instance.userProfile; }
    }
    /// <summary>
    /// The balance fetch runs in its own coroutine, so the social currency label shows "..." until
    /// the service answers.
    /// </summary>
    IEnumerator Start() {
        ApCoins.text = userProfile.apAmount.ToString();
        MobaCoins.text = "...";

        StartCoroutine(getCurrentBalance());

        // The new-hero badge follows the stored internal flag NewHero.
        var newHeroActive = KeyValueStorage.Instance(KeyValueStorage.Storage.INTERNAL_FLAG).GetValue<bool>("NewHero");
        newHero.SetActive(newHeroActive);

        currentLevel = CurrentGame.instance.currentLevelDefinition;
        model = new MiniGameSceneController.Model ();
        // Wait till serveroffline is finished.
        while (InitializationManager.instance.CurrentState != InitializationManager.State.OnlineReady) {
            yield return 0;
        }


        // QUEST 1-B //
        if (UserProfileManager.instance.userProfile.tutorialState != UserProfile.TutorialState.tutorialDone) {
            // The red back button stays hidden for any player who has not finished the tutorial.
            backRedButton.SetActive (false);
        }
        yield return 0;

        // Clears the loading popup whose id the previous scene stored on the main menu controller.
        LoadingPopupManager.ClearLoadingPopup (MainMenuSceneController.popupId);

        if (UserProfileManager.instance.userProfile.tutorialState == UserProfile.TutorialState.tutorialDone && UserProfileManager.instance.userProfile.postTutorialState != PostTutorialState.Step._END) {
            // After the tutorial, each run of Start moves the post-tutorial state one step forward
            // until it reaches _END.
            PostTutorialState.Advance();
        }

        // Buttons are built after the post-tutorial advance, so their enabled check below reads
        // the updated step.
        GenerateSpellsButtons();
        
        // Decks are copied from the profile's dictionary values, so indices here follow that
        // dictionary's enumeration order.
        decks = new List<Deck>(userProfile.decks.Values);
        for (int i = 0; i < decks.Count; i++) {
            Deck deck = decks[i];
            if (deck.id == userProfile.currentDeckId) {
                deckIndex = i;
                break;
            }
        }

        // Subscribed before the list is filled and scrolled, so UpdateDeck sees any page change
        // that those calls raise.
        deckList.pageChanged += UpdateDeck;

        yield return new WaitForEndOfFrame();
        deckList.SetConfigureInstanceDelegate(ConfigureInstance);
        deckList.ReloadData(decks.Count);
        deckList.GotoRow(deckIndex, true);

    }

    IEnumerator getCurrentBalance () {
        // The callback fills the label whenever the service answers; the coroutine itself yields
        // once and ends without waiting for it.
        SocialService.getCurrentBalance( (SimpleAPIStatus status, Error error, string currencyName, string currencyIcon, int balance) => {
            if (error == null) {
                MobaCoins.text = balance.ToString();
            }
            else {
                MobaCoins.text = "error";
            }
        });
        yield return 0;
    }

    void OnDestroy () {
        Destroy (listContainer);
    }

    /// <summary>
    /// Row delegate for the scrollable list: row i shows decks[i], after
    /// TeamManagementController.CleanDeck has been applied to that deck.
    /// </summary>
    void ConfigureInstance (Transform row, int i) {
        var deck = decks [i];
        TeamManagementController.CleanDeck (deck);

        var deckItem = row.gameObject.GetComponent<PreBattleDeckItem> ();
        deckItem.Configure (deck);
    }

    void UpdateDeck (int deckIndex) {
        // The label gets a one-based number, so index 0 shows deck 1.
        deckLabel.SetLocalizationParameters (new object[] { deckIndex + 1 });
        userProfile.currentDeckId = decks [deckIndex].id;
        model.activeDeck = decks [deckIndex];

        // Arrows hide at the ends: with 3 decks, index 0 hides the left arrow and index 2 hides
        // the right one.
        if (LeftArrowButton != null) {
            LeftArrowButton.SetActive (deckIndex != 0);
        }
        if (RightArrowButton != null) {
            RightArrowButton.SetActive(deckIndex < decks.Count -1);
        }
    }


    public void OnStartButton() {
        StartCoroutine(OnStartButtonCoroutine());
    }

    IEnumerator OnStartButtonCoroutine() {
        // Play and back are hidden first so they can't be pressed again during setup; play is
        // shown again one frame after the push.
        playButton.SetActive(false);
        backButton.SetActive(false);

        TutorialUIManager.HideHand();
        TutorialUIManager.HideText();

        playSound("nextSceneButton");

        int popupId = LoadingPopupManager.ShowLoadingPopup(0f, SceneRegistry.Scene.LoadingPopUPScene.ToString());


        /// TD ///
        List<string> activeSpellsIds = new List<string>();
        foreach (SpecialPowerDefinition spell in CurrentGame.instance.activeSpells) {
            activeSpellsIds.Add(spell.id);
        }

        if (UserProfileManager.instance.userProfile.tutorialState != UserProfile.TutorialState.tutorialDone) {
            activeSpellsIds.Clear();
        }
        /// END-TD ///

        model.levelId = currentLevel.id;
        // The model now holds the level id and active spells, along with the deck set earlier by
        // UpdateDeck.
        model.activeSpells = CurrentGame.instance.activeSpells;

        // The loading popup is cleared before the push, so it covers only the model setup.
        LoadingPopupManager.ClearLoadingPopup(popupId);
        SceneTransitionManager.PushToScene (SceneRegistry.Scene.MiniGameScene, model, false);
        yield return new WaitForEndOfFrame ();
        playButton.SetActive (true);
    }

    public void Back () {
        playSound ("previousSceneButton");
        // OnBackButton is not defined in this class, so this runs the inherited scene controller
        // handling after the back sound.
        OnBackButton ();
    }

    public void OnEditButton () {
        playSound ("editDeckButton");
        editDeck.SetActive (false);
        // The edit button is hidden and the shared flag set before the push, and the loading popup
        // id goes into the main menu controller's shared slot, the same slot Start clears.
        GameState.prebattleDeckEdit = true;
        MainMenuSceneController.popupId = LoadingPopupManager.ShowLoadingPopup(0f, SceneRegistry.Scene.LoadingPopUPScene.ToString());
        SceneTransitionManager.PushToScene (SceneRegistry.Scene.TeamManagementScene);

    }

    /// <summary>
    /// Lays spell buttons left to right, 160 units apart at y 20, so the third spell sits at x 320.
    /// During tutorial step Quest21 the disabled-button layout of OnQuest21 is used instead.
    /// </summary>
    void GenerateSpellsButtons() {
        /* TD */
        float displacementUnit = 160;
        float currentDisplacement = 0;
        /* TD */

        if (userProfile.tutorialState != UserProfile.TutorialState.tutorialDone &&
            TutorialState.CurrentStep == TutorialState.Step.Quest21) {
            OnQuest21();
        }
        else {
            foreach (SpecialPowerDefinition spellDef in currentLevel.spells) {
                GameObject spellButton = (GameObject)GameObject.Instantiate(spellsPrefab, Vector3.zero, Quaternion.identity);
                SpellStatusButtonBehaviour spellButtonBehaviour = spellButton.GetComponent<SpellStatusButtonBehaviour>();
                spellButtonBehaviour.definition = spellDef;
                spellButtonBehaviour.spriteActive.spriteName = spellDef.asset2d;
                spellButtonBehaviour.spriteInactive.spriteName = spellDef.asset2d;
                spellButton.transform.parent = spellsContainer.transform;
                spellButton.transform.localPosition = new Vector3(currentDisplacement * displacementUnit, 20, 0);
                spellButton.transform.localScale = Vector3.one;

                /* TD */
                if (UserProfileManager.instance.userProfile.tutorialState == UserProfile.TutorialState.tutorialDone &&
                    UserProfileManager.instance.userProfile.postTutorialState != PostTutorialState.Step._END) {
                    // After the tutorial but before the post-tutorial steps reach _END, each spell
                    // button is built with its UIButton turned off.
                    spellButton.GetComponent<UIButton>().enabled = false;
                }
                currentDisplacement++;
                /* TD */
            }
        }
    }

    /// <summary>
    /// Post-tutorial prompt: hides the other controls and points a tap hand at the edit button,
    /// shifted 80 units left, with a hint text below the spells.
    /// </summary>
    public void OnPostTutorial1() {
        spellsSign.SetActive(false);
        backButton.SetActive(false);
        playButton.SetActive(false);

        backRedButton.SetActive(false);

        TutorialUIManager.ShowHand(TutorialUIManager.handType.tap, TutorialUIManager.handOrientation.south, editDeck, 10);
        TutorialUIManager.AddToPositionVector(new Vector3(-80, 0, 0));
        TutorialUIManager.ShowText("Select the edit button to assign your heroes!", TutorialUIManager.position.bot, spellsContainer.transform, true);
    }

    void playSound(string keySound) {
        AudioManager.instance.playSoundFromStringKey(keySound);
    }
    #region TUTORIAL

    /// <summary>
    /// Quest21 layout: only the play button is left reachable, the tutorial state advances at once,
    /// and every spell uses the disabled prefab with the same spacing as GenerateSpellsButtons.
    /// </summary>
    void OnQuest21() {
        float displacementUnit = 160;
        float currentDisplacement = 0;
        editDeck.SetActive(false);
        spellsSign.SetActive(false);
        backButton.SetActive(false);
        backRedButton.SetActive(false);
        TutorialUIManager.ShowHand(TutorialUIManager.handType.tap, TutorialUIManager.handOrientation.south, playButton, 80);
        TutorialUIManager.ShowText(Localization.instance.Get("tut_play_button"), TutorialUIManager.position.top, spellsContainer.transform, true);

        ContinueTwenties ();

        foreach (SpecialPowerDefinition spellDef in currentLevel.spells) {
            GameObject spellButton = (GameObject)GameObject.Instantiate(spellDisabledPrefab, Vector3.zero, Quaternion.identity);
            SpellStatusButtonBehaviour spellButtonBehaviour = spellButton.GetComponent<SpellStatusButtonBehaviour>();
            spellButtonBehaviour.definition = spellDef;
            spellButtonBehaviour.spriteActive.spriteName = spellDef.asset2d;
            spellButtonBehaviour.spriteInactive.spriteName = spellDef.asset2d;

            // Disabling is deferred one frame through the coroutine below instead of happening at
            // creation.
            StartCoroutine(disableSpellButtonsCoroutine(spellButton.GetComponent<UIButton>()));

            spellButton.transform.parent = spellsContainer.transform;
            spellButton.transform.localPosition = new Vector3(currentDisplacement * displacementUnit, 20, 0);
            spellButton.transform.localScale = Vector3.one;
            currentDisplacement++;
        }
    }

    IEnumerator disableSpellButtonsCoroutine(UIButton button) {
        yield return 0;
        button.isEnabled = false;
    }

    /// <summary>
    /// Quest31 layout: the spell with the matching id gets the active prefab, a pointing hand,
    /// SpellClick on its click trigger, and is stored in pickaxe; every other spell gets the
    /// disabled prefab with a disabled sprite. All keep the 160-unit spacing.
    /// </summary>
    void OnQuest31() {
        float displacementUnit = 160;
        float currentDisplacement = 0;
        editDeck.SetActive(false);
        playButton.SetActive(false);
        spellsSign.SetActive(false);
        backButton.SetActive(false);
        backRedButton.SetActive(false);

        foreach (SpecialPowerDefinition spellDef in currentLevel.spells) {
            if (spellDef.id == "223456789") {
                GameObject spellButton = (GameObject)GameObject.Instantiate(spellsPrefab, Vector3.zero, Quaternion.identity);
                SpellStatusButtonBehaviour spellButtonBehaviour = spellButton.GetComponent<SpellStatusButtonBehaviour>();
                spellButtonBehaviour.definition = spellDef;
                spellButtonBehaviour.spriteActive.spriteName = spellDef.asset2d;
                spellButtonBehaviour.spriteInactive.spriteName = spellDef.asset2d;
                spellButton.transform.parent = spellsContainer.transform;
                spellButton.transform.localPosition = new Vector3(currentDisplacement * displacementUnit, 20, 0);
                spellButton.transform.localScale = Vector3.one;

                TutorialUIManager.ShowHand(TutorialUIManager.handType.regular, TutorialUIManager.handOrientation.west, spellButton, -80);
                TutorialUIManager.ShowText(Localization.instance.Get("tut_select_land_mine"), TutorialUIManager.position.top, spellsContainer.transform, true);

                spellButtonBehaviour.OnClickTrigger += SpellClick;
                pickaxe = spellButton;
                currentDisplacement++;
            }
            else {
                GameObject spellButton = (GameObject)GameObject.Instantiate(spellDisabledPrefab, Vector3.zero, Quaternion.identity);
                SpellStatusButtonBehaviour spellButtonBehaviour = spellButton.GetComponent<SpellStatusButtonBehaviour>();
                spellButtonBehaviour.definition = spellDef;
                spellButtonBehaviour.spriteActive.spriteName = "consumable_disabled";
                spellButtonBehaviour.spriteInactive.spriteName = "consumable_disabled";
                spellButton.transform.parent = spellsContainer.transform;
                spellButton.transform.localPosition = new Vector3(currentDisplacement * displacementUnit, 20, 0);
                spellButton.transform.localScale = Vector3.one;
                currentDisplacement++;
            }
        }
    }

    private void ContinueTwenties () {
        TutorialState.Advance();
    }

    private void ReverseTwenties () {
        // Undo path for the twenties steps: points back at the stored pickaxe button, hides play
        // and moves the tutorial state back a step.
        TutorialUIManager.ShowHand(TutorialUIManager.handType.regular, TutorialUIManager.handOrientation.south, pickaxe, 80);
        TutorialUIManager.ShowText(Localization.instance.Get("tut_select_pickaxe"), TutorialUIManager.position.top, spellsContainer.transform, true);
        playButton.SetActive(false);
        TutorialState.Reverse();
    }

    private void ContinueThirties () {
        // Hides the hand, shows the kill hint and brings back the play button before advancing the
        // tutorial state.
        TutorialUIManager.HideHand();
        TutorialUIManager.ShowText(Localization.instance.Get("tut_landmine_kill"), TutorialUIManager.position.top, spellsContainer.transform, true);
        playButton.SetActive(true);
        TutorialState.Advance();
    }

    private void ReverseThirties () {
        TutorialUIManager.ShowHand(TutorialUIManager.handType.regular, TutorialUIManager.handOrientation.west, pickaxe, -80);
        TutorialUIManager.ShowText(Localization.instance.Get("tut_select_land_mine"), TutorialUIManager.position.top, spellsContainer.transform, true);
        playButton.SetActive(false);
        TutorialState.Reverse();
    }

    #endregion
    #region SPELL_TUT_METHODS

    /// <summary>
    /// Hooked to the spell's click trigger in OnQuest31. Only during tutorial steps Quest21 and
    /// Quest22 does a toggle matter: active advances the state and inactive reverses it. Outside
    /// those steps, and once the tutorial is done, clicks do nothing here.
    /// </summary>
    private void SpellClick(bool active) {
        if (userProfile.tutorialState != UserProfile.TutorialState.tutorialDone) {
            if (TutorialState.CurrentStep == TutorialState.Step.Quest21 ||
                TutorialState.CurrentStep == TutorialState.Step.Quest22) {
                if (active)
                    ContinueTwenties();
                else
                    ReverseTwenties();
            }
        }
    }

    #endregion
}
