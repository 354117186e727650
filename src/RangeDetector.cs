/*
 * Keeps the set of entities inside a detection area and announces changes to it. Trigger
 * components on child colliders call OnEntityEntered and OnEntityExited, which ignore repeats,
 * raise onEntityEnter or onEntityExit and then update entitiesInRange. After each change, null
 * entries and dead enemies are pruned, and EntityFactory's destroy event removes entities without
 * any event. Configure has RangeDetectorComponentFactory rebuild the children, and
 * ShowRangeIndicator adds the visible sphere and tile.
 */
using UnityEngine;
using System.Collections.Generic;

public class RangeDetector : MonoBehaviour
{
    public List<GameObject> colliderListeners;

    public GameObject rangeIndicatorGameObject;
    public GameObject tileIndicatorGameObject;

    private Entity _targetInRange;

    /// <summary>
    /// Holds each entity at most once, since OnEntityEntered skips entities already present.
    /// </summary>
    public List<Entity> entitiesInRange = new List<Entity>();

    public delegate void EntityEnterHandler(Entity e);
    public event EntityEnterHandler onEntityEnter;

    public delegate void EntityExitHandler(Entity e);
    public event EntityExitHandler onEntityExit;

    /// <summary>
    /// Returns all allies in range.
    /// Allies are all the entities inside the detector that meet the following conditions:
    /// - They are towers.
    /// - They are not on preview
    /// 
    /// This getter returns a new list built from entitiesInRange
    /// </summary>
    public List<CharacterEntity> alliesInRange
    {
        get
        {
            // A fresh list is built on every read, so callers can change it without touching
            // entitiesInRange.
            List<CharacterEntity> allies = new List<CharacterEntity>();
            foreach ( Entity e in entitiesInRange)
            {
                if(e is CharacterEntity && e.team == Entity.TEAM.PLAYER && !e.isOnPreviewMode)
                {
                    allies.Add(e as CharacterEntity);
                }

            }
            return allies;
        }
    }

    public void addColliderListener(GameObject colliderListenerContainer)
    {
        colliderListeners.Add(colliderListenerContainer);
    }

    public void setRangeDisplay(GameObject rangeDisplay)
    {
       
    }


    public void OnEntityEntered(Entity target)
    {
        // A second collider of an entity already listed raises no second onEntityEnter.
        if(entitiesInRange.Contains(target))
        {
            return;
        }
        // The event fires before the add, so handlers see the list without the target.
        if (onEntityEnter != null)
        {
            onEntityEnter(target);
        }

        entitiesInRange.Add(target);
        CheckForDead();
    }

    public void OnEntityExited(Entity target)
    {
        if(!entitiesInRange.Contains(target))
        {
            return;
        }
        // Fired before removal, so handlers still find the target in entitiesInRange.
        if (onEntityExit != null)
        {
            onEntityExit(target);
        }

        entitiesInRange.Remove(target);
        CheckForDead();
    }

    private void CheckForDead()
    {
        // Walks from the end so removing an entry doesn't shift the ones still to be checked.
        for (int i = entitiesInRange.Count - 1; i >= 0; --i)
        {
            Entity entity = entitiesInRange[i];
            // Unity's == reports destroyed objects as null, so entities destroyed while inside the
            // range are dropped here.
            if (entity == null)
            {
                entitiesInRange.Remove(entity);
            }
            else
            {
                if (entity is CharacterEntity)
                {
                    CharacterEntity characterEntity = entity as CharacterEntity;
                    // Only dead enemies are pruned; dead player characters stay listed.
                    if (characterEntity != null && characterEntity is EnemyEntity && characterEntity.deadFlag)
                    {
                        entitiesInRange.Remove(entity);
                    }
                }
            }
        }
    }


    public void Start()
    {
        EntityFactory.instance.onEntityDestroy += HandleonEntityDestroy;
    }

    /// <summary>
    /// Removes the entity without raising onEntityExit.
    /// </summary>
    void HandleonEntityDestroy(Entity entity) {
        if (entitiesInRange.Contains (entity)) {
            entitiesInRange.Remove (entity);
        }
    }

    public void Configure(float radius, bool isVisible, Color defaultColor = default(Color))
    {
        RangeDetectorComponentFactory.instance.ConfigureDetector(radius, this, isVisible, defaultColor);
    }

    public void DestroyRangeIndicator()
    {
        if(rangeIndicatorGameObject != null)
        {
            Destroy(rangeIndicatorGameObject);
        }
    }

    public void HideRangeObject()
    {
        // Needs ShowRangeIndicator to have run, because it reads the sphere stored there.
        rangeIndicatorGameObject.GetComponent<RangeDetectorPrefabComponent>().rangeDetectorMeshRenderer.enabled = false;
    }

    public void ChangeTileIndicatorColor(Color color)
    {
        if(tileIndicatorGameObject != null)
        {
            tileIndicatorGameObject.GetComponentInChildren<MeshRenderer>().material.SetColor("_EmisColor", color);
        }
    }

    public void ShowRangeIndicator(float radius, Color defaultColor = default(Color))
    {
        // default(Color) is transparent black (0,0,0,0), so asking for exactly that color yields
        // white.
        if(defaultColor == default(Color))
        {
            defaultColor = Color.white;
        }

        GameObject newRangeGameObject = Instantiate(RangeDetectorComponentFactory.instance.rangePrefab) as GameObject;
        newRangeGameObject.transform.parent = transform;
        newRangeGameObject.transform.localPosition = Vector3.zero;
        // A radius of 3 gives a scale of (6, 5, 6): the full diameter across, and one unit less in
        // height.
        newRangeGameObject.transform.localScale = Vector3.one * radius * 2 - Vector3.up;
        newRangeGameObject.GetComponent<RangeDetectorPrefabComponent>().rangeDetectorMeshRenderer.material.SetColor("_EmisColor", defaultColor);

        this.rangeIndicatorGameObject = newRangeGameObject;
      
        GameObject newTileGameObject = Instantiate(RangeDetectorComponentFactory.instance.tilePrefab) as GameObject;
        // Parented to the sphere, so the tile takes on the sphere's scale and is removed with it
        // when DestroyRangeIndicator runs.
        newTileGameObject.transform.parent = newRangeGameObject.transform;
        newTileGameObject.transform.localPosition = Vector3.zero;
        newTileGameObject.GetComponentInChildren<MeshRenderer>().material.SetColor("_EmisColor", defaultColor);

        this.tileIndicatorGameObject = newTileGameObject;
    }
}
