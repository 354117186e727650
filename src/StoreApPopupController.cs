/*
 * Lists every APPack item pack in a scrollable popup, one ApPackItemController row each.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class StoreApPopupController : PopupController
{
	public ScrollableList itemPackScrollableList;
	private List<ItemPack> filteredItemPacks = new List<ItemPack>();
	
	public override void Awake()
	{
		base.Awake();
	}
	
	protected IEnumerator Start()
	{
		this.itemPackScrollableList.gameObject.GetComponent<Camera>().depth = 20f;
		
		foreach (ItemPack ip in DataModel.current.ItemPacks.Values)
		{
			// Packs are kept in the dictionary's enumeration order.
			if (ip.Type.Equals("APPack")) {
				this.filteredItemPacks.Add(ip);
			}
		}
		// The delegate is set before ReloadData, which sizes the list by filteredItemPacks. Each
		// row is then configured by its index.
		this.itemPackScrollableList.SetConfigureInstanceDelegate(new Action<Transform, int>(this.ConfigureItem));
		this.itemPackScrollableList.ReloadData(this.filteredItemPacks.Count);
		this.itemPackScrollableList.GotoRow(0, false);
		yield break;
	}
	
	public void ConfigureItem(Transform t, int index)
	{
		ItemPack ip = this.filteredItemPacks[index];
		ApPackItemController ctrl = t.GetComponent<ApPackItemController>();
		ctrl.Configure(ip);
	}
	
	public override void OnBackButton()
	{
		Singleton<AudioManager>.instance.playSoundFromStringKey("redBackButton");
		// The button sound plays before the base back handling.
		base.OnBackButton();
	}
}
