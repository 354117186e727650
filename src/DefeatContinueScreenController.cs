/*
 * Drives the defeat popup. After a one-frame wait, Start plays a sound, shows either the remaining
 * continue items or a buy icon, fills the texts, and renders the quest's princess in a lose
 * animation. It then hands MinigameManager delegates to close, hide and show this popup. Continue
 * follows this popup's buy path only when the manager's flag selects it; otherwise it calls the
 * manager's continueButtonAction. The buy path spends an item on the Level's coroutine runner or
 * offers a purchase. Both buttons stay disabled while a choice is pending; every cancel and error
 * path re-enables them.
 */
using UnityEngine;
using System.Collections;

public class DefeatContinueScreenController : PopupController
{
	private const string ITEM_CONTINUE_PRICE_ID = "TD_100xCoins";
	
	public GameObject buyIcon;
	public UILabel remainingItemsLabel;
	
	public UILabel princessPhrase;
	public UILabel princessEnergyShotTitle;
	public UILabel princessEnergyShotText;
	public GameObject rootNode;
	public GameObject princess;
	
	string[] princessPhrases;
	int lastPhrase = -1;
	
	public UIButton retreatButton;
	public UIButton continueButton;
	
	IEnumerator Start ()
	{
		// Waits one frame before touching labels, the manager or the princess.
		yield return 0;
		
		playSound ("youLosePopupAppears");
		SetContinueOrBuyText ();
		remainingItemsLabel.text = MinigameManager.instance.RemainingContinueItems ().ToString ();
		
		princessPhrases = new string[8];
		princessPhrases [0] = Localization.instance.Get ("continue_dialog_0");
		princessPhrases [1] = Localization.instance.Get ("continue_dialog_1");
		princessPhrases [2] = Localization.instance.Get ("continue_dialog_2");
		princessPhrases [3] = Localization.instance.Get ("continue_dialog_3");
		princessPhrases [4] = Localization.instance.Get ("continue_dialog_4");
		princessPhrases [5] = Localization.instance.Get ("continue_dialog_5");
		princessPhrases [6] = Localization.instance.Get ("continue_dialog_6");
		princessPhrases [7] = Localization.instance.Get ("continue_dialog_7");

		SetTexts ();

		ShowPrincess ();
		
		// Through these the manager can close, hide or show this popup without holding a reference
		// to it.
		MinigameManager.instance.closeOldDefeatSceneAction = closeScene;
		MinigameManager.instance.hideOldDefeatSceneAction = hideScene;
		MinigameManager.instance.showOldDefeatSceneAction = showScene;
	}
	
	protected void SetContinueOrBuyText ()
	{
		if (MinigameManager.instance.HasContinueItems ()) {
			remainingItemsLabel.enabled = true;
			buyIcon.SetActive (false);
			remainingItemsLabel.SetLocalizationParameters (new object[]{MinigameManager.instance.RemainingContinueItems ().ToString ()});
		} else {
			remainingItemsLabel.enabled = false;
			buyIcon.SetActive (true);
		}
	}
	
	public void OnContinueButton ()
	{
		playSound ("continueButton");
		blockButtons ();
			
		if (MinigameManager.instance.USE_DEFEAT_SCENE_BUY_METHOD) {
			if (MinigameManager.instance.HasContinueItems ()) {
				MinigameManager.instance.isPaused = false;
				// Running the item coroutine on the Level instance means it does not depend on
				// this popup staying alive after Close.
				DisposableSingleton<Level>.instance.StartCoroutine (MinigameManager.instance.useContinueItem ());
			
				Close ();
			} else {
				string continueConfirmationTitleText = Localization.instance.Get ("continueConfirmationTitleText");
				string continueConfirmationDialogText = Localization.instance.Get ("continueConfirmationDialogText");
				
				PopupManager.ShowPopup (StandardPopupDataModel.NoYes (continueConfirmationTitleText, continueConfirmationDialogText,
				                                                      () =>  {
							StartCoroutine (OnBuyButtonConfirmation ());
						},
					() => {
							// Answering no re-enables the buttons that OnContinueButton disabled.
							unblockButtons ();
					}));
			}
		} else {
			MinigameManager.instance.continueButtonAction ();
		}
	}
	
	public void closeScene ()
	{
		Close ();
	}
	
	public void hideScene ()
	{
		StartCoroutine (hideSceneCRT ());
	}
	
	private IEnumerator hideSceneCRT ()
	{
		rootNode.gameObject.SetActive (false);
		yield return 0;
	}
	
	public void showScene ()
	{
		StartCoroutine (showSceneCRT ());
	}
	
	public IEnumerator showSceneCRT ()
	{
		rootNode.gameObject.SetActive (true);
		yield return 0;
	}
	
	public IEnumerator OnBuyButtonConfirmation ()
	{
		int id = LoadingPopupManager.ShowLoadingPopup (0.0f, SceneRegistry.Scene.LoadingABPopUPScene.ToString ());
		
		// Cleared on error or cancel only when the player dismisses the result popup, and on
		// success only when buyItem's response arrives. The loading popup stays up until then.
		bool waiting = true;
		
		IAPManager.PurchaseItem (ITEM_CONTINUE_PRICE_ID, (error) =>
		                         {
			
			if (error == IAPManager.Result.Error)
			{
				string title_text = Localization.instance.Get ("purchase_result_title");
				string error_text = Localization.instance.Get ("purchase_errors_text");
				
				PopupManager.ShowPopup (StandardPopupDataModel.Ok (title_text, error_text, 
				                                                   () =>  {
						// After this, the wait ends and OnContinueButton runs again. With still no
						// items, the player is simply asked to buy once more.
						unblockButtons ();
						waiting = false;
					}));
				Log.Error ("Error in request");
			}
			else if (error == IAPManager.Result.Success)
			{
				// Obtain the package item to obtain the mcoins quantity
				string idItemPackContinue = "8";

				Singleton<SessionManager>.instance.buyItem (idItemPackContinue, response => {
					waiting = false;

					string accPrice = DataModel.current.ItemPacks [idItemPackContinue].AccPrice.ToString();

					Reporting.BuyItemPack(idItemPackContinue, accPrice);
				});

				Log.Debug ("OK request");
			}
			else
			{
				string title_text = Localization.instance.Get ("purchase_result_title");
				string cancel_text = Localization.instance.Get ("purchase_cancel_text");
				
				PopupManager.ShowPopup (StandardPopupDataModel.Ok (title_text, cancel_text,
				                                                   () =>  {
						unblockButtons ();
						waiting = false;

					}));
				
				Log.Debug ("Cancel request");
			}
		});
		
		while (waiting) {
			yield return 0;
		}
		// Refreshes the coins once the purchase flow has finished, whatever its result.
		Singleton<UserProfileManager>.instance.userProfile.updateUserMobacoins ();
		LoadingPopupManager.ClearLoadingPopup (id);
		// Reruns continue: if the purchase granted an item it is spent at once; otherwise the buy
		// confirmation appears again.
		OnContinueButton ();
	}
	
	public void OnRetreatButton ()
	{
		playSound ("retreatButton");
		Retreat ();
	}
	
	public void Retreat ()
	{
		blockButtons ();
		// Stops any pending purchase wait on this component before asking for confirmation.
		StopAllCoroutines ();
		
		string retreatDescriptionText = Localization.instance.Get ("retreat_title");
		string retreatText = Localization.instance.Get ("retreat_message");
		
		PopupManager.ShowPopup (StandardPopupDataModel.NoYes (retreatDescriptionText, retreatText, 
		                                                      () =>  {
				OnRetreatButtonConfirmation ();
			}, 
		                                                      () =>  {
				Singleton<AudioManager>.instance.playSoundFromStringKey ("cancelPopupButton");
				unblockButtons ();
			})); 
	}
	
	public void OnRetreatButtonConfirmation ()
	{
		playSound ("retreatButton");
		// Re-enabled before the popup is destroyed and the game finishes.
		unblockButtons ();
		PopupManager.DestroyPopup (PopupManager.CurrentPopupDM, false);				
		MinigameManager.instance.OnGameFinished (true);
	}
	
	private void SetTexts ()
	{
		princessPhrase.text = Localization.instance.Get ("use_continue_item_dialog");
		princessEnergyShotTitle.text = Localization.instance.Get ("common_give_up_title");
		princessEnergyShotText.text = Localization.instance.Get ("common_give_up_text");
	}
		
	public override void OnBackButton ()
	{
	}
	
	private void playSound (string keySound)
	{
		Singleton<AudioManager>.instance.playSoundFromStringKey (keySound);
	}
	
	private void ShowPrincess ()
	{
		RenderCharacterController.RenderCharacterConfig renderConfig = RenderCharacterController.GetDefaultConfig ();
		renderConfig.showAffinityIcon = false;
		renderConfig.playNewAnimationString = "lose";
		renderConfig.playANewAnimation = true;
		
		// Looks up the princess of the quest whose id equals the current level definition's id.
		CharacterEntityDefinition def = Singleton<EntityDefinitionFactory>.instance.GetPrincessEntityDefinition (DataModel.current.Quests [MinigameManager.instance.levelDef.id].PrincessId);
		princess.GetComponent<RenderCharacterController> ().Configure (def, renderConfig);
	}
	
	private void blockButtons ()
	{
		setEnableButtons (false);
	}
	
	private void unblockButtons ()
	{
		setEnableButtons (true);
	}
	
	/// <summary>
	/// Both buttons share one switch, so they are always blocked or unblocked together.
	/// </summary>
	private void setEnableButtons (bool active)
	{
		continueButton.enabled = active;
		retreatButton.enabled = active;
	}
}
