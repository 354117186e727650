/*
 * Exposes the protected Trigger so a player action can fire the skill.
 */
using UnityEngine;

public sealed class PlayerActivatedTriggerSkillComponent : TriggerSkillComponent {

	public override void Init() {
		base.Init ();
	}

	public void activateSkill() {
		Trigger();
	}
}
