/*
 * Fires a cannon placed on a tile. onUse marks it busy, sets readyTime from the minigame clock
 * plus cooldown, and starts fireCouroutine. fireCouroutine shows the fire animation, activates the
 * owning entity's PlayerActivatedTriggerSkillComponent, plays each child character's special
 * ability and spawns a hit effect. InteractiveEntityFactory fills father, tile and cooldown.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Cannon : MonoBehaviour
{
	public enum type
	{
		Left,
		Right,
		Up,
		Down
	}
	public CapsuleCollider _collider;
	public GameObject fireCannonAnimation;
	public InteractiveEntity father;
	private EnemyEntity target;
	public float 	readyTime;
	public float	cooldown;
	public Tile		tile;
	public bool		isOnUse;
	public void onTap()
	{
	
	}
	public void onUse()
	{
		if (isOnUse)
			return;
		isOnUse = true;
		// With the clock at 10 and cooldown 3, readyTime becomes 13.
		readyTime = Singleton<MiniGameRealTime>.instance.time + cooldown;
		StartCoroutine(fireCouroutine());
	}

	public IEnumerator fireCouroutine()
	{
		fireCannonAnimation.SetActive(true);

        // Each link is checked in turn. If any is null, only an error is logged and the animations
        // still play.
        if (father != null && father.skills != null && father.skills.GetComponent<PlayerActivatedTriggerSkillComponent>() != null)
        {
            father.skills.GetComponent<PlayerActivatedTriggerSkillComponent>().activateSkill();
        }
        else
        {
            Log.Error("Father, skills or playerActivatedTriggerSkillComponent is null");
        }
        
        CharacterAssetController[] charactersCAC = base.GetComponentsInChildren<CharacterAssetController>();
        foreach (CharacterAssetController assetController in charactersCAC)
        {
            assetController.PlayAnimation(CharacterAssetController.AnimationId.special_ability, null);
		}
		Singleton<AssetFactory>.instance.CreateAsset("AttackSkillEffectAnimationHit", this.transform);
		
		isOnUse = false;
		
		yield return 0;
	}
}
