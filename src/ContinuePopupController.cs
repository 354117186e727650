/*
 * Lets the player continue a minigame or retreat from it. Start labels the button as continue or
 * buy, depending on whether continue items remain, starts an endless countdown that swaps in a
 * random localized phrase after each pass, and shows a first phrase. Continue either spends an
 * item through MinigameManager and closes, or, after a yes, runs an in-app purchase. The purchase
 * coroutine waits on a flag that its callbacks clear, then removes the loading popup and refreshes
 * the button. Retreat stops all coroutines and ends the game after a second yes.
 */
using UnityEngine;
using System.Collections;

public class ContinuePopupController : PopupController
{	
	public UILabel continueButtonLabel;
	public UILabel remainingItemsLabel;
	public UILabel countdownLabel;
	public UIButton continueButton;
	public UILabel princessText;
	string[] princessPhrases;
	int lastPhrase = -1;
	
	// Use this for initialization
	void Start ()
	{
		playSound ("continuePopupAppears");
		SetContinueOrBuyText ();
		remainingItemsLabel.text = MinigameManager.instance.RemainingContinueItems ().ToString (); 
		
		// StartCoroutine runs the countdown only up to its first wait, so the phrases filled below
		// are in place before its first SetRandomPhrase call, which comes after ten 0.8-second
		// steps.
		StartCoroutine (CountdownCoroutine ());
		
		
		princessPhrases = new string[8];
		princessPhrases [0] = Localization.instance.Get("continue_dialog_0");
		princessPhrases [1] = Localization.instance.Get("continue_dialog_1");
		princessPhrases [2] = Localization.instance.Get("continue_dialog_2");
		princessPhrases [3] = Localization.instance.Get("continue_dialog_3");
		princessPhrases [4] = Localization.instance.Get("continue_dialog_4");
		princessPhrases [5] = Localization.instance.Get("continue_dialog_5");
		princessPhrases [6] = Localization.instance.Get("continue_dialog_6");
		princessPhrases [7] = Localization.instance.Get("continue_dialog_7");
		SetRandomPhrase ();
	}
	
	protected void SetContinueOrBuyText ()
	{
		if (MinigameManager.instance.HasContinueItems ()) {
			continueButtonLabel.text = Localization.instance.Get ("continue_scene_continue");
			remainingItemsLabel.text = MinigameManager.instance.RemainingContinueItems ().ToString ();
		} else {
			continueButtonLabel.text = Localization.instance.Get ("continue_scene_buy");
		}
	}
	
	/// <summary>
	/// Never finishes by itself: only StopAllCoroutines in Retreat, or the object going away, ends
	/// it.
	/// </summary>
	protected IEnumerator CountdownCoroutine ()
	{
		int secs = 10;
		for (int i = secs; i > 0; i--) {
			countdownLabel.text = i.ToString ();
			yield return new WaitForSeconds (0.8f);
			if (i == 1) {
				// Setting i to 11 lets the loop's decrement restart the count at 10. The label
				// cycles 10 down to 1, then shows a new phrase and holds for one extra second each
				// cycle.
				i = secs + 1;
				SetRandomPhrase ();
				yield return new WaitForSeconds (1.0f);
			}
		}
	}
	
	public void OnContinueButton ()
	{
		playSound ("continueButton");
		if (MinigameManager.instance.HasContinueItems ()) {
			StartCoroutine (MinigameManager.instance.useContinueItem ());
			
			Close ();
		} else {
			string continueConfirmationTitleText = Localization.instance.Get ("continueConfirmationTitleText");
			string continueConfirmationDialogText = Localization.instance.Get ("continueConfirmationDialogText");
				
			PopupManager.ShowPopup (StandardPopupDataModel.NoYes (continueConfirmationTitleText, continueConfirmationDialogText,
				() =>  {
					StartCoroutine (OnBuyButtonConfirmation ());
				},
				null));
		}
	}

	public IEnumerator OnBuyButtonConfirmation ()
	{
		int id = LoadingPopupManager.ShowLoadingPopup (0.0f, SceneRegistry.Scene.LoadingABPopUPScene.ToString ());

		// Error and cancel clear this as soon as the store answers, but success clears it only
		// when buyItem's response arrives, so the loading popup covers both steps.
		bool waiting = true;

		IAPManager.PurchaseItem ("TD_100xCoins", (error) =>
		{
				
			if (error == IAPManager.Result.Error)
			{
				waiting = false;
				string title_text = Localization.instance.Get ("purchase_result_title");
				string error_text = Localization.instance.Get ("purchase_errors_text");
					
				PopupManager.ShowPopup (StandardPopupDataModel.Ok (title_text, error_text, 
					() =>  {
						
					}));
				Log.Error ("Error in request");
			}
			else if (error == IAPManager.Result.Success)
			{
				// Obtain the package item to obtain the mcoins quantity
				string itemPackId = "8";

				Singleton<SessionManager>.instance.buyItem (itemPackId, response => {
					waiting = false;
					string title_text = Localization.instance.Get ("purchase_result_title");
					string success_text = Localization.instance.Get ("purchase_success_text");
					
					// Price of the pack looked up by the same id, reported to analytics as a
					// string.
					string accPrice = DataModel.current.ItemPacks [itemPackId].AccPrice.ToString();
					
					// Report to analytics.
					Reporting.BuyItemPack(itemPackId, accPrice);
					
					PopupManager.ShowPopup (StandardPopupDataModel.Ok (title_text, success_text,
						() => {
							
						}));
					});
				Log.Warning ("OK request");
			}
			else
			{
				waiting = false;
				string title_text = Localization.instance.Get ("purchase_result_title");
				string cancel_text = Localization.instance.Get ("purchase_cancel_text");
				
				PopupManager.ShowPopup (StandardPopupDataModel.Ok (title_text, cancel_text,
					() =>  {
					}));
					
				Log.Warning ("Cancel request");
			}
		});

		while (waiting) {
			yield return 0;
		}
		LoadingPopupManager.ClearLoadingPopup (id);
		// Refreshing here lets a purchase that granted continue items switch the button from buy
		// to continue.
		SetContinueOrBuyText ();
	}

	public void OnRetreatButton ()
	{
		playSound ("retreatButton");
		Retreat ();
	}
	
	public void Retreat ()
	{
		// Stops the countdown, and any purchase wait still running, before the confirmation
		// appears.
		StopAllCoroutines ();
		string retreatText = Localization.instance.Get ("retreat_message");
		PopupManager.ShowPopup (StandardPopupDataModel.NoYes ("Confirmation", retreatText, 
			() =>  {
				OnRetreatButtonConfirmation ();
			}, 
			() =>  {
				Singleton<AudioManager>.instance.playSoundFromStringKey ("cancelPopupButton");
			})); 
	}
	
	public void OnRetreatButtonConfirmation ()
	{
		playSound ("retreatButton");
		PopupManager.DestroyPopup (PopupManager.CurrentPopupDM, false);				
		MinigameManager.instance.OnGameFinished (true);
	}
	
	/// <summary>
	/// Redraws until the index differs from the last one shown. Range with int bounds excludes 8,
	/// so with lastPhrase 3 any of 0 to 7 except 3 is kept. The starting lastPhrase of -1 matches
	/// no index, so the first call accepts any pick. Needs at least two phrases to finish.
	/// </summary>
	private void SetRandomPhrase ()
	{
		int origPhrase = lastPhrase;
		while (origPhrase == lastPhrase) {
			origPhrase = UnityEngine.Random.Range (0, princessPhrases.Length);
		}		
		princessText.text = princessPhrases [origPhrase];
		lastPhrase = origPhrase;
	}
	
	public override void OnBackButton ()
	{
	}
	
	private void playSound (string keySound)
	{
		Singleton<AudioManager>.instance.playSoundFromStringKey (keySound);
	}
}
