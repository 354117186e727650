/*
 * Shows the pending inbox request count on a label once at start for logged-in users. On click it
 * opens the inbox; users who are not logged in get a yes/no popup offering the settings scene.
 * CurrentGame.LoadingLock is checked first and then set, so repeated clicks stop at the check.
 */
using UnityEngine;

public class InboxButtonController : MonoBehaviour {

    public AudioClip adc;
    public UILabel smsText;
	// Use this for initialization
	void Start () {
        if (FacebookManager.instance.facebookProfile.IsLoggedIn)
        {
            SessionManager.instance.CheckInboxRequest(
            (ServerUtilities.InboxRequestList response) => {
                // On error the label keeps whatever text it had before.
                if (response.error != null)
                {
                    Log.Error("response error get InboxRequest");
                    return;
                }
                smsText.text = response.inboxRequest.Count.ToString();
            });
        }
	}
	
	void OnClick()
    {
        
        if (CurrentGame.instance.LoadingLock)
            return;

         CurrentGame.instance.LoadingLock = true;
        Reporting.InboxClic();
        
        // Only the yes callback is given; choosing no leaves the current scene in place.
        if (FacebookManager.instance.facebookProfile.IsLoggedIn == false)
        {
            string title = Localization.instance.Get("login_social_confirmation_title");
            string message = Localization.instance.Get("login_social_confirmation_text");
            PopupManager.ShowPopup(StandardPopupDataModel.NoYes(title, message, () => {
                SceneTransitionManager.PushToScene(SceneRegistry.Scene.SettingsScene);
            }
            , null));
        }
        else{
            SceneTransitionManager.PushToScene(SceneRegistry.Scene.InboxNewScene);    
        }
    }
}
