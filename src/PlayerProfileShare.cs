/*
 * Handles a share button that, after a No/Yes confirmation, logs the player into Facebook and
 * posts a screenshot with a fixed message. A blocker object is turned on while the login and post
 * are in progress and turned off on each end path: the not-logged-in error and the post callback.
 * The callback shows a failure popup when the result carries an error string, and a localized
 * success popup otherwise.
 */
using UnityEngine;

using Facebook;

public class PlayerProfileShare : MonoBehaviour {
    public UITexture fbPicture; //< pantalla de imagen del jugador
    public UILabel userName;
    public GameObject blocker;

    FacebookProfile facebookProfile;

    void Awake() {
        facebookProfile = FacebookManager.instance.facebookProfile;
        blocker.SetActive(false);
    }


    void OnClick() {
        string keySound = "shareProfileOnFBookButton";
        playSound(keySound);
        // Only the Yes choice runs Share; the No side is given a null action.
        PopupManager.ShowPopup(StandardPopupDataModel.NoYes("Share Profile", "You'll share your profile on Facebook,\nAre you sure?",
                                                            () => {
                    Share();
                }, null));
    }

    void playSound(string keySound) {
        Singleton<AudioManager>.instance.playSoundFromStringKey(keySound);
    }

    private void Share() {
        blocker.SetActive(true);
        // PublishScreenshot is passed as the login callback, so it runs once the login request
        // answers and then checks the login state itself.
        FacebookManager.instance.LoginUser(PublishScreenshot);
    }

    void PublishScreenshot() {
        if (facebookProfile.IsLoggedIn) {
            // The picture and name requests are fired alongside the post; the screenshot is
            // requested straight after them, without waiting for their callbacks.
            facebookProfile.GetMyPicture(myPic => {
                fbPicture.enabled = true;
                fbPicture.mainTexture = myPic;
                fbPicture.MarkAsChanged();
            });

            facebookProfile.GetMyProfile(() => {
                userName.text = facebookProfile.profile["first_name"];
            });
            string message = @"This is my ""Protect The Princess"" profile. I bet you can't beat me!";
            FacebookManager.instance.PublishScreenshot(message, ScreenshotCallback);
        } else {
            blocker.SetActive(false);
            PopupManager.ShowPopup(StandardPopupDataModel.Ok("Error", "You must be looged on Facebook for sharing"));
        }
    }

    void ScreenshotCallback(FBResult result) {
        blocker.SetActive(false);
        FbDebug.Log("FACEBOOK: Publishing profile photo: " + result.Text);
        if (!string.IsNullOrEmpty(result.Error)) {
            PopupManager.ShowPopup(StandardPopupDataModel.Ok("Error", "Your profile could not be shared on Facebook"));
            return;
        }
        PopupManager.ShowPopup(
            StandardPopupDataModel.Ok(Localization.instance.Get("fb_profile_share_title"),
                                      Localization.instance.Get("fb_profile_share_text")));
    }
}
