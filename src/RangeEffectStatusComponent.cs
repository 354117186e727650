/*
 * Status effect with empty hooks; it changes nothing and lives only for the base lifetime.
 */
using UnityEngine;

public class RangeEffectStatusComponent : EffectStatusComponent
{
    float previousSpeedFactor;

    public override void Excecute()
    {
    }

    protected override void OnDestroy()
    {
    }
}
