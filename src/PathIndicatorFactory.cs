/*
 * Shows the routes enemies will walk. For each Scenario spawn point it computes one path to the
 * princess spawn point and runs a coroutine that keeps instantiating indicator prefabs under the
 * container. Start raises the shared canGenerateIndicators flag and launches one coroutine per
 * spawn point. Stop lowers the flag, so each coroutine ends at its next loop check, and destroys
 * the indicators already spawned.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PathIndicatorFactory : DisposableSingleton<PathIndicatorFactory>
{
    public GameObject pathIndicatorPrefab;
    public Transform pathIndicatorContainer;

    private bool canGenerateIndicators;

    /// <summary>
    /// A burst spawns at 0, 0.1 and 0.2 s. After a further 0.1 + 0.5 s of waiting, the next burst
    /// begins at 0.8 s.
    /// </summary>
    private int burstCount = 3;
    private float itemDelay = 0.1f;
    private float burstDelay = 0.5f;
    
    public void StartGeneratingIndicators()
    {
        CreateIndicators();
    }

    public void StopGeneratingIndicators()
    {
        canGenerateIndicators = false;
        foreach (Transform t in pathIndicatorContainer)
        {
            Destroy(t.gameObject);
        }
        
    }

    private void CreateIndicators()
    {
        canGenerateIndicators = true;
        foreach (KeyValuePair<string, Point> kvp in Scenario.instance.spawnPoints)
        {
            Queue<Vector2> path = new Queue<Vector2>(PathFinderAdaptor.GetPath(kvp.Value, Scenario.instance.princessSpawnPoint, false, true, true, 2));
            StartCoroutine(SpawnIndicatorsCoroutine(kvp.Value, path));
        }
    }

    private IEnumerator SpawnIndicatorsCoroutine(Point origin, Queue<Vector2> path)
    {
        while (canGenerateIndicators)
        {
            for (int i = 0; i < burstCount; i++)
            {
                SpawnIndicator(Grid.TileCoordToWorldPos(origin), path);
                yield return new WaitForSeconds(itemDelay);
            }
            yield return new WaitForSeconds(burstDelay);
        }
    }

    private void SpawnIndicator(Vector3 spawnpoint, Queue<Vector2> path)
    {
        var go = Instantiate(pathIndicatorPrefab, spawnpoint, Quaternion.identity) as GameObject;
        go.transform.parent = pathIndicatorContainer;
        go.transform.localPosition += Vector3.up * transform.localPosition.y;
        // Each indicator gets its own copy, so nothing it does to its queue reaches the path
        // shared by its coroutine.
        go.GetComponent<PathIndicatorBehaviour>().path = new Queue<Vector2>(path);

    }
}
