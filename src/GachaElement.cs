/*
 * Drives one gacha card in the gacha menu: its item's Type picks which button, cost label and
 * frame are shown, and its images are loaded from an asset bundle and, when there are several,
 * rotated every four seconds. Clicks go through a lock on CurrentGame, then to a free, regular or
 * premium path that calls the server, records analytics through sendGachaExec and pushes a results
 * scene. During the tutorial and the gacha post-tutorial, ValidateTutorial disables buttons and
 * shows a hand hint. The private fields that start with an underscore are filled by the response
 * callbacks and must be set before sendGachaExec reads them.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class GachaElement : MonoBehaviour
{
		/// <summary>
		/// Raised by MakeADailyGachaCoroutine when the server returns an empty dailyGiftId, so a
		/// listener can refresh the free-gacha timers.
		/// </summary>
		public delegate void CheckFreeGachasTimer ();
		public event CheckFreeGachasTimer OnCheckFreeGachasTimer;

		/// <summary>
		/// Its Type ("FREE", "REGULAR" or "PREMIUM") picks the button and frame, and its
		/// AssetBundleIds list supplies the images to rotate.
		/// </summary>
		public GachaMenuItem gachaItem;
		public UILabel title;
		public UILabel description;
		public GameObject timerButtonObj, freeButtonObj, regularButtonObj, premiumButtonObj;
		public GameObject frameGoldenObj, frameSilverObj, frameBronzeObj, frameWoodenObj;
		public UIButton freeButton, regularButton, premiumButton;
		public GameObject spiral;
		public UILabel costLabel;
		public UISprite currencySprite;
		public UILabel costPremiumLabel;
		public UISprite currencyPremiumSprite;
		public TimerController countDownGacha;
		public UITexture imageTexture;

		private long _timer = 99999999;
		/// <summary>
		/// Last index returned by RandomNonRepeat; starting at -1 lets the first draw accept any
		/// index.
		/// </summary>
		int oldRandom = -1;
		/// <summary>
		/// The fields from here to _paym are written by the purchase callbacks and then read by
		/// sendGachaExec for the analytics report.
		/// </summary>
		string _gacha_type;
		string _gc_id;
		string _currency_id;
		string _rarityN;
		string _paym;
		/// <summary>
		/// Set when the premium confirm popup runs its callback, to the last item pack whose Type
		/// is "HEROPack".
		/// </summary>
		ItemPack premiumGacha;

		/// <summary>
		/// HideAll runs before the type setup, so only the one button and frame chosen by Type end
		/// up active.
		/// </summary>
		private void Start ()
		{
				imageTexture.enabled = false;
				title.text = Localization.instance.Get ("gacha_title_" + gachaItem.Id);
				description.text = Localization.instance.Get ("gacha_description_" + gachaItem.Id);
				HideAll ();

				StartCoroutine (setGachaImageCoroutine ());
				switch (gachaItem.Type) {
				case "FREE":
						SetFreeType ();
						break; 
				case "REGULAR":
						SetRegularType ();
						break; 
				case "PREMIUM":
						SetPremiumType ();
						break; 
				}

				if (gachaItem.AssetBundleIds.Count > 1) {
						StartCoroutine (ChangeImage ());
				}

				StartCoroutine (ValidateTutorial ());
		}

		private IEnumerator ValidateTutorial ()
		{

				yield return new WaitForSeconds (1);
				// During the main tutorial only the regular card gets the tap hand; the premium
				// and free cards have their buttons locked.
				if (Singleton<UserProfileManager>.instance.userProfile.tutorialState != UserProfile.TutorialState.tutorialDone) {
						yield return 0;
						if (gachaItem.Type == "REGULAR") {
								TutorialUIManager.ShowHand (TutorialUIManager.handType.tap,
								                            TutorialUIManager.handOrientation.east,
								                            regularButtonObj, 150, false);
						} else if (gachaItem.Type == "PREMIUM") {
								premiumButton.GetComponent<BoxCollider> ().enabled = false;
								premiumButton.enabled = false;
						} else {
								freeButton.isEnabled = false;
								freeButton.UpdateColor (false, true);
								freeButton.enabled = false;
								freeButtonObj.GetComponent<BoxCollider> ().enabled = false;
						}

				} else if (Singleton<UserProfileManager>.instance.userProfile.postTutorialState < PostTutorialState.Step.GachaPostTutorialComplete) {
						// In the post-tutorial before it is complete, each card locks its own
						// button, whatever its type.
						yield return 0;
						if (gachaItem.Type == "FREE") {
								freeButton.isEnabled = false;
								freeButton.enabled = false;
								freeButtonObj.GetComponent<BoxCollider> ().enabled = false;
								freeButton.UpdateColor (false, true);
						} else if (gachaItem.Type == "PREMIUM") {
								premiumButton.GetComponent<BoxCollider> ().enabled = false;
								premiumButton.enabled = false;
						} else {
								regularButton.GetComponent<BoxCollider> ().enabled = false;
								regularButton.enabled = false;
						}
			}
			// These two step checks run after the branches above and apart from them, so the
			// regular button locked above can be turned back on here.
			if (GachaPostTutorialState.CurrentStep == GachaPostTutorialState.Step.GachaPostTutorial1)
			{
				if(gachaItem != null && gachaItem.Type != null && gachaItem.Type.Equals("REGULAR"))
				{
					regularButton.GetComponent<BoxCollider>().enabled = true;
					regularButton.enabled = true;
					TutorialUIManager.ShowHand(TutorialUIManager.handType.tap,
						TutorialUIManager.handOrientation.east, regularButtonObj, 150, false);				
				}
				else {
					// Cards other than the regular one wait a frame and then lock all three of
					// their buttons.
					yield return 1;
					regularButton.GetComponent<BoxCollider>().enabled = false;
					regularButton.enabled = false;
					premiumButton.GetComponent<BoxCollider>().enabled = false;
					premiumButton.enabled = false;
					freeButton.isEnabled = false;
					freeButton.UpdateColor (false, true);
					freeButton.enabled = false;
					freeButtonObj.GetComponent<BoxCollider> ().enabled = false;
                }
			}

			if (GachaPostTutorialState.CurrentStep == GachaPostTutorialState.Step.GachaPostTutorial3)
			{
				// Only the card whose DailyGachaId is "basic_pinata_gacha" gets the hand on its
				// free button; every other card is locked.
				if(gachaItem != null && gachaItem.DailyGachaId != null && gachaItem.DailyGachaId.Equals("basic_pinata_gacha"))
				{
					TutorialUIManager.ShowHand (TutorialUIManager.handType.tap,
						TutorialUIManager.handOrientation.east, freeButtonObj, 150, false);
				}	
				else
				{
					yield return 1;
					regularButton.GetComponent<BoxCollider>().enabled = false;
					regularButton.enabled = false;
					premiumButton.GetComponent<BoxCollider>().enabled = false;
					premiumButton.enabled = false;
					freeButton.isEnabled = false;
					freeButton.UpdateColor (false, true);
					freeButton.enabled = false;
					freeButtonObj.GetComponent<BoxCollider> ().enabled = false;
				}
			}
		}

		/// <summary>
		/// Starts a new image load every four seconds without waiting for the last one to finish,
		/// and runs until the object is stopped.
		/// </summary>
		private IEnumerator ChangeImage ()
		{
				while (true) {
						StartCoroutine (setGachaImageCoroutine ());
						yield return new WaitForSeconds (4);
				}
		}

		private IEnumerator setGachaImageCoroutine ()
		{
				// Picks a different index from the last one, so the same image is not shown twice
				// in a row.
				int rand = RandomNonRepeat (gachaItem.AssetBundleIds.Count);

				int spriteId = gachaItem.AssetBundleIds [rand];

				// Ids missing from the "gachaMenu" definitions are skipped, but the spiral is
				// still hidden below.
				if (DataModel.current.AssetBundleDefinitions ["gachaMenu"].AssetBundles.ContainsKey (spriteId)) {
						string assetName = DataModel.current.AssetBundleDefinitions ["gachaMenu"].AssetBundles [spriteId].AssetName;
						Log.Debug ("Getting AB " + assetName);
						// The loaded material is then read from CurrentGame.gachaMenu under the
						// same spriteId.
						yield return StartCoroutine (Singleton<AssetBundleManager>.instance.GetGachaMenuMaterialFromAssetBundle (assetName, spriteId));
						imageTexture.enabled = 	false;

						// The texture is turned off during the swap, gets a new material built
						// from its own shader, and MarkAsChanged has it redrawn.
						imageTexture.material = new Material (imageTexture.shader);

						imageTexture.mainTexture = Singleton<CurrentGame>.instance.gachaMenu [spriteId].mainTexture;
						imageTexture.MarkAsChanged ();
						imageTexture.enabled = 	true;
						yield return 0;
				}
				spiral.SetActive (false);
				yield break;
		}

		/// <summary>
		/// Write-only. The value is always stored, but during the main tutorial the buttons are
		/// left alone. Zero shows the free button; any other value shows the countdown, ending at
		/// ServerTs + value (for example ServerTs + 3600), and subscribes TimeOver again.
		/// </summary>
		public long timer {
				set {
						_timer = value;

						if (Singleton<UserProfileManager>.instance.userProfile.tutorialState != UserProfile.TutorialState.tutorialDone) {
								return;
						}

						if (_timer == 0) {
								freeButtonObj.SetActive (true);
								freeButton.enabled = true;
								timerButtonObj.SetActive (false);
						} else {
								timerButtonObj.SetActive (true);
								freeButtonObj.SetActive (false);
								countDownGacha.SetEndTime (TimeUtility.ServerTs + _timer);
								countDownGacha.TimeOver += TimeOver;
						}
				}
		}

		/// <summary>
		/// Swaps back to the free button only for FREE cards whose free button is not yet active,
		/// so later calls do nothing.
		/// </summary>
		void TimeOver ()
		{
				if (!freeButtonObj.activeSelf && gachaItem.Type == "FREE") {
						freeButtonObj.SetActive (true);
						freeButton.enabled = true;
						timerButtonObj.SetActive (false);
				}
		}

		/// <summary>
		/// The free button is shown but its UIButton stays off until the timer setter gets zero or
		/// TimeOver runs.
		/// </summary>
		private void SetFreeType ()
		{
				freeButtonObj.SetActive (true);
				frameWoodenObj.SetActive (true);
				freeButton.enabled = false;
		}


		/// <summary>
		/// Click handler shared by the regular and premium buttons. It takes
		/// CurrentGame.LoadingLock before dispatching on Type, and returns at once while the lock
		/// is held.
		/// </summary>
		public void clickOnRegular ()
		{
        if (Singleton<CurrentGame>.instance.LoadingLock)
        {
            return;
        }

        Singleton<CurrentGame>.instance.LoadingLock = true;

        if (gachaItem.Type == "REGULAR") {
						regularButton.enabled = false;
						clickOnRegularGacha ();
				} else if (gachaItem.Type == "PREMIUM") {
						premiumButton.enabled = false;
						clickOnPremiumGacha ();
				}
		}

		/// <summary>
		/// Takes LoadingLock like clickOnRegular. In post-tutorial step 3 it advances the step and
		/// tells the server, ignoring the reply. Then it disables the button and starts the daily
		/// gacha request.
		/// </summary>
		public void clickOnFreeGacha ()
		{
        if (Singleton<CurrentGame>.instance.LoadingLock)
        {
            return;
        }

        Singleton<CurrentGame>.instance.LoadingLock = true;

        // Reported empty here; the list of won items is reported again in MakeADailyGachaCoroutine
        // once the server replies.
        string ip = "";

				Reporting.FreePinata (gachaItem.DailyGachaId, ip);

				// If the player is in the post tutorial, it sends the server the new step he made.
				if (GachaPostTutorialState.CurrentStep == GachaPostTutorialState.Step.GachaPostTutorial3) {

						Reporting.StepCompletion (Reporting.TUT_STEP_57);

						GachaPostTutorialState.Advance ();
						Singleton<SessionManager>.instance.GachaNextStepPostTutorial (GachaPostTutorialState.CurrentStep.ToString (), 
				                                                              delegate(ServerUtilities.BaseResponse resp) {
								/* Do nothing */
						});
				}

				freeButton.enabled = false;
				MakeADailyGacha ();
		}

	/// <summary>
	/// Guarded by longLock. It needs at least one free gacha coin; with none, a popup is shown
	/// instead.
	/// </summary>
	private void clickOnRegularGacha ()
		{
			// If the game is been saved, block the clicks
			if(Singleton<CurrentGame>.instance.longLock){
				return;
			}

			// Block the clicks again
			Singleton<CurrentGame>.instance.longLock = true;
				Singleton<AudioManager>.instance.playSoundFromStringKey ("okPopupButton");
				if (Singleton<UserProfileManager>.instance.userProfile.totalFreeGachasCoins > 0) {
						if (Singleton<UserProfileManager>.instance.userProfile.tutorialState != UserProfile.TutorialState.tutorialDone) {
								TutorialUIManager.HideHand();
								TutorialUIManager.HideText();
								// Finishes the main tutorial: the server is asked to move to
								// "tutorialDone", and the local state is set right away without
								// waiting for the reply.
								TutorialState.Advance();
                                Reporting.StepCompletion(Reporting.TUT_STEP_41);

                                Singleton<SessionManager>.instance.NextStepTutorial("tutorialDone",
										                                                    delegate(ServerUtilities.BaseResponse resp) {
										if (resp.error != null) {
												Log.Error ("NextStepTutorial error: " + resp.error);
										}
								});

								Singleton<UserProfileManager>.instance.userProfile.tutorialState = UserProfile.TutorialState.tutorialDone;
						}

						// If player is in the post tutorial, it sends info to the server to make the player continuation work.
						if (GachaPostTutorialState.CurrentStep == GachaPostTutorialState.Step.GachaPostTutorial1) {

								GachaPostTutorialState.Advance ();
								Singleton<SessionManager>.instance.GachaNextStepPostTutorial (GachaPostTutorialState.CurrentStep.ToString (), 
						                                                              delegate(ServerUtilities.BaseResponse resp) {
										/* Do nothing */
								});

								Reporting.StepCompletion(Reporting.TUT_STEP_55);
						}

						StartCoroutine (FreeGachaCoroutine ());
				} else {
						// No free coins: the button is turned back on, and longLock is released
						// only when the popup's OK is pressed.
						regularButton.enabled = true;
						string title = Localization.instance.Get ("gacha_no_free_coins_title");
						string descriptions = Localization.instance.Get ("gacha_no_free_coins");
						PopupManager.ShowPopup (StandardPopupDataModel.Ok (title, descriptions, delegate() {
								Singleton<CurrentGame>.instance.longLock = false;
						}));

				}
		}
		
		/// <summary>
		/// Shows a loading popup and asks the server for a free gacha, then waits until the
		/// callback fires. On success the template and rarity come from the owned hero card whose
		/// id matches response.cardId; if none matches, _gc_id and _rarityN keep their old values.
		/// </summary>
		private IEnumerator FreeGachaCoroutine ()
		{		
				bool waiting = true;
				int popupId = LoadingPopupManager.ShowLoadingPopup (0f, SceneRegistry.Scene.LoadingPopUPScene.ToString ());	
				string newCardId = string.Empty;
				Singleton<SessionManager>.instance.GachaFree ((ServerUtilities.GachaResponse response) => {
						waiting = false;	
						if (response.error != null) {
								regularButton.enabled = true;
								Log.Error ("response error in MiniGame Start");
						} else {
								_gacha_type = "FreePack";
								_currency_id = response.coin;
									foreach (TowerEntityDefinition GC in Singleton<UserProfileManager>.instance.userProfile.ownedHeroCards.Values) {
										if (GC.id == response.cardId) {
												_gc_id = GC.towerTemplateId;
												_rarityN = GC.rarityId;
												break;
										}
								}

								_paym = "NULL";

								sendGachaExec ();

								Log.Debug ("FreeGachaCoroutine.SessionManager.instance.GachaFree.response...cardId " + response.cardId);

								newCardId = response.cardId;
						}
				});

				// Checks once per frame until the callback clears waiting.
				while (waiting) {
						yield return 0;
				}
				// Runs once the callback has fired, whichever branch it took.
				KeyValueStorage.Instance(KeyValueStorage.Storage.INTERNAL_FLAG).SetValue<bool>(newCardId, true);

				LoadingPopupManager.ClearLoadingPopup (popupId);

				SceneTransitionManager.PushToScene (SceneRegistry.Scene.GachaResultsScene, new GachaResultsController.Model () { cardId = newCardId });
		}
	
		/// <summary>
		/// Shows the buy popup and then, in the same call, releases longLock and turns the button
		/// back on, so the lock is held only while this method runs. The purchase starts only from
		/// the popup's callback.
		/// </summary>
		public void clickOnPremiumGacha ()
		{
			// If the game is been saved, block the clicks
			if(Singleton<CurrentGame>.instance.longLock){
				return;
			}

			// Block the clicks again
			Singleton<CurrentGame>.instance.longLock = true;
				Singleton<AudioManager>.instance.playSoundFromStringKey ("okPopupButton");
				premiumButton.enabled = false;

				PopupManager.ShowPopup (new BuyPremiumGachaController.BuyPremiumGachaModel (delegate {

						// The loop does not break, so the last "HEROPack" in the dictionary's
						// order wins.
						foreach (ItemPack _ip in DataModel.current.ItemPacks.Values) {
								if (_ip.Type == "HEROPack") {
										premiumGacha = _ip;
								}
						}

						StartCoroutine (Buy (premiumGacha.BankId, premiumGacha.Id));

				}), SceneRegistry.Scene.BuyPremiumGacha);
			Singleton<CurrentGame>.instance.longLock = false;
				premiumButton.enabled = true;
		}

		/// <summary>
		/// Buys the item in the store through IAPManager, then asks the server for it. On an error
		/// or a cancel, waiting is cleared at once; on success, only when buyItem replies. In every
		/// case the lock is then released, the "NewHero" flag is set and the loading popup is
		/// cleared.
		/// </summary>
		IEnumerator Buy (string sku, string itemPackId)
		{
				bool waiting = true;
				int id = LoadingPopupManager.ShowLoadingPopup (0f, SceneRegistry.Scene.LoadingABPopUPScene.ToString ());

				IAPManager.PurchaseItem (sku, delegate(IAPManager.Result error) {
						if (error == IAPManager.Result.Error) {
								waiting = false;
								string title = Localization.instance.Get ("purchase_result_title");
								string descriptions = Localization.instance.Get ("purchase_errors_text");
								PopupManager.ShowPopup (StandardPopupDataModel.Ok (title, descriptions, delegate() {
								}));

								Log.Error ("Error in request");

						} else if (error == IAPManager.Result.Success) {
								Singleton<SessionManager>.instance.buyItem (itemPackId, delegate(ServerUtilities.BuyItemResponse is_response) {
										waiting = false;
										_gacha_type = "HeroPack";
										_currency_id = "NA";
										// The cost is reported as a string; the free path reports
										// "NULL".
										_paym = "" + is_response.cost;

										foreach (TowerEntityDefinition _gc in Singleton<UserProfileManager>.instance.userProfile.ownedHeroCards.Values) {
										if (_gc.id == is_response.itemId) {
										_gc_id = _gc.towerTemplateId;
										_rarityN = _gc.rarityId;
										break;
										}
										}

										sendGachaExec ();

										// The results scene is pushed from inside the callback,
										// before the coroutine clears the loading popup.
										SceneTransitionManager.PushToScene (SceneRegistry.Scene.GachaResultsScene, new GachaResultsController.Model () { cardId = is_response.itemId });
								});

								Log.Debug ("OK request");

						} else {
								waiting = false;
								string title = Localization.instance.Get ("purchase_result_title");
								string descriptions = Localization.instance.Get ("purchase_cancel_text");
								PopupManager.ShowPopup (StandardPopupDataModel.Ok (title, descriptions, delegate() {
								}));

								Log.Debug ("Cancel request");

						}
				});
				
				while (waiting) {
						yield return 0;
				}
				Singleton<CurrentGame>.instance.longLock = false;
				KeyValueStorage.Instance (KeyValueStorage.Storage.INTERNAL_FLAG).SetValue<bool> ("NewHero", true);
				LoadingPopupManager.ClearLoadingPopup (id);
		}

		private void MakeADailyGacha ()
		{
				StartCoroutine (MakeADailyGachaCoroutine ());
		}
	
		/// <summary>
		/// Sends the daily gacha request and waits for the reply. A non-empty dailyGiftId opens the
		/// daily gacha scene; an empty one raises OnCheckFreeGachasTimer; a reply with no
		/// dailyGiftId does neither.
		/// </summary>
		private IEnumerator MakeADailyGachaCoroutine ()
		{
				bool waiting = true;
				Singleton<SessionManager>.instance.MakeADailyGacha (gachaItem.DailyGachaId, delegate(ServerUtilities.BaseResponse resp) {

						Debug.Log ("MakeADailyGacha done..!");

						if (resp.jsonResponse != null && resp.jsonResponse.ContainsAndNotNull ("dailyGiftId")) {

								string dailyGiftId = resp.jsonResponse ["dailyGiftId"].ToString ();

								Debug.Log ("dailyGiftId = " + dailyGiftId);

								if (dailyGiftId != string.Empty) {
										
										DailyGachaSceneController.Model model = new DailyGachaSceneController.Model ();
										model.dailyGachaPackId = dailyGiftId;
										model.pinatasAmount = gachaItem.PinatasAmount;
										model.gachaSceneTextKey = gachaItem.GachaSceneTextKey;

                    // Item list in the form "itemId_amount,"; for example, contents 7×1 and 9×3
                    // give "7_1,9_3,".
                    string ip = "";
                    foreach (DailyGachaContent gacha_c in DataModel.current.DailyGachaPacks[dailyGiftId].Content)
                    {
                        ip += gacha_c.ItemId + "_" + gacha_c.Amount + ",";
                    }

                    Reporting.FreePinata(gachaItem.DailyGachaId, ip);
										SceneTransitionManager.PushToScene (SceneRegistry.Scene.DailyGachaScene, model);
								} else {
										// send signal back to gachaMenu to update timer in case the gacha is not sent to postreward screen
										if (OnCheckFreeGachasTimer != null) {
												OnCheckFreeGachasTimer ();
										}
								}
						}

						// Cleared on every reply, including replies that have no dailyGiftId.
						waiting = false;
				});
				
				while (waiting) {
						yield return 0;
				}
		}

		/// <summary>
		/// Builds a per-execution id from uid + _gc_id + a random int. For example, uid "u1",
		/// _gc_id "t5" and random -42 give "u1t5-42". The int overload of Random.Range never
		/// returns int.MaxValue.
		/// </summary>
		private void sendGachaExec ()
		{	
				int something = UnityEngine.Random.Range (int.MinValue, int.MaxValue);
				string somenewthing = Singleton<UserProfileManager>.instance.userProfile.getUid () + _gc_id + something.ToString ();

				Reporting.GachaExecuted (_gacha_type, _gc_id, _currency_id, somenewthing, _rarityN, _paym);
		}
	
		private void SetRegularType ()
		{
				regularButtonObj.SetActive (true);
				// For example, Cost 300 shows "x300".
				costLabel.text = "x" + gachaItem.Cost;
				currencySprite.spriteName = gachaItem.CostSpriteName;
				frameSilverObj.SetActive (true);
		}

		private void SetPremiumType ()
		{
				premiumButtonObj.SetActive (true);
				costPremiumLabel.text = "x" + gachaItem.Cost;
				currencyPremiumSprite.spriteName = gachaItem.CostSpriteName;
				frameGoldenObj.SetActive (true);
		}

		/// <summary>
		/// Draws until the result differs from the last one: with max 3 and oldRandom 2, it redraws
		/// until it gets 0 or 1. When max is 0 the loop is skipped and oldRandom is returned
		/// unchanged.
		/// </summary>
		private int RandomNonRepeat (int max)
		{
				int rand = oldRandom;
				while (rand == oldRandom && max != 0) {
						rand = Random.Range (0, max);
				}
				oldRandom = rand;
				return rand;
		}

		/// <summary>
		/// Turns off all four buttons and all four frames, so each Set*Type call starts from a
		/// blank card.
		/// </summary>
		private void HideAll ()
		{
				timerButtonObj.SetActive (false);
				freeButtonObj.SetActive (false);
				regularButtonObj.SetActive (false);
				premiumButtonObj.SetActive (false);

				frameGoldenObj.SetActive (false);
				frameSilverObj.SetActive (false);
				frameBronzeObj.SetActive (false);
				frameWoodenObj.SetActive (false);
		}
}
