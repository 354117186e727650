/*
 * Deals damage to rival, non-neutral, non-princess character targets, then shakes the camera. The
 * amount comes from the skill data model, either as a flat value or as a multiple of the caster's
 * attack damage.
 */
using System.Collections.Generic;
using UnityEngine;

// Aplica dano em todas as entidades afetadas pelo escopo.

public sealed class AttackEffectSkillComponent : EffectSkillComponent {
	public override void ExcecuteScopeTarget(Entity e) {
		// Same-team, neutral and princess targets stop here. Other entities reach the base call,
		// but only characters take damage.
		if (skill.executerEntity.team == e.team) {
			return;
		}
		if(e.team == Entity.TEAM.NEUTRAL) {
			return;
		}
		if(e is PrincessEntity) {
			return;
		}
		if(e is CharacterEntity) {
			ExcecuteScopeTarget(e as CharacterEntity);
		}
		base.ExcecuteScopeTarget(e);
	}

	private void ExcecuteScopeTarget(CharacterEntity characterEntity) {
		// QUANTITY uses the value as is. PERCENTAGE multiplies the caster's attackDamage, e.g. 40
		// × 0.5 = 20. An InteractiveEntity caster deals the flat value instead.
		float damage = 0f;
		if (skill.executerEntity is CharacterEntity) {
			if (skill.datamodel.Amount.Type == SkillAmountDataModelType.QUANTITY) {
				damage = skill.datamodel.Amount.Value;
			} else if (skill.datamodel.Amount.Type == SkillAmountDataModelType.PERCENTAGE) {
				if(!(skill.executerEntity is CharacterEntity)) {
					Log.Error("Attack effect skill component is only for CharacterEntities");
					return;
				}
				CharacterEntity characterEntity2 = skill.executerEntity as CharacterEntity;
				damage = characterEntity2.attackDamage * skill.datamodel.Amount.Value;
			}  else {
				Log.Warning("WARNING: AMOUNT DEFINITION TYPE IS WAS SET TO NONE, NO VALUE CALCULATED");
			}
			if (skill.executerEntity is TowerEntity) {
				damage *= (skill.executerEntity as TowerEntity).skillPower;

			}

			characterEntity.ApplyDamage(damage, skill.executerEntity as CharacterEntity);
		} else if (skill.executerEntity is InteractiveEntity) {
			damage = skill.datamodel.Amount.Value;
			characterEntity.ApplyDamage(damage, skill.executerEntity as InteractiveEntity);
		}
		// The camera shakes on every call that reaches this line, including when neither caster
		// branch dealt damage.
		DisposableSingleton<Director>.instance.cameraShaker.Activate ();
	}
	

	public override List<Entity> getTargetList() {
		return skill.scope.rivalTeamList(skill.executerEntity.team);
	}
}
