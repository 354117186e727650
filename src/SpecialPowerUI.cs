/*
 * Builds a row of spell buttons once the level is ready, one per active spell, and can refresh
 * their definitions from the user profile.
 */
using System.Collections.Generic;
using System.Collections;

using UnityEngine;

public class SpecialPowerUI : DisposableSingleton<SpecialPowerUI>
{
	public GameObject specialPowerButtonPrefab;
	public List<GameObject> spells = new List<GameObject>();
	List<SpecialPowerButtonBehaviour> buttons = new List<SpecialPowerButtonBehaviour>();
	
	public IEnumerator Init()
	{
		while (!DisposableSingleton<Level>.instance.readyToStart)
		{
			yield return 0;
		}
		foreach (SpecialPowerDefinition def in DisposableSingleton<Level>.instance.activeSpells)
		{
			AddButton (def);
		}
	}
	
	public void SetDefinitionsAfterPurchace()
	{
		foreach (GameObject spellButton in spells)
		{
			SpecialPowerButtonBehaviour spellScript = spellButton.GetComponent<SpecialPowerButtonBehaviour>();
			string id = spellScript.def.id;
			// Reassigning def reruns the button's setter, so a purchase updates the quantity label
			// and draggability.
			spellScript.def = Singleton<UserProfileManager>.instance.userProfile.spells [id];
		}
	}
	
	private void AddButton(SpecialPowerDefinition def)
	{
		// Each new button sits at the origin and earlier ones move 100 units left: with three
		// spells they end at -200, -100 and 0.
		foreach (SpecialPowerButtonBehaviour obj in buttons) {
			obj.transform.localPosition += Vector3.left * 100;
		}
		GameObject newSpell = Instantiate(specialPowerButtonPrefab, Vector3.zero, Quaternion.identity) as GameObject;
		newSpell.transform.parent = transform;
		newSpell.transform.localPosition = Vector3.zero;
		newSpell.transform.localScale = Vector3.one;
		
		SpecialPowerButtonBehaviour newSpellScript = newSpell.GetComponent<SpecialPowerButtonBehaviour>();
		newSpellScript.def = def;
		buttons.Add (newSpellScript);
		spells.Add (newSpell);
	}
	
	void Tutorial22()
	{
		Debug.Log("dragged");
	}
	
}
