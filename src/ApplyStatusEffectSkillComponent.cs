/*
 * Skill effect that adds a status to character targets, using the skill's effect value as the
 * status id. It also chooses which team to aim at from that status's effect type. The base
 * Excecute walks the list returned by getTargetList and calls ExcecuteScopeTarget for each entity
 * while the skill is active.
 */
using System.Collections.Generic;

public sealed class ApplyStatusEffectSkillComponent : EffectSkillComponent {
	public override void ExcecuteScopeTarget(Entity e) {
		// Non-characters and princesses are skipped. An effect type other than APPLYSTATUS is only
		// logged, and the status is still added.
		if(!(e is CharacterEntity)) {
			return;
		}
		if(e is PrincessEntity) {
			return;
		}
		if(skill.datamodel.Effect.Type != SkillEffectDataModelType.APPLYSTATUS) {
			Log.Error("SKILL EFFECT COMPONENT IS NO APPLYSTATUS, INSTEAD WAS:{0} in {1}", skill.datamodel.Effect.Type);
		}
		CharacterEntity characterEntity = e as CharacterEntity;
		DisposableSingleton<StatusFactory>.instance.AddStatus(characterEntity, skill.datamodel.Effect.Value, skill.executerEntity);
		base.ExcecuteScopeTarget(e);
	}

	public override List<Entity> getTargetList() {
		// ATTACK, DASH and HOT statuses target the caster's team. DOT, FRENZY, FROZEN, SLOW and
		// STUN target rivals. NONE and RANGE log an error and fall through to the rival list
		// below, as does any type not listed.
		switch(DataModel.current.Statuses[skill.datamodel.Effect.Value].Effect.Type) {
		case statusEffectType.ATTACK:
			return skill.scope.sameTeamList(skill.executerEntity.team);
		case statusEffectType.DASH:
			return skill.scope.sameTeamList(skill.executerEntity.team);
		case statusEffectType.DOT:
			return skill.scope.rivalTeamList(skill.executerEntity.team);
		case statusEffectType.HOT:
			return skill.scope.sameTeamList(skill.executerEntity.team);
		case statusEffectType.FRENZY:
			return skill.scope.rivalTeamList(skill.executerEntity.team);
		case statusEffectType.FROZEN:
			return skill.scope.rivalTeamList(skill.executerEntity.team);
		case statusEffectType.NONE:
			Log.Error("tried to apply status with type NONE");
			break;
		case statusEffectType.RANGE:
			Log.Error("Tried to apply status RANGE, which is not yet implemented");
			break;
		case statusEffectType.SLOW:
			return skill.scope.rivalTeamList(skill.executerEntity.team);
		case statusEffectType.STUN:
			return skill.scope.rivalTeamList(skill.executerEntity.team);
		}
		return skill.scope.rivalTeamList(skill.executerEntity.team);
	}

}
