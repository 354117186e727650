/*
 * Runs a skill once it is triggered; dead characters are ignored. The usual path waits for the
 * character to be free, marks it busy, plays the special ability animation and sound, waits a
 * fixed share of the attack duration, runs the effect, then waits for the animation before
 * clearing busy. One tower definition instead jumps to its first scope target, hits it and jumps
 * back, driven by four chained animations.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public abstract class TriggerSkillComponent : SkillComponent {
	public void execute() {
		Trigger ();
	}

	protected void Trigger() {
		if (skill.executerEntity is CharacterEntity && (skill.executerEntity as CharacterEntity).deadFlag) {
			return;
		}
		// Only the tower with this definition id, compared as a string, uses the jump sequence.
		if (skill.executerEntity is TowerEntity && (skill.executerEntity as TowerEntity).getEntityDefinitionId().Equals("1001200027")) {
			StartCoroutine(waitJumpThenExecute());
		}
		else {
			StartCoroutine(waitThenExecute());
		}
	}

	IEnumerator waitThenExecute() {
		if (skill.executerEntity is CharacterEntity) {
			CharacterEntity character = (skill.executerEntity as CharacterEntity);
			// isBusy serialises actions: this loop waits frame by frame until the character is
			// free, then claims it.
			while (character.isBusy) {
				yield return 0;
			}
			
			character.isBusy = true;
		}
		
		bool waiting = false;
		
		if (skill.executerEntity != null && skill.executerEntity.characterAssetController != null) {
			waiting = true;
			// The animation's end callback clears waiting; with no asset controller, waiting stays
			// false and the final loop is skipped.
			skill.executerEntity.characterAssetController.PlayAnimation(
				CharacterAssetController.AnimationId.special_ability, 
				() => {waiting = false;});
			
			StartCoroutine(playSkillSound());
		}

		if (skill.datamodel.Asset != null && !string.IsNullOrEmpty(skill.datamodel.Asset.SelfPrefab)) {
			skill.executerEntity.characterAssetController.PlayParticle(skill.datamodel.Asset.SelfPrefab,
			                                                           1.66f,
			                                                           skill.executerEntity.characterAssetController.particlesContainer.transform);
		}
		
		// Non-characters use 1.0; a character with attackDuration 2 runs the effect after 0.75 × 2
		// = 1.5.
		float durationModifier = (skill.executerEntity is CharacterEntity) ? (skill.executerEntity as CharacterEntity).characterDefinition.attackDuration : 1.0f;

		yield return StartCoroutine(Singleton<MiniGameRealTime>.instance.wait(0.75f * durationModifier));
		yield return StartCoroutine (callExecute ());
		
		// The effect has already run; this only keeps the character busy until the animation ends.
		while (waiting) {
			yield return 0;
		}
		
		if (skill.executerEntity is CharacterEntity) {
			(skill.executerEntity as CharacterEntity).isBusy = false;
		}
	}

	IEnumerator waitJumpThenExecute() {
		if (skill.executerEntity is CharacterEntity) {
			CharacterEntity character = (skill.executerEntity as CharacterEntity);
			while (character.isBusy) {
				yield return 0;
			}
			
			character.isBusy = true;
		}
		
		EnemyEntity target = null;

		// Only the first scope entity is used, and only if it is an EnemyEntity; otherwise busy is
		// released and nothing happens.
		if (skill.scope.entityList.Count > 0)
			target = skill.scope.entityList[0] as EnemyEntity;

		if (target == null) {
			if (skill.executerEntity is CharacterEntity) {
				(skill.executerEntity as CharacterEntity).isBusy = false;
			}
			yield break;
		}

	
		// These flags are instance fields set by animateJumpCoroutine's callbacks, so they are
		// reset before each jump.
		finishedIn = false;
		finishedGo = false;
		finishedAttack = false;
		finishedBack = false;
		float accTime = 0f;
		float totalInTime = 0.3f;
		float totalGoTime = 0.666f;
		float totalBackTime = 0.333f;
		float testAccTime = 0f;
		
		StartCoroutine (animateJumpCoroutine ());
		
		while (!finishedIn){
			yield return 0;
			testAccTime += Singleton<MiniGameRealTime>.instance.deltaTime;
		}
		Log.Debug("InTime:{0}", testAccTime);
		testAccTime = 0f;
		
		Vector3 initialPos = skill.executerEntity.transform.position;
		// Aims ahead of the target, from its 2D position toward its current path point, by
		// walkingSpeed × deltaTime × (0.3 + 0.666); speed 2 and deltaTime 0.02 give about 0.039.
		Vector2 targetPos2d = target.position2D + (target.getCurrentPlaceInPath () - target.position2D).normalized * 
			(target.walkingSpeed * Singleton<MiniGameRealTime>.instance.deltaTime * (totalInTime + totalGoTime));
		Vector3 targetPos = new Vector3 (targetPos2d.x, target.transform.position.y, targetPos2d.y);
		while (!finishedGo) {
			// Moves x and z in a straight line over 0.666 and keeps the height; once the ratio
			// passes 1 the position holds while the loop waits for the go animation.
			if (accTime / totalGoTime <= 1) {
				skill.executerEntity.transform.position = new Vector3 (
				initialPos.x + (targetPos.x - initialPos.x) * (accTime / totalGoTime),
				skill.executerEntity.transform.position.y,
				initialPos.z + (targetPos.z - initialPos.z) * (accTime / totalGoTime));
			}
			accTime += Singleton<MiniGameRealTime>.instance.deltaTime;
			testAccTime += Singleton<MiniGameRealTime>.instance.deltaTime;
			yield return 0;
		}
		Log.Debug("GoTime:{0}", testAccTime);
		
		testAccTime = accTime = 0f;
		
		// Not waited on: callExecute runs the effect before its first yield, so the hit lands
		// together with the sound.
		StartCoroutine (callExecute ());
		Singleton<AudioManager>.instance.PlaySfx(Singleton<AudioManager>.instance.createAudioClipFromPath(skill.getSoundString()));

		while (!finishedAttack) {
			yield return 0;
		}
		
		while (!finishedBack) {
			if (accTime / totalBackTime <= 1) {
				skill.executerEntity.transform.position = new Vector3 (
				targetPos.x + (initialPos.x - targetPos.x) * (accTime / totalBackTime),
				skill.executerEntity.transform.position.y,
				targetPos.z + (initialPos.z - targetPos.z) * (accTime / totalBackTime));
			}
			accTime += Singleton<MiniGameRealTime>.instance.deltaTime;
			yield return 0;
		}

		// Snaps exactly to the start, since the last interpolated frame may stop short of it.
		skill.executerEntity.transform.position = new Vector3 (initialPos.x, skill.executerEntity.transform.position.y, initialPos.z);
		
		if (skill.executerEntity is CharacterEntity) {
			(skill.executerEntity as CharacterEntity).isBusy = false;
		}
	}

	IEnumerator callExecute() {
		skill.effect.Excecute ();
		yield return 0;
	}

	IEnumerator playSkillSound() {
		
		CharacterEntity executioner = skill.executerEntity as CharacterEntity;
		if (executioner != null) {
			// Characters delay the sound by their attack duration; other executers play it at
			// once.
			yield return StartCoroutine(Singleton<MiniGameRealTime>.instance.wait(executioner.characterDefinition.attackDuration));
		}

		Singleton<AudioManager>.instance.PlaySfx(Singleton<AudioManager>.instance.createAudioClipFromPath(skill.getSoundString()));

	}

	bool finishedIn;
	bool finishedGo;
	bool finishedAttack;
	bool finishedBack;

	private IEnumerator animateJumpCoroutine(){
		(skill.executerEntity as CharacterEntity).characterAssetController.PlayAnimation(CharacterAssetController.AnimationId.sa_in, () =>{
			finishedIn = true;
			(skill.executerEntity as CharacterEntity).characterAssetController.PlayAnimation(CharacterAssetController.AnimationId.sa_go, ()=>{
				finishedGo = true;
				(skill.executerEntity as CharacterEntity).characterAssetController.PlayAnimation(CharacterAssetController.AnimationId.sa_attack, ()=>{
					finishedAttack = true;
					(skill.executerEntity as CharacterEntity).characterAssetController.PlayAnimation(CharacterAssetController.AnimationId.sa_back, ()=>{
						finishedBack = true;
					});
				});
			});
		});
		yield return 0;
	}

}
