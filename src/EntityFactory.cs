/*
 * Creates entities from definitions. _CreateEntity instantiates the shared entity prefab, adds the
 * component type the definition names, instantiates the render asset into the prefab's container,
 * positions it, configures it and, for non-princess characters with skill data, creates their
 * skill. CreateEntity then registers the entity in the game, while preview entities are only
 * flagged and never registered. Destroy events from each entity are relayed through
 * onEntityDestroy.
 */
using UnityEngine;
using System.Collections.Generic;

public class EntityFactory : DisposableSingleton<EntityFactory> {
	public delegate void EntityDestroyHandler(Entity entity);
	public event EntityDestroyHandler onEntityDestroy;
	
	public GameObject entityPrefab;
	public List<CharacterEntity> characters;
	public PrincessEntity princessEntity;

	/// <summary>
	/// Only logs a warning when the character is not in the list.
	/// </summary>
	public void RemoveCharacter (CharacterEntity c) {
		if (characters.Contains (c)) {
			characters.Remove (c);
		} else {
			Log.Warning ("EntityFactory: {0}Warning, trying to remove character that not exists en list");
		}
	}

	public Entity CreateEntity(EntityDefinition def, Transform parent, Point coordinates, WaveDefinition waveDef = null)
	{
		// The tile's world position is reduced to 2D and shifted by the definition's gridOffset,
		// which is (0, 0) unless a subclass overrides it.
		Entity e = _CreateEntity (def, parent,  VectorUtils.GetPosition2D(Grid.TileCoordToWorldPos(coordinates)) +  def.gridOffset, waveDef);
		OnEntityAddedToGame(e);

		return e;
	}

	public Entity CreateEntityForPreview (EntityDefinition def, Transform parent, Vector2 worldPosition)
	{
		Entity e = _CreateEntity (def, parent, worldPosition, null, true);
		e.isOnPreviewMode = true;
		return e;
	}

	private Entity _CreateEntity(EntityDefinition def, Transform parent, Vector2 worldPosition, WaveDefinition waveDef = null, bool isPreview = false)
	{
		// This local shadows the entityPrefab field: the field is the template, this is the new
		// copy.
		GameObject entityPrefab = Instantiate(this.entityPrefab, Vector3.zero, Quaternion.identity) as GameObject;
		entityPrefab.name = def.ToString();

		EntityPrefabBehaviour entityPrefabBehaviour = entityPrefab.GetComponent<EntityPrefabBehaviour>();

		Transform entityContainer = entityPrefabBehaviour.container.transform;

		// The definition's entityType decides the component class, e.g. EnemyEntity for enemy
		// definitions, and only enemies receive the wave.
		Entity e = entityPrefab.AddComponent(def.entityType) as Entity;
		if(e is EnemyEntity)
			(e as EnemyEntity).wave = waveDef;

		e.onDestroy += HandleonDestroy;


		GameObject renderGameObject;

		// A positive bundle id selects a prefab already held in CurrentGame's characterPrefabs;
		// otherwise assetName is loaded from Resources.
		if (def.assetBundleId > 0) {
				renderGameObject = Singleton<CurrentGame>.instance.characterPrefabs [def.assetBundleId];
		} else {
				renderGameObject  = Resources.Load (def.assetName, typeof(GameObject)) as GameObject;
		}

		GameObject asset = Instantiate(renderGameObject, Vector3.zero, Quaternion.identity) as GameObject;

		if (asset.GetComponent<CharacterAssetController>() != null)
			asset.GetComponent<CharacterAssetController>().entity = e;

		if (asset == null)
		{
			Log.Error("renderGameObject NULL: could not load asset {0}", def.assetName);
		}
		asset.transform.parent = entityContainer;
		
		if(isPreview) {
			// Preview assets sit 0.6 units back along local z inside the container.
			asset.transform.localPosition = Vector3.zero + new Vector3(0.0f,0.0f,-0.6f);
		} else {
			asset.transform.localPosition = Vector3.zero;
		}

		e.transform.parent = parent;
		e.transform.localPosition = Vector3.zero;
		// Set after parenting so position2D writes coordinates local to the new parent.
		e.position2D = worldPosition;
		
		// Must come before the skill check below, which reads the definition Configure stores.
		e.Configure(def);



		if (e.entityDefinition is CharacterEntityDefinition) {
			if ((e.entityDefinition as CharacterEntityDefinition).skillDataModel != null && !(e is PrincessEntity)) {
				SkillFactory.instance.CreateSkill (e as CharacterEntity);
			}

		} 

		return e;
	}
	
	
	/// <summary>
	/// Gives characters a player display and adds them to the characters list, records the latest
	/// princess and plays its default animation, and clears preview mode.
	/// </summary>
	public void OnEntityAddedToGame(Entity entity)
	{
		if(entity is CharacterEntity){
			PlayerDisplayFactory.instance.CreatePlayerDisplay(entity as CharacterEntity);

			characters.Add(entity as CharacterEntity);
		}
		if (entity is PrincessEntity) {
			princessEntity = entity as PrincessEntity;
			princessEntity.playDefaultAnimation();
		}
		entity.isOnPreviewMode = false;
	}


	private void HandleonDestroy(Entity entity)
	{
		if(onEntityDestroy != null) 
			onEntityDestroy(entity);
	}
}
