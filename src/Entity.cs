/*
 * Base MonoBehaviour for an entity on the grid. Configure stores the definition, then Init finds
 * the child objects and sizes the main collider from the definition's radius, so Init depends on
 * the definition being set first. Position can be read and written in 2D, with the setter deriving
 * height from grid depth. Subclasses override the tap and stick-bomb hooks, and onDestroy
 * listeners are told when Unity destroys the object.
 */
using UnityEngine;

public class Entity : MonoBehaviour 
{
	/* Declaring a delegate for destroy entity event */
	public delegate void DestroyHandler(Entity entity);
	/// <summary>
	/// Raised from Unity's OnDestroy with this entity; EntityFactory subscribes to it to relay
	/// destruction.
	/// </summary>
	public event DestroyHandler onDestroy;

	public enum TEAM { PLAYER = 0, ENEMY = 1, NEUTRAL = 2 }
	public TEAM team = TEAM.PLAYER;
	public EntityDefinition entityDefinition;

	public bool isOnPreviewMode;

	public CapsuleCollider mainCollider;
	public GameObject actions;
	public GameObject skills;
	public GameObject statuses;
	public GameObject colliders;
	
	/// <summary>
	/// Reads through entityDefinition, so it needs Configure to have stored a definition first.
	/// </summary>
	virtual public float entityRadius{
		get{
			return entityDefinition.entityRadius;
		}	
	}
	
	EntityPrefabBehaviour _entityPrefabBehaviour;
	public EntityPrefabBehaviour entityPrefabBehaviour
	{
		get
		{
			// The lookup result is cached, but a missing component is not, so it is searched again
			// on each read; the asset controller below works the same way.
			if (_entityPrefabBehaviour != null) return _entityPrefabBehaviour;
			_entityPrefabBehaviour = GetComponent<EntityPrefabBehaviour>();
			return _entityPrefabBehaviour;
		}
	}
	
	CharacterAssetController _characterAssetController;
	public CharacterAssetController characterAssetController
	{
		get
		{
			if (_characterAssetController != null) return _characterAssetController;
			_characterAssetController = GetComponentInChildren<CharacterAssetController>();
			return _characterAssetController;
		}
	}
	
	protected virtual void Init(){
		// Expects the child path Transformer/Colliders/MainCollider; the capsule radius takes the
		// definition's entityRadius.
		mainCollider = transform.FindChild("Transformer/Colliders/MainCollider").collider as CapsuleCollider;
		mainCollider.radius = entityRadius;
		
		colliders = transform.FindChild("Transformer/Colliders").gameObject;
		
		// Shifts the colliders forward by the radius, e.g. a radius of 0.5 puts them 0.5 units
		// along local forward.
		colliders.transform.localPosition = Vector3.forward * entityRadius;
		
		actions = transform.FindChild("Actions").gameObject;
		skills = transform.FindChild("Skills").gameObject;
		statuses = transform.FindChild("Statuses").gameObject;
	}
	
	/// <summary>
	/// _Configure must run before Init because Init reads entityRadius from the stored definition.
	/// </summary>
	public void Configure(EntityDefinition def){
		_Configure(def);
		Init();
	}
	
	protected virtual void _Configure(EntityDefinition def){
		entityDefinition = def;
	}
	
	public Vector2 position2D
	{
		get { 
			return VectorUtils.GetPosition2D(transform);
		}
		set{
			// Maps 2D (x, y) to local (x, height, y) with height 1 - y / gridHeight; with
			// gridHeight 10 and y 4 the height is 0.6.
			transform.localPosition = new Vector3(value.x, 1-(value.y/Scenario.instance.gridHeight), value.y);
		}
	}

	public Point positionPoint {
		get {
			return Grid.WorldPosToTileCoord (this.transform.position);
		}
	}
	
	
	
	public virtual void OnTap(){
		
	}
	
	public virtual void OnUnTap(){
		
	}

	public virtual void OnStickBombed() {
	}
	
	void OnDestroy()
	{
		if (onDestroy != null)
			onDestroy(this);
	}

}
