/*
 * Knocks enemy targets back along their path by the integer in the effect value, damages them and
 * shakes the camera. A coroutine multiplies the enemy's speed tenfold until its path index
 * changes, then restores the speed and clears inKnockBack. While that flag is set, a second
 * knockback is refused.
 */
using System.Collections.Generic;
using System.Collections;

// Aplica dano em todas as entidades afetadas pelo escopo.

public sealed class KnockbackEffectSkillComponent : EffectSkillComponent {
    public override void ExcecuteScopeTarget(Entity e) {
		// Team value 0, NEUTRAL and princesses are skipped. Only entities that are both
		// CharacterEntity and EnemyEntity are knocked back.
		if ((int)e.team == 0) {
			return;
		}
		if(e.team == Entity.TEAM.NEUTRAL) {
			return;
		}
		if (e is PrincessEntity) {
			return;
		}
        if (e is CharacterEntity && e is EnemyEntity) {
             ExcecuteScopeTarget(e as CharacterEntity);
        }
        base.ExcecuteScopeTarget(e);
    }

    void ExcecuteScopeTarget(CharacterEntity characterEntity) {
    	if((characterEntity as EnemyEntity).inKnockBack) {
    		return;
    	}
    	if(characterEntity is PrincessEntity) {
    		return;
    	}
        (characterEntity as EnemyEntity).inKnockBack = true;
    	// int.Parse throws on a non-numeric effect value. A negative value is logged but still
    	// passed on.
    	int knockBack = int.Parse(skill.datamodel.Effect.Value);
		if (knockBack < 0) {
			Log.Error("value of knockback has to be > 0");
		}
    	characterEntity.goBackInPath(knockBack);
		// PERCENTAGE scales the caster's attackDamage, e.g. 50 × 0.4 = 20. QUANTITY uses the value
		// directly, and any other type deals no damage.
		if (skill.datamodel.Amount.Type == SkillAmountDataModelType.PERCENTAGE) {
			characterEntity.ApplyDamage((skill.executerEntity as CharacterEntity).attackDamage * skill.datamodel.Amount.Value, skill.executerEntity);
		} else if (skill.datamodel.Amount.Type == SkillAmountDataModelType.QUANTITY) {
			characterEntity.ApplyDamage(skill.datamodel.Amount.Value, skill.executerEntity);
		} else {
			Log.Error("Skill amount type not defined. It has to be percentage or quentity.");
		}

        StartCoroutine(knockBackCoroutine(characterEntity));
		DisposableSingleton<Director>.instance.cameraShaker.Activate ();
    }

    IEnumerator knockBackCoroutine(CharacterEntity en) {
		EnemyEntity e = en as EnemyEntity;
        // Waits frame by frame until getPathNumber differs from its starting value, then restores
        // the saved speed factor.
        int previousPathIndex = e.getPathNumber();
        float previousSpdFactor = e.speedFactor;
        e.speedFactor *= 10f;
        while (e.getPathNumber() == previousPathIndex) {
            yield return 0;
        }
        e.speedFactor = previousSpdFactor;
		e.inKnockBack = false;
		e.UpdateTargetPoint();
    }

	public override List<Entity> getTargetList() {
		return skill.scope.rivalTeamList(skill.executerEntity.team);
	}
}
