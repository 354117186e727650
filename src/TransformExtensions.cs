/*
 * Adds Transform helpers that clone a prefab under a parent, destroy all children, and shift the
 * local position.
 */
using UnityEngine;

public static class TransformExtensions
{
    /// <summary>
    /// Clones prefab as the last child of parent, keeping the prefab's local placement.
    /// </summary>
    public static GameObject InstantiateAsChild(this Transform parent, GameObject prefab)
    {
        GameObject child = (GameObject)Object.Instantiate(prefab);
        // Assigning parent keeps the clone's world placement. The next three lines therefore
        // restore the prefab's local values relative to the new parent.
        child.transform.parent = parent;
        child.transform.localPosition = prefab.transform.localPosition;
        child.transform.localRotation = prefab.transform.localRotation;
        child.transform.localScale = prefab.transform.localScale;
        return child;
    }

    public static void DestroyChildren(this Transform parent)
    {
        for (int i = 0; i < parent.childCount; i++)
        {
            // Unity defers Destroy until the end of the frame, so childCount and the child indices
            // stay stable while this loop runs.
            Object.Destroy(parent.GetChild(i).gameObject);
        }
    }

    public static void AddLocalPosition(this Transform transform, Vector3 offset)
    {
        transform.localPosition += offset;
    }
}
