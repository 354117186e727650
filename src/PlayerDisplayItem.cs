/*
 * Base for floating items: TYPES selects the prefab in PlayerDisplayFactory, and playerDisplay is
 * the owning display set there.
 */
using UnityEngine;

public class PlayerDisplayItem : MonoBehaviour {
	
	public enum TYPES {
		HPBAR,
		SKILLTIMER,
		MODIFIED_HP,
		COINAWARD,
		COINAMOUNT,
		
		CHANCES_MISS,
		CHANCES_BLOCKED,
		CHANCES_CRITICAL,
		CHANCES_WEAK,
		
		DEBUG
	}
	
	public PlayerDisplay playerDisplay { get; set; }	
}
