/*
 * Deals a status's damage in equal ticks over its duration, timed by MiniGameRealTime. Excecute
 * checks duration and ticks, works out the total amount and splits it into a per-tick damage and
 * an interval. It then starts a coroutine that applies one tick per interval until the end time.
 * Each tick also plays the damage particle when one is set.
 */
using UnityEngine;
using System.Collections;

public class DotEffectStatusComponent : EffectStatusComponent
{
    float duration;
    float endTime;
    int ticks;
    float acumulatedDmg;

    public override void Excecute()
    {
        duration = status.definition.duration;
        endTime = MiniGameRealTime.instance.time + duration;
        ticks = status.definition.ticks;

        if (duration <= 0f)
        {
            Log.Error("Duration of {0} can't be null, 0 or less than 0. Now it is {1}", status.definition.id, duration);
            return;
        }
        
        if (ticks <= 0)
        {
            Log.Error("ticks of {0} can't be null, 0 or less than 0.Now it is {1}", status.definition.id, ticks);
            return;
        }
		
		// QUANTITY uses the value as the total, and PERCENTAGE scales the applier's attackDamage.
		// Any other type leaves the total at 0, so each tick leaves HP unchanged.
		float statusAmount = 0f;
		if(status.definition.amountDefinition.Type == statusAmountType.QUANTITY)
		{
			statusAmount = status.definition.amountDefinition.Value;
		}else if(status.definition.amountDefinition.Type == statusAmountType.PERCENTAGE)
		{
			statusAmount = status.definition.amountDefinition.Value * status.applier.attackDamage;
		}

        // Example: a total of 30 over 3 s with 6 ticks gives 5 damage every 0.5 s.
        float deltaDamage = statusAmount / ticks;
        float deltaTime = duration / ticks;

        StartCoroutine(ApplyDamageOverTime(deltaDamage, deltaTime));
    }


    IEnumerator ApplyDamageOverTime(float deltaDamage, float deltaTime)
    {
        bool playDmgParticles = 
            !string.IsNullOrEmpty(status.definition.assetDefinition.DamagePrefab);

        // The check runs before each tick, so the first tick lands at once and the rest follow
        // every deltaTime until endTime is reached.
        while (MiniGameRealTime.instance.time < endTime)
        {
			if (playDmgParticles)
			{
				status.characterEntity.characterAssetController.PlayParticle(status.definition.assetDefinition.DamagePrefab,
				                                                             0.1f, 
				                                                             status.characterEntity.characterAssetController.particlesContainer, 
				                                                             true);
			}

			acumulatedDmg += deltaDamage;
			// Positive ticks go through ApplyDamage with the applier as source. Zero or negative
			// ticks are subtracted straight from currentHp, so a negative amount raises it.
			if (deltaDamage > 0f)
			{
				characterEntity.ApplyDamage(deltaDamage, status.applier);
			}
			else
			{
				characterEntity.setCurrentHP(characterEntity.currentHp - deltaDamage, CharacterEntity.HP_MODIFY_ORIGIN.NORMAL_ATTACK);
			}
			
			yield return StartCoroutine(MiniGameRealTime.instance.wait(deltaTime));
        }
        Destroy(gameObject, status.definition.amountDefinition.Value);
    }
}
