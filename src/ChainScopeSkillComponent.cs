/*
 * Scope that builds a chain of targets. The first link is a rival taken from the caster's range
 * detector. Each later hop goes to the first candidate within the data model's radius of the last
 * link, for up to Scope.Jumps hops. Candidates come from EntityFactory.characters, filtered by
 * team according to which effect component the skill carries. The chain stops early when no
 * candidate is within range or none remain.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ChainScopeSkillComponent : ScopeSkillComponent {
	public override List<Entity> entityList {
		get {
			List<Entity> finalEntityList = new List<Entity>();
			List<Entity> comparationEntityList = new List<Entity>();

			
			int jumps = skill.datamodel.Scope.Jumps;
			// Zero or negative jumps or radius log an error and return an empty chain.
			if (jumps <= 0) {
				Log.Error("value of jumps has to be > 0");
				return finalEntityList;
			}
			float range = skill.datamodel.Scope.Value;
			if (range <= 0) {
				Log.Error("value of radius has to be > 0");
				return finalEntityList;
			}

			foreach (Entity curEntity in DisposableSingleton<EntityFactory>.instance.characters) {
				// Attack and knockback chain through rivals, heal chains through allies, and
				// status effects pick rivals or allies by status type. Any other effect leaves the
				// candidate list empty, so the chain holds only its first link.
				if (skill.effect is AttackEffectSkillComponent || skill.effect is KnockbackEffectSkillComponent) {
					if (curEntity != null && curEntity.team != skill.executerEntity.team && curEntity.team != Entity.TEAM.NEUTRAL) {
						comparationEntityList.Add(curEntity);
					}
				} else if (skill.effect is HealEffectSkillComponent) {
					if (curEntity != null && curEntity.team == skill.executerEntity.team) {
						comparationEntityList.Add(curEntity);
					}
				} else if (skill.effect is ApplyStatusEffectSkillComponent) {
					statusEffectType type = 
						DataModel.current.Statuses[skill.datamodel.Effect.Value].Effect.Type;
					if (      type == statusEffectType.DOT 
					          || type == statusEffectType.FROZEN
					          || type == statusEffectType.SLOW
					          || type == statusEffectType.STUN) {
						if (curEntity != null && curEntity.team != skill.executerEntity.team && curEntity.team != Entity.TEAM.NEUTRAL) {
							comparationEntityList.Add(curEntity);
						}
					} else {
						if (type == statusEffectType.ATTACK
						    || type == statusEffectType.DASH
						    || type == statusEffectType.FRENZY
						    || type == statusEffectType.RANGE
						    || type == statusEffectType.HOT) {
							if (curEntity != null && curEntity.team == skill.executerEntity.team) {
								comparationEntityList.Add(curEntity);
							}
						}
					}
				}
			}

			// The first link is the first living, non-neutral rival in range. NPC and NPCEnemy
			// casters never get one, so their chain stays empty.
			CharacterEntity ex = skill.executerEntity as CharacterEntity;
			foreach (Entity curEntity in ex.rangeDetector.entitiesInRange) {
				CharacterEntity ce = curEntity as CharacterEntity;
				if (ce == null || ce.deadFlag) {
					continue;
				}
				if (curEntity.team != Entity.TEAM.NEUTRAL && curEntity.team != skill.executerEntity.team && !(ex is NPCEnemyEntity) && !(ex is NPCEntity)) {
					finalEntityList.Add(curEntity);
					comparationEntityList.Remove(curEntity);
					break;
				}
			}

			if (finalEntityList.Count <= 0) {
				return finalEntityList;
			}

			// Each pass removes the last link from the candidates, then takes the first candidate
			// in list order (not the nearest) within range on the x-z plane. For example, with
			// radius 3, last link at (0,0) and candidates (5,0) then (2,2), the point (2,2) at
			// about 2.83 is chosen. Neutral, NPC and NPCEnemy candidates are skipped.
			bool found = true;
			while(jumps > 0) {
				if(!found) {
					return finalEntityList;
				}
				found = false;
				comparationEntityList.Remove(finalEntityList[finalEntityList.Count - 1]);
				if(comparationEntityList.Count == 0) {
					return finalEntityList;
				}
				foreach (Entity curEntity in comparationEntityList) {
					if(curEntity == null) {
						continue;
					}

					if (curEntity.team == Entity.TEAM.NEUTRAL || ( curEntity is NPCEnemyEntity) || (curEntity is NPCEntity)) {
						continue;
					}
					if(Vector2.Distance(new Vector2(curEntity.transform.position.x, curEntity.transform.position.z), new Vector2(finalEntityList[finalEntityList.Count - 1].transform.position.x, finalEntityList[finalEntityList.Count - 1].transform.position.z)) <= range){
						finalEntityList.Add(curEntity);
						jumps -= 1;
						found = true;
						break;
					}
				}
			}

			return finalEntityList;
		}
	}
}
