/*
 * Runs the gacha store screen built from the data-driven gacha menu. Start fills the balance
 * labels, sorts DataModel.current.GachaMenu by Id in place and creates one GachaElement per entry
 * in the grid, then asks the server for the free-pull timers, applies the tutorial hints and
 * clears the loading popup. Each element that gets a timer subscribes CheckFreeGachasTimer to its
 * OnCheckFreeGachasTimer event, so the timers are fetched again when an element raises it. Unless
 * validateGoBack refuses, the back button leads to the main menu behind a loading popup.
 */
using UnityEngine;

using static ServerUtilities;

using System;
using System.Collections;
using System.Collections.Generic;

public class NewGachaStoreSceneController : SceneController
{
    public UILabel freeGachaAmountUpRight;
    public UILabel mobacoinsAmount;

    /// <summary>
    /// Template copied once per gacha menu entry.
    /// </summary>
    public GameObject gachaElement;

    public GameObject tutorialText;
    public GameObject tutorialBack;
    /// <summary>
    /// Scripts of the created menu entries, in sorted order, matched against the server timer
    /// reply.
    /// </summary>
    List<GachaElement> gachaElements = new List<GachaElement>();


    public UIGrid grid;

    public UIButton backButton;

    /// <summary>
    /// Scene data for this screen; comingFromGame is read by OnBackButton.
    /// </summary>
    public class GachaStoreModel : SceneModel
    {
        public bool comingFromGame;
    }

    GachaStoreModel gachaModel
    {
        get
        {
            return SceneTransitionManager.CurrentSceneDM as GachaStoreModel;
        }
    }

    /// <summary>
    /// Order matters: the menu entries must exist before the timer request, because the reply is
    /// matched against gachaElements, and the loading popup is cleared only after the tutorial
    /// check.
    /// </summary>
    IEnumerator Start()
    {

        ConfigureAmountLabels();
        LoadGachaMenu();
        yield return StartCoroutine(CheckFreeGachasTimerCoroutine());
        yield return 0;
       
        yield return StartCoroutine(ValidateTutorial());

        LoadingPopupManager.ClearLoadingPopup(LoadingPopupManager.lastId);

    }

    /// <summary>
    /// Independent checks, so several can apply at once and later ShowText calls use the same
    /// anchor. The no-coin cases only report an error and do not stop the flow.
    /// </summary>
    IEnumerator ValidateTutorial()
    {
        if (UserProfileManager.instance.userProfile.tutorialState != UserProfile.TutorialState.tutorialDone)
        {
            backButton.enabled = false;
            string message = Localization.instance.Get("tutorial_gacha_1");
            TutorialUIManager.ShowText(message, TutorialUIManager.position.bot, tutorialText.transform, true);
        }

        if(UserProfileManager.instance.userProfile.tutorialState == UserProfile.TutorialState.Gasha1 && UserProfileManager.instance.userProfile.totalFreeGachasCoins == 0)
        {
            Reporting.TutorialNoCoinError("UserProfile.TutorialState.Gasha1");
        }

        // After the main tutorial and until the gacha post-tutorial is done, a hand points at the
        // back anchor.
        if (UserProfileManager.instance.userProfile.tutorialState == UserProfile.TutorialState.tutorialDone && UserProfileManager.instance.userProfile.postTutorialState < PostTutorialState.Step.gachaPostTutorialDone)
        {
            TutorialUIManager.ShowHand(TutorialUIManager.handType.tap, TutorialUIManager.handOrientation.east, tutorialBack.gameObject, 0, false);
        }

        if (MiniGameRealTime.instance._factor != 1f)
        {
            MiniGameRealTime.instance._factor = 1f;
        }


        if (GachaPostTutorialState.CurrentStep == GachaPostTutorialState.Step.GachaPostTutorial1)
        {
            backButton.enabled = false;
            string message = Localization.instance.Get("gachatutorial_gacha_1");
            TutorialUIManager.ShowText(message, TutorialUIManager.position.bot, tutorialText.transform, true);
            
            if(UserProfileManager.instance.userProfile.totalFreeGachasCoins == 0)
            {
                Reporting.TutorialNoCoinError("GachaPostTutorialState.Step.GachaPostTutorial1");
            }
  
        }

        if (GachaPostTutorialState.CurrentStep == GachaPostTutorialState.Step.GachaPostTutorial3)
        {
            backButton.enabled = false;
            string message = Localization.instance.Get("gachatutorial_gacha_3");
            TutorialUIManager.ShowText(message, TutorialUIManager.position.bot, tutorialText.transform, true);
        }

        yield return 0;
    }


    /// <summary>
    /// Reports tutorial steps before leaving: TUT_STEP_42 leads to TUT_STEP_43 and TUT_STEP_58 to
    /// TUT_STEP_59. Every path past validateGoBack pushes the main menu behind a loading popup.
    /// </summary>
    public override void OnBackButton()
    {
        if (validateGoBack() == false)
        {
            return;
        }

        if (Reporting.GetLastStep() == Reporting.TUT_STEP_42)
        {
            Reporting.StepCompletion(Reporting.TUT_STEP_43);

            if (UserProfileManager.instance.userProfile.tutorialState == UserProfile.TutorialState.tutorialDone)
            {
                MainMenuSceneController.popupId = LoadingPopupManager.ShowLoadingPopup(0, SceneRegistry.Scene.LoadingPopUPScene.ToString());
                SceneTransitionManager.PushToScene(SceneRegistry.Scene.MainMenuScene);
                return;
            }
        }

        if (Reporting.GetLastStep() == Reporting.TUT_STEP_58)
        {
            Reporting.StepCompletion(Reporting.TUT_STEP_59);
        }

        if ((gachaModel != null && gachaModel.comingFromGame) || compareToPreviousScene(SceneRegistry.Scene.MainMenuScene))
        {
            MainMenuSceneController.popupId = LoadingPopupManager.ShowLoadingPopup(0, SceneRegistry.Scene.LoadingPopUPScene.ToString());
            SceneTransitionManager.PushToScene(SceneRegistry.Scene.MainMenuScene);
        }
        else
        {
            MainMenuSceneController.popupId = LoadingPopupManager.ShowLoadingPopup(0, SceneRegistry.Scene.LoadingPopUPScene.ToString());
            SceneTransitionManager.PushToScene(SceneRegistry.Scene.MainMenuScene);
        }

    }


    /// <summary>
    /// Sort changes the shared menu list itself, so other readers of DataModel.current.GachaMenu
    /// also see it ordered by Id.
    /// </summary>
    void LoadGachaMenu()
    {
        DataModel.current.GachaMenu.Sort(new Comparison<GachaMenuItem>(SortGachaMenu));
        foreach (GachaMenuItem gachaItem in DataModel.current.GachaMenu)
        {
            GameObject newGacha = Instantiate(gachaElement) as GameObject;
            GachaElement gachaScript = newGacha.GetComponent<GachaElement>();
            gachaScript.gachaItem = gachaItem;
            gachaElements.Add(gachaScript);
            // After reparenting, scale and position are reset so the grid can lay the entries out;
            // repositionNow asks it to do so.
            newGacha.transform.parent = grid.transform;
            newGacha.transform.localScale = Vector3.one;
            newGacha.transform.localPosition = Vector3.zero;
        }
        grid.repositionNow = true;
    }

    public void ConfigureAmountLabels()
    {
        int totalFreeGachasCoins = UserProfileManager.instance.userProfile.totalFreeGachasCoins;
        freeGachaAmountUpRight.text = totalFreeGachasCoins.ToString();
        mobacoinsAmount.text = "...";
        UserProfileManager.instance.userProfile.updateUserMobacoins();
        StartCoroutine(getCurrentBalance());
    }
    

    /// <summary>
    /// Polls the balance into the label once a second with no exit, ending only when Unity stops
    /// this component's coroutines.
    /// </summary>
    private IEnumerator getCurrentBalance()
    {
        while (true)
        {
            mobacoinsAmount.text = UserProfileManager.instance.userProfile.userMobacoins.ToString();
            yield return new WaitForSeconds(1f);
        }
    }

    public void CheckFreeGachasTimer()
    {
        StartCoroutine(CheckFreeGachasTimerCoroutine());
    }

    /// <summary>
    /// Asks the server for the remaining wait of each daily free gacha and hands it to the matching
    /// element. A missing response or id leaves that element's timer untouched; waiting is cleared
    /// in every case once the reply arrives.
    /// </summary>
    private IEnumerator CheckFreeGachasTimerCoroutine()
    {
        bool waiting = true;
        SessionManager.instance.CheckFreeGachas(delegate (BaseResponse resp) {
            UnityEngine.Debug.Log("CheckFreeGachas done..!");
            if (resp.jsonResponse != null)
            {
                foreach (GachaElement item in gachaElements)
                {
                    if (item.gachaItem.DailyGachaId != null && resp.jsonResponse.ContainsAndNotNull(item.gachaItem.DailyGachaId))
                    {
                        long timeToWait = resp.jsonResponse[item.gachaItem.DailyGachaId].GetLong();
                        Log.Debug("timer for " + item.gachaItem.Id + ": " + timeToWait);
                        item.timer = timeToWait;
                        item.OnCheckFreeGachasTimer += CheckFreeGachasTimer;
                    }
                }
            }
            waiting = false;
        });
        while(waiting)
        {
            yield return 0;
        }
    }
    
    /// <summary>
    /// Comparison used by LoadGachaMenu: orders entries by Id ascending using Id's own CompareTo.
    /// </summary>
    public static int SortGachaMenu(GachaMenuItem i1, GachaMenuItem i2)
    {
        return i1.Id.CompareTo(i2.Id);
    }

    /// <summary>
    /// No help while longLock or LoadingLock is held; LoadingLock is taken here and not released in
    /// this class.
    /// </summary>
    public void clickHelp()
    {
        if (CurrentGame.instance.longLock == true) { return; }
        if (CurrentGame.instance.LoadingLock == true) { return; }

        CurrentGame.instance.LoadingLock = true;
        PopupManager.ShowPopup(SceneRegistry.Scene.GachaHelpPopup);

    }
}
