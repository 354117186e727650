/*
 * Pause popup. On start it mirrors the music and sound volumes in two checkmarks, remembers the
 * game's paused and fast-forward flags, then forces pause. Continue or Back restores those flags
 * and closes the popup. Retreat is allowed only after the tutorial; it asks for confirmation, then
 * finishes the game through MinigameManager and closes the popup.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class PauseSceneController : PopupController
{

    public UISprite musicCheck;
    public UISprite soundCheck;

    bool wasPaused;
    bool wasFastForward;

    public UIButton retreatButton;

    // Use this for initialization
    IEnumerator Start() {

        // Waits one frame before reading profile, audio and game state.
        yield return 0;

        if (Singleton<UserProfileManager>.instance.userProfile.tutorialState != UserProfile.TutorialState.tutorialDone)
        {
            // Disabling the button is backed by the early return in OnRetreatButton, which also
            // blocks retreat during the tutorial if the handler is still invoked.
            retreatButton.enabled = false;
        }

        //Set the button sound check to current volume seetings////////////////

        if (Singleton<AudioManager>.instance.MusicVolume == Singleton<AudioManager>.instance.MaxVolume)
        {
            musicCheck.enabled = true;
        }
        else
        {
            musicCheck.enabled = false;
        }

        if (Singleton<AudioManager>.instance.SfxVolume == Singleton<AudioManager>.instance.MaxVolume)
        {
            soundCheck.enabled = true;
        }
        else
        {
            soundCheck.enabled = false;
        }
        //////////////////////////////////////////////////////////////////

        //Check and Set current Time Scale//////////////////////////////
        wasFastForward = DisposableSingleton<MinigameManager>.instance.isFastForward;
        wasPaused = DisposableSingleton<MinigameManager>.instance.isPaused;

        DisposableSingleton<MinigameManager>.instance.isPaused = true;
        //////////////////////////////////////////////////////////////////
    
    }

    public override void OnBackButton()
    {
        Singleton<AudioManager>.instance.playSoundFromStringKey("redBackButton");
        // Back plays its own sound and then Continue's, so both sounds play.
        OnContinueButton();
    }

    public void OnContinueButton()
    {
        Singleton<AudioManager>.instance.playSoundFromStringKey("okPopupButton");

        checkSpeed();

        PopupManager.DestroyPopup(PopupManager.CurrentPopupDM);
    }

    public void OnRetreatButton()
    {
        if (Singleton<UserProfileManager>.instance.userProfile.tutorialState != UserProfile.TutorialState.tutorialDone)
        {
            return;//Can't retreat in tutorial
        }

        Singleton<AudioManager>.instance.playSoundFromStringKey("retreatButton");

        String msg = Localization.instance.Get("retreat_message");
        String title = Localization.instance.Get("retreat_title");

        // The Yes callback runs the confirmation; the No callback only plays a cancel sound and
        // leaves the pause popup open.
        PopupManager.ShowPopup(
            
                StandardPopupDataModel.NoYes(
                    title,
                    msg,
                    delegate()
                    {
                        OnRetreatButtonConfirmation();
                    },
                    delegate()
                    {
                        Singleton<AudioManager>.instance.playSoundFromStringKey("cancelPopupButton");
                    }
                )

        );
      
    }
    public void OnRetreatButtonConfirmation()
    {

        DisposableSingleton<MinigameManager>.instance.OnGameFinished(true);
        PopupManager.DestroyPopup(PopupManager.CurrentPopupDM);
    }

    // Music or Volume Button Pushed
    public void OnMusicButton()
    {
        musicCheck.enabled = !musicCheck.enabled;
        // Toggling is binary: checked sets MaxVolume and unchecked sets 0, so an intermediate
        // volume becomes one of the two extremes.
        Singleton<AudioManager>.instance.MusicVolume = (musicCheck.enabled? Singleton<AudioManager>.instance.MaxVolume : 0);
    }
    public void OnSoundButton()
    {
        soundCheck.enabled = !soundCheck.enabled;
        Singleton<AudioManager>.instance.SfxVolume = (soundCheck.enabled ? Singleton<AudioManager>.instance.MaxVolume : 0); 
    }

    //Check Time Scale to set correct Value//
    void checkSpeed()
    {
        // Puts back the flags recorded in Start.
        DisposableSingleton<MinigameManager>.instance.isPaused = wasPaused;
        DisposableSingleton<MinigameManager>.instance.isFastForward = wasFastForward;
    }
}
