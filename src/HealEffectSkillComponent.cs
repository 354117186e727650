/*
 * Heals same-team, non-neutral, non-princess character targets by an amount from the skill data
 * model, either flat or a fraction of a reference hp. When a tower caster heals a tower, the heal
 * is also reported to the achievements listener. getTargetList aims at the caster's team.
 */
using System.Collections.Generic;

/// <summary>
/// ESTA COMPONENTE CURA TODAS AS ENTIDADES AFETADAS PELO ESCOPO
/// </summary>

public sealed class HealEffectSkillComponent : EffectSkillComponent {
	public override void ExcecuteScopeTarget(Entity e) {
		if(!(e is CharacterEntity)) {
			return;
		}
		if(e is PrincessEntity) {
			return;
		}
		if(skill.executerEntity.team != e.team || e.team == Entity.TEAM.NEUTRAL) {
			return;
		}
		CharacterEntity characterEntity = e as CharacterEntity;
		float value = 0f;
		// QUANTITY adds the value. PERCENTAGE scales the target's hp (OTHER) or the caster's hp
		// (SELF), e.g. hp 200 × 0.1 adds 20. Any other reference leaves the value at 0.
		if (skill.datamodel.Amount.Type == SkillAmountDataModelType.QUANTITY) {
			value = skill.datamodel.Amount.Value;
		} else if (skill.datamodel.Amount.Type == SkillAmountDataModelType.PERCENTAGE) {
			if(skill.datamodel.Amount.Reference == SkillAmountDataModelReference.OTHER) {
				value = characterEntity.hp * skill.datamodel.Amount.Value;
			}else if(skill.datamodel.Amount.Reference == SkillAmountDataModelReference.SELF) {
				if(!(skill.executerEntity is CharacterEntity)) {
					Log.Error("Heal Effect skill component is only for CharacterEntities");
					return;
				}
				CharacterEntity characterEntity2 = skill.executerEntity as CharacterEntity;
				value = characterEntity2.hp * skill.datamodel.Amount.Value;
			}
		}  else {
			Log.Warning("WARNING: AMOUNT DEFINITION TYPE IS WAS SET TO NONE, NO VALUE CALCULATED");
		}

		// A caster defined as a tower that heals a TowerEntity stacks one healAmount event tagged
		// with the tower template, region and level ids.
		if (skill.executerEntity.entityDefinition is TowerEntityDefinition && e is TowerEntity) {
			Dictionary<string,int> healAmountUsed = new Dictionary<string, int> ();
			//se for tower vai contabilizar os n de cura realidzado com uma skill.
			TowerEntityDefinition tower = (TowerEntityDefinition) skill.executerEntity.entityDefinition; 
			healAmountUsed.Add(InformationAchievementElement.distinctiveElement.healAmount.ToString(), 1);
			StackEventAchievement achi = new StackEventAchievement(tower.templateId,InformationAchievementElement.posibleTargetType.hero.ToString(),Singleton<CurrentGame>.instance.currentRegionDefinition.id,DisposableSingleton<Level>.instance.getLevelId(),healAmountUsed);
			Singleton<AchievementsListener>.instance.AddEventAchievementTostack(achi);
		}
		// The heal is written through setCurrentHP tagged as HEALING_SKILL, and this method
		// applies no upper cap.
		characterEntity.setCurrentHP(characterEntity.currentHp + value, CharacterEntity.HP_MODIFY_ORIGIN.HEALING_SKILL);
	
		base.ExcecuteScopeTarget(e);
    }
    public override List<Entity> getTargetList() {
        return skill.scope.sameTeamList(skill.executerEntity.team);
    }
}
