/*
 * Drives one special-power button: it shows the quantity, shows a buy sprite when none remain, and
 * marks selection. It keeps CurrentGame.activeSpells in step with the selection, adding the
 * definition only while its quantity is above zero. BuySpecialPower finds the SKU through the
 * spell's item pack and runs the purchase as a coroutine behind a loading popup. After the
 * purchase it reloads the definition from the user profile and toggles the selection again.
 */
using System;
using System.Collections;
using UnityEngine;

public class SpellStatusButtonBehaviour : MonoBehaviour
{
	public UISprite spriteInactive;
	public UISprite spriteActive;
	public UILabel quantityLabel;
	public UISprite buySprite;
	public GameObject quantityContainer;
	public GameObject selectedSprite;
	public UILabel spellLabel;
	public bool selected;
	public SpecialPowerDefinition definition;

	public delegate void OnClickEvent(bool active);
	public event OnClickEvent OnClickTrigger;

	void Start ()
	{
		if(spellLabel != null) spellLabel.text = Localization.instance.Get(definition.id+"_spell");

		quantityLabel.text = definition.quantity.ToString ();

		if(definition.quantity <= 0) buySprite.gameObject.SetActive(true);

		// A spell that is already active starts out selected.
		if(Singleton<CurrentGame>.instance.activeSpells.Contains(definition))
		{
			ToogleSpell();
		}
	}

	public void Click()
	{
	
		// Before the tutorial is done, a click needs a listener and an unselected button; the
		// listener is told the button becomes selected.
		if (Singleton<UserProfileManager>.instance.userProfile.tutorialState != UserProfile.TutorialState.tutorialDone) {
			if(OnClickTrigger == null) return;
			if(selected) return;
			OnClickTrigger(!selected);
		}

		ToogleSpell ();

		// Selecting with zero quantity adds nothing to the list, though the button still counts as
		// selected.
		if (selected && definition.quantity > 0) {
			Singleton<CurrentGame>.instance.activeSpells.Add(definition);
		} else if(!selected) {
			Singleton<CurrentGame>.instance.activeSpells.Remove(definition);
		}
	}

	private void ToogleSpell()
	{
		selected = !selected;
		if(selected && definition.quantity > 0) {
				selectedSprite.SetActive(true);
			}
			else
			{
				selectedSprite.SetActive(false);
			}
	}

	private void ReConfigureAfterPurchase()
	{
		quantityLabel.text = definition.quantity.ToString ();
		
		if(definition.quantity > 0) buySprite.gameObject.SetActive(false);

		ToogleSpell();
	}

	public void BuySpecialPower()
	{
		var spell = DataModel.current.Spells[this.definition.id];

		var itemPackId = spell.ItemPackId;
		var sku = DataModel.current.ItemPacks [itemPackId].BankId;

		StartCoroutine (Buy(sku, itemPackId));
	}

	private IEnumerator Buy(string sku, string itemPackId)
	{
		var popupId = LoadingPopupManager.ShowLoadingPopup (0f, SceneRegistry.Scene.LoadingABPopUPScene.ToString());


		var waiting = true;
		// Every result clears waiting; on success it is cleared only when the server buyItem
		// response arrives.
		IAPManager.PurchaseItem (sku, delegate(IAPManager.Result error) {
			if (error == IAPManager.Result.Error) {
				waiting = false;
				PopupManager.ShowPopup (StandardPopupDataModel.Ok ("Purchase", "We experienced errors during your purchase", delegate {
				}));
				Log.Error ("Error in request");
			} else if (error == IAPManager.Result.Success) {
				Singleton<SessionManager>.instance.buyItem (itemPackId, delegate(ServerUtilities.BuyItemResponse response) {
					waiting = false;
					var priceSpecialPower = DataModel.current.ItemPacks[itemPackId].AccPrice.ToString();
					
					Reporting.BuyItemPack(itemPackId, priceSpecialPower);
					
					PopupManager.ShowPopup (StandardPopupDataModel.Ok ("Purchase!", "Your purchase was successful! Yea!", delegate {
					}));
				});
				Log.Warning ("OK request");
			} else {
				waiting = false;
				PopupManager.ShowPopup (StandardPopupDataModel.Ok ("Purchase", "Transaction cancelled.", delegate {
				}));
				Log.Warning ("Cancel request");
			}
		});
		
		while (waiting) {
			yield return 0;
		}
		
		LoadingPopupManager.ClearLoadingPopup(popupId);
		
		// Swaps in the profile's copy so the refreshed quantity is shown.
		this.definition = Singleton<UserProfileManager>.instance.userProfile.spells[this.definition.id];

		ReConfigureAfterPurchase();
	}
}
