/*
 * Sets an enemy's speedFactor to the status value while the status lasts and restores the earlier
 * factor on destroy. Init checks that the target is an EnemyEntity. Excecute applies the speed and
 * schedules its own GameObject's destruction after the amount's Duration.
 */
using UnityEngine;

public class DashEffectStatusComponent : EffectStatusComponent
{
	protected EnemyEntity enemyEntity;
	float previousSpeedFactor;

    public override void Init()
    {
        base.Init();
		if(!(characterEntity is EnemyEntity))
		{
			Log.Error("TRIED TO EXCECUTE DASH STATUS IN A NON ENEMY CHARACTERENTITY");
			return;
		}
		
		enemyEntity = characterEntity as EnemyEntity;
    }

    public override void Excecute()
    {
		ApplySpeed();
        Destroy(gameObject, status.definition.amountDefinition.Duration);
    }

    protected override void OnDestroy()
    {
		UnApplySpeed();
    }

	protected void ApplySpeed()
	{
		previousSpeedFactor = enemyEntity.speedFactor;
		enemyEntity.speedFactor = status.definition.amountDefinition.Value;
	}
	
	protected void UnApplySpeed()
	{
		enemyEntity.speedFactor = previousSpeedFactor;
	}
}
