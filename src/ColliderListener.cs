using UnityEngine;

// Este script debe ir en el GameObject de tipo Collider gigante, el que contiene los demas colliders
// para asi poder crear eventos al detectar que tocaron a las torres
public class ColliderListener : MonoBehaviour
{
    public RangeDetector rangeDetector;

    /// <summary>
    /// The parameter is ignored; rangeDetector is set by assigning the field.
    /// </summary>
    public ColliderListener(RangeDetector rangeDetector)
    {

    }

    void OnTriggerEnter(Collider collider)
    {
        Entity target = GetEntity(collider);
        if (target == null)
        {
            return;
        }

        rangeDetector.OnEntityEntered(target);
    }

    void OnTriggerExit(Collider collider)
    {
        Entity target = GetEntity(collider);
        if (target == null)
        {
            return;
        }

        rangeDetector.OnEntityExited(target);
    }

    /// <summary>
    /// Returns null unless the collider carries an EntityReference; the Entity is taken from the
    /// object it points to.
    /// </summary>
    public static Entity GetEntity(Collider c)
    {
        EntityReference entRef = c.gameObject.GetComponent<EntityReference>();
        if(entRef == null)
        {
            return null;
        }

        Entity targetEnemy = entRef.entityGameObject.GetComponent<Entity>();
        return targetEnemy;
    }
}
