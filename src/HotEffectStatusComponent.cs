/*
 * Heals a character in equal ticks over the status duration, working like the damage-over-time
 * effect with the sign flipped. Excecute checks duration and ticks, computes the total heal and a
 * negative per-tick delta, and starts a coroutine. Each interval the coroutine raises currentHp by
 * that amount until the end time, playing a damage particle when the definition has one.
 */
using UnityEngine;
using System.Collections;

public class HotEffectStatusComponent : EffectStatusComponent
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

		// Amount types other than QUANTITY and PERCENTAGE leave the total at 0, so the ticks
		// change nothing.
		float statusAmount = 0f;
		if(status.definition.amountDefinition.Type == statusAmountType.QUANTITY)
		{
			statusAmount = status.definition.amountDefinition.Value;
		}else if(status.definition.amountDefinition.Type == statusAmountType.PERCENTAGE)
		{
			statusAmount = status.definition.amountDefinition.Value * status.applier.attackDamage;
		}
        
        // The delta is negated so that subtracting it in the loop adds HP. Example: a 20 heal over
        // 4 ticks gives -5, and currentHp - (-5) adds 5.
        float deltaDamage = -statusAmount / ticks;
        float deltaTime = duration / ticks;
        
        StartCoroutine(ApplyDamageOverTime(deltaDamage, deltaTime));
    }
    
    
    IEnumerator ApplyDamageOverTime(float deltaDamage, float deltaTime)
    {
        bool playDmgParticles = true;

        // This if prevents errors if a status doesn't have a the Particle definition on it. (E.G. A self created status.)
        if (status.definition == null || status.definition.assetDefinition == null)
        {
            playDmgParticles = false;
        }
        else 
        {
            playDmgParticles = !string.IsNullOrEmpty(status.definition.assetDefinition.DamagePrefab);
        }

        // endTime was fixed from the MiniGameRealTime clock when Excecute ran, so the loop ends by
        // elapsed time.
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

            Log.Debug("<color=magenta>HOT applied to {0}, healing {1}</color>", characterEntity, -deltaDamage);
            
            // Healing goes straight through setCurrentHP rather than ApplyDamage, tagged with the
            // NORMAL_ATTACK origin.
            characterEntity.setCurrentHP(characterEntity.currentHp - deltaDamage, CharacterEntity.HP_MODIFY_ORIGIN.NORMAL_ATTACK);
            
            yield return StartCoroutine(MiniGameRealTime.instance.wait(deltaTime));
        }
        Destroy(gameObject, status.definition.amountDefinition.Value);
    }
}
