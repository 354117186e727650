/*
 * Fills the player profile screen when the scene wakes: level and trophy counts come from the user
 * profile manager, and the name and picture come from Facebook when that profile reports a login,
 * or from the stored profile otherwise. The Facebook picture and name requests finish through
 * callbacks, so those widgets can update after Awake has returned. The back button is guarded by
 * the shared loading lock, so repeated presses start only one transition.
 */
using UnityEngine;
using System.Collections;
using Facebook;

public class PlayerProfileSceneController : SceneController {

    public UITexture fbPicture;
    public UILabel userName;
    public UILabel level;
    public UILabel trophiesGoldAmount;
    public UILabel trophiesSilverAmount;
    public UILabel trophiesBronzeAmount;
    public UILabel firstEventPanelPositionLabel;
    public UILabel firstEventPanelEventNameLabel;
    public UILabel secondEventPanelPositionLabel;
    public UILabel secondEventPanelEventNameLabel;
    public UILabel thirdEventPanelPositionLabel;
    public UILabel thirdEventPanelEventNameLabel;

    /// <summary>
    /// Read through on each access rather than cached, so it reflects whatever profile the Facebook
    /// manager holds at that moment.
    /// </summary>
    private FacebookProfile facebookProfile {
        get { return FacebookManager.instance.facebookProfile; }
    }

    public override void Awake() {
        base.Awake();

        setUsernameAndPhoto();

        setLevelUser();

        setTrophiesAmount();
    }

    private void setLevelUser() {
        level.text = UserProfileManager.instance.userProfile.level.ToString();
    }

    private void setTrophiesAmount() {
        // Each count is shown with an X prefix, so a gold count of 3 reads X3.
        trophiesGoldAmount.text = "X" + UserProfileManager.instance.userProfile.getGoldTrophiesAmount();
        trophiesSilverAmount.text = "X" + UserProfileManager.instance.userProfile.getSilverTrophiesAmount();
        trophiesBronzeAmount.text = "X" + UserProfileManager.instance.userProfile.getBronzeTrophiesAmount();
    }
    private void setUsernameAndPhoto() {
        // Logged-in players get their Facebook first name and picture; everyone else gets the
        // stored username and a thumbnail downloaded from the stored URL.
        if (facebookProfile.IsLoggedIn) {
            facebookProfile.GetMyPicture(myPic => {
                fbPicture.enabled = true;
                fbPicture.mainTexture = myPic;
                fbPicture.MarkAsChanged();
            });

            facebookProfile.GetMyProfile(() => {
                userName.text = facebookProfile.profile["first_name"];
                FbDebug.Log("FACEBOOK: loading first_name");
            });
        } else {
            userName.text = UserProfileManager.instance.userProfile.username;
            // Started on the audio manager's object rather than this one, so the download
            // coroutine follows that object's lifetime instead of this controller's.
            AudioManager.instance.StartCoroutine(loadProfileImage(UserProfileManager.instance.userProfile.thumbnailUrl, fbPicture));
        }
    }

    /// <summary>
    /// Polls the download once per fixed update until it is done, then gives the widget a new
    /// material copied from its current one with the downloaded texture, leaving the original
    /// material unchanged. A null url ends the coroutine at once and leaves the widget as it was.
    /// </summary>
    public static IEnumerator loadProfileImage(string url, UITexture texture) {
        if (url == null) {
            yield break;
        }

        WWW image = new WWW(url);
        while (!image.isDone) {
            yield return new WaitForFixedUpdate();
        }

        Material tempMaterial = new Material(texture.material);
        tempMaterial.mainTexture = image.texture;
        if (texture != null) {
            texture.material = tempMaterial;
            texture.enabled = true;
        }
    }

    public override void OnBackButton() {
        if (CurrentGame.instance.LoadingLock) {
            return;
        }
        // Set before the transition begins; any press that arrives while it is set returns at the
        // top.
        CurrentGame.instance.LoadingLock = true;

        AudioManager.instance.playSoundFromStringKey("redBackButton");
        // Going back to the main menu shows a loading popup whose id is stored on the main menu
        // controller for it to clear; any other previous scene is simply popped.
        if (compareToPreviousScene(SceneRegistry.Scene.MainMenuScene)) {
            MainMenuSceneController.popupId = LoadingPopupManager.ShowLoadingPopup(0f, SceneRegistry.Scene.LoadingPopUPScene.ToString());
            SceneTransitionManager.PopToScene(SceneRegistry.Scene.MainMenuScene);
        }
        else {
            SceneTransitionManager.PopScene();
        }
    }
}
