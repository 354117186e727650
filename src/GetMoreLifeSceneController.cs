/*
 * Drives the screen where the player refills hearts: it shows the current heart count, a countdown
 * to the next heart and a button that sends heart requests to Facebook friends. Start sets the
 * button state and the first countdown. A coroutine then refreshes the count each second and
 * restarts the countdown whenever it runs out while hearts are below the maximum read from the
 * game parameters. Sent requests are parsed from the Facebook response and forwarded to the
 * session manager.
 */
using UnityEngine;
using System.Collections;
using static ServerUtilities;
using System.Collections.Generic;
using Facebook;
using Facebook.MiniJSON;

public class GetMoreLifeSceneController : SceneController {
	public UILabel numOfLifes;
	public TimerController countDownLife;
	public Animation fbButtonAnimation;
	public UIButton fbButton;
	public UILabel fbText;

	// Use this for initialization
	void Start () {
		// At or above the maxHearts parameter, the invite button's animation is stopped, the
		// button is disabled and its text is greyed.
		if (Singleton<UserProfileManager>.instance.userProfile.turns >= int.Parse(DataModel.current.GameParameters ["maxHearts"].Value)) {
			fbButtonAnimation.Stop ();
			fbButton.enabled = false;
			fbText.color = Color.grey;
		} else {
			fbButton.enabled = true;
		}

		numOfLifes.text = Singleton<UserProfileManager>.instance.userProfile.GetTurns().ToString();
		if (int.Parse (DataModel.current.GameParameters ["maxHearts"].Value) != Singleton<UserProfileManager>.instance.userProfile.GetTurns ()) {
			// nextHeartAt is added to the server timestamp, so it is used as an offset from now.
			countDownLife.SetEndTime (TimeUtility.ServerTs + Singleton<UserProfileManager>.instance.userProfile.nextHeartAt);
		}
		
		StartCoroutine(updateLives());
	}

	public void onAskYourFriendsButton() {
		Singleton<AudioManager>.instance.playSoundFromStringKey("askYourFriendsFBookButton");
		Reporting.LiveRequestFbClic ();
		// When not logged in, a No/Yes popup is shown whose Yes opens settings; No does nothing.
		if(!Singleton<FacebookManager>.instance.facebookProfile.IsLoggedIn) {
			string titleText = Localization.instance.Get("login_social_confirmation_title");
			string messageText = Localization.instance.Get("login_social_confirmation_text");
			PopupManager.ShowPopup(
				StandardPopupDataModel.NoYes(
					titleText, 
					messageText, 
					delegate() {
						SceneTransitionManager.PushToScene(SceneRegistry.Scene.SettingsScene);
						return;
					},
					null
				)
			);	
		} else {
			FacebookShareMessage message = new FacebookShareMessage();
			message.message = Localization.instance.Get("getmorelifes_message_invite");
			Singleton<FacebookManager>.instance.AppRequest(message, Callback);
			Reporting.FacebookAction ("3");
		}
	}

	private void Callback(FBResult result)
	{
		if (result.Error != null)
		{
			FbDebug.Log("Error Response:\n" + result.Error);
		}
		else {
			// A cancelled dialog is detected by a plain substring match on the raw response text,
			// before any JSON parsing.
			if (result.Text.Contains("\"cancelled\":true}")){
				Debug.Log ("FB Login cancelled");
			} else {
				FbDebug.Log("Success Response");
				var dict = Json.Deserialize(result.Text) as Dictionary<string, object>;
				object request;
				object idsObject;
				// Both the request id and the recipient list must be present. If either is
				// missing, or the list is empty, nothing is sent and no popup appears.
				if(dict.TryGetValue ("request", out request) && dict.TryGetValue("to", out idsObject)) {
					List<object> ids = (List<object>)idsObject;
					
					if(ids.Count>0){
						string[] stringIds = new string[ids.Count];
						for(var i=0; i < ids.Count; i++) {
							stringIds[i] = (string)ids[i];
						}
						for(var i=0; i < stringIds.Length; i++) {
							Reporting.LiveRequest(stringIds[i]);
						}
						Singleton<SessionManager>.instance.SendSocialMessage(stringIds, (string)request, FacebookShareMessage.REQ_TYPE.heartRequest.ToString(), delegate() {
							Debug.Log("SessionManager.instance.SendFacebookIds updated sucessfull");
							string titleText = Localization.instance.Get("send_heart_ok_title");
							string messageText = Localization.instance.Get("send_heart_ok_text");
							PopupManager.ShowPopup(
								StandardPopupDataModel.Ok(
								titleText, 
								messageText, 
								delegate() {
								return;
							}
								)
								);	
						});				
					}
				}
			}
		}
	}

	private IEnumerator updateLives() {
		Log.Debug ("DataModel.current.GameParameters[maxhearts]:" + DataModel.current.GameParameters["heartRefillInterval"]);
		while (true) {
			numOfLifes.text = Singleton<UserProfileManager>.instance.userProfile.GetTurns().ToString();
			// When the timer has run out and hearts are still not at the maximum, it restarts for
			// one heartRefillInterval; at full hearts it is left expired.
			if (countDownLife.GetEndTime() <= TimeUtility.ServerTs && int.Parse (DataModel.current.GameParameters ["maxHearts"].Value) != Singleton<UserProfileManager>.instance.userProfile.GetTurns()) {
				countDownLife.SetEndTime (TimeUtility.ServerTs + (long.Parse (DataModel.current.GameParameters ["heartRefillInterval"].Value)));
			}
			yield return new WaitForSeconds(1f);
		}
	}

	public override void OnBackButton ()
	{
		// When coming from the main menu, a loading popup is shown and its id is stored on
		// MainMenuSceneController before popping back to that scene; otherwise only one scene is
		// popped.
		if (compareToPreviousScene (SceneRegistry.Scene.MainMenuScene)) {
			
			MainMenuSceneController.popupId = LoadingPopupManager.ShowLoadingPopup (0, SceneRegistry.Scene.LoadingPopUPScene.ToString ());
			SceneTransitionManager.PopToScene (SceneRegistry.Scene.MainMenuScene);
		} else {
			SceneTransitionManager.PopScene ();
		}
	}
}
