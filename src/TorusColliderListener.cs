using UnityEngine;
using System.Collections.Generic;

// Este script debe ir en el GameObject de tipo Collider gigante, el que contiene los demas colliders
// para asi poder crear eventos al detectar que tocaron a las torres
public class TorusColliderListener : MonoBehaviour
{
    public RangeDetector rangeDetector;

    /// <summary>
    /// The value is true while the entity is counted as in range; the key exists only while it is
    /// inside the trigger.
    /// </summary>
    private Dictionary<Entity, bool> inRangeEntities = new Dictionary<Entity, bool>();

    private float torusInsideRadius = 3;

    void OnTriggerEnter(Collider collider)
    {
        Entity enemy = collider.gameObject.GetComponent<Entity>();
        if (enemy == null)
        {
            return;
        }

        if (!inRangeEntities.ContainsKey(enemy))
        {
            inRangeEntities.Add(enemy, true);
            rangeDetector.OnEntityEntered(enemy);
        }
    }


    void OnTriggerStay(Collider collider)
    {
        Entity enemy = collider.gameObject.GetComponent<Entity>();
        if (enemy == null)
        {
            return;
        }

        // Example: with radius 3 and an entity radius of 0.5, it is in range at a distance of 2.5
        // or more.
        float diffFromCenter = (enemy.transform.position - rangeDetector.transform.position).magnitude;

        // dentro de range dentro de torus
        if (diffFromCenter >= torusInsideRadius - enemy.entityRadius && !inRangeEntities[enemy])
        {
            rangeDetector.OnEntityEntered(enemy);
            inRangeEntities[enemy] = true;
        }

        // fuera de range dentro de torus
        if (diffFromCenter < torusInsideRadius - enemy.entityRadius && inRangeEntities[enemy])
        {
            rangeDetector.OnEntityExited(enemy);
            inRangeEntities[enemy] = false;
        }
    }

    void OnTriggerExit(Collider collider)
    {
        Entity enemy = collider.gameObject.GetComponent<Entity>();
        if (enemy == null)
        {
            return;
        }

        rangeDetector.OnEntityExited(enemy);
        // Set just before removal, so the value has no lasting effect.
        inRangeEntities[enemy] = false;

        inRangeEntities.Remove(enemy);
    }
}
