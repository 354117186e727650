/*
 * Runs the gacha store screen with one free and one premium pull. On start it waits for the
 * asset-bundle loading popup when that is the active loader, tells it how many hero assets to
 * expect, then loads the hero prefabs for the free pack's highlights and for the first HEROPack's
 * highlights one after another, counting each hero as loaded. After that it fills the balance
 * labels, starts the highlight animation loop on two copies of gachaPreFab, and sets up the
 * tutorial hints. The free and premium buttons share CurrentGame.instance.longLock, fill the
 * report fields read by sendGachaExec and push the results scene with the new card id.
 */
using UnityEngine;

using static ServerUtilities;

using System.Collections;
using System.Collections.Generic;

public class GachaStoreSceneController : SceneController
{
    public UILabel freeGachaAmountUpRight;
    public UILabel mobacoinsAmount;
    public UILabel freeGachaAmount;
    public UILabel premiumGachaAmount;
    public UILabel gemsPriceLabel;
    ItemPack freeGacha;
    /// <summary>
    /// Set to the first HEROPack by generatePremiumGachaItemPack; its BankId and Id drive the store
    /// purchase, so it stays null when no such pack exists.
    /// </summary>
    ItemPack premiumGacha;

    /// <summary>
    /// Index of the highlight last shown on each side; -1 means none yet, so RandomNonRepeat may
    /// pick any index on the first draw.
    /// </summary>
    int counterFree = -1;
    int counterPremium = -1;
    float timeToShowHeroByDefault = 5f;


    public UnityEngine.GameObject freeGachaTransform;
    public UnityEngine.GameObject premiumTransform;
    /// <summary>
    /// Template instantiated twice in ResolveDependencies, one copy per side; those copies are
    /// reused and reconfigured for every highlight shown.
    /// </summary>
    public UnityEngine.GameObject gachaPreFab;
    private UnityEngine.GameObject gachaPrefabPremium;
    private UnityEngine.GameObject gachaPrefabFree;
    private TowerEntityDefinition gachaEntityDef;
    /// <summary>
    /// Key into DataModel.current.ItemPacks whose AccPrice is shown on gemsPriceLabel.
    /// </summary>
    string ITEMPACK_HERO_ID = "9";



    public UIButton backButton;

    public UIButton gachaPremiumButton;

    public UIButton gachaFreeButton;

    public bool Loading;
    /// <summary>
    /// Report fields filled by the free or premium purchase callback right before sendGachaExec
    /// reads them; they hold the values of the most recent pull.
    /// </summary>
    string _gacha_type;
    string _gc_id;
    string _currency_id;
    string _rarityN;
    string _paym;

    List<ItemPack> filteredItemPacks = new List<ItemPack>();

    /// <summary>
    /// Scene data passed in when this scene opens; comingFromGame decides where the back button
    /// returns.
    /// </summary>
    public class GachaStoreModel : SceneModel
    {
		public bool comingFromGame;
	}

    /// <summary>
    /// Null when the current scene data is missing or of another type, which the back logic checks
    /// for.
    /// </summary>
    GachaStoreModel gachaModel
	{
		get
		{
			return SceneTransitionManager.CurrentSceneDM as GachaStoreModel;
		}
	}

    /// <summary>
    /// Unity entry point; all setup runs in the coroutine so it can wait for loaders and downloads
    /// across frames.
    /// </summary>
    void Start()
    {
        StartCoroutine(ResolveDependencies());
    }

    /// <summary>
    /// Setup order matters: the prefab copies and both id lists must exist before setFreeGachaAnim
    /// and setPremiumGachaAnim run, and the loading popup is cleared only after the downloads
    /// finish.
    /// </summary>
    public IEnumerator ResolveDependencies()
    {
        // Only the asset-bundle loading popup tracks progress, so the expected count is set only
        // when that popup is the active loader.
        if (LoadingPopupManager.loadingSceneName.Equals(SceneRegistry.Scene.LoadingABPopUPScene.ToString()))
        {
            // The popup scene may still be loading; wait a frame at a time until its instance
            // registers.
            while (LoadingABPopUPManager.instance == null)
            {
                yield return 0;
            }

            // count the number of highlights in both gacha packs
            int assetsToLoad =
                DataModel.current.FreeGachaPacks["regular"].Highlights.Count;
            // Only the first HEROPack found is counted, matching generatePremiumGachaItemPack,
            // which also stops at the first one; each highlight adds exactly one later increment
            // of assetsLoaded. Example: 3 free and 4 premium highlights give 7.
            foreach (ItemPack pack in DataModel.current.ItemPacks.Values)
            {
                if (pack.Type == "HEROPack")
                {
                    assetsToLoad += pack.Highlights.Count;
                    break;
                }
            }
            
            LoadingABPopUPManager.instance.assetsToLoad = assetsToLoad;
        }

        // Two separate copies so the free and premium sides can animate at the same time under
        // different parents.
        gachaPrefabPremium = Instantiate(gachaPreFab) as UnityEngine.GameObject;
        gachaPrefabFree = Instantiate(gachaPreFab) as UnityEngine.GameObject;
        // Runs in order: the free pack's downloads, then the premium ones; each yield waits for
        // the whole inner coroutine to end.
        yield return StartCoroutine( generateFreeGachaItemPack());
        yield return StartCoroutine( generatePremiumGachaItemPack());
        configureAmountLabels();
        setFreeGachaAnim();
        setPremiumGachaAnim();

        LoadingPopupManager.ClearLoadingPopup(LoadingPopupManager.lastId);

        // During the tutorial only the free button stays usable; back and premium are disabled and
        // a hand points at the free button.
        if (UserProfileManager.instance.userProfile.tutorialState != UserProfile.TutorialState.tutorialDone){
            backButton.enabled = false;
            gachaPremiumButton.enabled = false;
            TutorialUIManager.ShowText("Click the Use the coins button in the defender claw bowl.", TutorialUIManager.position.top, gameObject.transform, true);
            TutorialUIManager.ShowHand(TutorialUIManager.handType.tap, TutorialUIManager.handOrientation.east, gachaFreeButton.gameObject, 150, false);
        }

        // Restores _factor to 1 when an earlier screen left it at another value.
        if (MiniGameRealTime.instance._factor != 1f)
        {
            MiniGameRealTime.instance._factor = 1f;
        }

        // With no free coins the free button's Animator is turned off, leaving the button still.
        if (UserProfileManager.instance.userProfile.totalFreeGachasCoins == 0)
        {
            Animator animatorController = gachaFreeButton.GetComponent<Animator>();
            animatorController.enabled = false;

        }

        yield break;
    }

    /// <summary>
    /// Shows the free coin count in both labels and the hero pack price, then sets a placeholder
    /// balance, asks the profile to update its balance and starts getCurrentBalance to copy that
    /// value into mobacoinsAmount.
    /// </summary>
    public void configureAmountLabels()
    {
        int totalFreeGachasCoins = UserProfileManager.instance.userProfile.totalFreeGachasCoins; 
        freeGachaAmount.text = totalFreeGachasCoins.ToString();
        freeGachaAmountUpRight.text = totalFreeGachasCoins.ToString();
        gemsPriceLabel.text = DataModel.current.ItemPacks[ITEMPACK_HERO_ID].AccPrice.ToString();
        mobacoinsAmount.text = "...";
        UserProfileManager.instance.userProfile.updateUserMobacoins();
        StartCoroutine(getCurrentBalance());
    }

    /// <summary>
    /// Copies userMobacoins into the label once a second; the loop has no exit, so it ends only
    /// when Unity stops this component's coroutines, such as when the object is destroyed.
    /// </summary>
    private IEnumerator getCurrentBalance()
    {
        while (true)
        {
            mobacoinsAmount.text = UserProfileManager.instance.userProfile.userMobacoins.ToString();
            yield return new WaitForSeconds(1f);
        }
    }

    /// <summary>
    /// Picks the first HEROPack as the premium pack and loads the asset bundle of each highlighted
    /// hero not yet cached. If no HEROPack exists, premiumGacha stays null and highlightsPremiumIds
    /// stays the empty list it was initialised with, so nothing loads.
    /// </summary>
    IEnumerator generatePremiumGachaItemPack()
    {
        foreach (ItemPack item in DataModel.current.ItemPacks.Values)
        {
            if (item.Type == "HEROPack")
            {
                premiumGacha = item;
                highlightsPremiumIds = item.Highlights;
                break;
            }
        }


        foreach (string heroId in highlightsPremiumIds)
        {
            TowerEntityDefinition heroDef = EntityDefinitionFactory.instance.getTowerEntityDefinition(heroId);
            // A bundle id of 0 or less means nothing to download, and characterPrefabs keyed by
            // bundle id acts as a cache, so a hero shared by both packs downloads once.
            if (heroDef.assetBundleId > 0 &&
                !CurrentGame.instance.characterPrefabs.ContainsKey(heroDef.assetBundleId))
            {
                // Waits for this download before moving to the next hero, so bundles load one at a
                // time.
                yield return StartCoroutine(AssetBundleManager.instance.GetEntityPrefabFromAssetBundle(
                    DataModel.current.AssetBundleDefinitions["heroes"].AssetBundles[heroDef.assetBundleId].AssetName,
                    heroDef.assetBundleId));
            }
            // Counts every highlight, downloaded or skipped, so assetsLoaded reaches the
            // assetsToLoad total set in ResolveDependencies.
            if (LoadingABPopUPManager.instance != null)
            {
                LoadingABPopUPManager.instance.assetsLoaded++;
            }
        }
        yield return 0;
    }



    /// <summary>
    /// Same loading as the premium version, but for the highlights of the "regular" free gacha
    /// pack.
    /// </summary>
    IEnumerator generateFreeGachaItemPack()
    {
        highlightsFreeIds = DataModel.current.FreeGachaPacks["regular"].Highlights;

        foreach (string heroId in highlightsFreeIds)
        {
            TowerEntityDefinition heroDef = EntityDefinitionFactory.instance.getTowerEntityDefinition(heroId);
            if (heroDef.assetBundleId > 0 &&
                !CurrentGame.instance.characterPrefabs.ContainsKey(heroDef.assetBundleId))
            {
                yield return StartCoroutine(AssetBundleManager.instance.GetEntityPrefabFromAssetBundle(
                    DataModel.current.AssetBundleDefinitions["heroes"].AssetBundles[heroDef.assetBundleId].AssetName,
                    heroDef.assetBundleId));
            }
            if (LoadingABPopUPManager.instance != null)
            {
                LoadingABPopUPManager.instance.assetsLoaded++;
            }
        }
        yield return 0;
    }



    /// <summary>
    /// Returns while another long action holds longLock, otherwise takes it. With coins it finishes
    /// the tutorial step if needed and starts the free pull; with none it shows a notice and
    /// releases the lock only when that popup is dismissed.
    /// </summary>
    public void clickOnFreeGacha()
    {
        if(CurrentGame.instance.longLock == true) { return; }
        
        CurrentGame.instance.longLock = true;

        AudioManager.instance.playSoundFromStringKey("okPopupButton");
        gachaFreeButton.enabled = false;
        if (UserProfileManager.instance.userProfile.totalFreeGachasCoins > 0)
        {
            // Marks the tutorial done locally right away; the server reply is only checked for an
            // error, which is logged, so the local state does not wait for it.
            if (UserProfileManager.instance.userProfile.tutorialState != UserProfile.TutorialState.tutorialDone)
            {
                TutorialUIManager.HideHand();
                TutorialUIManager.HideText();
                TutorialState.Advance();
                Reporting.StepCompletion(Reporting.TUT_STEP_41);
                SessionManager.instance.NextStepTutorial("tutorialDone", delegate (BaseResponse resp) {
                    if (resp.error != null)
                    {
                        Log.Error("NextStepTutorial error: " + resp.error);
                        return;
                    }
                });
                UserProfileManager.instance.userProfile.tutorialState = UserProfile.TutorialState.tutorialDone;
            }

            StartCoroutine(FreeGachaCoroutine());

        }
        else
        {
            gachaFreeButton.enabled = true;
            string title = Localization.instance.Get("gacha_no_free_coins_title");
            string text = Localization.instance.Get("gacha_no_free_coins");
            PopupManager.ShowPopup(StandardPopupDataModel.Ok(title, text,

            delegate ()
            {
                CurrentGame.instance.longLock = false;
                return;
            }
             ));
        }

    }


    /// <summary>
    /// Shows a loading popup, waits for the curtain to finish, requests a free pull and waits for
    /// the reply before pushing the results scene with the returned card id.
    /// </summary>
    private IEnumerator FreeGachaCoroutine()
    {
        bool waiting = true;
        int popupId = LoadingPopupManager.ShowLoadingPopup(0, SceneRegistry.Scene.LoadingPopUPScene.ToString());
        while (CurtainController.instance.status != CurtainController.CurtainStatus.FINISHED)
        {
            yield return 0;
        }

        string newCardId = string.Empty;
        // The callback clears waiting in both branches, so the wait loop below ends as soon as the
        // server replies.
        SessionManager.instance.GachaFree(delegate(GachaResponse response) {
            waiting = false;
            if (response.error != null)
            {
                gachaFreeButton.enabled = true;
                Log.Error("response error in MiniGame Start");
            }
            else
            {

                _gacha_type = "FreePack";
                _currency_id = response.coin;
                // Finds the owned card whose id matches the reply to read its template and rarity
                // for the report; if none matches, _gc_id and _rarityN keep their previous values.
                foreach (var card in UserProfileManager.instance.userProfile.ownedHeroCards.Values)
                {
                    if(card.id == response.cardId)
                    {
                        _gc_id = card.towerTemplateId;
                        _rarityN = card.rarityId;
                        break;
                    }
                }

                // Free pulls report "NULL" as payment, while the premium path reports the server's
                // cost.
                _paym = "NULL";

                sendGachaExec();

                Log.Debug("FreeGachaCoroutine.SessionManager.instance.GachaFree.response...cardId " + response.cardId);
                newCardId = response.cardId;

            }
        });

        while (waiting)
        {
            yield return 0;
        }
        KeyValueStorage.Instance(KeyValueStorage.Storage.INTERNAL_FLAG).SetValue<bool>(newCardId, true);

        SceneTransitionManager.PushToScene(
            SceneRegistry.Scene.GachaResultsScene,
            new GachaResultsController.Model()
            {
                cardId = newCardId
            }
        );


    }

    /// <summary>
    /// Opens the premium confirmation popup, whose confirm action starts Buy with the pack's BankId
    /// as the store SKU. The lock and button are released as soon as the popup is shown, so they
    /// only guard this call; Buy clears longLock again when the purchase ends.
    /// </summary>
    public void clickOnPremiumGacha()
    {
        if (CurrentGame.instance.longLock == true) { return; }
        CurrentGame.instance.longLock = true;
        
        AudioManager.instance.playSoundFromStringKey("okPopupButton");
        gachaPremiumButton.enabled = false;
        PopupManager.ShowPopup(new BuyPremiumGachaController.BuyPremiumGachaModel(() =>
        {
            StartCoroutine(Buy(premiumGacha.BankId, premiumGacha.Id));

        }), SceneRegistry.Scene.BuyPremiumGacha);
        CurrentGame.instance.longLock = false;

        gachaPremiumButton.enabled = true;
    }

    /// <summary>
    /// Opens the help popup unless a long action or a loading is in progress; LoadingLock is taken
    /// here and not released anywhere in this class.
    /// </summary>
    public void clickHelp()
    {
        if (CurrentGame.instance.longLock == true) { return; }
        if (CurrentGame.instance.LoadingLock == true) { return; }
        
        CurrentGame.instance.LoadingLock = true;
        PopupManager.ShowPopup(SceneRegistry.Scene.GachaHelpPopup);

    }


    /// <summary>
    /// Shows the asset-bundle loading popup, runs the store purchase for sku and then grants
    /// itemPackId on the server. waiting is cleared on store error, on cancel, or, after a
    /// successful store purchase, only when the buyItem reply arrives; then the lock is released,
    /// the NewHero flag set and the popup cleared.
    /// </summary>
    private IEnumerator Buy(string sku, string itemPackId)
    {
        int id = LoadingPopupManager.ShowLoadingPopup(0, SceneRegistry.Scene.LoadingABPopUPScene.ToString());


        bool waiting = true;
        IAPManager.PurchaseItem(sku, delegate (IAPManager.Result error) {
            // Error and cancel both show a popup and refresh the balance labels but push no scene.
            if (error == IAPManager.Result.Error)
            {
                waiting = false;

                string title = Localization.instance.Get("purchase_result_title");
                string text = Localization.instance.Get("purchase_errors_text");
                PopupManager.ShowPopup(StandardPopupDataModel.Ok(title, text, delegate () { }));

                configureAmountLabels();
                Log.Error("Error in request");

            }
            else if (error == IAPManager.Result.Success)
            {
                // The results scene is pushed from inside this reply, so it starts before the
                // coroutine's cleanup runs on a later frame.
                SessionManager.instance.buyItem(itemPackId, delegate (ServerUtilities.BuyItemResponse response) {

                    waiting = false;

                    _gacha_type = "HeroPack";
                    _currency_id = "NA";
                    // Payment is reported as the server's cost turned into text.
                    _paym = string.Empty + response.cost;

                    foreach (var card in UserProfileManager.instance.userProfile.ownedHeroCards.Values)
                    {
                        if (card.id == response.itemId)
                        {
                            _gc_id = card.towerTemplateId;
                            _rarityN = card.rarityId;
                            break;
                        }
                    }
                    
                    configureAmountLabels();
                    sendGachaExec();

                    
                    SceneTransitionManager.PushToScene(
                        SceneRegistry.Scene.GachaResultsScene,
                        new GachaResultsController.Model()
                        {
                            cardId = response.itemId
                        }
                    );
                });

                Log.Debug("OK request");
            }
            else
            {
                waiting = false;

                string title = Localization.instance.Get("purchase_result_title");
                string text = Localization.instance.Get("purchase_cancel_text");
                PopupManager.ShowPopup(StandardPopupDataModel.Ok(title, text, delegate () { }));

                configureAmountLabels();
                Log.Debug("Cancel request");
            }
        });

        while (waiting)
        {
            yield return 0;
        }

        CurrentGame.instance.longLock = false;

        KeyValueStorage.Instance(KeyValueStorage.Storage.INTERNAL_FLAG).SetValue<bool>("NewHero", true);
        LoadingPopupManager.ClearLoadingPopup(id);
        yield break;
    }


    /// <summary>
    /// Turns the free highlight ids into entity definitions and starts the animation;
    /// highlightsFreeIds must already be filled by generateFreeGachaItemPack.
    /// </summary>
    private void setFreeGachaAnim()
    {
        foreach (string _heroId in highlightsFreeIds)
        {
            TowerEntityDefinition _heroDef = EntityDefinitionFactory.instance.getTowerEntityDefinition(_heroId);
            freeHighLights.Add(_heroDef);
        }
        StartCoroutine(toogleFreeGachaHighlight());
    }

    private void setPremiumGachaAnim()
    {
        foreach (string _heroId in highlightsPremiumIds)
        {
            TowerEntityDefinition _heroDef = EntityDefinitionFactory.instance.getTowerEntityDefinition(_heroId);
            premiumHighLights.Add(_heroDef);
        }
        StartCoroutine(tooglePremiumGachaHighlight());
    }

    /// <summary>
    /// Definitions each side rotates through, built from the id lists.
    /// </summary>
    private List <TowerEntityDefinition> freeHighLights = new List<TowerEntityDefinition>();
    private List <TowerEntityDefinition> premiumHighLights = new List<TowerEntityDefinition>();

    private List <string> highlightsPremiumIds = new List<string>();
    private List <string> highlightsFreeIds = new List<string>();
    
    /// <summary>
    /// Starts one showing of a free highlight; the rotation continues only when setNextGacha on the
    /// premium side restarts it.
    /// </summary>
    IEnumerator toogleFreeGachaHighlight()
    {
        StartCoroutine(tootgleGacha(false));

        yield return 0;
    }


    IEnumerator tooglePremiumGachaHighlight()
    {
       StartCoroutine( tootgleGacha(true));
        
        yield return 0;
    }
    /// <summary>
    /// Returns a random index in 0..max-1 other than old by redrawing until it differs. With max 1
    /// it returns 0, and with max 0 it returns old unchanged. Example: old 2, max 3 redraws until
    /// it gets 0 or 1; old -1 accepts the first draw.
    /// </summary>
    private int RandomNonRepeat(int old, int max)
    {
        var res = old;
        if (max == 1)
        {
            return 0;
        }
        while (res == old && max != 0)
        {
            res = UnityEngine.Random.Range(0, max);
        }
        return res;
    }
    /// <summary>
    /// Shows one highlight on the chosen side: draws a new random hero, parents that side's prefab
    /// copy under its anchor, configures the rendered character, waits 1.5 seconds, plays the
    /// hero's skill particle if it has a skill, then plays the special ability animation whose end
    /// starts setNextGacha.
    /// </summary>
    IEnumerator tootgleGacha(bool isPremium)
    {
        List<TowerEntityDefinition> highlights = isPremium ? premiumHighLights : freeHighLights;
        int counter = isPremium ? counterPremium : counterFree;

        if (isPremium)
        {
            // Stores the new index back in the field so the next draw avoids repeating it.
            counterPremium = RandomNonRepeat(counterPremium, highlights.Count);
            counter = counterPremium;
        }
        else
        {
            counterFree = RandomNonRepeat(counterFree, highlights.Count);
            counter = counterFree;
        }
        //Hero by default
        TowerEntityDefinition entityDef = highlights[counter % highlights.Count];
        float timeToWait = timeToShowHeroByDefault;
        if (counter == 1)
        {
            timeToWait = 0f;
        }
        
        UnityEngine.GameObject gachaPrefab;

        if (isPremium)
        {
            gachaPrefab = gachaPrefabPremium;
            // Reparenting on every run keeps the copy under its side's anchor, and the lines below
            // reset it to the local origin and unit scale.
            gachaPrefab.transform.parent = premiumTransform.transform;
        }
        else
        {
            gachaPrefab = gachaPrefabFree;
            gachaPrefab.transform.parent = freeGachaTransform.transform;
        }

        gachaPrefab.name = entityDef.assetName;
        gachaPrefab.transform.localPosition = new Vector3(0, 0, 0);
        RenderCharacterController.RenderCharacterConfig renderConfig = RenderCharacterController.GetDefaultConfig();
        renderConfig.showAffinityIcon = true;
        renderConfig.showRarityIcon = true;
        renderConfig.showSkillIcon = false;
        renderConfig.playANewAnimation = true;

        gachaPrefab.GetComponent<RenderCharacterController>().Configure(
            entityDef,
            renderConfig);

        gachaPrefab.transform.localScale = new Vector3(1f, 1f, 1f);

        // Small delay to let the creep have some time before starting the cast animation.
        yield return new WaitForSeconds(1.5f);

        // Same object as gachaPrefab above.
        UnityEngine.GameObject gachaElement = isPremium ? gachaPrefabPremium : gachaPrefabFree;

        CharacterAssetController characterAssetController = gachaElement.GetComponentInChildren<CharacterAssetController>();

        // Heroes without a skill model skip the particle and log a warning but still play the
        // animation.
        if (entityDef.skillDataModel != null)
        {
            characterAssetController.PlayParticle(
                entityDef.skillDataModel.Asset.SelfPrefab,
                1.66f,
                characterAssetController.particlesContainer.transform,
                false);
        }
        else
        {
            Log.Warning("entityDef.skillDataModel is null for entityDef.templateId=" + entityDef.templateId);
        }

        

        characterAssetController.PlayAttackAnimation(
            CharacterAssetController.AnimationId.special_ability,
            true,
            true,
            ()=>
            {
                StartCoroutine(setNextGacha(isPremium, characterAssetController));
            }, 0
        );

        


    }

    /// <summary>
    /// Only the premium side schedules the next round: after 2 seconds it plays the upgrade
    /// animation, waits 0.8 seconds, then restarts both sides together, which keeps the two
    /// rotations in step. For the free side it does nothing.
    /// </summary>
    IEnumerator setNextGacha(bool isPremium, CharacterAssetController characterAssetController)
    {
        if (isPremium)
        {
            yield return new WaitForSeconds(2f);
            characterAssetController.playUpgradeAnimation();

            yield return new WaitForSeconds(0.8f);
            StartCoroutine(toogleFreeGachaHighlight());
            StartCoroutine(tooglePremiumGachaHighlight());
        }

    }
    private void initHero(string heroID)
    {
    }


    /// <summary>
    /// Stops when the base check refuses leaving; otherwise the route back runs as a coroutine so
    /// it can wait for the curtain.
    /// </summary>
    public override void OnBackButton()
	{
		if(validateGoBack() == false)
		{
			return;
		}

		StartCoroutine(OnBackCoroutine());
	}

    private IEnumerator OnBackCoroutine()
    {
        // When the last reported tutorial step is TUT_STEP_42, leaving reports TUT_STEP_43, and
        // with the tutorial done it goes straight to the main menu.
        if (Reporting.GetLastStep() == Reporting.TUT_STEP_42)
        {
            Reporting.StepCompletion(Reporting.TUT_STEP_43);

            if (UserProfileManager.instance.userProfile.tutorialState == UserProfile.TutorialState.tutorialDone)
            {
                MainMenuSceneController.popupId = LoadingPopupManager.ShowLoadingPopup(0, SceneRegistry.Scene.LoadingPopUPScene.ToString());
                while (CurtainController.instance.status != CurtainController.CurtainStatus.FINISHED)
                {
                    yield return 0;
                }
                SceneTransitionManager.PopToScene(SceneRegistry.Scene.MainMenuScene);
                yield break;
            }
        }

        // Arriving from a game or from the main menu returns to the main menu behind a loading
        // popup, after the curtain finishes; otherwise the previous scene is simply popped.
        if ((gachaModel != null && gachaModel.comingFromGame) || compareToPreviousScene(SceneRegistry.Scene.MainMenuScene))
        {
            MainMenuSceneController.popupId = LoadingPopupManager.ShowLoadingPopup(0, SceneRegistry.Scene.LoadingPopUPScene.ToString());
            while (CurtainController.instance.status != CurtainController.CurtainStatus.FINISHED)
            {
                yield return 0;
            }
            SceneTransitionManager.PopToScene(SceneRegistry.Scene.MainMenuScene);
        }
        else
        {
            SceneTransitionManager.PopScene();
        }

    }

    /// <summary>
    /// Reports the pull using the fields set by the last purchase callback. The target id joins the
    /// user id, _gc_id and a random int from the whole Int32 range except Int32.MaxValue, because
    /// Range excludes its upper bound for ints.
    /// </summary>
    void sendGachaExec()
    {
        int random256 = UnityEngine.Random.Range(System.Int32.MinValue, System.Int32.MaxValue);
        string _target_Id = UserProfileManager.instance.userProfile.getUid() + _gc_id + random256.ToString();
        Reporting.GachaExecuted(_gacha_type, _gc_id, _currency_id, _target_Id, _rarityN, _paym);

    }


}
