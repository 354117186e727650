/*
 * Targets one main enemy plus every rival entity near it. The main target is the NPC enemy's own
 * target, the on-hit trigger's target, or, for time-based triggers, the first living non-neutral
 * rival in range. A sphere of radius Scope.Value is then swept upward from the target's ground
 * position.
 */
using System.Collections.Generic;
using UnityEngine;

public sealed class SplashScopeSkillComponent : LastScopeSkillComponent
{
	public override List<Entity> entityList {
		get {
			List<Entity> availables = new List<Entity>();

			CharacterEntity target = null;
			if (skill.executerEntity is NPCEnemyEntity)
			{
				target = (skill.executerEntity as NPCEnemyEntity).getTarget();
			}
			else if (skill.executerEntity is CharacterEntity)
			{
                // Any other character trigger returns an empty list at once.
                if (skill.trigger is OnHitTriggerSkillComponent)
				{
                    target = (skill.trigger as OnHitTriggerSkillComponent).target;
				}
                else if (skill.trigger is TimeBasedTriggerSkillComponent)
				{
					foreach (Entity tmp in (skill.executerEntity as CharacterEntity).rangeDetector.entitiesInRange) 
					{
                        if (tmp != null && tmp is CharacterEntity 
                            && !(tmp as CharacterEntity).deadFlag 
                            && tmp.team != Entity.TEAM.NEUTRAL 
                            && tmp.team != skill.executerEntity.team)
						{
							target = (tmp as CharacterEntity);
							break;
						}
					}
				}
				else
				{
					return availables;
				}
			}
			
			if (target == null)
				return availables;

			availables.Add(target);

			Vector3 targetPos = Vector3.Scale(target.mainCollider.transform.position, Vector3.one - Vector3.up);
			RaycastHit[] hits = Physics.SphereCastAll(targetPos, skill.datamodel.Scope.Value, Vector3.up);

			foreach (RaycastHit hit in hits)
			{
				Entity enemy = ColliderListener.GetEntity(hit.collider);
					
				// The main target is already first in the list, so its own hits are skipped.
				if (enemy == target)
					continue;
				
				// Extra targets are filtered by team only.
				if (enemy != null && enemy.team != skill.executerEntity.team && enemy.team != Entity.TEAM.NEUTRAL)
				{
					availables.Add(enemy);
				}
			}
			return availables;
		}
	}
}
