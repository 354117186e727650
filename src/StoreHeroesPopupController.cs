/*
 * Lists hero packs in a scrollable popup, with a locally built free gacha pack as row 0 and each
 * row configured by ApPackItemController.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class StoreHeroesPopupController : PopupController {
	public GameObject StoreHeroesPopup;
	
	public ScrollableList itemHeroScrollableList;
	private ItemPack freeIp;
	private List<ItemPack> filteredItemPacks = new List<ItemPack>();
	
	protected IEnumerator Start()
	{
		// The free pack is added first, so it is always row 0.
		this.filteredItemPacks.Add(generateFreeGachaItemPack());
		
		foreach (ItemPack ip in DataModel.current.ItemPacks.Values)
		{
			if (ip.Type.Equals("HEROPack")) {
				this.filteredItemPacks.Add(ip);
			}
		}
		this.itemHeroScrollableList.SetConfigureInstanceDelegate(new Action<Transform, int>(this.ConfigureItem));
		this.itemHeroScrollableList.ReloadData(this.filteredItemPacks.Count);
		this.itemHeroScrollableList.GotoRow(0, false);
		yield break;
	}
	
	public void ConfigureItem(Transform t, int index)
	{
		ItemPack ip = this.filteredItemPacks[index];
		ApPackItemController ctrl = t.GetComponent<ApPackItemController>();
		ctrl.Configure(ip);
	}
	
	private ItemPack generateFreeGachaItemPack() {
		// Built once and cached in freeIp. BankId "_Freex" makes Configure show "Free" as the coin
		// text. Together with Type HEROPack, it sends clicks down the free gacha path.
		if (freeIp == null) {
			freeIp = new ItemPack();
			freeIp.Id = "free";
			freeIp.BankId = "_Freex";
			freeIp.Description = "Free Gacha D";
			freeIp.Name = "Free Gacha N";
			freeIp.Type = "HEROPack";
		}
		return freeIp;
	}
	
	public void NextScene() {
		Singleton<AudioManager>.instance.playSoundFromStringKey("redBackButton");
		// Plays the back sound, then closes the popup.
		Close();
	}
	
	private void GeneratePreviews() {
	}
}
