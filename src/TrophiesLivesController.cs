/*
 * Shows the profile's turns and coin balance, and routes the top-bar buttons. The coin label is
 * refreshed once a second by a coroutine that loops while the component runs it. Each button
 * returns early while CurrentGame.LoadingLock is set, and otherwise sets the lock before acting.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TrophiesLivesController : MonoBehaviour
{
	public UILabel amountOfHearts;
	public UILabel amountOfMobacoins;

	void Start()
	{
		amountOfHearts.text = Singleton<UserProfileManager>.instance.userProfile.turns.ToString ();

		amountOfMobacoins.text = Singleton<UserProfileManager>.instance.userProfile.userMobacoins.ToString ();

		StartCoroutine (getCurrentBalance ());
	}

	private IEnumerator getCurrentBalance()
	{
		while (true) 
		{
			amountOfMobacoins.text = Singleton<UserProfileManager>.instance.userProfile.userMobacoins.ToString();
			yield return new WaitForSeconds(1f);
		}
	}

	public void OnClickLives()
	{
		if(Singleton<CurrentGame>.instance.LoadingLock)
		{
			return;
		}
		
		Singleton<CurrentGame>.instance.LoadingLock = true;

		Reporting.LiveRequestClic ();
		this.goToScene(SceneRegistry.Scene.GetMoreLifesScene,"livesButton");
	}

	public void OnClickCrystal()
	{
		if(Singleton<CurrentGame>.instance.LoadingLock)
		{
			return;
		}
		
		Singleton<CurrentGame>.instance.LoadingLock = true;

		// The bank dialog opens only after the tutorial is done.
		if (Singleton<UserProfileManager>.instance.userProfile.tutorialState == UserProfile.TutorialState.tutorialDone) {
			StartCoroutine (OnClickCrystalCorrutine ());
		} 	
	}
	
	private IEnumerator OnClickCrystalCorrutine ()
	{
		var popupId = LoadingPopupManager.ShowLoadingPopup (0f, SceneRegistry.Scene.LoadingABPopUPScene.ToString());
		var waiting = true;
		
		// Clears waiting when the UI reports it is hidden, which ends the wait loop below.
		var delegateEvent = new Mobage.Mobage.MobageUIVisibleNotificationDelegate((notification) => {
			if(!notification.visible)
			{
				waiting = false;
			}
		});
		
		Mobage.Mobage.MobageUIVisible += delegateEvent;
		Mobage.SocialService.openBankDialog ();
		
		while(waiting)
			yield return 0;

		// Requests a fresh balance once the dialog closes, then detaches the handler.
		Singleton<UserProfileManager>.instance.userProfile.updateUserMobacoins ();
		
		Mobage.Mobage.MobageUIVisible -= delegateEvent;

		yield return new WaitForSeconds(1);
		LoadingPopupManager.ClearLoadingPopup(popupId);
	}

	public void OnApplicationPause(bool pause)
	{
		// Only resuming refreshes the balance; pausing does nothing.
		if (pause) {
		} else  {
			Singleton<UserProfileManager>.instance.userProfile.updateUserMobacoins();
		}
	}

	public void onSettingsButtonClick ()
	{
		if(Singleton<CurrentGame>.instance.LoadingLock)
		{
			return;
		}

		Singleton<CurrentGame>.instance.LoadingLock = true;
		
		this.goToScene(SceneRegistry.Scene.SettingsScene,"settingsButton");
	}

	private void goToScene(SceneRegistry.Scene scene, string keySound)
	{
		this.playSound (keySound);
		SceneTransitionManager.PushToScene (scene);
	}

	private void playSound (string keySound)
	{
		Singleton<AudioManager>.instance.playSoundFromStringKey (keySound);
	}
}
