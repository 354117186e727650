/*
 * Creates special powers from their definitions. It records the power's id in the minigame's
 * used-spells list and instantiates the definition's prefab as a child of the factory at its
 * origin. It sets def on the SpecialPower component before calling Init, so Init can read def.
 */
using UnityEngine;

public class SpecialPowerFactory : DisposableSingleton<SpecialPowerFactory>
{
    public SpecialPower CreateSpecialPower (SpecialPowerDefinition def)
    {
        MinigameManager.instance.spells_used.Add(def.id);
        var specialPowerObj = (GameObject)GameObject.Instantiate(def.prefab, Vector3.zero, Quaternion.identity);
		specialPowerObj.transform.parent = transform;
        specialPowerObj.transform.localPosition = Vector3.zero;

        var specialPower = specialPowerObj.GetComponent<SpecialPower>();
        specialPower.def = def;
        specialPower.Init();

        return specialPower;
    }
}
