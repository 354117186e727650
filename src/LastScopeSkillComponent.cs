/*
 * Scope that yields at most one target. With an on-hit trigger it is the entity that trigger
 * recorded. With a time-based trigger on a character caster it is the first living, non-neutral
 * rival in range. Any other case gives an empty list.
 */
using System.Collections.Generic;
using UnityEngine;

public class LastScopeSkillComponent : ScopeSkillComponent
{
	public override List<Entity> entityList {
		get {
			List<Entity> list = new List<Entity>();

			if (skill.trigger is OnHitTriggerSkillComponent) {
				list.Add((skill.trigger as OnHitTriggerSkillComponent).target);
			} else if (skill.trigger is TimeBasedTriggerSkillComponent && skill.executerEntity is CharacterEntity) {
				CharacterEntity ex = skill.executerEntity as CharacterEntity;
				foreach (Entity curEntity in ex.rangeDetector.entitiesInRange) {
					CharacterEntity ce = curEntity as CharacterEntity;
					if (ce == null || ce.deadFlag) {
						continue;
					}
					if (curEntity.team != Entity.TEAM.NEUTRAL && curEntity.team != skill.executerEntity.team && !(ex is NPCEnemyEntity) && !(ex is NPCEntity)) {
						list.Add(curEntity);
						return list;
					}
				}
				// The first pass never matches for NPC or NPCEnemy casters. This pass drops that
				// check and gives them the same first living rival.
				foreach (Entity curEntity in ex.rangeDetector.entitiesInRange) {
					CharacterEntity ce = curEntity as CharacterEntity;
					if (ce == null || ce.deadFlag) {
						continue;
					}
					if (curEntity.team != Entity.TEAM.NEUTRAL && curEntity.team != skill.executerEntity.team) {
						list.Add(curEntity);
						return list;
					}
				}
			}
		
			
			return list;
		}
	}
}
