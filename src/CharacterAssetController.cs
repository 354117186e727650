using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Spine;

/// <summary>
/// Character asset controller.
/// This class controls 2d character visualization (sprite sheet animations)
/// </summary>
public class CharacterAssetController : MonoBehaviour
{

	public bool debug;
	public Entity entity;

	// particles
	public Transform particlesContainer;
	public GameObject AttackParticlesHigh;
	public GameObject AttackParticlesMid;
	public GameObject AttackParticlesLow;
	public GameObject criticalAttackParticles;
	public GameObject fallParticles;
	public GameObject incapacitatedParticles;
	public GameObject deathParticles;
	public GameObject upgradeHeroParticles;
	public GameObject proyectileParticles;
	public GameObject damageParticles;
	public float proyectileSpeed;

	private GameObject knockOutParticles;
	private bool isKnockOutParticle;

	public string particlesId {
		get {
			if (entity is TowerEntity) {
				return ((TowerEntityDefinition)((TowerEntity)entity).entityDefinition).towerTemplate.particlesId;
			} 
			if (entity is EnemyEntity) {
				return DataModel.current.Enemies [((EnemyEntityDefinition)((EnemyEntity)entity).entityDefinition).templateId].ParticlesId;
			}
			return string.Empty;
		}
	}

	/// <summary>
	/// An enum with the different particle types
	/// </summary>
	public  enum ParticleType
	{
		AttackParticlesHigh,
		AttackParticlesMid,
		AttackParticlesLow,
		criticalAttackParticles,
		fallParticles,
		incapacitatedParticles,
		deathParticles,
		upgradeHeroParticles,
		proyectileParticles,
		damageParticles

	}

	/// <summary>
	/// An enum with the existing animations
	/// </summary>
	public enum AnimationId {
		NONE,
		attack_lower_1,
		attack_upper_1,
		attack_middle_1,
		special_ability,
		idle,
		incapacitated,
		run,
		death,
		drag,
		attack,
		hidden,
		getin,
		damage,
		sa_in,
		sa_go,
		sa_attack,
		sa_back
	}


	/// <summary>
	/// Shared by all instances and filled once by the first Awake; any instance that plays before
	/// some Awake has run will fail on a null dictionary.
	/// </summary>
	public static Dictionary<AnimationId, AnimationInfo> animationsInfo = null;

	[HideInInspector]
	private AnimationId currentAnimationId;

	public AnimationId defaultAnimation = AnimationId.idle;

	private SkeletonAnimation _skeletonAnimation;
	public SkeletonAnimation skeletonAnimation {
		get {
			if (_skeletonAnimation == null) {
				_skeletonAnimation = GetComponentInChildren<SkeletonAnimation> ();
				if (_skeletonAnimation == null) {
					Log.Error ("ERROR: ASSET WITHOUT AN SKELETONANIMATION!");
				}
				return _skeletonAnimation;
			} else {
				return _skeletonAnimation;
			}
		}
		set {
			_skeletonAnimation = value;
		}
	}

	/// <summary>
	/// Passed as desiredAttackDuration to keep the clip's own speed instead of stretching it.
	/// </summary>
	private const float SKIP_DESIRED_ANIM_DURATION = -1.0f;

	public class AnimationInfo
	{
		public int priority;
		public bool doesLoop;
		public bool playIdleAfter;
	}

	public void Awake()
	{
		if (animationsInfo == null) 
		{
			animationsInfo = new	Dictionary<AnimationId, AnimationInfo>();

			animationsInfo.Add(AnimationId.NONE, 				new AnimationInfo { playIdleAfter = true });

			animationsInfo.Add(AnimationId.attack_lower_1, 		new AnimationInfo { priority = 3, 	playIdleAfter = true });
			animationsInfo.Add(AnimationId.attack_middle_1, 		new AnimationInfo { priority = 3,  	playIdleAfter = true });
			animationsInfo.Add(AnimationId.attack_upper_1, 		new AnimationInfo { priority = 3, 	playIdleAfter = true });
			animationsInfo.Add(AnimationId.special_ability, 		new AnimationInfo { priority = 4, 	playIdleAfter = true });

			animationsInfo.Add(AnimationId.idle, 				new AnimationInfo { doesLoop = true, priority = 1, playIdleAfter = true });
			animationsInfo.Add(AnimationId.run, 				new AnimationInfo { doesLoop = true, priority = 2 , playIdleAfter = true });
			animationsInfo.Add(AnimationId.death, 				new AnimationInfo { priority = 5, 	playIdleAfter = true });
			animationsInfo.Add(AnimationId.incapacitated, 		new AnimationInfo { priority = 5 });
			animationsInfo.Add(AnimationId.drag, 				new AnimationInfo { doesLoop = true, priority = 6,  playIdleAfter = true });
			animationsInfo.Add(AnimationId.attack, 					new AnimationInfo { priority = 2, 	playIdleAfter = true });
			animationsInfo.Add(AnimationId.hidden, 				new AnimationInfo { doesLoop = true, priority = 3 });
			animationsInfo.Add(AnimationId.getin, 				new AnimationInfo { priority = 5, 	playIdleAfter = true });

			animationsInfo.Add(AnimationId.sa_in, 				new AnimationInfo { priority = 2 });
			animationsInfo.Add(AnimationId.sa_go, 				new AnimationInfo { priority = 3 });
			animationsInfo.Add(AnimationId.sa_attack, 			new AnimationInfo { priority = 4 });
			animationsInfo.Add(AnimationId.sa_back, 				new AnimationInfo { priority = 5, 	playIdleAfter = true });
		}
	}

	public void Start()
	{
		if (entity != null)
		{
			// Enemies default to running unless debug is set; NPC enemies are then forced back to
			// idle, so this order matters.
			if (!debug && entity.team == Entity.TEAM.ENEMY) defaultAnimation = AnimationId.run;

			if (entity is NPCEnemyEntity)
			{
				defaultAnimation = AnimationId.idle;
			}
		}
	}

	/// <summary>
	/// Plays an attackAnimation relative to the target position
	/// Can not be blocked
	/// </summary>
	/// <param name="target">CharacterEntity...used as an argument in GetAttackAnimation()</param>
	/// <param name="cb">System Calback</param>
	/// <param name="desiredAttackDuration">Necessary to know when particles should apper</param>
	public void PlayAttackAnimation(CharacterEntity target, bool isSpecial, bool isCritical, System.Action cb, float desiredAttackDuration)
	{
		PlayAttackAnimation(GetAttackAnimation(target, isSpecial), isSpecial, isCritical, cb, desiredAttackDuration);
		return;
	}

	/// <summary>
	/// Plays an attack animation
	/// Can not be blocked
	/// </summary>
	/// <param name="animId">Anim identifier.</param>
	/// <param name="cb">System Calback</param>
	public void PlayAttackAnimation(AnimationId animId, bool isSpecial, bool isCritical, Action cb, float desiredAttackDuration)
	{
		float timeScale = 1f;
		bool isSkipDesiredAnimDurationEnabled = false;

		if (desiredAttackDuration == SKIP_DESIRED_ANIM_DURATION)
		{
			isSkipDesiredAnimDurationEnabled = true;
		}

		if (desiredAttackDuration != 0 && !isSkipDesiredAnimDurationEnabled)
		{
			// Speeds the clip to fit the requested time. Example: a 1.2 s clip with
			// desiredAttackDuration 0.6 gives timeScale 2. Zero is excluded to avoid dividing by
			// zero.
			timeScale = GetAnimationDuration(animId) / desiredAttackDuration;
		}


		// Special attacks play no particles here, only the animation below.
		if (isSpecial)
		{
		} else {
			if (isCritical)
			{
				if (DataModel.current.EntityParticles.ContainsKey(particlesId) && DataModel.current.EntityParticles[particlesId].Particles.ContainsKey((int)ParticleType.criticalAttackParticles))
				{
					PlayParticle(DataModel.current.EntityParticles[particlesId].Particles[(int)ParticleType.criticalAttackParticles].ParticleId, desiredAttackDuration );
				}
				else Log.Warning("ParticlesId or Particle key not found");

			}
			else
			{
				if (animId == AnimationId.attack_lower_1)
				{
					if (DataModel.current.EntityParticles.ContainsKey(particlesId) && DataModel.current.EntityParticles[particlesId].Particles.ContainsKey((int)ParticleType.AttackParticlesLow))
					{
						PlayParticle(DataModel.current.EntityParticles[particlesId].Particles[(int)ParticleType.AttackParticlesLow].ParticleId, desiredAttackDuration );
					}
					else Log.Warning("ParticlesId or Particle key not found");
				}
				else if (animId == AnimationId.attack_middle_1)
				{
					if (DataModel.current.EntityParticles.ContainsKey(particlesId) && DataModel.current.EntityParticles[particlesId].Particles.ContainsKey((int)ParticleType.AttackParticlesMid))
					{
						PlayParticle(DataModel.current.EntityParticles[particlesId].Particles[(int)ParticleType.AttackParticlesMid].ParticleId, desiredAttackDuration );
					}
					else Log.Warning("ParticlesId or Particle key not found");
				}
				else if (animId == AnimationId.attack_upper_1)
				{
					if (DataModel.current.EntityParticles.ContainsKey(particlesId) && DataModel.current.EntityParticles[particlesId].Particles.ContainsKey((int)ParticleType.AttackParticlesHigh))
					{
						PlayParticle(DataModel.current.EntityParticles[particlesId].Particles[(int)ParticleType.AttackParticlesHigh].ParticleId, desiredAttackDuration);
					}
					else Log.Warning("ParticlesId or Particle key not found");
				}
				else
				{
					Log.Warning("Recieved and id that is no known attack");
				}
			}
		}
		// The particle is started before the animation, even if the priority check then rejects
		// the animation.
		PlayAnimation(animId, cb, timeScale);
		
	}

	/// <summary>
	/// Plays an incapacitated animation
	/// Should NOT be considered unblockable
	/// Movement should NOT be blocked
	/// </summary>
	public void playIncapacitatedAnimation(AnimationId animId)
	{
		if (DataModel.current.EntityParticles.ContainsKey(particlesId) && DataModel.current.EntityParticles[particlesId].Particles.ContainsKey((int)ParticleType.fallParticles))
		{
			PlayParticle(DataModel.current.EntityParticles[particlesId].Particles[(int)ParticleType.fallParticles].ParticleId, 1.0f);
		}
		else Log.Warning("ParticlesId or Particle key not found");

		// Marks the next particle handed to PlayParticle as the knock-out effect so
		// stopKnockOutParticles can remove it; it must be set after the fall particle and before
		// the incapacitated one.
		isKnockOutParticle = true;
		if (DataModel.current.EntityParticles.ContainsKey(particlesId) && DataModel.current.EntityParticles[particlesId].Particles.ContainsKey((int)ParticleType.incapacitatedParticles))
		{
			PlayParticle(DataModel.current.EntityParticles[particlesId].Particles[(int)ParticleType.incapacitatedParticles].ParticleId, 1.0f);
		}
		else Log.Warning("ParticlesId or Particle key not found");

		PlayAnimation(animId, null, 1.0f);
	}

	/// <summary>
	/// Plays an death animation
	/// Movement should be blocked
	/// Should be considered unblockable
	/// 
	/// Invokes entity here just to have a better control
	/// </summary>
	public void playDeathAnimation(AnimationId animId)
	{
		if (DataModel.current.EntityParticles.ContainsKey(particlesId) && DataModel.current.EntityParticles[particlesId].Particles.ContainsKey((int)ParticleType.deathParticles))
		{
			PlayParticle(DataModel.current.EntityParticles[particlesId].Particles[(int)ParticleType.deathParticles].ParticleId, 1.0f);
		}
		else Log.Warning("ParticlesId or Particle key not found");
		// Outside debug, the entity's GameObject is destroyed only once the death animation
		// completes or is overridden; in debug it stays alive.
		if (!debug) {
			PlayAnimation(animId, delegate {
				HandleAssetDestroy();
				Destroy(entity.gameObject);
			});
		} else {
			HandleAssetDestroy();
			PlayAnimation(animId, null);
		}
	}

	/// <summary>
	/// Plays the upgrade animation.
	/// </summary>
	public void playUpgradeAnimation()
	{
		if (DataModel.current.EntityParticles.ContainsKey(particlesId) && DataModel.current.EntityParticles[particlesId].Particles.ContainsKey((int)ParticleType.upgradeHeroParticles))
		{
			PlayParticle(DataModel.current.EntityParticles[particlesId].Particles[(int)ParticleType.upgradeHeroParticles].ParticleId, 1.0f);
		}
		else Log.Warning("ParticlesId or Particle key not found");
	}

	/// <summary>
	/// Plays a particle
	/// </summary>
	/// <param name="tpaS">Key of the particle in the particle pool</param>
	/// <param name="duration">Duration of the particle animation</param>
	/// <param name="t">Parent in particle to be placed in</param>
	/// <param name="useInternalTime">If the particle's time should be used...used for the particles where the duration is known</param>

	public void PlayParticle(String tpaS, float duration = 1.0f, Transform t = null , bool useInternalTime = false, bool removeFroFatherAfterAssign  = false)
	{
		GameObject particlePrefab = ParticlePool.instance.GetParticle(tpaS);
		
		if (particlePrefab == null)	{
			Log.Warning("Warning: PREFAB NOT FOUND OR NOT ENOUGHT MAX INSTANCES key: '{0}'", tpaS);
			return;
		}
		PlayParticle(particlePrefab, duration, t , useInternalTime, removeFroFatherAfterAssign  );

	}
	
	public void PlayParticle(GameObject tpaR, float duration = 1.0f, Transform t = null, bool useInternalTime = false, bool removeFroFatherAfterAssign  = false)
	{
		if (tpaR != null) {

			GameObject _go = tpaR;
			var lTransform = _go.transform;
			var lPosition = lTransform.localPosition;
			var lRotation = lTransform.localRotation;
			var lScale = lTransform.localScale;
			if (isKnockOutParticle) {
				setKnockOutParticles (_go);
				isKnockOutParticle = false;
			}
			// Reparenting keeps world space, so the local position, rotation and scale read above
			// are put back to keep the prefab's offsets relative to the new parent.
			lTransform.parent = t == null ? particlesContainer : t;
			lTransform.localPosition = lPosition;
			lTransform.localRotation = lRotation;
			lTransform.localScale = lScale;

			// Parent t is used only to take its placement; the particle then lives under
			// particlesContainer.
			if (removeFroFatherAfterAssign) _go.transform.parent = particlesContainer;

			// A single TexturePackerAnimation must sit on the root, since GetComponent reads only
			// the root object.
			if (_go.GetComponentsInChildren <TexturePackerAnimation>().Length == 1) {
				var tpA = _go.GetComponent <TexturePackerAnimation>();
				tpA.frame = 0;
				if (!useInternalTime)
					tpA.duration = duration;
				tpA.Play();
			} else {
				if (_go.GetComponentsInChildren <TexturePackerAnimation>().Length > 1) {
					var maxDurationAnimation = 0f;
					foreach (var tpChild in _go.GetComponentsInChildren <TexturePackerAnimation>()) {
							// Each child is lifted one level so it survives when the container is
							// returned to the pool after the longest child duration.
							tpChild.transform.parent = tpChild.transform.parent.parent;
							tpChild.frame = 0;
							if (!useInternalTime)
								tpChild.duration = duration;

							// Keeps the longest child duration so the container is released only
							// after every child has finished.
							maxDurationAnimation  = maxDurationAnimation > tpChild.duration ? maxDurationAnimation  : tpChild.duration;
							StartCoroutine(playCoroutine(tpChild));
					}
					StartCoroutine(DestroyContainerObject(_go, maxDurationAnimation  ));
				}
			}
		}
		
	}

	public IEnumerator playCoroutine(TexturePackerAnimation _tpa)
	{
		_tpa.Play();
		yield break;
	}

	public IEnumerator DestroyContainerObject(GameObject go, float maxDuration)
	{   
		yield return new WaitForSeconds(maxDuration);
		ParticlePool.DestroyParticle(go);
		yield break;
	}

	/// <summary>
	/// Plays the Current animation
	/// </summary>
	public void PlayAnimation()
	{
		PlayAnimation(defaultAnimation);
	}


	/// <summary>
	/// Plays an animation, handling priorities
	/// </summary>
	/// <param name="animationId">the animation id</param>
	/// <param name="cb">A callback</param>
	public void PlayAnimation(AnimationId animationId, Action cb 	= null, float duration = 1)
	{
		StartCoroutine(PlayAnimationCoroutine(animationId, cb, duration));
	}
	
	/// <summary>
	/// A coroutine which plays an animations...handling priorities and disabling transitions that should NOT happen
	/// </summary>
	private IEnumerator PlayAnimationCoroutine(AnimationId animationId, Action cb, float timeScale)
	{
		// check whether an skeleton animation component exists
		if (skeletonAnimation == null) {
			if (cb != null)
				cb();
			yield break;
		}

		// Throws KeyNotFoundException if currentAnimationId or animationId has no entry; damage
		// and sa_ variants other than those added in Awake, such as AnimationId.damage, are
		// missing from the table.
		AnimationInfo currentAnimationInfo = 	animationsInfo[currentAnimationId];
		AnimationInfo newAnimationInfo = 		animationsInfo[animationId];
		
		
		// Check the current requested animation config
		if (cb != null && newAnimationInfo.doesLoop)
		{	
			Log.Error("Looping animations should not have a cb");
			cb();
			yield break;
		}
		
		// Is the newAnimation the same as the current animation?
		if (currentAnimationInfo == newAnimationInfo)
		{
			if (cb != null) cb();
			yield break;
		}
		
		// Does this skeleton support the requested animation
		Spine.Animation animation = skeletonAnimation.state.Data.skeletonData.FindAnimation(animationId.ToString());
		if (animation == null) { if (cb != null) cb(); yield break; }
		
		// Determine whether the hero can transition from the currrent animation to the new one
		if (!currentAnimationInfo.doesLoop && currentAnimationInfo.priority >= newAnimationInfo.priority) {
			if (cb != null) {
				Log.Warning("Should enqueue animations with callback...use isBusy flag");
				cb();
			}
			yield break;
		}
		
		currentAnimationId = animationId;
		skeletonAnimation.timeScale = timeScale;
		
		// Play the new loop animation
		skeletonAnimation.loop = newAnimationInfo.doesLoop;
		skeletonAnimation.animationName = animationId.ToString();
		
		// If its a loop and there was no exit callback, simply return
		if (newAnimationInfo.doesLoop) { yield break; }
		
		// Wait for the animation to finish
		bool waiting = true;
		EventHandler<Spine.CompleteArgs> onComplete = delegate(object sender, Spine.CompleteArgs e) { waiting = false; };
		skeletonAnimation.state.Complete += onComplete;
		
		// While we wait allow the animation to be overriden by different requests
		while (waiting && currentAnimationId == animationId) { yield return 0; }
		
		// Unhook the anim finished event handler
		skeletonAnimation.state.Complete -= onComplete;
		
		// If theres a callback invoke it now
		if (cb != null) { cb(); }
		
		// Check to see if this animation has been overriden...if so skip
		if (currentAnimationId != animationId) { yield break; }
		
		// Play Idle
		currentAnimationId = AnimationId.NONE;
		if (newAnimationInfo.playIdleAfter)
		{
			PlayAnimation(defaultAnimation);
		}
		
		yield break;
	}
	
	/// <summary>
	/// Retrieves an animation length in seconds from its id.
	/// 
	/// </summary>
	/// <returns>The animation duration.</returns>
	/// <param name="animationId">Animation id.</param>
	public float GetAnimationDuration(AnimationId animationId)
	{
		Spine.Animation animation = skeletonAnimation.state.Data.skeletonData.FindAnimation(animationId.ToString());
		if (animation == null) { Log.Error("GetAnimationLength:...Animation not found: " + animationId.ToString()); return 1.0f; }
		
		return animation.duration;
	}

	/// <summary>
	/// Cancels the current animation
	/// </summary>
	public void CancelCurrentAnimation()
	{
		currentAnimationId = 	AnimationId.NONE;
		PlayAnimation(defaultAnimation);
	}

	/// <summary>
	/// Gets the attack animation according to the attacker and the target positions
	/// </summary>
	/// <returns>An attack animation Id</returns>
	/// <param name="other">target of the attack action</param>
	public AnimationId GetAttackAnimation(CharacterEntity other, bool isSpecial)
	{
		if (isSpecial)
			return AnimationId.special_ability;


		// Enemies always use the middle attack, whatever the target's position.
		if (entity.team == Entity.TEAM.ENEMY)
		{
			return AnimationId.attack_middle_1;
		} else if (entity.team == Entity.TEAM.PLAYER)
		{
			// Targets more than a sixth of a tile above use the upper attack, more than that below
			// the lower one; anything in between also uses upper.
			float offset = 0.167f * Grid.TILE_SIZE;
			if (other.position2D.y > entity.position2D.y + offset)
			{
				return AnimationId.attack_upper_1;
			}
			else if (other.position2D.y < entity.position2D.y - offset)
			{
				return AnimationId.attack_lower_1;
			}
			else
			{
				return AnimationId.attack_upper_1;
			}
		} else
		{
			Log.Error("Getting attack animation for neutral team");
			return AnimationId.NONE;
		}
	}

	/// <summary>
	/// Sets the Skin
	/// </summary>
	/// <param name="skinName">Skin name.</param>
	public void SetSkin(string skinName)
	{	
		Spine.Skin skin = skeletonAnimation.skeleton.Data.FindSkin(skinName);
		if (skin != null)
		{
			skeletonAnimation.skeleton.SetSkin(skin);
			skeletonAnimation.skeleton.SetSlotsToSetupPose();
		}
		else
		{
			Log.Error("CharacterAssetController.SetSkin()... couldn't find the skin " + skinName);
		}
	}

	/// <summary>
	/// Plays the damage particles.
	/// </summary>
	/// <param name="t">Transform where the particle will be placed in.</param>
	public void playDamageParticles(Transform t)
	{
		if (DataModel.current.EntityParticles.ContainsKey(particlesId) && DataModel.current.EntityParticles[particlesId].Particles.ContainsKey((int)ParticleType.damageParticles))
		{
			PlayParticle(DataModel.current.EntityParticles[particlesId].Particles[(int)CharacterAssetController.ParticleType.damageParticles].ParticleId, 1f, t);
		}
		else Log.Warning("ParticlesId or Particle key not found");

	}
	
	private void setKnockOutParticles(GameObject particles)
	{
		// Holds one object only; a second knock-out particle replaces the reference to the first.
		if (particles != null) knockOutParticles = particles;
		else Log.Warning("trying to set knockoutParticles, but they are null");
	}
	
	public void stopKnockOutParticles()
	{
		if (knockOutParticles != null) ParticlePool.DestroyParticle(knockOutParticles);
		else Log.Warning("Trying to destroy knowOutParticles, but it doesnt exist anymore");
	}

	/// <summary>
	/// Shows the special ability in a loop
	/// </summary>
	/// <param name="cardDefinition">Definition holding the skill asset to show</param>
	public void showSpecialAbility(TowerEntityDefinition cardDefinition)
	{
		PlayAnimation(AnimationId.idle);
		StartCoroutine(ShowSpecialAbilityLoop(cardDefinition));
	}

	private IEnumerator ShowSpecialAbilityLoop(TowerEntityDefinition cardDefinition)
	{
		// Runs until the component is destroyed; each cycle waits 2 s, plays the ability, then
		// waits 2 s more.
		while (base.gameObject != null)
		{
			yield return new WaitForSeconds(2f);
			PlayAnimation(AnimationId.special_ability);
			if (cardDefinition.skillDataModel.Asset != null && !string.IsNullOrEmpty(cardDefinition.skillDataModel.Asset.SelfPrefab))
			{
				PlayParticle(cardDefinition.skillDataModel.Asset.SelfPrefab, 1.66f, particlesContainer.transform);
			}
			yield return new WaitForSeconds(2f);
		}
	}

	public void HandleAssetDestroy()
	{
		// Without a container, nothing is returned to the pool or detached.
		if (particlesContainer == null) return;
		var tpAnimations = gameObject.GetComponentsInChildren<TexturePackerAnimation>();
	for (var tpAIndex = 0; tpAIndex < tpAnimations.Length; tpAIndex++)
		{
			ParticlePool.DestroyParticle(tpAnimations[tpAIndex].gameObject);
		}
		// Detaching leaves remaining effects in the scene when this object is destroyed.
		particlesContainer.DetachChildren();
	}

}
