/*
 * Stops an enemy by setting its speedFactor to 0 while the status lasts, and restores the saved
 * factor when the component is destroyed.
 */
using UnityEngine;

public class FrozenEffectStatusComponent : EffectStatusComponent
{
    float previousSpeedFactor;

    public override void Excecute()
    {
        previousSpeedFactor = (characterEntity as EnemyEntity).speedFactor;
        (characterEntity as EnemyEntity).speedFactor = 0f;
    }

    protected override void OnDestroy()
    {
        (characterEntity as EnemyEntity).speedFactor = previousSpeedFactor;
    }
}
