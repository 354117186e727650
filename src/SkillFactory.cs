/*
 * Builds skills for characters and interactive entities by adding a Skill to the entity's skills
 * object. The executer is set before Init, so Init and the attached components can read it.
 */
using UnityEngine;

public class SkillFactory : DisposableSingleton<SkillFactory> {

	public void CreateSkill(CharacterEntity c) {
		ConfigureSkill (c).Init (c.characterDefinition.skillDataModel);
	}

	public void CreateSkill(CharacterEntity c, SkillDataModel datamodel) {
		ConfigureSkill (c).Init(datamodel);
	}

	Skill ConfigureSkill(CharacterEntity c) {
		Skill skill = c.skills.AddComponent<Skill>();
		skill.executerEntity = c;

		return skill;
	}

	public void CreateSkill(InteractiveEntity c) {
		ConfigureSkill (c).Init (c._definition.skillDataModel);
	}
	
	Skill ConfigureSkill(InteractiveEntity c) {
		Skill skill = c.skills.AddComponent<Skill>();
		skill.executerEntity = c;
		
		return skill;
	}

}
