/*
 * Confirmation popup for a premium gacha purchase. Start shows the profile's coin count and the
 * AccPrice of item pack "9". Purchase runs the Action the caller stored in BuyPremiumGachaModel
 * and then closes. Close clears CurrentGame.longLock first.
 */
using UnityEngine;
using System;

public class BuyPremiumGachaController : PopupController {

	public class BuyPremiumGachaModel : PopupDataModel{
		public BuyPremiumGachaModel( Action action ){
			_action = action;
		}

		public Action _action;

		public void executeAction(){
			_action.Invoke();
		}
	}

	public UILabel gemsLabel;
	public UILabel gemsPriceLabel;

	private string ITEMPACK_HERO_ID = "9"; 


	void Start () {
		gemsLabel.text = Singleton<UserProfileManager>.instance.userProfile.userMobacoins.ToString();
		gemsPriceLabel.text = "x" + DataModel.current.ItemPacks[ITEMPACK_HERO_ID].AccPrice.ToString();
	}

	public void onPurchaseButtonClick(){
		(popupModel as BuyPremiumGachaModel).executeAction();
		Close ();
	}

	public void OnCloseButton(){
		Singleton<CurrentGame>.instance.longLock = false;
		Close ();
	}
}
