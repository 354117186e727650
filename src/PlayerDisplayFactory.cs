/*
 * Builds the floating UI over characters. CreatePlayerDisplay makes one PlayerDisplay per
 * character under the shared container, starts its listening, and attaches an HP bar plus, for
 * enemies, a skill timer. AddPlayerDisplayItem instantiates the prefab picked by item type under a
 * display, links both sides and records it. Every created display is kept in a list.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerDisplayFactory : DisposableSingleton<PlayerDisplayFactory> {
	
	public Transform playerDisplayContainer;
	
	public GameObject HpPlayerDisplayPrefab;
	public GameObject CooldownPlayerDisplayPrefab;
	public GameObject DamagePlayerDisplayPrefab;
	public GameObject CoinAmountPlayerDisplayPrefab;
	public GameObject CoinAwardFeedbackDisplayPrefab;
	
	public GameObject MissDisplayPrefab;
	public GameObject BlockedDisplayPrefab;
	public GameObject CriticalDisplayPrefab;
	public GameObject WeakDisplayPrefab;
	
	List<PlayerDisplay> playerDisplayList = new List<PlayerDisplay>();
	
	/// <summary>
	/// Maps each item type to its prefab field. DEBUG and any other value get null.
	/// </summary>
	private GameObject GetPrefab(PlayerDisplayItem.TYPES type) {
		switch (type){
			case PlayerDisplayItem.TYPES.HPBAR 			: return HpPlayerDisplayPrefab;
			case PlayerDisplayItem.TYPES.SKILLTIMER 		: return CooldownPlayerDisplayPrefab;
			case PlayerDisplayItem.TYPES.MODIFIED_HP 	: return DamagePlayerDisplayPrefab;
			case PlayerDisplayItem.TYPES.COINAMOUNT	: return CoinAmountPlayerDisplayPrefab;
			case PlayerDisplayItem.TYPES.COINAWARD		: return CoinAwardFeedbackDisplayPrefab;
			case PlayerDisplayItem.TYPES.CHANCES_MISS 	: return MissDisplayPrefab;
			case PlayerDisplayItem.TYPES.CHANCES_BLOCKED : return BlockedDisplayPrefab;
			case PlayerDisplayItem.TYPES.CHANCES_CRITICAL: return CriticalDisplayPrefab;
			case PlayerDisplayItem.TYPES.CHANCES_WEAK 	: return WeakDisplayPrefab;
		}
		return null;
	}
	
	public PlayerDisplay CreatePlayerDisplay(CharacterEntity ce)
	{
		// The name embeds the character's name in square brackets.
		GameObject go = new GameObject(string.Format("playerdisplay [{0}]", ce.name));
		go.transform.parent = playerDisplayContainer;
		go.transform.localScale = Vector3.one;
		// Resetting local scale and position puts the display at the container's origin with no
		// inherited offset.
		go.transform.localPosition = Vector3.zero;
		
		var pd = go.AddComponent<PlayerDisplay>();
		pd.target = ce;
		pd.Listen();
		
		AddPlayerDisplayItem(pd, PlayerDisplayItem.TYPES.HPBAR);
        if (ce.team == Entity.TEAM.ENEMY)
        {
            AddPlayerDisplayItem(pd, PlayerDisplayItem.TYPES.SKILLTIMER);
        }
		
		// Links the character back to its display before storing the display.
		ce.playerDisplay = pd;
		playerDisplayList.Add(pd);
		
		return pd;
	}
	
	public PlayerDisplayItem AddPlayerDisplayItem(PlayerDisplay pd, PlayerDisplayItem.TYPES type)
	{
		// The prefab must carry a PlayerDisplayItem component.
		var go = (GameObject)GameObject.Instantiate(GetPrefab(type));
		go.transform.parent = pd.transform;
		go.transform.localScale = Vector3.one;
		go.transform.localPosition = Vector3.zero;
		
		PlayerDisplayItem pdi = go.GetComponent<PlayerDisplayItem>();
		// Set right after instantiation, before the new item's Start runs, so items such as the HP
		// bar can reach their display and its target.
		pdi.playerDisplay = pd;
		
		pd.items.Add(pdi);
		
		return pdi;
	}
}
