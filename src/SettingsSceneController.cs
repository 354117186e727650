/*
 * Drives the settings screen. Start reads audio volumes and the login type to set the toggle
 * checks and button labels. The handlers toggle push notifications, music and sound, open the
 * terms, privacy and support pages, and either log out or upgrade a guest to Facebook. Most
 * handlers first test and set the shared CurrentGame loading lock, so a second tap is ignored
 * while the lock is held; the music, sound, Mobage logout and like handlers skip the lock.
 */
using Vellarix.Helper;
using Mobage;
using UnityEngine;

public class SettingsSceneController : SceneController
{
	public UIButton pushNotification;
	public UIButton music;
	public UIButton sound;

	public UISprite pushNotificationCheck;
	public UISprite musicCheck;
	public UISprite soundCheck;

	public UIButton facebookButton;
	public UIButton mobageLogoutButton;
	public UIButton back;

	public UILabel facebookActionLabel;
	public UILabel mobageLogoutLabel;

	private FacebookProfile facebookProfile;
    private bool _loginTypeIsFacebook = false;

	void Start()
	{
		facebookProfile = Singleton<FacebookManager>.instance.facebookProfile;

		// A check is shown only at exactly maximum volume, so any lower nonzero level shows as
		// off.
		musicCheck.gameObject.SetActive((Singleton<AudioManager>.instance.MusicVolume == Singleton<AudioManager>.instance.MaxVolume) ? true : false);
		soundCheck.gameObject.SetActive((Singleton<AudioManager>.instance.SfxVolume == Singleton<AudioManager>.instance.MaxVolume) ? true : false);

        // Logout is offered for Mobage logins and for any session without a Facebook user id.
        if (MobageHelper.Instance.loginType == MobageHelper.LoginType.mobage || FB.UserId == string.Empty)
        {
            mobageLogoutLabel.text = Localization.instance.Get("settings_logout");
            mobageLogoutButton.gameObject.SetActive(true);
        }
        
        // The session counts as Facebook only with both the Facebook login type and a nonempty
        // user id; this flag chooses between logout and upgrade in OnFacebookLogoutClick.
        if (MobageHelper.Instance.loginType == MobageHelper.LoginType.facebook && FB.UserId != string.Empty)
        {
            _loginTypeIsFacebook = true;
        }
        
		facebookActionLabel.text = _loginTypeIsFacebook ? Localization.instance.Get("settings_logout") : Localization.instance.Get("settings_login");
	}

	public void OnPushClick()
	{
        if(Singleton<CurrentGame>.instance.LoadingLock)
        {
            return;
        }
        
        Singleton<CurrentGame>.instance.LoadingLock = true;
		// The check is flipped first, and its new visibility is the value sent as the enabled
		// setting.
		Toggle(pushNotificationCheck);
        // The completion callback does nothing with the status or the error.
        RemoteNotification.setRemoteNotificationsEnabled(pushNotificationCheck.gameObject.activeSelf,
                                                         delegate(SimpleAPIStatus status, Error error) {
		});
	}

	private static RemoteNotification.setRemoteNotificationsEnabled_onCompleteCallback pushNotificationCallback;

	public void OnTermsClick()
	{
        if(Singleton<CurrentGame>.instance.LoadingLock)
        {
            return;
        }
        
        Singleton<CurrentGame>.instance.LoadingLock = true;
        Application.OpenURL(Localization.instance.Get("url_terms"));
	}

	public void OnPrivacyClick()
	{
        if(Singleton<CurrentGame>.instance.LoadingLock)
        {
            return;
        }
        
        Singleton<CurrentGame>.instance.LoadingLock = true;
        Application.OpenURL(Localization.instance.Get("url_privacy"));   
	}
	
	public void OnSupportClick()
	{
        if(Singleton<CurrentGame>.instance.LoadingLock)
        {
            return;
        }
        
        Singleton<CurrentGame>.instance.LoadingLock = true;
		Application.OpenURL(Localization.instance.Get("url_support"));
	}

	public void OnMusicClick()
	{
		// Toggle runs before the volume is set because the volume is read from the new check
		// state: shown means MaxVolume and hidden means 0.
		Toggle(musicCheck);
        Singleton<AudioManager>.instance.MusicVolume = (musicCheck.gameObject.activeSelf)
            ? Singleton<AudioManager>.instance.MaxVolume : 0;
	}

	public void OnSoundClick()
	{
		Toggle(soundCheck);
        Singleton<AudioManager>.instance.SfxVolume = (soundCheck.gameObject.activeSelf)
            ? Singleton<AudioManager>.instance.MaxVolume : 0;
	}

	public void OnFacebookLogoutClick()
	{
        if(Singleton<CurrentGame>.instance.LoadingLock)
        {
            return;
        }
        
        Singleton<CurrentGame>.instance.LoadingLock = true;
        
        Singleton<AudioManager>.instance.playSoundFromStringKey( "okPopupButton" );
        
        // If user is FB user then we LOGOUT, otherwise we UPGRADE guest user to facebook
		if (_loginTypeIsFacebook)
		{
            MobageHelper.Instance.Logout();
		}
		else
		{
            // For a guest, this starts the Facebook upgrade, with OnLoggedIn as its callback.
            MobageHelper.Instance.UpgradeGuestUserWithFacebook(OnLoggedIn);
		}
	}

	public override void OnBackButton()
	{
        if(Singleton<CurrentGame>.instance.LoadingLock)
        {
            return;
        }
        
        Singleton<CurrentGame>.instance.LoadingLock = true;
        OnBackClick();
	}
				
	private void OnBackClick()
	{
		// Play the sound for closing the popup.
		Singleton<AudioManager>.instance.playSoundFromStringKey( "redBackButton" );
		
		Settings settings = new Settings();
		
		// Returning to the main menu shows a loading popup and stores its id in
		// MainMenuSceneController.popupId before popping back to that scene; any other previous
		// scene is popped to directly.
		if (compareToPreviousScene(SceneRegistry.Scene.MainMenuScene))
		{
            MainMenuSceneController.popupId = LoadingPopupManager.ShowLoadingPopup(0f, SceneRegistry.Scene.LoadingPopUPScene.ToString());
			SceneTransitionManager.PopToScene(SceneRegistry.Scene.MainMenuScene);
		}
		else
		{
			SceneTransitionManager.PopScene();
		}
	}

	private void Toggle(UISprite sprite)
	{
		// activeSelf is the object's own flag and ignores the state of its parents.
		sprite.gameObject.SetActive(!sprite.gameObject.activeSelf);
	}
	
	void OnLoggedIn()
	{
		// Acts only when the upgrade left the Facebook profile logged in; otherwise the screen
		// stays as it was.
		if (facebookProfile.IsLoggedIn)
		{
			// Setting the flag makes the next tap on the Facebook button log out, and the Mobage
			// logout button is hidden.
			_loginTypeIsFacebook = true;
			string title = Localization.instance.Get("upgrade_guest_fb_title");
			string message = Localization.instance.Get("upgrade_guest_fb_msg");

			mobageLogoutButton.gameObject.SetActive(false);
			PopupManager.ShowPopup(StandardPopupDataModel.Ok(title, message));
			facebookActionLabel.text = Localization.instance.Get("settings_logout");
			FbDebug.Log("Logged in. ID: " + FB.UserId);
		}
	}
	
	public void OnMobageButton()
	{
        if(Singleton<CurrentGame>.instance.LoadingLock)
        {
            return;
        }
        
        Singleton<CurrentGame>.instance.LoadingLock = true;
        MobageHelper.Instance.showCommunityUI();
	}
    
    public void mobageLogout()
    {
        // Logs out directly, without taking the loading lock.
        MobageHelper.Instance.Logout();            
    }
    
    public void OnLikeButton()
    {
        // Same steps as LikeUsController.GotToLikeUs: store the liked flag, report "yes" and open
        // the configured page.
        string like = string.Empty;
        like = DataModel.current.GameParameters["LikeUsFacebook"].Value;
        
        KeyValueStorage.Instance(KeyValueStorage.Storage.APP_LIKED).SetValue<bool>("APP_LIKED", true);
        
        Reporting.LikeUsClick("yes");
        
        Application.OpenURL(like);   
    }
}
