/*
 * Shows the player's Mobage coin balance and opens the Mobage bank dialog when the crystal button
 * is tapped. Start puts "..." in the label until the balance callback replaces it with the balance
 * or "error". A tap is ignored while CurrentGame holds LoadingLock or longLock; otherwise it sets
 * LoadingLock. Once the tutorial is done, the bank flow shows a loading popup and waits for Mobage
 * to report its UI hidden. It then refreshes the profile's coins and removes its handler and the
 * popup.
 */
using UnityEngine;
using System.Collections;

public class BuyCrystalsCash : MonoBehaviour {
	public UILabel MobaCoins;

	void Start () {
		MobaCoins.text = "...";
		StartCoroutine(getCurrentBalance());
	}

	public void OnClickCrystal(){
		if (Singleton<CurrentGame>.instance.LoadingLock) {
			return;
		}
		if (Singleton<CurrentGame>.instance.longLock) {
			return;
		}

		Singleton<CurrentGame>.instance.LoadingLock = true;

		if (Singleton<UserProfileManager>.instance.userProfile.tutorialState == UserProfile.TutorialState.tutorialDone) {
			// Runs on the AudioManager singleton, so the coroutine's lifetime follows that object
			// rather than this button.
			Singleton<AudioManager>.instance.StartCoroutine(OnClickCrystalCorrutine());
		}
	}

	IEnumerator OnClickCrystalCorrutine(){
		int popupId = LoadingPopupManager.ShowLoadingPopup(0f, SceneRegistry.Scene.LoadingABPopUPScene.ToString());
		bool waiting = true;

		Mobage.Mobage.MobageUIVisibleNotificationDelegate delegateEvent = new Mobage.Mobage.MobageUIVisibleNotificationDelegate(notification => {
			if (!notification.visible) {
				waiting = false;
			}
		});

		// The handler is subscribed before the dialog opens, so a hide notification sent as soon
		// as the dialog closes is still seen.
		Mobage.Mobage.MobageUIVisible += delegateEvent;
		Mobage.SocialService.openBankDialog();

		while (waiting) {
			yield return 0;
		}

		Singleton<UserProfileManager>.instance.userProfile.updateUserMobacoins();
		Mobage.Mobage.MobageUIVisible -= delegateEvent;
		LoadingPopupManager.ClearLoadingPopup(popupId);
	}

	IEnumerator getCurrentBalance(){
		Mobage.SocialService.getCurrentBalance(new Mobage.SocialService.getCurrentBalance_onCompleteCallback((status, error, currencyName, currencyIcon, balance) => {
			if (error == null) {
				MobaCoins.text = balance.ToString();
			} else {
				MobaCoins.text = "error";
			}
		}));
		yield return 0;
	}
}
