/*
 * Spawns interactive map objects from Tiled tiles. CreateInteractiveObject places a container
 * prefab on the tile, builds its definition from the data row for id, creates a skill when one
 * resolves, and occupies the scenario tile. It then loads the id's asset under the container's
 * render child, wires the Rock, TNT or Cannon found there back to the entity, and registers the
 * entity. Other ids only log an error.
 */
using UnityEngine;
using System.Collections.Generic;	//Lists
using TiledImporter;
using System;

public class InteractiveEntityFactory : DisposableSingleton<InteractiveEntityFactory>
{
    public GameObject interactiveObjectPrefab;
	
	public Transform interactiveObjectsContainer;
	
	public GameObject tapPanel;

	public List<InteractiveEntity> interactiveEntities;

	public void CreateInteractiveObject(TiledImporter.Tile tile, String id)
    {
        //La cajita contenedora
        GameObject go = (GameObject) GameObject.Instantiate( interactiveObjectPrefab, Vector3.zero, Quaternion.identity);
		go.transform.parent = interactiveObjectsContainer;
		go.transform.localPosition = Vector3.zero;
		// World position is set after parenting so the container lands on the tile, then the next
		// steps force local height to 0 while keeping x and z.
		go.transform.position = Grid.TileCoordToWorldPos(tile.x, tile.y);
 		go.transform.localScale = Vector3.one;
		go.transform.localPosition = new Vector3(go.transform.localPosition.x, 0, go.transform.localPosition.z);

		InteractiveEntity interactiveEntity = go.GetComponent<InteractiveEntity>();
		interactiveEntity._definition = new InteractiveEntityDefinition(DataModel.current.InteractiveObjects[id]);
		
		if (interactiveEntity._definition.skillDataModel != null) 
		{
			// TNT and Cannon later activate this skill through the
			// PlayerActivatedTriggerSkillComponent under skills.
			DisposableSingleton<SkillFactory>.instance.CreateSkill(interactiveEntity);
		}       
        
        // The Tiled coordinates pick the scenario's own Tile, and the setter marks it occupied.
        interactiveEntity.tile = DisposableSingleton<Scenario>.instance.GetTile(tile.x, tile.y);
        
        //El GO presentable
		GameObject interactiveObjectGO2 = Resources.Load(interactiveEntity._definition.asset) as GameObject;
        GameObject interactiveObjectGO_Instance = (GameObject) GameObject.Instantiate(interactiveObjectGO2);
        
        interactiveObjectGO_Instance.transform.parent = interactiveEntity.render.transform;
        interactiveObjectGO_Instance.transform.localPosition = Vector3.zero;
        
        if (id.Equals("Rock"))
		{
			Rock rock = interactiveObjectGO_Instance.GetComponent<Rock>();
			// Each branch copies the component's collider to mainCollider, stores the type and
			// component, and hands the component the entity and tile it later frees or uses.
			interactiveEntity.mainCollider = rock._collider;
			interactiveEntities.Add(interactiveEntity);
			interactiveEntity.setType("Rock");
			interactiveEntity.interactiveComponent    = rock;
			rock.father	= interactiveEntity;
			rock.tile = interactiveEntity.tile;
		}
		else if (id.Equals("TNT"))
		{
			TNT tnt = interactiveObjectGO_Instance.GetComponent<TNT>();
			interactiveEntity.mainCollider = tnt._collider;
			interactiveEntities.Add(interactiveEntity);
			interactiveEntity.setType("TNT");
			interactiveEntity.interactiveComponent    = tnt;
			tnt.father	= interactiveEntity;
			tnt.tile = interactiveEntity.tile;
			// init runs after father and tile are set. interactiveObject is the outer container,
			// which TNT destroys after exploding.
			tnt.init();
			tnt.interactiveObject = go;
        }
		else if (id.Equals("CannonLeft") || id.Equals("CannonRight") || id.Equals("CannonUp") || id.Equals("CannonDown"))
        {
			// Mirrors the asset on x for the four directional cannons; CannonUpPigulon keeps its
			// scale.
			interactiveObjectGO_Instance.transform.localScale = new Vector3(-interactiveObjectGO_Instance.transform.localScale.x, 
			                                                                interactiveObjectGO_Instance.transform.localScale.y,
			                                                                interactiveObjectGO_Instance.transform.localScale.z);

            Cannon cannon = interactiveObjectGO_Instance.GetComponent<Cannon>();
			interactiveEntity.mainCollider = cannon._collider;
			interactiveEntities.Add(interactiveEntity);
			interactiveEntity.setType(id);
			interactiveEntity.interactiveComponent    = cannon;
			cannon.father	= interactiveEntity;
			cannon.tile = interactiveEntity.tile;
            // Cannon adds this cooldown to the minigame time on each use.
            cannon.cooldown = DataModel.current.InteractiveObjects[id].Cooldown;

            CharacterAssetController[] charactersCAC = interactiveObjectGO_Instance.GetComponentsInChildren<CharacterAssetController>();
            foreach (CharacterAssetController characterCAC in charactersCAC)
            {
                characterCAC.PlayAnimation();
            }
        }
		else if (id.Equals("CannonUpPigulon"))
        {
			Cannon cannon = interactiveObjectGO_Instance.GetComponent<Cannon>();
			interactiveEntity.mainCollider = cannon._collider;
			interactiveEntities.Add(interactiveEntity);
			interactiveEntity.setType("CannonUpPigulon");
			interactiveEntity.interactiveComponent    = cannon;
			cannon.father	= interactiveEntity;
			cannon.tile = interactiveEntity.tile;
			cannon.cooldown = DataModel.current.InteractiveObjects[id].Cooldown;
            
			CharacterAssetController[] charactersCAC = interactiveObjectGO_Instance.GetComponentsInChildren<CharacterAssetController>();
			foreach (CharacterAssetController characterCAC in charactersCAC)
            {
				characterCAC.PlayAnimation();
            }
        }
		else
		{
			Log.Error("ID: {0} is not defined.", id);
		}
    }
}
