/*
 * Debug screen whose buttons run server session operations on the current user: add 99 gachas, set
 * gachas to 0, or erase the user after a yes/no confirmation, plus a back button that pops this
 * scene. Each server call runs in a coroutine that shows a loading popup, waits frame by frame
 * until the callback clears a local flag, then removes that popup. Success opens an Ok popup,
 * while an error is only logged.
 */
using UnityEngine;
using System.Collections;
using IFacebook;
using System.Collections.Generic;


public class EasterEggCheatController : SceneController
{
    private void Start()
    {

    }

    #region Cheat 99 gachas

    public void give99GachaButton()
    {
        // The coroutine belongs to this component, so if its GameObject is destroyed or
        // deactivated first, the wait stops and the loading popup is never cleared.
        StartCoroutine(give99GachaCoroutine());
    }

    private IEnumerator give99GachaCoroutine()
    {
        int popupId = LoadingPopupManager.ShowLoadingPopup(0f, SceneRegistry.Scene.LoadingPopUPScene.ToString());

        bool waiting = true;
        SessionManager.instance.GiveGachas(99, delegate (ServerUtilities.BaseResponse response)
        {
            // Cleared before the error check so the wait loop ends and the loading popup is
            // removed on failure too.
            waiting = false;

            if (response.error != null)
            {
                Log.Error("response error in giving 99 gacha");
                return;
            }

            PopupManager.ShowPopup(StandardPopupDataModel.Ok("Success cheating gachas", "You succesfully gave yourself 99 gachas. (Shame on you)"));
        });

        while (waiting)
        {
            // Yields one frame per pass; if the callback never runs, this loop and the loading
            // popup never end.
            yield return 0;
        }

        LoadingPopupManager.ClearLoadingPopup(popupId);
    }

    #endregion


    #region Cheat set 0 gachas
    public void set0GachaButton()
    {
        StartCoroutine(set0GachaCoroutine());
    }

    private IEnumerator set0GachaCoroutine()
    {
        int popupId = LoadingPopupManager.ShowLoadingPopup(0f, SceneRegistry.Scene.LoadingPopUPScene.ToString());

        bool waiting = true;
        SessionManager.instance.setGachas(0, delegate (ServerUtilities.BaseResponse response)
        {
            waiting = false;

            if (response.error != null)
            {
                Log.Error("response error in giving 0 gacha");
                return;
            }

            PopupManager.ShowPopup(StandardPopupDataModel.Ok("Success cheating gachas", "You succesfully set yout gachas to 0. (Congratulations for your honesty)"));
        });

        while (waiting)
        {
            yield return 0;
        }

        LoadingPopupManager.ClearLoadingPopup(popupId);
    }

    #endregion


    #region Back button

    public void onBackButton()
    {
        SceneTransitionManager.PopScene();
    }

    #endregion


    #region Erase user

    public void resetUserButton()
    {
        // Only the Yes answer starts the erase; the second action is null.
        PopupManager.ShowPopup(StandardPopupDataModel.NoYes("Erase User", "Are you sure you want to erase your user? (THIS ACTION CANNOT BE UNDONE!)", () => ConfirmEraseUser(), null));
    }

    public void ConfirmEraseUser()
    {
        StartCoroutine(eraseUser());
    }

    public void DeletePlayerPreferences()
    {
        // Removes every locally stored PlayerPrefs key; the erase flow below does not call this.
        PlayerPrefs.DeleteAll();
    }

    private IEnumerator eraseUser()
    {
        int popupId = LoadingPopupManager.ShowLoadingPopup(0f, SceneRegistry.Scene.LoadingPopUPScene.ToString());

        bool waiting = true;
        SessionManager.instance.EraseUser(delegate (ServerUtilities.BaseResponse response)
        {
            waiting = false;

            if (response.error != null)
            {
                Log.Error("response error in erasing user");
                return;
            }

            // The game quits only once the player presses Ok on this popup.
            PopupManager.ShowPopup(StandardPopupDataModel.Ok("Game will quit", "The game will now quit", delegate () { Application.Quit(); }));
        });

        while (waiting)
        {
            yield return 0;
        }

        LoadingPopupManager.ClearLoadingPopup(popupId);
    }

    #endregion
}
