/*
 * Holds one skill, built from a data model as three components on the same GameObject: an effect
 * that does the work, a trigger that decides when, and a scope that chooses targets. Init, called
 * once executerEntity is set, attaches each component from its data model type and links it back
 * to this Skill. A type with no case leaves that component null.
 */
using UnityEngine;

public sealed class Skill : MonoBehaviour {

	public SkillDataModel datamodel;

	public Entity executerEntity;

	public EffectSkillComponent effect;
	public TriggerSkillComponent trigger;
	public ScopeSkillComponent scope;

	public bool isActive = true;

	/// <summary>
	/// datamodel must be stored first, because every attach step switches on it.
	/// </summary>
	public void Init(SkillDataModel a_datamodel) {
		
		datamodel = a_datamodel;

		effect = AttachEffectComponent ();
		trigger = AttachTriggerComponent ();
		scope = AttachScopeComponent ();
	}

	EffectSkillComponent AttachEffectComponent() {
		EffectSkillComponent effect = null;

		switch (datamodel.Effect.Type) {
		case SkillEffectDataModelType.HEAL:
			effect = gameObject.AddComponent<HealEffectSkillComponent>();
			break;
		case SkillEffectDataModelType.ATTACK:
			effect = gameObject.AddComponent<AttackEffectSkillComponent>();
			break;
		case SkillEffectDataModelType.APPLYSTATUS:
			effect = gameObject.AddComponent<ApplyStatusEffectSkillComponent>();
			break;
		case SkillEffectDataModelType.DAMAGE:
			effect = gameObject.AddComponent<DamageEffectSkillComponent>();
			break;
		case SkillEffectDataModelType.KNOCKBACK:
			effect = gameObject.AddComponent<KnockbackEffectSkillComponent>();
			break;
		}
		
		// An unknown effect type adds no component and returns null before Init.
		if (effect == null)
			return null;

		effect.skill = this;
		effect.Init ();

		return effect;
	}

	TriggerSkillComponent AttachTriggerComponent() {
		TriggerSkillComponent trigger = null;

		// Unlike effect and scope, skill is set inside each case; the shared null check below
		// still skips Init for an unknown type.
		switch (datamodel.Trigger.Type) {
		case SkillTriggerDataModelType.ONHIT:
			trigger = gameObject.AddComponent<OnHitTriggerSkillComponent>();
			trigger.skill = this;
			break;
		case SkillTriggerDataModelType.TIMEBASED:
			trigger = gameObject.AddComponent<TimeBasedTriggerSkillComponent>();
			trigger.skill = this;
			break;
		case SkillTriggerDataModelType.HPBASED:
			trigger = gameObject.AddComponent<HpBasedTriggerSkillComponent>();
			trigger.skill = this;
			break;
		case SkillTriggerDataModelType.PLAYERACTIVATED:
			trigger = gameObject.AddComponent<PlayerActivatedTriggerSkillComponent>();
			trigger.skill = this;
			break;
		}
		
		if (trigger == null)
			return null;
		
		trigger.Init ();

		return trigger;
	}

	ScopeSkillComponent AttachScopeComponent() {
		ScopeSkillComponent scope = null;

		// SPLASH and RAY map to subclasses of LastScopeSkillComponent.
		switch (datamodel.Scope.Type) {
		case SkillScopeDataModelType.RANGE:
			scope = gameObject.AddComponent<RangeScopeSkillComponent>();
			break;
		case SkillScopeDataModelType.LAST:
			scope = gameObject.AddComponent<LastScopeSkillComponent>();
			break;
		case SkillScopeDataModelType.SPLASH:
			scope = gameObject.AddComponent<SplashScopeSkillComponent>();
			break;
		case SkillScopeDataModelType.SELF:
			scope = gameObject.AddComponent<SelfScopeSkillComponent>();
			break;
		case SkillScopeDataModelType.WEAKEST:
			scope = gameObject.AddComponent<WeakestScopeSkillComponent>();
			break;
		case SkillScopeDataModelType.RAY:
			// RAY uses the single-target line scope, which works only with a player-activated
			// trigger.
			scope = gameObject.AddComponent<SingleTargetLineScopeSkillComponent>();
			break;
		case SkillScopeDataModelType.TARGET:
			scope = gameObject.AddComponent<TargetScopeSkillComponent>();
			break;
		case SkillScopeDataModelType.BEAM:
			scope = gameObject.AddComponent<BeamScopeSkillComponent>();
			break;
		case SkillScopeDataModelType.CHAIN:
			scope = gameObject.AddComponent<ChainScopeSkillComponent>();
			break;
		}
		
		if (scope == null)
			return null;

		scope.skill = this;
		scope.Init ();

		return scope;
	}

	/// <summary>
	/// Sound path that triggers turn into an audio clip when the skill fires.
	/// </summary>
	public string getSoundString(){
		return datamodel.SoundEffect;
	}
}
