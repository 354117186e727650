/*
 * Raises or sets a character's attack while a status lasts and undoes it when the component is
 * destroyed. Excecute records the current attackFactor and then takes one of two paths. PERCENTAGE
 * multiplies the factor by the status value. QUANTITY zeroes the factor and writes the value into
 * attackAddition. Excecute also plays the damage particle for the status duration when one is
 * named. OnDestroy reverses whichever branch ran.
 */
using UnityEngine;

public class AttackEffectStatusComponent : EffectStatusComponent
{
    float previousFactor;

    public override void Excecute()
    {
		// Saved for OnDestroy. A PERCENTAGE status divides its value back out so overlapping
		// statuses can end in any order; QUANTITY restores the factor it captured.
		previousFactor = characterEntity.attackFactor;

        if(status.definition.amountDefinition.Type == statusAmountType.PERCENTAGE)
        {
			// Example: a factor of 1.0 with value 1.5 becomes 1.5, and a second 1.5 status on top
			// gives 2.25.
			characterEntity.attackFactor = status.definition.amountDefinition.Value * previousFactor;
        }else if(status.definition.amountDefinition.Type == statusAmountType.QUANTITY)
        {
			characterEntity.attackFactor = 0f;
			characterEntity.attackAddition = status.definition.amountDefinition.Value;
        }else
        {
			Log.Error("ERROR: ATTACK AMOUNT TYPE NOT DEFINED IN ENTITY:{0}", characterEntity);
        }


        if (!string.IsNullOrEmpty(status.definition.assetDefinition.DamagePrefab))
        {
            status.characterEntity.characterAssetController.PlayParticle(status.definition.assetDefinition.DamagePrefab,
                                                                         status.definition.duration);
        }
    }

    protected override void OnDestroy()
    {
        if (status.definition.amountDefinition.Type == statusAmountType.PERCENTAGE)
        {
			// A zero value cannot be divided back out, so the factor captured in Excecute is put
			// back instead.
			if (status.definition.amountDefinition.Value != 0f)
				characterEntity.attackFactor /= status.definition.amountDefinition.Value;
			else
				characterEntity.attackFactor = previousFactor;
        }else if(status.definition.amountDefinition.Type == statusAmountType.QUANTITY)
        {
			// Undoes the QUANTITY branch: the saved factor returns and the flat addition goes back
			// to 0.
			characterEntity.attackFactor = previousFactor;
			characterEntity.attackAddition = 0f;
        }else
        {
			Log.Error("ERROR: (ON DESTROY) ATTACK AMOUNT TYPE NOT DEFINED IN ENTITY:{0}", characterEntity);
        }
    }
}
