/*
 * Lets an enemy that reaches the princess damage her and then remove itself.
 */
using UnityEngine;
using System.Collections;

/// Suicide attack. Attack the princess, deals damage and dies
public class ReachGoalAction : InteractAction
{
	public override IEnumerator ExecuteCoroutine(CharacterEntity target)
	{
		if (target == null)
		{
			yield break;
		}
		if (CanInteract(target))
		{
			target.ApplyDamage((executioner as EnemyEntity).AttackDamageToPrincess, executioner);
		}
		// The enemy only dies here if the princess survived the hit, and is flagged as
		// self-destroyed.
		if (target is PrincessEntity)
		{
			if (target.currentHp > 0)
			{
				if (executioner is EnemyEntity)
				{
					(executioner as EnemyEntity).wasSelfDestroyed = true;
				}
				executioner.OnDead(false);
			}
		}
	}
	
	public override bool CanInteract(CharacterEntity target)
	{
		if (!base.CanInteract(target))
		{
			return false;
		}
		if (target.team == executioner.team)
		{
			return false;
		}
		if (!(target is PrincessEntity))
		{
			return false;
		}
		if (target.team == Entity.TEAM.NEUTRAL || executioner.team == Entity.TEAM.NEUTRAL)
		{
			return false;
		}
		// Squared distances avoid a square root: with TILE_SIZE 1 the limit is 1.1 squared, 1.21,
		// so the enemy must be within 1.1 tiles.
		float dist = 1.1f * Grid.TILE_SIZE;
		if ((executioner.position2D - target.position2D).sqrMagnitude > dist*dist)
		{
			return false;
		}
		return true;
	}
}
