/*
 * Runs one attack against a target: ExecuteCoroutine rolls proc, dodge, block and critical
 * chances, then either fires the on-hit skill trigger or plays the attack animation and calls
 * Attack part way through it. Attack rechecks CanInteract, subtracts block from damage, raises the
 * critical and weak events and hands the damage to the target. executioner is set in the base
 * class Start, so these methods need that to have run.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AttackAction : InteractAction
{
	public enum AttackType
	{
		NONE,
		RANGE,
		MELEE
	}

	public OnHitTriggerSkillComponent trigger;

	public delegate void MissHandler();

	public delegate void BlockHandler(CharacterEntity target);

	public delegate void CriticalHandler(CharacterEntity target);
	
	public delegate void WeakHandler(CharacterEntity target);

	public event MissHandler onMiss;

	public event BlockHandler onBlock;

	public event CriticalHandler onCritical;
	
	public event WeakHandler onWeak;

	/// <summary>
	/// Casts the skill with no rolls: an optional self particle, the attack animation flagged as
	/// special with an empty callback, then the first TriggerSkillComponent found under the skills
	/// object.
	/// </summary>
	public void ForceSkill(CharacterEntity target)
	{
		if (executioner.characterDefinition.skillDataModel.Asset != null && !String.IsNullOrEmpty(executioner.characterDefinition.skillDataModel.Asset.SelfPrefab))
		{
			Singleton<ParticlePool>.instance.GetParticle(executioner.characterDefinition.skillDataModel.Asset.SelfPrefab, executioner.characterAssetController.particlesContainer.transform,false);
		}
		executioner.characterAssetController.PlayAttackAnimation(target, true, false, delegate{}, executioner.characterDefinition.attackDuration);
		executioner.skills.GetComponentInChildren<TriggerSkillComponent>().execute();
	}
	public override IEnumerator ExecuteCoroutine(CharacterEntity target)
	{
		if (executioner.isStunned) yield break;
		if (executioner.skillReady) yield break;
		
		bool isSpecialPower = false;
		if (executioner.characterDefinition.skillDataModel != null && trigger != null && executioner.characterDefinition.skillDataModel.Trigger.Type == SkillTriggerDataModelType.ONHIT)
		{
			if (UnityEngine.Random.value < executioner.characterDefinition.abilityProcChance)
			{
				isSpecialPower = true;
			}
		}
		bool miss = false;
		// Each roll draws its own Random.value in [0, 1], so the outcomes are independent; a
		// chance of 0.25 passes about one call in four.
		if (target.dodgeChange > UnityEngine.Random.value)
		{
			miss = true;
		}
		bool blocked = false;
		if (target.blockChance > UnityEngine.Random.value)
		{
			blocked = true;
			if (onBlock != null)
			{
				onBlock(target);
			}
		}
		bool critical = false;
		if (executioner.criticalHitChance > UnityEngine.Random.value)
		{
			critical = true;
		}
		
		// A proc replaces the whole hit: no animation, damage or miss event, only the trigger and
		// a cooldown reset.
		if (isSpecialPower)
		{
			if (trigger == null)
			{
				Log.Error("needs trigger");
				yield break ;
			}
			trigger.Execute(target);
			
			executioner.resetSkillCooldown();
			yield break ;
		}
				
		bool waiting = true;
		if (!isSpecialPower)
		{
			executioner.characterAssetController.PlayAttackAnimation(target, isSpecialPower, critical, delegate{waiting=false;}, executioner.characterDefinition.attackDuration);
		}
		// The hit lands at half the attack duration, e.g. 0.6 s into a 1.2 s attack, and the
		// coroutine then keeps running until the animation callback clears waiting.
		yield return StartCoroutine(Singleton<MiniGameRealTime>.instance.wait(0.5f * executioner.characterDefinition.attackDuration));
		executioner.PlayAttack1Sound();
		if (miss)
		{
			if (onMiss != null)
			{
				onMiss();
			}
		}
		else
		{
			Attack(target, critical, blocked, isSpecialPower);
		}
		while (waiting)
		{
			yield return 0;
		}
	}

	protected virtual void Attack(CharacterEntity target, bool critical, bool blocked, bool isSpecialPower)
	{
		{
			// Rechecked because the target may have died or left range during the wait before the
			// hit.
			if (!CanInteract(target))
			{
				return;
			}
			if (target.characterAssetController != null && target.characterAssetController.particlesContainer != null)
			{
				executioner.characterAssetController.playDamageParticles(target.characterAssetController.particlesContainer);
			}
			if (critical && onCritical != null)
			{
				onCritical(target);
			}
			float blockAmount = blocked ? target.blockAmount : 0f;
			// Block is subtracted from the base or critical damage and the result is floored at
			// zero: attack 10 against block 4 deals 6, critical 18 against block 20 deals 0.
			float unblockedAttackDamage = (critical ? executioner.criticalDamage : executioner.attackDamage) - blockAmount;

			float finalDamage = (unblockedAttackDamage < 0) ? 0 : unblockedAttackDamage;

            AffinityAttackFactor t_affinityAtkFactors = DataModel.current.AffinityAttackFactors[executioner.characterDefinition.affinityId];
            string t_victimAff = target.characterDefinition.affinityId;
            string t_strAff = string.Empty;
            // Picks the attacker's factor string for the victim's affinity; ids other than "1" to
            // "6" leave it empty. The string is only compared below and does not change
            // finalDamage.
            switch (t_victimAff)
            {
                case "1":
                    t_strAff = t_affinityAtkFactors.VictimAff_1 ;
                    break;
                case "2":
                    t_strAff = t_affinityAtkFactors.VictimAff_2;
                    break;
                case "3":
                    t_strAff = t_affinityAtkFactors.VictimAff_3;
                    break;
                case "4":
                    t_strAff = t_affinityAtkFactors.VictimAff_4;
                    break;
                case "5":
                    t_strAff = t_affinityAtkFactors.VictimAff_5;
                    break;
                case "6":
                    t_strAff = t_affinityAtkFactors.VictimAff_6;
                    break;
            }

            if (t_strAff == "0.75x" && onWeak != null)
            {
                onWeak(target);
            }

			target.ApplyDamage(finalDamage, executioner);
		}
	}
	
	public override bool CanInteract(CharacterEntity target)
	{
		if (!base.CanInteract(target))
		{
			return false;
		}
		// Targets must be on another team, with neither side neutral, not be the princess, and be
		// within the executioner's range.
		if (target.team == executioner.team)
		{
			return false;
		}
		if (target.team == Entity.TEAM.NEUTRAL || executioner.team == Entity.TEAM.NEUTRAL)
		{
			return false;
		}
		if (target is PrincessEntity) // Ignore princess
		{
			return false;
		}
		if (!executioner.IsInRange(target))
		{
			return false;
		}
		return true;
	}
}
