/*
 * Fills one store row from an ItemPack and runs the purchase when the row is clicked. Configure
 * stores the pack in itemPack, and OnClick later reads it, so Configure must run first. OnClick
 * chooses between the free gacha path and a paid store purchase. Both paths are coroutines that
 * show a loading popup and poll a local flag until a store or server callback clears it. The free
 * path ends by pushing the gacha results scene with the new card id.
 */
using UnityEngine;
using System.Collections;
using System;

public class ApPackItemController : MonoBehaviour
{
	public UILabel title;
	public UILabel description;
	public UILabel coins;
	
	public UILabel freeCoins;
	public GameObject freeBadge;
	public GameObject mobaButton;
	
	private ItemPack itemPack;
	
	public void Configure(ItemPack _itemPack)
	{
		this.itemPack = _itemPack;
		this.title.text = this.itemPack.Name;
		this.description.text = this.itemPack.Description;
		char delimiter = '_';
		char delimiter2 = 'x';
		// The coin text is the part of BankId between the first '_' and the first 'x'. For
		// example, "pack_500x" has '_' at 4 and 'x' at 8, so Substring(5, 8-4-1) gives "500", and
		// the free pack's "_Freex" gives "Free". BankId needs a '_' before its first 'x', or the
		// length goes negative and Substring throws.
		this.coins.text = this.itemPack.BankId.Substring(this.itemPack.BankId.IndexOf(delimiter) + 1, (this.itemPack.BankId.IndexOf(delimiter2) - this.itemPack.BankId.IndexOf(delimiter)) - 1);
		
		// Only the pack with Id "free" writes the free-coin balance.
		if (this.itemPack.Id == "free") {
			this.freeCoins.text = Singleton<UserProfileManager>.instance.userProfile.totalFreeGachasCoins.ToString();
		}
		// mobaButton is touched only when a free badge is assigned. A BankId containing "free" in
		// any letter case shows the badge and hides the paid button.
		if (this.freeBadge != null) {
			this.freeBadge.SetActive(false);
			this.mobaButton.SetActive(true);
			if (this.itemPack.BankId.ToLower().Contains("free")) {
				this.freeBadge.SetActive(true);
				this.mobaButton.SetActive(false);
			}
		}
	}
	
	public void OnClick()
	{
		// While the shared LoadingLock is set, clicks do nothing. It is set before either path
		// starts, including the no-coins popup.
		if (Singleton<CurrentGame>.instance.LoadingLock)
			return;
		
		Singleton<CurrentGame>.instance.LoadingLock = true;
		
		// A HEROPack whose BankId contains "free", such as "_Freex", takes the free gacha path
		// when free coins remain. Every other pack buys its BankId as the store SKU.
		if (this.itemPack.Type.Equals("HEROPack") && this.itemPack.BankId.ToLower().Contains("free")) { //free gacha
    		if (Singleton<UserProfileManager>.instance.userProfile.totalFreeGachasCoins > 0) {
    			this.StartCoroutine(FreeGachaCoroutine());
			}
			else {
				string message = Localization.instance.Get("gacha_no_free_coins");
				PopupManager.ShowPopup(StandardPopupDataModel.Ok("Error!", message, () => { }));
			}
		} else {
			this.StartCoroutine(Buy(this.itemPack.BankId, this.itemPack.Id));
		}
	}
	
	private IEnumerator Buy(string sku, string itemPackId )
	{
		int id = LoadingPopupManager.ShowLoadingPopup(0, SceneRegistry.Scene.LoadingABPopUPScene.ToString());
		bool waiting = true;
		
		// Error and cancel clear waiting at once. Success clears it only inside the buyItem reply,
		// so the popup stays up until the server answers. Each result refreshes any
		// HeroTrainingPointsController labels.
		IAPManager.PurchaseItem(sku, delegate(IAPManager.Result error)
		{
			if (error == IAPManager.Result.Error) {
				waiting = false;
				PopupManager.ShowPopup(StandardPopupDataModel.Ok("Purchase", "We experienced errors during your purchase", () => {}));
				Log.Error("Error in request");
				HeroTrainingPointsController heroPointsController = FindObjectOfType<HeroTrainingPointsController>();
				if (heroPointsController != null) {
					heroPointsController._SetLabels();
				}
			}
			else if (error == IAPManager.Result.Success) {
				Singleton<SessionManager>.instance.buyItem(itemPackId, delegate(ServerUtilities.BuyItemResponse response) {
					waiting = false;
					string BOUGHT_ACPRICE = DataModel.current.ItemPacks[itemPackId].AccPrice.ToString();
					
					Reporting.BuyItemPack(itemPackId, BOUGHT_ACPRICE);
					
					PopupManager.ShowPopup(StandardPopupDataModel.Ok("Purchase!", "Your purchase was successful! Yea!", () => { }));
					
					HeroTrainingPointsController heroPointsController = FindObjectOfType<HeroTrainingPointsController>();
					if (heroPointsController != null) {
						heroPointsController._SetLabels();
					}
				});
				Log.Warning("OK request");
			}
			else {
				waiting = false;
				PopupManager.ShowPopup(StandardPopupDataModel.Ok("Purchase", "Transaction cancelled.", () => {}));
				Log.Warning("Cancel request");
				HeroTrainingPointsController heroPointsController = FindObjectOfType<HeroTrainingPointsController>();
				if (heroPointsController != null) {
					heroPointsController._SetLabels();
				}
			}
		});
		
		// The callbacks write the captured local waiting, and this loop yields a frame at a time
		// until one does.
		while (waiting) {
			yield return 0;
		}
		
		// This runs after every result, so the mobacoin balance is refreshed on error and cancel
		// too.
		Singleton<UserProfileManager>.instance.userProfile.updateUserMobacoins();
		
		LoadingPopupManager.ClearLoadingPopup(id);
	}
	
	private IEnumerator FreeGachaCoroutine() {
		bool waiting = true;
		
		int popupId = LoadingPopupManager.ShowLoadingPopup(0, SceneRegistry.Scene.LoadingPopUPScene.ToString());
		
		string newCardId = string.Empty;
		
		// Only an error-free response stores the card id and ends the wait.
		Singleton<SessionManager>.instance.GachaFree(delegate(ServerUtilities.GachaResponse response) {
			if (response.error != null) {
				Log.Error("response error in MiniGame Start");
				return;
			}
			Log.Debug("response...cardId " + response.cardId);
			newCardId = response.cardId;
			waiting = false;
		});
		
		while (waiting) {
			yield return 0;
		}
		
		// The card is looked up in ownedHeroCards by the returned id. A bundle id above zero loads
		// its prefab before the results scene opens.
		if (Singleton<UserProfileManager>.instance.userProfile.ownedHeroCards[newCardId].assetBundleId > 0) {			
			yield return StartCoroutine(GetEntityPrefabFromAssetBundle(Singleton<UserProfileManager>.instance.userProfile.ownedHeroCards[newCardId].assetName, Singleton<UserProfileManager>.instance.userProfile.ownedHeroCards[newCardId].assetBundleId));
		}

		LoadingPopupManager.ClearLoadingPopup(popupId);
		
		PopupManager.DestroyPopup(PopupManager.CurrentPopupDM);
		
		SceneTransitionManager.PushToScene(SceneRegistry.Scene.GachaResultsScene, new GachaResultsController.Model{cardId = newCardId});
	}
	
	/// <summary>
	/// Fetches the bundle by id and stores the named prefab in heroesPrefabs under that id. The
	/// coroutine ends once the callback has run.
	/// </summary>
	public IEnumerator GetEntityPrefabFromAssetBundle(string assetName,int assetBundleId) {
		bool waiting = true;
		string error = null;
		
		AssetBundle assetBundle;
		Singleton<AssetBundleManager>.instance.GetAssetBundle(assetBundleId, delegate(string err, AssetBundle ab, AssetBundleDataModel m)
		{
			assetBundle = ab;
			error = err;			
			
			// An error string or a null bundle ends the wait with nothing stored.
			if (error != null || assetBundle == null) {
				Log.Error("asset bundle load error " + error);
				waiting = false;
				return;
			}
			
			GameObject assetLoaded = assetBundle.Load(assetName, typeof(GameObject)) as GameObject;
			// An entry already in heroesPrefabs for this bundle id is replaced.
			Singleton<CurrentGame>.instance.heroesPrefabs[assetBundleId] = assetLoaded;
			
			waiting = false;
		});
		
		while (waiting) {
				yield return 0;
		}
	}
}
