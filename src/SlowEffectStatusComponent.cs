/*
 * Slows an enemy while the status lasts. PERCENTAGE multiplies speedFactor by the value and
 * OnDestroy divides it back out, so overlapping percentage slows can end in any order. QUANTITY
 * saves the current factor, sets speedFactor to the value and restores the saved factor on
 * destroy.
 */
using UnityEngine;

public class SlowEffectStatusComponent : EffectStatusComponent
{
    float previousSpeedFactor;

    public override void Excecute()
    {
        // Example: a speed of 1.0 with value 0.5 becomes 0.5, and dividing by 0.5 later returns it
        // to 1.0.
        if(status.definition.amountDefinition.Type == statusAmountType.PERCENTAGE)
        {
            (characterEntity as EnemyEntity).speedFactor *= status.definition.amountDefinition.Value;
        }else if(status.definition.amountDefinition.Type == statusAmountType.QUANTITY)
        {
			previousSpeedFactor = (characterEntity as EnemyEntity).speedFactor;
            (characterEntity as EnemyEntity).speedFactor = status.definition.amountDefinition.Value;
        }else
        {
			Log.Error("ERROR: SLOW AMOUNT TYPE NOT DEFINED IN ENTITY:{0}", characterEntity);
        }
        base.Excecute();
    }

    protected override void OnDestroy()
    {
        if (status.definition.amountDefinition.Type == statusAmountType.PERCENTAGE)
        {
			(characterEntity as EnemyEntity).speedFactor /= status.definition.amountDefinition.Value;
        }else if(status.definition.amountDefinition.Type == statusAmountType.QUANTITY)
        {
			(characterEntity as EnemyEntity).speedFactor = previousSpeedFactor;
        }else
        {
			Log.Error("ERROR: (ON DESTROY) SLOW AMOUNT TYPE NOT DEFINED IN ENTITY:{0}", characterEntity);
        }
    }
}
