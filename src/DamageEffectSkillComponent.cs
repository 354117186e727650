/*
 * Applies the skill's flat amount as damage to enemy targets from the scope list, skipping
 * princesses. The camera shakes for every non-princess target, whether it is an enemy or not.
 */
using System.Collections.Generic;

// Aplica dano em todas as entidades afetadas pelo escopo.


public sealed class DamageEffectSkillComponent : EffectSkillComponent {
	public override void ExcecuteScopeTarget(Entity e) {

		if(e is PrincessEntity) {
			return;
		}
		float damage = 0f;
		damage = skill.datamodel.Amount.Value;
		
		
		if (e is EnemyEntity) {		
			(e as EnemyEntity).ApplyDamage(damage);
		}
		DisposableSingleton<Director>.instance.cameraShaker.Activate ();

		
		base.ExcecuteScopeTarget(e);
	}

	public override List<Entity> getTargetList() {
		return skill.scope.entityList;
	}
}
