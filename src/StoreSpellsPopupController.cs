/*
 * Lists the store's spell packs in a scrollable popup and keeps the coin balance label current.
 * Start copies the packs whose Type is "Spell" into filteredItemPacks and hands the list the count
 * and the ConfigureItem delegate. Each list row is then configured by its index into that filtered
 * list. Back also unpauses a paused minigame.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using MiniJSON;

public class StoreSpellsPopupController : PopupController

{
	[SerializeField] public ScrollableList itemPackScrollableList;
	[SerializeField] public UILabel MobaCoins;

	List<ItemPack> filteredItemPacks = new List<ItemPack>();

  public override void Awake()
  {
    base.Awake();
  }

	protected IEnumerator Start()
	{
        MobaCoins.text = "...";
        // The balance shows "..." until the polling coroutine's first pass; it then refreshes
        // every second while the popup's coroutines run.
        StartCoroutine(getCurrentBalance());
        // A camera depth of 20 decides the list camera's draw order relative to other cameras.
        this.itemPackScrollableList.gameObject.GetComponent<Camera>().depth = 20;

		foreach (ItemPack itemPack in DataModel.current.ItemPacks.Values)
		{
			if(itemPack.Type.Equals("Spell"))
			{
				filteredItemPacks.Add(itemPack);
			}
		}

		this.itemPackScrollableList.SetConfigureInstanceDelegate(ConfigureItem);
		this.itemPackScrollableList.ReloadData(filteredItemPacks.Count);
		this.itemPackScrollableList.GotoRow (0, false);
		yield break;
	}

    private IEnumerator getCurrentBalance()
    {
        while (true)
        {
            MobaCoins.text = Singleton<UserProfileManager>.instance.userProfile.userMobacoins.ToString();
            yield return new WaitForSeconds(1);
        }
    }

	public void ConfigureItem(Transform t, int index)
	{
		// The index is a position in filteredItemPacks, not in the full ItemPacks dictionary.
		ItemPack itemPack = filteredItemPacks[index];

        SpellPackItemController spellPackItemController = t.GetComponent<SpellPackItemController>();
        spellPackItemController.Configure(itemPack);
	}

	public override void OnBackButton()
	{
        Singleton<AudioManager>.instance.playSoundFromStringKey("redBackButton");
		// The minigame instance may be absent, hence the null check before clearing its pause.
		if(DisposableSingleton<MinigameManager>.instance != null && DisposableSingleton<MinigameManager>.instance.isPaused)
		{
            DisposableSingleton<MinigameManager>.instance.isPaused = false;
		}
		base.OnBackButton();
	}
	
}
