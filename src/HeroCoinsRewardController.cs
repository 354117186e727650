/*
 * Shows the coin amount earned for the current reward and, on the use button, sends the player
 * either through a scripted tutorial card draw or to NewGachaStoreScene, going through ComicScene
 * first when the level has an end comic. The tutorial path shows a loading popup, requests a draw
 * from SessionManager and waits for its callback. It then loads the drawn card's prefab from an
 * asset bundle when it has one, waits for the curtain, closes the popup, reports the draw and
 * pushes GachaResultsScene. The underscore fields are written only by that callback and read by
 * sendGachaExec, so the report must come after the wait.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class HeroCoinsRewardController : BaseRewardsController
{
    public UILabel rewardAmount;
    public UIButton nextButton;
    public UIButton useButton;

    private string _gacha_type;
    private string _gc_id;
    private string _currency_id;
    private string _rarityN;
    private string _paym;

    /// <summary>
    /// Set on the first tap and never cleared here, so UseCoins does its work at most once per
    /// instance.
    /// </summary>
    private bool _useCoinTappedFlag = false;

    private IEnumerator Start()
    {

        // Start runs as a coroutine, so the label is filled one frame after the component starts
        // rather than at once.
        yield return 0;

        EarnedReward reward = earnRewards[rewardModel.index];
        var amount = reward.amount.ToString();
        rewardAmount.SetLocalizationParameters(amount);

    }

    /*
     * the USE COINS button is pressed
     */
    public void UseCoins()
    {
        if (_useCoinTappedFlag)
            return;

        _useCoinTappedFlag = true;

        // The flag blocks repeat calls in code; disabling the button also stops further taps in
        // the UI.
        useButton.enabled = false;

        // The tutorial draw is used only while the tutorial is unfinished and the tutorial step is
        // still before GetCard; every other case goes to the store.
        if (Singleton<UserProfileManager>.instance.userProfile.tutorialState != UserProfile.TutorialState.tutorialDone
            && TutorialState.CurrentStep < TutorialState.Step.GetCard)
        {
            // Step 17 is reported only when step 16 was the last one reported, so other flows
            // reaching this point report nothing.
            if (Reporting.GetLastStep() == Reporting.TUT_STEP_16)
                Reporting.StepCompletion(Reporting.TUT_STEP_17);

            StartCoroutine(TutorialGachaCoroutine());
        }
        else
        {
            if (Reporting.GetLastStep() == Reporting.TUT_STEP_39)
                Reporting.StepCompletion(Reporting.TUT_STEP_40);

            if (Reporting.GetLastStep() == Reporting.TUT_STEP_53)
                Reporting.StepCompletion(Reporting.TUT_STEP_54);

            var gachaStoreModel = new GachaStoreSceneController.GachaStoreModel();
            gachaStoreModel.comingFromGame = true;

            // When the level has an end comic, the comic scene is pushed carrying the store scene
            // and its model as its next scene, and this popup closes straight away instead of
            // waiting for the curtain.
            if(ComicSceneController.ThisQuestHasComic(DisposableSingleton<MinigameManager>.instance.levelDefinitionId,
                ComicSceneController.appearMoment.end.ToString()))
            {
                Log.Warning("<color=yellow> have comic </color>");
                var comicModel = new ComicSceneController.ComicModel();
                comicModel.levelId = DisposableSingleton<MinigameManager>.instance.levelDefinitionId;
                comicModel.appearMoment = ComicSceneController.appearMoment.end.ToString();
                comicModel.makeAPop = true;
                comicModel.nextScene = SceneRegistry.Scene.NewGachaStoreScene;
                comicModel.nextSceneModel = gachaStoreModel;
                SceneTransitionManager.PushToScene(SceneRegistry.Scene.ComicScene, comicModel);
                Close();
            }
            else
            {
                StartCoroutine(PopToGachaStoreCoroutine(gachaStoreModel));
            }
        } 
    }

    private IEnumerator PopToGachaStoreCoroutine(SceneModel model)
    {

		var loadingPopUpId = LoadingPopupManager.ShowLoadingPopup(0.0f, SceneRegistry.Scene.LoadingPopUPScene.ToString());

        while (Singleton<CurtainController>.instance.status != CurtainController.CurtainStatus.FINISHED)
            yield return 0;

        Close();

        // Runs only for level "R001L05" and only while the post-tutorial state is NotActiveYet;
        // advancing the state makes later visits skip it. The server response is ignored.
        if (Singleton<CurrentGame>.instance.currentLevelDefinition.id.Equals("R001L05") &&
            Singleton<UserProfileManager>.instance.userProfile.gachaPostTutorialState == GachaPostTutorialState.Step.NotActiveYet)
        {
            GachaPostTutorialState.Advance();
            Singleton<SessionManager>.instance.GachaNextStepPostTutorial(
                GachaPostTutorialState.CurrentStep.ToString(), (response) => { });
        }

        SceneTransitionManager.PopToScene(SceneRegistry.Scene.NewGachaStoreScene, model);
    }

    private IEnumerator TutorialGachaCoroutine()
    {

		var loadingPopUpId = LoadingPopupManager.ShowLoadingPopup(0.0f, SceneRegistry.Scene.LoadingPopUPScene.ToString());

		var waiting = true;
	    string newCardId = string.Empty;

	    Singleton<SessionManager>.instance.GachaTutorial(
			response =>
				{
					// On an error the callback returns before filling the report fields or
					// newCardId.
					if (response.error != null)
					{
						Log.Error("response error in MiniGame Start");
						return;
					}

					_gacha_type = "FreePack";
					_currency_id = response.coin;

					// Linear scan of owned cards for the drawn id, copying its template and rarity
					// for the report; with no match, _gc_id and _rarityN keep whatever they held
					// before.
					foreach (var card in Singleton<UserProfileManager>.instance.userProfile.ownedHeroCards.Values)
					{
						if (card.id != response.cardId)
							continue;

						_gc_id = card.towerTemplateId;
						_rarityN = card.rarityId;
						break;
					}

					_paym = "NULL";

					Log.Debug("response...cardId " + response.cardId);

				    newCardId = response.cardId;

					waiting = false;
				}
		);

		while (waiting)
		    yield return 0;

        // The drawn card must already be in ownedHeroCards, because the dictionary indexer throws
        // on a missing key.
        if( Singleton<UserProfileManager>.instance.userProfile.ownedHeroCards[newCardId].assetBundleId > 0 )
            yield return StartCoroutine(GetEntityPrefabFromAssetBundle(
                Singleton<UserProfileManager>.instance.userProfile.ownedHeroCards[newCardId].assetName,
                Singleton<UserProfileManager>.instance.userProfile.ownedHeroCards[newCardId].assetBundleId));

	    // Unlike PopToGachaStoreCoroutine, this also accepts NON_ACTIVE, so it does not wait when
	    // no curtain is running.
	    while (Singleton<CurtainController>.instance.status != CurtainController.CurtainStatus.FINISHED &&
               Singleton<CurtainController>.instance.status != CurtainController.CurtainStatus.NON_ACTIVE)
	    {
			Log.Warning("CurtainController.instance.status " + Singleton<CurtainController>.instance.status);
			yield return 0;
	    }

	    PopupManager.DestroyPopup(PopupManager.CurrentPopupDM);
        // Scaling to zero hides this popup at once, before Close.
        gameObject.transform.localScale = Vector3.zero;

        Close();

	    // Reported before TutorialState.Advance and the scene push, while the fields from the
	    // callback are still in place.
	    sendGachaExec();

		TutorialState.Advance();
	    SceneTransitionManager.PushToScene(SceneRegistry.Scene.GachaResultsScene, 
			new GachaResultsController.Model() { cardId = newCardId});

    }

    /// <summary>
    /// Requests the bundle, loads the named GameObject from it and caches the prefab in
    /// heroesPrefabs under the bundle id, then yields each frame until the callback runs. When no
    /// bundle comes back, nothing is cached and the coroutine still ends.
    /// </summary>
    public IEnumerator GetEntityPrefabFromAssetBundle(string assetName, int assetBundleId)
    {

        var waiting = true;
        string error = null;
        AssetBundle assetBundle;
        GameObject prefab;

        Singleton<AssetBundleManager>.instance.GetAssetBundle(assetBundleId,
            delegate(string err, AssetBundle ab, AssetBundleDataModel m)
            {
                assetBundle = ab;
                error = err;
                if (assetBundle != null)
                {
                    prefab = assetBundle.Load(assetName, typeof (GameObject)) as GameObject;
                    Singleton<CurrentGame>.instance.heroesPrefabs[assetBundleId] = prefab;
                }

                waiting = false;
            });
        while (waiting)
            yield return 0;
    }

    private void sendGachaExec()
    {
        // The int overload of Random.Range excludes its upper bound. For uid "u1", _gc_id "t9" and
        // number -42, appId becomes "u1t9-42".
        int uniqueNumber = UnityEngine.Random.Range(int.MinValue, int.MaxValue);
        string appId = Singleton<UserProfileManager>.instance.userProfile.getUid() + _gc_id + uniqueNumber;
        Reporting.GachaExecuted(_gacha_type, _gc_id, _currency_id, appId, _rarityN, _paym);
    }

    /// <summary>
    /// Left empty, so the back button does nothing while this popup is shown.
    /// </summary>
    public override void OnBackButton()
    {
    }
}
