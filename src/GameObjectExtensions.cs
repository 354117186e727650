using UnityEngine;

public static class GameObjectExtensions
{
    /// <summary>
    /// Sets the active state of every descendant; the object itself is left as it is.
    /// </summary>
    public static void SetChildrenActiveRecursively(this GameObject gameObject, bool active)
    {
        for (int i = 0; i < gameObject.transform.childCount; i++)
        {
            GameObject child = gameObject.transform.GetChild(i).gameObject;
            child.SetActive(active);
            child.SetChildrenActiveRecursively(active);
        }
    }
}
