/*
 * Player-team mine that arms after its activation animation, then each frame looks on the ground
 * plane for a living non-NPC enemy within rangeDetection. The first enemy found triggers a single
 * explosion. The explosion damages the enemies held by the range detector, frees the tile and
 * destroys the mine a second later. Configure loads every setting from one Spells entry before
 * calling Init, so the detector gets the loaded radius.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MineEntity : Entity
{
    private RangeDetector _rangeDetector;
    public RangeDetector rangeDetector { 
		get { 
            if (this._rangeDetector == null)
            {
                // Found once among children and cached.
                this._rangeDetector = GetComponentInChildren<RangeDetector>();
            }
            return this._rangeDetector; 
        }
	}

	[HideInInspector]
	protected Transform		transformer						= null;

	public float			damage							= 99999f;
	
	public float 			range							= 0.4f;
	
	public float 			rangeDetection					= 0.4f;
	
	private CharacterEntity	currentTarget;
	
	public float 			activationTime					= 0.5f;
	
	public Tile				tile;
	
	private bool			ready;
	
	public SpellAmountDataModelType damageType;

	public GameObject		mine;

	private bool 			exploded;
	protected override void Init ()
	{
		team = Entity.TEAM.PLAYER;
		transformer							= gameObject.transform.FindChild("Transformer");
		ConfigureRangeDetector();
		StartCoroutine(SetMine());
		
	}

	private IEnumerator SetMine()
	{
		// Waits one frame, then plays the arming animation. ready stays false until its callback
		// clears waiting, so until then Update returns at once.
		yield return 0;
		bool waiting = true;
		characterAssetController.PlayAnimation(CharacterAssetController.AnimationId.special_ability, delegate{ waiting = false; }, activationTime);
		while(waiting)
		{
			yield return 0;
		}
		ready = true;
	}

	/// <summary>
	/// Hardcoded, will be serialized when the ability are refactored.
	/// </summary>
	public void Configure()
	{
		damage = DataModel.current.Spells["223456789"].DamageAmount;
		range = DataModel.current.Spells["223456789"].Radius;
		damageType = DataModel.current.Spells["223456789"].DamageType;
		rangeDetection = DataModel.current.Spells["223456789"].DetectionRadius;
		
		activationTime = DataModel.current.Spells["223456789"].ActivationTime;
		
		Init();
	}

	protected virtual void ConfigureRangeDetector()
	{
		rangeDetector.Configure(range, false, UnityEngine.Color.clear);
	}
	
	public void Update()
	{
		if(!ready || exploded)
		{
			return;
		}
		
		SearchForTarget();
		
		if(currentTarget != null)
		{
			// Set before the coroutine starts, so later frames return early and the mine fires
			// only once.
			exploded = true;
			StartCoroutine(Explode());
		}
	}
	
	private void SearchForTarget()
	{
		foreach(Entity characterEntity in DisposableSingleton<EntityFactory>.instance.characters)
		{
			EnemyEntity enemyEntity = characterEntity as EnemyEntity;
			if(enemyEntity != null && enemyEntity.deadFlag == false && enemyEntity as NPCEnemyEntity == null)
			{
				// Height is ignored: a mine at (0,0) and an enemy at (0.3,0.2) are about 0.36
				// apart, inside the default 0.4.
				if(Vector2.Distance(new Vector2(transform.position.x, transform.position.z), new Vector2(enemyEntity.transform.position.x, enemyEntity.transform.position.z))
					< rangeDetection)
				{
					currentTarget = enemyEntity;
					return;
				}
			}
		}
	}


	private IEnumerator Explode()
	{
		Singleton<AudioManager>.instance.playSoundFromStringKey("mineExplosion");
		mine.SetActive(true);
		characterAssetController.PlayParticle(DataModel.current.EntityParticles["MineParticles"].Particles[6].ParticleId, 2.0f, null);
		// The blast hits entitiesInRange, sized by range, not by rangeDetection, so the trigger
		// radius and the damage radius can differ.
		foreach(Entity entity in rangeDetector.entitiesInRange)
		{
			EnemyEntity otherEntity = entity as EnemyEntity;
			if(otherEntity != null && otherEntity.deadFlag == false && otherEntity as NPCEnemyEntity == null)
			{
				switch(damageType)
				{
				case SpellAmountDataModelType.NONE:
					break;
				case SpellAmountDataModelType.PERCENTAGE:
					// PERCENTAGE multiplies damage by the triggering enemy's hp: hp 200 and damage
					// 0.5 give 100 to each enemy hit.
					otherEntity.ApplyDamage(currentTarget.hp * damage);
					characterAssetController.PlayParticle(DataModel.current.EntityParticles["MineParticles"].Particles[9].ParticleId, 1.0f, otherEntity.characterAssetController.particlesContainer);
					break;
				case SpellAmountDataModelType.QUANTITY:
					otherEntity.ApplyDamage(damage);
					break;
				}
			}
		}

		// The tile is freed before the one-second wait, and the GameObject is destroyed after it.
		tile.UnOccupy();
		yield return new WaitForSeconds(1.0f);
		Destroy(gameObject);
	}
}
