/*
 * Fires a skill on a timer. Update counts real time up to the cooldown and fires only when a
 * target exists. Otherwise it freezes the count and flags the character as ready until a target
 * appears.
 */
using UnityEngine;

public sealed class TimeBasedTriggerSkillComponent : TriggerSkillComponent {

	private float cooldown;
	private float timePassed;

	private bool waitingForTarget;

	public CharacterEntity	target;

	public override void Init() {
		base.Init ();
		// Towers take the cooldown from their definition; all others take it from Trigger.Value.
		if (skill.executerEntity is TowerEntity)
			cooldown = (skill.executerEntity as TowerEntity).towerEntityDefinition.skillTimer;
		else
			cooldown = skill.datamodel.Trigger.Value;
	}

	public void Update() {
		if (skill.executerEntity is CharacterEntity) {
			if ((skill.executerEntity as CharacterEntity).deadFlag || (skill.executerEntity as CharacterEntity).isOnPreviewMode)
				return;
		}

		if (!waitingForTarget)
			timePassed += Singleton<MiniGameRealTime>.instance.deltaTime;

		if (timePassed >= cooldown) {
			if (skill.executerEntity is CharacterEntity && (skill.executerEntity as CharacterEntity).isBusy)
				return;
			
			// The effect's own target list wins; the scope list is used only when that is null.
			if ((skill.effect.getTargetList() ?? skill.scope.entityList).Count > 0) {				
				timePassed = 0;
				waitingForTarget = false;

				if (skill.executerEntity is CharacterEntity) {
					(skill.executerEntity as CharacterEntity).skillReady = false;
					(skill.executerEntity as CharacterEntity).resetSkillCooldown();
				}

				Trigger();
			}
			else if (!waitingForTarget) {
				waitingForTarget = true;

				if (skill.executerEntity is CharacterEntity) {
					(skill.executerEntity as CharacterEntity).skillReady = true;
				}
			}
		}
	}

	public void Execute(CharacterEntity a_target) {
		target = a_target;

		Trigger ();
	}
}
