/*
 * Moves a projectile in a straight line each frame. On its first trigger contact with an entity
 * other than its owner, it damages either that entity or every character within the splash range,
 * then destroys itself. Team filtering in CanDamage decides who takes damage.
 */
using UnityEngine;
public class ProjectileEntity : Entity
{
	public CharacterEntity owner;
	
	private Vector2 direction;
	
	public ProjectileEntityDefinition _definition;

	public float damagePower = 10f;

	public ProjectileEntity() : base(){}

	public ProjectileEntityDefinition definition
	{
		get{ return this._definition; }
	}


	public void ConfigureInstance(float _damagePower, Vector2 _direction, CharacterEntity _owner)
	{
		this.damagePower = _damagePower;
		// Normalizing makes the speed equal to the definition's velocity whatever length of vector
		// is given.
		direction = _direction.normalized;
		owner = _owner;
	}
	
	// Update is called once per frame
	protected void Update ()
	{
		// Needs _definition set before the first frame.
		this.position2D += direction * this.definition.velocity * MiniGameRealTime.instance.deltaTime;
	}
	
	void OnTriggerEnter(Collider other)
	{ 
		Entity enemy = other.gameObject.GetComponent<Entity>();
		
		if(enemy == null)
		{
			return;
		}

		if(enemy == this.owner)
		{
			return;
		}

		DoDamage(enemy);
	}
	
	void DoDamage(Entity entity)
	{
		if(this.definition.splashDamageRange <= 0f)
		{
			// A non-character entity gives null here, so nothing is damaged but the projectile is
			// still destroyed.
			CharacterEntity character = entity as CharacterEntity;
			if(CanDamage(character))
			{
				character.ApplyDamage(damagePower, owner);
			}
		}
		else
		{
			Collider[] detected = Physics.OverlapSphere(transform.position, this.definition.splashDamageRange);
			
			foreach(Collider c in detected)
			{
				if(c == this.collider)
				{
					continue;
				}
				
				CharacterEntity character = c.GetComponent<CharacterEntity>();
				
				if(CanDamage(character))
				{
					character.ApplyDamage(damagePower, owner);
				}
			}
		}
		
		Destroy(this.gameObject);
	}
	
	bool CanDamage(CharacterEntity character)
	{
		if(character == null)
		{
			return false;
		}
		
		// A neutral projectile damages every team; otherwise same-team characters are spared, for
		// example an ENEMY projectile ignores ENEMY characters.
		if(this.team != TEAM.NEUTRAL && this.team == character.team)
		{
			return false;
		}
		
		return true;
	}
}
