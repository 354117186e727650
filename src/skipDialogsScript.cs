/*
 * Skip handler that closes a multi-character dialog at once. It gets the Models popup from the
 * DialogsPopupController on dialogScene and has PopupManager destroy it. It then sets
 * MiniGameRealTime's factor back to 1. Finally it advances the tutorial at Quest17, Quest111,
 * Quest115, Quest23 or Quest27, the steps the controller advances on a normal finish.
 */
using UnityEngine;


public class skipDialogsScript : MonoBehaviour {
	public GameObject dialogScene;

	public void destroyDialogs(){
		DialogsPopupController controller = dialogScene.GetComponent<DialogsPopupController> ();
		PopupManager.DestroyPopup(controller.getSeveralDialogs());
		Singleton<MiniGameRealTime>.instance._factor = 1.0f;

		// The checks run in order, so a step reached by one Advance is tested again by any later
		// check; unlike the normal finish, Quest1's wave spawn is not triggered here.
		if( Singleton<UserProfileManager>.instance.userProfile.tutorialState != UserProfile.TutorialState.tutorialDone && TutorialState.CurrentStep == TutorialState.Step.Quest17) {
			TutorialState.Advance();
		}
		
		if( Singleton<UserProfileManager>.instance.userProfile.tutorialState != UserProfile.TutorialState.tutorialDone && TutorialState.CurrentStep == TutorialState.Step.Quest111) {
			TutorialState.Advance();
		}
		
		if( Singleton<UserProfileManager>.instance.userProfile.tutorialState != UserProfile.TutorialState.tutorialDone && TutorialState.CurrentStep == TutorialState.Step.Quest115) {
			TutorialState.Advance();
		}
		
		if( Singleton<UserProfileManager>.instance.userProfile.tutorialState != UserProfile.TutorialState.tutorialDone && TutorialState.CurrentStep == TutorialState.Step.Quest23) {
			TutorialState.Advance();
		}
		
		if( Singleton<UserProfileManager>.instance.userProfile.tutorialState != UserProfile.TutorialState.tutorialDone && TutorialState.CurrentStep == TutorialState.Step.Quest27) {
			TutorialState.Advance();
		}
	}

}
