/*
 * TNT placed on a tile. Tapping selects it and shows its data-defined radius, and untapping hides
 * that indicator. Use activates the owner's player-activated skill, plays effects, frees the tile
 * and destroys the container a second later. The factory sets father, tile and interactiveObject,
 * then calls init to size the range detector.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


/// <summary>
///  TNT objective is kill the Enemy entities in the tile radius it has.
/// </summary>
public class TNT : InteractiveEntity
{
	public CapsuleCollider _collider;
	public InteractiveEntity father;

	private EnemyEntity target;
	
	public float 	readyTime;
	
	public RangeDetector       rangeDetector;

	public GameObject interactiveObject;
	public float	cooldown;
	public Tile		tile;
	public bool		isOnUse;

	public void init()
	{
		ConfigureRangeDetector();
	}
	
	public void onTap()
	{
		// Marks this as the input manager's selected entity. InteractiveEntity.OnUnTap forwards to
		// OnUnTap here for TNT, which removes the indicator.
		DisposableSingleton<InputManager>.instance.selectedEntity = this;
		rangeDetector.ShowRangeIndicator( DataModel.current.InteractiveObjects["TNT"].Radius, Color.green);
	}
	
	public override void OnUnTap()
	{
		rangeDetector.DestroyRangeIndicator();
	}
	
	public void onUse()
	{
		if( isOnUse)
			return;
		isOnUse = true;
		StartCoroutine(explodeCouroutine());
	}
	
	public IEnumerator explodeCouroutine()
	{
        // The skill is looked up under father.skills. If any link is null, only an error is logged
        // and the effects still play.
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
		
		// The tile is freed at once, before the one-second wait.
		tile.UnOccupy();

		yield return new WaitForSeconds(1.0f);
		GameObject.Destroy(interactiveObject);
		// Cleared only after the wait, so no other use fires in that second.
		isOnUse = false;
	}

	private void ConfigureRangeDetector()
	{
		rangeDetector.Configure(DataModel.current.InteractiveObjects["TNT"].Radius, false, UnityEngine.Color.green);
	}
}
