/*
 * Incapacitates an enemy or tower for the status duration. For an enemy, Excecute saves and zeroes
 * speedFactor, sets a temporary attack speed factor of 0 and plays the incapacitated animation; a
 * tower only plays the animation. A coroutine waits out the duration, restores the enemy's values,
 * plays idle and destroys the GameObject. OnDestroy then plays run and restores the enemy's values
 * again, which also covers destruction before the wait ends.
 */
using UnityEngine;
using System.Collections;

public class StunEffectStatusComponent : EffectStatusComponent
{
    float previousSpeedFactor;

    public override void Excecute()
    {
        if(!(characterEntity is EnemyEntity) && !(characterEntity is TowerEntity))
		{
			Log.Error("TRIED TO EXCECUTE STUN STATUS IN A NON ENEMY & NON TOWER CHARACTERENTITY:{0}", characterEntity);
			return;
		}

        if (characterEntity is EnemyEntity)
        {
            var entity = characterEntity as EnemyEntity;

            previousSpeedFactor = entity.speedFactor;
            entity.speedFactor = 0f;

            entity.setAndUseTemporalAttackSpeedFactor(0f);

            entity.characterAssetController.PlayAnimation(CharacterAssetController.AnimationId.incapacitated);
        }
        else if (characterEntity is TowerEntity)
        {
            var entity = characterEntity as TowerEntity;
            entity.characterAssetController.PlayAnimation(CharacterAssetController.AnimationId.incapacitated);
        }

        StartCoroutine(waitCoroutine(status.definition.duration, characterEntity));
    }

    protected override void OnDestroy()
    {
		characterEntity.characterAssetController.PlayAnimation(CharacterAssetController.AnimationId.run);

        var enemy = characterEntity as EnemyEntity;
        if (enemy != null)
        {
            enemy.removeTemporalAttackSpeedFactor();
            enemy.speedFactor = previousSpeedFactor;
        }
    }

    public IEnumerator waitCoroutine(float waitTime, Entity characterEntity)
	{
		// WaitForSeconds follows Unity's scaled time, so a lower timeScale lengthens the stun.
		yield return new WaitForSeconds(waitTime);
		
		if(characterEntity is EnemyEntity)
		{
			var entity = characterEntity as EnemyEntity;
			
			entity.speedFactor = previousSpeedFactor;
			entity.removeTemporalAttackSpeedFactor();

			
			entity.characterAssetController.PlayAnimation(CharacterAssetController.AnimationId.idle);
			
		}else if(characterEntity is TowerEntity)
		{
			var entity = characterEntity as TowerEntity;

			entity.characterAssetController.PlayAnimation(CharacterAssetController.AnimationId.idle);
		}

		Destroy(gameObject);
	}
}
