/*
 * Base effect component that runs a skill's execution. Excecute reads the scope's entity list and
 * then does one of three things: starts a timed chain over it, hands it to a chain-attack effect,
 * or walks the effect's own target list and calls ExcecuteScopeTarget for each entity. Along the
 * way it plays target, damage and linking particles. It also flags a victim as weak when its
 * affinity factor against the caster is "0.75x". Subclasses override ExcecuteScopeTarget and
 * getTargetList.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

// Esta classe define a componente de efeito da skill.
// A lógica interna desta componente define qual ação efetuar sobre os alvos.

public class EffectSkillComponent : SkillComponent {
	/// <summary>
	/// Last entity reached in the running chain. It is seeded with the caster so the first link
	/// starts from it.
	/// </summary>
	private Entity previousTarget;

    // Chamado pelo trigger no momento da execução da skill.
    public virtual void Excecute() {
		// In the scope classes shown, each read of entityList builds a new list. The list checked
		// here and the lists used below are therefore separate computations.
		if (skill.scope.entityList.Count <= 0) {
			return;
		}

		if (skill.scope is RangeScopeSkillComponent) {
			playTargetParticles(skill.executerEntity);
		}
		if (skill.scope is SplashScopeSkillComponent) {
			playTargetParticles(skill.scope.entityList[0]);
		}
		// A chain scope passes its freshly built list to the coroutine, which empties it step by
		// step, and the per-entity loop below is skipped.
		if (skill.scope is ChainScopeSkillComponent) {
			StartCoroutine(chainCoroutine(skill.scope.entityList));
			return;
			
		} else  {
			
			// A chain-attack effect gets the scope list directly and runs its own timed loop.
			if (skill.effect is ChainAttackEffectSkillComponent) {
				ExcecuteScopeTarget(skill.scope.entityList);
				return;
			}
			// This iterates the effect's own target list. The base class returns null, in which
			// case the scope list is used instead.
			foreach(Entity entity in skill.effect.getTargetList() ?? skill.scope.entityList) {
				CharacterEntity characterEntity2 = entity as CharacterEntity;
				CharacterEntity characterEntity3 = skill.executerEntity as CharacterEntity;
				if(entity is PrincessEntity) {
					continue;
				}
				if (characterEntity2 != null && characterEntity3 != null && characterEntity2.team != characterEntity3.team) {
					// Only character pairs on different teams are checked. The caster's affinity
					// row is looked up, and a victim affinityId from "1" to "6" selects a column.
					// Any other id leaves the factor empty, so no weak cue is shown.
					AffinityAttackFactor affinityTable = DataModel.current.AffinityAttackFactors[characterEntity3.characterDefinition.affinityId];
					string victimAffinityId = characterEntity2.characterDefinition.affinityId;
					string victimAffinityFactor = string.Empty;
					switch(victimAffinityId)
					{
					case "1":
						victimAffinityFactor = affinityTable.VictimAff_1;
						break;
					case "2":
						victimAffinityFactor = affinityTable.VictimAff_2;
						break;
					case "3":
						victimAffinityFactor = affinityTable.VictimAff_3;
						break;
					case "4":
						victimAffinityFactor = affinityTable.VictimAff_4;
						break;
					case "5":
						victimAffinityFactor = affinityTable.VictimAff_5;
						break;
					case "6":
						victimAffinityFactor = affinityTable.VictimAff_6;
						break;
					default:
						break;
					}
					// The factor is compared as text: only exactly "0.75x" shows the weak display
					// on the victim.
					if(victimAffinityFactor.Equals("0.75x")) {
						characterEntity2.playerDisplay.HandleonWeak(characterEntity2);
					}
				}
				// For an inactive skill the affinity cue above still runs, but no damage particles
				// play and no effect is applied.
				if (skill.isActive) {
					playApplyDmgParticles(entity);
					ExcecuteScopeTarget(entity);
				}
			}

		}
	}
	

    // Chamado pela componente de escopo individualmente para cada entidade afetada.
    public virtual void ExcecuteScopeTarget(Entity e) {
    }

    public virtual void ExcecuteScopeTarget(List<Entity> targetList) {

    }
    // Chamado pela skill para obter a lista de alvos do escopo.
    // As componentes de efeito podem optar por não utilizar a lista do escopo retornando nulo no metodo "getTargetList".
    public virtual List<Entity> getTargetList() {
        return null;
    }

	/// <summary>
	/// ATTACK effects skip allies and neutrals, and HEAL effects skip rivals and neutrals. With the
	/// default zero position, the prefab plays through the caster's asset controller into the
	/// target's particle container. A nonzero position instead places a pooled particle at that
	/// local x-z offset.
	/// </summary>
	private void playApplyDmgParticles(Entity e, Vector2 position = default(Vector2)) {
		if (skill.datamodel.Effect.Type == SkillEffectDataModelType.ATTACK) {
			if (e == null || e.team == skill.executerEntity.team || e.team == Entity.TEAM.NEUTRAL) {
				return;
			}
		}
		if (skill.datamodel.Effect.Type == SkillEffectDataModelType.HEAL) {
			if (e == null || e.team != skill.executerEntity.team || e.team == Entity.TEAM.NEUTRAL) {
				return;
			}
		}
		if (position == Vector2.zero) {
			if (skill.datamodel.Asset != null && !string.IsNullOrEmpty (skill.datamodel.Asset.DamagePrefab) && skill.executerEntity.characterAssetController != null) {
				skill.executerEntity.characterAssetController.PlayParticle(skill.datamodel.Asset.DamagePrefab,1.0f,e.characterAssetController.particlesContainer, true, false);
			}
		} else {
			if (skill.datamodel.Asset != null && !string.IsNullOrEmpty (skill.datamodel.Asset.DamagePrefab)) {
				GameObject go = Singleton<ParticlePool>.instance.GetParticle(skill.datamodel.Asset.DamagePrefab);
				go.transform.parent = e.characterAssetController.particlesContainer;
				go.transform.localPosition = new Vector3(position.x, 0, position.y);
				go.GetComponent<TexturePackerAnimation>().Play();
			}
		}
	}
	private void playTargetParticles(Entity e) {
		if (e == null) {
			return;
		}


		if (skill.datamodel.Asset != null && !string.IsNullOrEmpty (skill.datamodel.Asset.TargetPrefab)) {
			skill.executerEntity.characterAssetController.PlayParticle(skill.datamodel.Asset.TargetPrefab,1.0f,e.characterAssetController.particlesContainer, true, true);
		}
	}

	/// <summary>
	/// Uses the same 0.3-second pacing as the chain-attack coroutine. Each step also plays target
	/// and linking particles and the skill sound, then records the entity as previousTarget for the
	/// next link.
	/// </summary>
	IEnumerator chainCoroutine(List<Entity> targetList) {

		previousTarget = skill.executerEntity;
		float delta = 0;
		while (targetList != null && targetList.Count != 0) {
			delta += Singleton<MiniGameRealTime>.instance.deltaTime;
			if (delta < 0.3f) {
				yield return 0;
				continue;
			}
			playTargetParticles(targetList[0]);
			playBetweenParticles(previousTarget, targetList[0]);
			Singleton<AudioManager>.instance.PlaySfx(Singleton<AudioManager>.instance.createAudioClipFromPath(skill.getSoundString()));
			// The cast only changes the static type. The virtual Entity overload runs, so a
			// subclass override receives the entity, or null for a non-character.
			ExcecuteScopeTarget(targetList[0] as CharacterEntity);
			previousTarget = targetList[0];
			targetList.RemoveAt(0);
			delta = 0;
			yield return 0;
		}
		yield return 0;
	}
	/// <summary>
	/// Builds a helper object under the previous target's particle container and rotates it about y
	/// toward the next entity. Its x scale is stretched so the pooled particle spans the gap.
	/// </summary>
	private void playBetweenParticles(Entity previousTarget, Entity entity) {
		if (previousTarget == null || entity == null) {
			return;
		}
		if (skill.datamodel.Asset != null && !string.IsNullOrEmpty (skill.datamodel.Asset.DamagePrefab)) {
			GameObject helper = new GameObject("Chain");
			helper.transform.parent = previousTarget.characterAssetController.particlesContainer;
			helper.transform.localPosition = new Vector3(0, 0, 0.4f);
			helper.transform.rotation = Quaternion.identity;
			helper.transform.localScale = Vector3.one;
			GameObject go = Singleton<ParticlePool>.instance.GetParticle(skill.datamodel.Asset.DamagePrefab);
			go.transform.parent = helper.transform;
			go.transform.localPosition = new Vector3(-1.5f, 0, -1);
			go.transform.localRotation = Quaternion.identity;
			go.transform.localScale = 2*Vector3.one;


			float arctan;
			if (entity.transform.position.x - previousTarget.transform.position.x != 0) {
				// Angle in degrees from the x axis, using absolute differences, or 90 when x is
				// equal. For example, dx 3 and dz 3 give 45.
				arctan = Mathf.Atan (Mathf.Abs (entity.transform.position.z - previousTarget.transform.position.z) / Mathf.Abs (entity.transform.position.x - previousTarget.transform.position.x)) * Mathf.Rad2Deg;
			} else {
				arctan = 90f;
			}
			float angleToPoint;
			// Both x branches give the same result, so only z decides. A next entity at lower or
			// equal z gives 360 - arctan, and one at higher z gives arctan.
			if (previousTarget.transform.position.x >= entity.transform.position.x) {
				if (previousTarget.transform.position.z >= entity.transform.position.z) {
					angleToPoint = 360f - arctan;
				} else {
					angleToPoint = arctan;
				}
			} else {
				if(previousTarget.transform.position.z >= entity.transform.position.z) {
					angleToPoint = 360f - arctan;
				}else {
					angleToPoint = arctan;
				}
			}

			helper.transform.rotation = Quaternion.identity;
			helper.transform.Rotate(new Vector3(0f, angleToPoint, 0f));
			float scaleFactor = Vector2.Distance(new Vector2(entity.transform.position.x, entity.transform.position.z), new Vector2(previousTarget.transform.position.x, previousTarget.transform.position.z));
			// The x scale is half the x-z distance, e.g. entities 4 units apart give an x scale of
			// 2.
			helper.transform.localScale = new Vector3(scaleFactor / 2, 1, 1);

			go.GetComponent<TexturePackerAnimation>().Play();
		}
	}

}
