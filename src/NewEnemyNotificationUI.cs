/*
 * Spawns a notification display for an enemy as a child of this singleton, with unit scale and
 * zero local position, then configures it. newEnemyMarker keeps only the most recently created
 * display.
 */
using UnityEngine;

public class NewEnemyNotificationUI : Singleton<NewEnemyNotificationUI>
{

    public Transform newEnemyNotificationDisplayPrefab;

    public NewEnemyNotificationDisplay newEnemyMarker;

    public void CreateNewEnemyNotificationDisplay(EnemyEntityDefinition ee)
    {
        Transform newEnemyMarkerTransform = Instantiate(newEnemyNotificationDisplayPrefab) as Transform;
        newEnemyMarker = newEnemyMarkerTransform.gameObject.GetComponent<NewEnemyNotificationDisplay>();
        newEnemyMarker.transform.parent = this.transform;
        newEnemyMarker.transform.localScale = Vector3.one;
        newEnemyMarker.transform.localPosition = Vector3.zero;
        
        newEnemyMarker.Configure(ee);
    }
}
