/*
 * Keeps pools of deactivated Entity instances, one queue per templateId, so characters can be
 * reused instead of instantiated each time. CreateEntity builds instances through EntityFactory,
 * deactivates them and enqueues them. _GetEntity dequeues one, reactivates it and arranges
 * refills, and GetEntity and GetEntityForPreview then reparent and place it. Only
 * CharacterEntityDefinition definitions are pooled; others are rejected with a warning. Clean
 * destroys everything still queued and forgets all templates, and CurrentGame calls it when the
 * level changes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//--------------------------------
public class EntityPool : Singleton<EntityPool>
//--------------------------------
{
    /// <summary>
    /// Number of instances added per refill when a queue runs empty.
    /// </summary>
    public static int MAX_ENTITY_INSTANCES = 7;
    //---------------------------------
    private Dictionary<string, Queue<Entity>> entities = new Dictionary<string, Queue<Entity>>();
    //---------------------------------

    //---------------------------------
    public static void ResetInstanceTransform(Transform destination, Transform t)
    //---------------------------------
    {
        // Only local values are copied, so the destination matches t relative to its own parent,
        // not in world space.
        destination.localPosition = t.localPosition;
        destination.localRotation = t.localRotation;
        destination.localScale = t.localScale;
    }
    //---------------------------------
    public void Clean()
    //---------------------------------
    {
        // Only objects still waiting in queues are destroyed. Entities already handed out are not
        // tracked by the pool.
        CleanEntities();
        Resources.UnloadUnusedAssets();
    }

    private void CleanEntities()
    {
        foreach (var queue in entities)
        {
            while(queue.Value.Count > 0)
            {
                var obj = queue.Value.Dequeue();
                // Unity's overloaded comparison also treats already-destroyed objects as null, so
                // they are skipped.
                if (obj != null && obj.gameObject != null)
                {
                    Destroy(obj.gameObject);
                }
            }
            queue.Value.Clear();
        }
        // After this, ContainsEntity returns false for every template until CreateEntity registers
        // it again.
        entities.Clear();
    }

    public bool ContainsEntity(string templateId)
    {
        return EntityPool.instance.entities.ContainsKey(templateId);
    } 

    //---------------------------------
    public Entity GetEntity(EntityDefinition def, Transform parent, Point coordinates, WaveDefinition waveDef = null)
    //---------------------------------
    {
       // _GetEntity returns null for non-character definitions and for templates never registered
       // by CreateEntity, so def must already be pooled before this call.
       var entity = _GetEntity(def);
       if (entity is EnemyEntity)
       {
           (entity as EnemyEntity).wave = waveDef;
       }
       entity.transform.parent = parent;
       entity.transform.localPosition = Vector3.zero;
       // The tile coordinate is converted to a world position, reduced to 2D, then shifted by the
       // definition's gridOffset.
       entity.position2D = VectorUtils.GetPosition2D(Grid.TileCoordToWorldPos(coordinates))+def.gridOffset;
       // Only this path notifies the factory that the entity entered the game; the preview path
       // below does not, and it marks the entity as a preview instead.
       EntityFactory.instance.OnEntityAddedToGame(entity);
       return entity;
    }
    public Entity GetEntityForPreview(EntityDefinition def, Transform parent, Vector2 worldPosition)
    //---------------------------------
    {
         Entity entity = _GetEntity(def);
         entity.transform.parent = parent;
         entity.transform.localPosition = Vector3.zero;
         entity.position2D = worldPosition;
         entity.isOnPreviewMode = true;
         return entity;
    }
    //---------------------------------
    public void CreateEntity(EntityDefinition def, Transform parent, Point worldPosition, WaveDefinition waveDef = null, bool automaticQueueRefill = false)
    //---------------------------------
    {
        var charDef = def as CharacterEntityDefinition;
        if (charDef == null)
        {
            Log.Warning ("Trying to instantiate a wrong type of entity with entity pool");
            return;
        }

        // The queue for a template is created on first use, so a later _GetEntity finds the key
        // even if nothing has been taken yet.
        if (!EntityPool.instance.entities.ContainsKey(charDef.templateId))
            EntityPool.instance.entities.Add(charDef.templateId , new Queue<Entity>());

        // A refill builds MAX_ENTITY_INSTANCES (7) instances through the factory's preview method.
        // The normal path builds a single full entity with the wave definition.
        if (automaticQueueRefill)
        {
            for (int i = 0; i < MAX_ENTITY_INSTANCES; i++)
            {
                Entity entity = EntityFactory.instance.CreateEntityForPreview(def, parent, VectorUtils.GetPosition2D(Grid.TileCoordToWorldPos(worldPosition)));
                // Pooled instances are kept inactive so they neither render nor update until
                // _GetEntity hands them out.
                entity.gameObject.SetActive(false);
                EntityPool.instance.entities[charDef.templateId].Enqueue(entity);
            }
        }
        else
        {
            Entity entity = EntityFactory.instance.CreateEntity(def, parent, worldPosition, waveDef);
            entity.gameObject.SetActive(false);
            EntityPool.instance.entities[charDef.templateId].Enqueue(entity);
        }
    }

    //---------------------------------
    public static void DestroyCharacter(GameObject character)
    //---------------------------------
    {
        // This only deactivates the object; it is not returned to any queue.
        character.SetActive(false);
    }
 
    //---------------------------------
    public Entity _GetEntity(EntityDefinition def)
    //---------------------------------
    {
        var charDef = def as CharacterEntityDefinition;
        if (charDef == null)
        {
            Log.Warning("Trying to get a wrong type of entity from entity pool");
            return null;
        }

        if (entities.ContainsKey(charDef.templateId))
        {
            // A queue emptied earlier in this frame is refilled now, before its scheduled refill.
            if (entities[charDef.templateId].Count == 0)
                CreateEntity(def, Level.instance.characterContainer, new Point(999999, 999999), null, true);
            // The loop body returns on its first pass, so this takes the front of the queue.
            // Worked case: a queue of 1 is dequeued to 0, a refill is scheduled for the next
            // frame, and the entity is returned. A second request in the same frame finds 0 and
            // refills 7 at once, and the scheduled refill then adds another 7.
            for (int i = 0; i < entities[charDef.templateId].Count; i++)
            {
                var entity = entities[charDef.templateId].Dequeue();
                // When a queue becomes empty, a refill is scheduled.
                if (entities[charDef.templateId].Count == 0)
                    base.StartCoroutine(GetOneMoreInstance(charDef));

                entity.gameObject.SetActive(true);
                return entity;
            }
        }
        // Reached for templates that have no queue.
        return null;
    }
    //---------------------------------
    private IEnumerator GetOneMoreInstance(EntityDefinition def)
    //---------------------------------
    {
        // Yielding 0 defers the refill by one frame.
        yield return 0;
        CreateEntity(def, Level.instance.characterContainer, new Point(999999, 999999), null, true);
    }
}
