/*
 * Drives a scripted enemy whose behaviour comes from its DataModel.NPCEnemies entry. The
 * constructor picks the entity definition from the entry's base monster id, and Configure sets the
 * team, wires each configured trigger to an action and creates the entry's skill. Triggers hook
 * either into Level wave events or into this entity's own events, and OnDead fires its death
 * events before unhooking the same pairs. Until makeNormal is called, Update skips the base
 * behaviour and only targets the first tower in range. Entities with one particular definition id
 * also hide and reappear at random intervals.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class NPCEnemyEntity : EnemyEntity
{

	#region Events
	/// <summary>
	/// Raised by OnDead before the trigger handlers are removed, so handlers bound to ON_DEAD run
	/// once on death.
	/// </summary>
	public event Action OnDeath;
	public event Action onExecuteSkill;
	/// <summary>
	/// Raised from OnDead only for one particular entity definition id.
	/// </summary>
	public event Action onTentacleSlain;
	
	#endregion
	
	#region Private Members

	/// <summary>
	/// While false, the entity acts as a bystander and Update skips the base behaviour; makeNormal
	/// sets it and makeNPC clears it.
	/// </summary>
	private bool isNormal;
	private string id;
	/// <summary>
	/// Key into DataModel.current.NPCEnemies set by Configure; OnDead reads it, so Configure must
	/// run before the entity dies.
	/// </summary>
	string npcId;

	/// <summary>
	/// MiniGameRealTime time at which the next hide/show toggle is due; it starts at 0, so the
	/// first check toggles as soon as the clock passes 0.
	/// </summary>
	int nextTimeBasedSkillTime;
	/// <summary>
	/// Bounds for the random toggle interval, taken from a RANDOM_TIME_BASED trigger's AuxValues;
	/// without such a trigger both stay 0, which gives a zero interval.
	/// </summary>
	int minRandomTimeBasedSkillTime;
	int maxRandomTimeBasedSkillTime;

	/// <summary>
	/// Tells hideOrShow which way to flip next.
	/// </summary>
	bool hidden = false;

	#endregion

	#region Public Methods
	/// <summary>
	/// Only picks the entity definition, from the BaseMonsterId of the NPCEnemies entry for _id;
	/// team, triggers and skill are set later by Configure.
	/// </summary>
	public NPCEnemyEntity(string _id): base()
	{
		this.id = _id;
		string _entityDefId = DataModel.current.NPCEnemies[_id].BaseMonsterId;
		this.entityDefinition = EntityDefinitionFactory.instance.getEnemyEntityDefinition(_entityDefId);
	}

	public void Configure(string _npcId)
	{
		// The Kraken entry gets a tentacle model spawned as a child at this entity's origin,
		// already playing its idle animation.
		if(_npcId.Equals("KrakenNPC")){
			GameObject tentaclePrefab = Resources.Load("Entities/Enemies/m_tentacles/m_tentacles", typeof(GameObject)) as GameObject;
			GameObject tentacle = UnityEngine.Object.Instantiate(tentaclePrefab) as GameObject;
			tentacle.GetComponentInChildren<CharacterAssetController>().PlayAnimation(CharacterAssetController.AnimationId.idle);
			tentacle.transform.parent = this.transform;
			tentacle.transform.localPosition = Vector3.zero;
		}
		this.npcId = _npcId;

		this.playDefaultAnimation();
		// The team is chosen by the enum's name; any other name leaves the team unchanged.
		if(DataModel.current.NPCEnemies[_npcId].Behaviour.Team.ToString() == "PLAYER")
		{
			this.team = TEAM.PLAYER;
		}else if(DataModel.current.NPCEnemies[_npcId].Behaviour.Team.ToString() == "NEUTRAL")
		{
			this.team = TEAM.NEUTRAL;
		}else if(DataModel.current.NPCEnemies[_npcId].Behaviour.Team.ToString() == "ENEMY")
		{
			this.team = TEAM.ENEMY;
		}
		if(DataModel.current.NPCEnemies[_npcId].Behaviour.ActionTriggers.Count > 0)
		{
			foreach (NPCEnemyActionTriggers npcactiontriggers in DataModel.current.NPCEnemies[_npcId].Behaviour.ActionTriggers) 
			{
				// Each trigger/action pair subscribed here is removed again in OnDead with a
				// freshly built delegate, which works because delegates for the same method and
				// target compare equal.
				Action triggerAction = GetNPCTriggerAction(npcactiontriggers.Action);
				SetNPCTriggerEvent(npcactiontriggers.Trigger,triggerAction);

				// This trigger subscribes nothing; its first two aux values become the minimum and
				// maximum toggle interval that Update uses.
				if(npcactiontriggers.Trigger.ToString().Equals("RANDOM_TIME_BASED"))
				{
					this.minRandomTimeBasedSkillTime = npcactiontriggers.AuxValues[0];
					this.maxRandomTimeBasedSkillTime = npcactiontriggers.AuxValues[1];
				}
			}
		}
		if (!String.IsNullOrEmpty(DataModel.current.NPCEnemies[_npcId].SkillId))
		{
			string skillId = DataModel.current.NPCEnemies[_npcId].SkillId;
			SkillDataModel dataModel = null;
			// An id missing from Skills passes null to CreateSkill rather than throwing here.
			if (DataModel.current.Skills.ContainsKey(skillId))
			{
				dataModel = DataModel.current.Skills[skillId];
			}
			SkillFactory.instance.CreateSkill(this, dataModel);
		}
	}
	
	public override void OnDead(bool playDeathAnimation)
	{
		if(this.OnDeath != null)
		{
			this.OnDeath();
		}
		
		if(this.entityDefinition.id == "2001010012")
		{
			if(this.onTentacleSlain != null)
			{
				this.onTentacleSlain();
			}
		}
		
		// Removes the handlers Configure added, so Level wave events stop reaching this dead
		// entity.
		if(DataModel.current.NPCEnemies[this.npcId].Behaviour.ActionTriggers.Count > 0)
		{
			foreach (NPCEnemyActionTriggers npcactiontriggers in DataModel.current.NPCEnemies[this.npcId].Behaviour.ActionTriggers) 
			{
				Action triggerAction = GetNPCTriggerAction(npcactiontriggers.Action);
				UnsetNPCTriggerEvent(npcactiontriggers.Trigger,triggerAction);
			}
		}
		
		// Base death handling runs last, after all events have fired.
		base.OnDead(playDeathAnimation);
	}
	
	/// <summary>
	/// Maps a configured action to a method on this entity or on Level.instance; HIDE_OR_SHOW and
	/// unknown values return null, and adding or removing a null handler leaves an event unchanged.
	/// </summary>
	public Action GetNPCTriggerAction(NPCEnemyActions action)
	{
		Action actionToTrigger = null;
		switch (action)
		{
		case NPCEnemyActions.ATTACK_ANIMATION:
			actionToTrigger = this.playAttackAnimation;
			break;
		case NPCEnemyActions.BECOME_NORMAL:
			actionToTrigger = this.makeNormal;
			break;
		case NPCEnemyActions.HIDE_OR_SHOW:
			break;
		case NPCEnemyActions.STOP_INFINITE_WAVE:
			actionToTrigger = Level.instance.stopInfinite;
			break;
		case NPCEnemyActions.DAMAGE_ANIMATION:
			actionToTrigger = this.playGotHitAnimation;
			break;
		case NPCEnemyActions.SKILL_ANIMATION:
			actionToTrigger = this.playGotHitAnimation;
			break;
		case NPCEnemyActions.DEATH_ANIMATION:
			actionToTrigger = this.playGotHitAnimation;
			break;
		default:
			Log.Error("Action not defined:{0}",action);
			break;
		}
		return actionToTrigger;
	}
	
	/// <summary>
	/// Subscribes the handler to the event the trigger names; RANDOM_TIME_BASED is handled by
	/// Configure and Update instead of an event.
	/// </summary>
	public void SetNPCTriggerEvent(NPCEnemyTriggers trigger, Action eventHandler)
	{
		switch (trigger)
		{
		case NPCEnemyTriggers.WAVE_SPAWNED:
			Level.instance.OnWaveSpawn += eventHandler;
			break;
		case NPCEnemyTriggers.FINAL_WAVE_SPAWNED:
			if(Level.instance != null)
			{
				Level.instance.OnLastWaveSpawn += eventHandler;
			}
			break;
		case NPCEnemyTriggers.RANDOM_TIME_BASED:
			break;
		case NPCEnemyTriggers.ON_DEAD:
			OnDeath += eventHandler;
			break;
		case NPCEnemyTriggers.ON_EXCECUTE_SKILL:
			onExecuteSkill += eventHandler;
			break; 
		case NPCEnemyTriggers.ON_TENTACLE_SLAIN:
			onTentacleSlain += eventHandler;
			break; 
		default:
			Log.Error("Trigger not defined");
			break;
		}
	}
	
	/// <summary>
	/// Mirror of SetNPCTriggerEvent; Level events are skipped when no level instance exists.
	/// </summary>
	public void UnsetNPCTriggerEvent(NPCEnemyTriggers trigger, Action eventHandler)
	{
		switch (trigger)
		{
		case NPCEnemyTriggers.WAVE_SPAWNED:
			if(Level.instance != null)
			{
				Level.instance.OnWaveSpawn -= eventHandler;
			}
			break;
		case NPCEnemyTriggers.FINAL_WAVE_SPAWNED:
			if(Level.instance != null)
			{
				Level.instance.OnLastWaveSpawn -= eventHandler;
			}
			break;
		case NPCEnemyTriggers.RANDOM_TIME_BASED:
			break;
		case NPCEnemyTriggers.ON_DEAD:
			OnDeath -= eventHandler;
			break;
		case NPCEnemyTriggers.ON_EXCECUTE_SKILL:
			onExecuteSkill -= eventHandler;
			break; 
		case NPCEnemyTriggers.ON_TENTACLE_SLAIN:
			onTentacleSlain -= eventHandler;
			break; 
		default:
			Log.Error("Trigger not defined");
			break;
		}
	}

	public void init()
	{
		this.Init();
	}

	/// <summary>
	/// Turns the bystander into a normal enemy, so Update then runs the base behaviour.
	/// </summary>
	public void makeNormal()
	{
		this.isNormal = true;
		this.team = TEAM.ENEMY;
		playDefaultAnimation();
	}

	/// <summary>
	/// Reverses makeNormal, putting the entity back on the neutral team.
	/// </summary>
	public void makeNPC()
	{
		this.isNormal = false;
		this.team = TEAM.NEUTRAL;
	}

	protected override void Update()
	{
		if (this.isNormal) 
		{
			base.Update();

		}
		else
		{
			// Only picks the first TowerEntity in range, giving null if there is none.
			this.targetCharacter = this.rangeDetector.entitiesInRange.Find(c => c is TowerEntity) as TowerEntity;
		}
		if(entityDefinition.id.Equals("2001010012"))
		{
			// The deadline is set a random step between the min and max times after the current
			// time, rounded up to a whole second, e.g. min 5, max 15, value 0.3 gives 8.
			if(nextTimeBasedSkillTime < MiniGameRealTime.instance.time)
			{
				hideOrShow();
				// Random.value can reach 1, so the interval runs from min to max inclusive; the
				// cast truncates toward zero.
				int nextTimeout = (int)(UnityEngine.Random.value * (maxRandomTimeBasedSkillTime - minRandomTimeBasedSkillTime)+minRandomTimeBasedSkillTime);
				nextTimeBasedSkillTime = Mathf.CeilToInt(MiniGameRealTime.instance.time) + nextTimeout;
			}
		}
	}

	public void playDefaultAnimation()
	{
		characterAssetController.PlayAnimation(CharacterAssetController.AnimationId.idle);
	}
	public void playAttackAnimation()
	{
		StartCoroutine(playAttackAnimationCoroutine());
	}

	/// <summary>
	/// Plays the attack animation, then switches to run after one second of scaled game time.
	/// </summary>
	public IEnumerator playAttackAnimationCoroutine()
	{
		characterAssetController.PlayAnimation(CharacterAssetController.AnimationId.attack_middle_1);
		yield return new WaitForSeconds(1f);
		characterAssetController.PlayAnimation(CharacterAssetController.AnimationId.run);
		yield return 0;
	}

	/// <summary>
	/// Caches the first tower in range when no target is held; it may still return null.
	/// </summary>
	public CharacterEntity getTarget()
	{
		if(this.targetCharacter== null)
		{
			this.targetCharacter = this.rangeDetector.entitiesInRange.Find(c => c is TowerEntity) as TowerEntity;
			return this.targetCharacter;
		}
		else
		{
			return this.targetCharacter;
		}
	}

	/// <summary>
	/// Each call flips the state: hiding moves the entity to the neutral team and disables its
	/// skill, and showing restores the enemy team and the skill.
	/// </summary>
	public void hideOrShow()
	{
		if(this.hidden)
		{

			this.hidden = false;
			this.team = TEAM.ENEMY;
			this.StartCoroutine(showCoroutine());
			this.setSkillActive(true);
		}
		else
		{
			this.hidden = true;
			this.team = TEAM.NEUTRAL;
			this.StartCoroutine(hideCoroutine());
			this.setSkillActive(false);
		}
	}

	public void setSkillActive(bool active)
	{
		// Requires the skills object to carry a Skill component.
		this.skills.GetComponent<Skill>().isActive = active;
	}

	/// <summary>
	/// Polls once per frame until the death animation's completion callback clears the flag, then
	/// holds the hidden pose.
	/// </summary>
	public IEnumerator hideCoroutine()
	{
		bool waiting = true;
		this.characterAssetController.PlayAnimation(CharacterAssetController.AnimationId.death, delegate
		                                               {
			waiting = false;
		});
		while(waiting)
		{
			yield return 0;
		}

		this.characterAssetController.PlayAnimation(CharacterAssetController.AnimationId.hidden);
	}

	public IEnumerator showCoroutine()
	{
		this.characterAssetController.PlayAnimation(CharacterAssetController.AnimationId.getin);
		yield return 0;
	}
	
	public void playGotHitAnimation()
	{
		characterAssetController.PlayAnimation(CharacterAssetController.AnimationId.damage);
	}
	
	public void playSkillAnimation()
	{
		characterAssetController.PlayAnimation(CharacterAssetController.AnimationId.attack_middle_1);
	}

	#endregion
	
}
