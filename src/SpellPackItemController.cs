/*
 * Fills a spell pack store row and runs its purchase along the same free gacha and store paths as
 * the AP pack row. Configure also shows the first content item's banner, sprite and amount.
 * Purchase results refresh SpecialPowerUI when an instance exists.
 */
using UnityEngine;
using System.Collections;
using System;

public class SpellPackItemController : MonoBehaviour
{
	public UILabel title;
	public UILabel description;
	public UILabel coins;
	
	public UILabel freeCoins;
	public GameObject freeBadge;
	public GameObject mobaButton;
	
	private ItemPack itemPack;
	
	public UITexture banner;
	public UISprite spellSprite;
	public UILabel amount;
	
	public void Configure(ItemPack _itemPack)
	{
		this.itemPack = _itemPack;
		this.title.text = this.itemPack.Name;
		this.description.text = this.itemPack.Description;
		char delimiter = '_';
		char delimiter2 = 'x';
		// Same parse as the AP row. For example, "spell_20x" gives Substring(6, 8-5-1), which is
		// "20".
		this.coins.text = this.itemPack.BankId.Substring(this.itemPack.BankId.IndexOf(delimiter) + 1, (this.itemPack.BankId.IndexOf(delimiter2) - this.itemPack.BankId.IndexOf(delimiter)) - 1);
		
		// Contents needs at least one entry. Its item's SpriteName serves both as the Resources
		// path of the banner material and as the sprite name.
		string material = DataModel.current.Items[itemPack.Contents[0].Id].SpriteName;
		banner.material = Resources.Load(material, typeof(Material)) as Material;
		
		spellSprite.spriteName = DataModel.current.Items[itemPack.Contents[0].Id].SpriteName;
		// An Amount of 3 shows "x3".
		amount.text = "x" + itemPack.Contents[0].Amount.ToString();
		if (this.itemPack.Id == "free") {
			// For the "free" pack this label shows the profile's gachas count.
			this.freeCoins.text = Singleton<UserProfileManager>.instance.userProfile.gachas.ToString();
		}
		// The free badge replaces the paid button when BankId contains "free" in any letter case.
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
		// There is no LoadingLock check here, so each click starts a coroutine.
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
		
		// Error and cancel end the wait at once, while success waits for the server's buyItem
		// reply.
		IAPManager.PurchaseItem(sku, delegate(IAPManager.Result error)
		{
			if (error == IAPManager.Result.Error) {
				waiting = false;
				PopupManager.ShowPopup(StandardPopupDataModel.Ok("Purchase", "We experienced errors during your purchase", () => {}));
				Log.Error("Error in request");
				if (DisposableSingleton<SpecialPowerUI>.instance != null) {
					DisposableSingleton<SpecialPowerUI>.instance.SetDefinitionsAfterPurchace();
				}
			}
			else if (error == IAPManager.Result.Success) {
				Singleton<SessionManager>.instance.buyItem(itemPackId, delegate(ServerUtilities.BuyItemResponse response) {
					waiting = false;
					string BOUGHT_ACPRICE = DataModel.current.ItemPacks[itemPackId].AccPrice.ToString();
					
					Reporting.BuyItemPack(itemPackId, BOUGHT_ACPRICE);
					PopupManager.ShowPopup(StandardPopupDataModel.Ok("Purchase!", "Your purchase was successful! Yea!", () => { }));
					
					if (DisposableSingleton<SpecialPowerUI>.instance != null) {
						DisposableSingleton<SpecialPowerUI>.instance.SetDefinitionsAfterPurchace();
					}
				});
				Log.Warning("OK request");
			}
			else {
				waiting = false;
				PopupManager.ShowPopup(StandardPopupDataModel.Ok("Purchase", "Transaction cancelled.", () => {}));
				Log.Warning("Cancel request");
				if (DisposableSingleton<SpecialPowerUI>.instance != null) {
					DisposableSingleton<SpecialPowerUI>.instance.SetDefinitionsAfterPurchace();
				}
			}
		});
		
		// Polls once per frame until a callback clears waiting.
		while (waiting) {
			yield return 0;
		}
		
		// This runs after every result, success or not.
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
		
		// A bundle id above zero loads the card's prefab before the results scene is pushed.
		if (Singleton<UserProfileManager>.instance.userProfile.ownedHeroCards[newCardId].assetBundleId > 0) {			
			yield return StartCoroutine(GetEntityPrefabFromAssetBundle(Singleton<UserProfileManager>.instance.userProfile.ownedHeroCards[newCardId].assetName, Singleton<UserProfileManager>.instance.userProfile.ownedHeroCards[newCardId].assetBundleId));
		}

		LoadingPopupManager.ClearLoadingPopup(popupId);
		
		PopupManager.DestroyPopup(PopupManager.CurrentPopupDM);
		
		SceneTransitionManager.PushToScene(SceneRegistry.Scene.GachaResultsScene, new GachaResultsController.Model{cardId = newCardId});
	}

	/// <summary>
	/// Stores the prefab only when a bundle arrives. The wait ends either way, and the error string
	/// isn't logged.
	/// </summary>
	public IEnumerator GetEntityPrefabFromAssetBundle(string assetName,int assetBundleId) {
		bool waiting = true;
		string error = null;
		
		AssetBundle assetBundle;
		Singleton<AssetBundleManager>.instance.GetAssetBundle(assetBundleId, delegate(string err, AssetBundle ab, AssetBundleDataModel m)
		{
			assetBundle = ab;
			error = err;			
			
			if (assetBundle != null) {
				GameObject assetLoaded = assetBundle.Load(assetName, typeof(GameObject)) as GameObject;
				// Replaces any prefab already stored under the bundle id in heroesPrefabs.
				Singleton<CurrentGame>.instance.heroesPrefabs[assetBundleId] = assetLoaded;
			}
			
			waiting = false;
		});
		
		while (waiting) {
				yield return 0;
		}
	}
}
