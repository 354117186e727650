/*
 * Effect that works through a target list one entry at a time, at intervals of at least 0.3
 * seconds of MiniGameRealTime. For each living, non-princess character it plays the skill's target
 * particle. It consumes the list it is given, removing entries as they are processed.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

// Aplica dano em todas as entidades afetadas pelo escopo.

public sealed class ChainAttackEffectSkillComponent : EffectSkillComponent {
    public override void ExcecuteScopeTarget(Entity e) {
        base.ExcecuteScopeTarget(e);
    }

    void ExcecuteScopeTarget(CharacterEntity characterEntity) {
        if(characterEntity == null || characterEntity.deadFlag) {
           return;
        }
        if (characterEntity is PrincessEntity) {
            return;
        }
        if(skill.datamodel.Asset != null && !string.IsNullOrEmpty(skill.datamodel.Asset.TargetPrefab)) {
                skill.executerEntity.characterAssetController.PlayParticle(skill.datamodel.Asset.TargetPrefab,1.0f,characterEntity.characterAssetController.particlesContainer, true, true);
        }
        
        Log.Warning("<color=red>EXCECUTING OVER:{0}</color>", characterEntity.name);
    }

    public override void ExcecuteScopeTarget(List<Entity> targetList) {
        // Runs as a coroutine so the chain is spread over frames, and the caller's list is emptied
        // as it goes.
        StartCoroutine(chainCoroutine(targetList));
    }

    /// <summary>
    /// delta builds up each frame. Once it reaches 0.3, the head entry is processed and removed and
    /// delta resets, so a 3-entry list takes about 0.9 seconds.
    /// </summary>
    IEnumerator chainCoroutine(List<Entity> targetList) {
        float delta = 0;
        while (targetList != null && targetList.Count != 0) {
            delta += Singleton<MiniGameRealTime>.instance.deltaTime;
            if (delta < 0.3f) {
                yield return 0;
                continue;
            }
            // Non-character entries become null through the as-cast and are then skipped by the
            // null check.
            ExcecuteScopeTarget(targetList[0] as CharacterEntity);
            targetList.RemoveAt(0);
            delta = 0;
            yield return 0;
        }
        yield return 0;
    }

	public override List<Entity> getTargetList() {
		return skill.scope.entityList;
	}
}
