/*
 * Instantiates particle prefabs, either loaded by name from Resources/ParticlesPrefabs or passed
 * in directly, and can parent the new instance. The name-based overloads delegate to the
 * GameObject overloads. The parented overloads then go through SetParentAndProperties, which
 * either resets the local transform or copies it from a captured snapshot.
 */
using System;

using UnityEngine;

using Debug = UnityEngine.Debug;
using Object = UnityEngine.Object;

using Random = System.Random;

using Commons;

public class AssetFactory : Singleton<AssetFactory>
{
	/// <summary>
	/// Snapshot of a transform's local position, rotation and scale, reapplied after reparenting.
	/// </summary>
	public class TransformProperties
	{
		public Vector3 localPosition;
		public Quaternion localRotation;
		public Vector3 localScale;

		public TransformProperties(Transform t)
		{
			localPosition = t.localPosition;
			localRotation = t.localRotation;
			localScale = t.localScale;
		}
	}

    //------------------------------------------------------------
    #region Particles


    public GameObject CreateAsset(string prefabName)
    {
		var path = "ParticlesPrefabs/" + prefabName;
		var prefab = Resources.Load <GameObject>(path);

		// Execution continues after the error, so the null prefab is still passed on to
		// CreateAsset.
		if(prefab == null)
		{
			Log.Error("ERROR: PREFAB NOT FOUND 'Resources/ParticlesPrefabs/{0}'", prefabName);
		}

        var asset = CreateAsset(prefab);

        return asset;
    }

    public GameObject CreateAsset(GameObject prefab)
    {
		GameObject asset = (GameObject) MonoBehaviour.Instantiate(prefab);


        return asset;
    }


    public GameObject CreateAsset(string prefabName, Transform parent, bool usePrefabTransform = false)
    {
        var asset = CreateAsset(prefabName);
        // The snapshot is taken from the fresh instance, which carries the prefab's own local
        // values, so reparenting can reapply them; without it they are reset.
        var tProps = usePrefabTransform ? new TransformProperties(asset.transform) : null;
        SetParentAndProperties(asset, parent, tProps);

        return asset;
    }

    public GameObject CreateAsset(GameObject prefab, Transform parent, TransformProperties transformProperties = null)
    {
        var asset = CreateAsset(prefab);
        SetParentAndProperties(asset, parent, transformProperties);

        return asset;
    }

    /// <summary>
    /// Without a snapshot the target ends at local origin with no rotation and unit scale. A null
    /// parent keeps the current parent, but the local values are still set.
    /// </summary>
    private void SetParentAndProperties(GameObject target, Transform parent, TransformProperties transformProperties)
    {
        // set parent
        if (parent)
            target.transform.parent = parent;

        if (transformProperties != null)
        {
            target.transform.localPosition = transformProperties.localPosition;
            target.transform.localRotation = transformProperties.localRotation;
            target.transform.localScale = transformProperties.localScale;
        }
        else
        {
            target.transform.localPosition = Vector3.zero;
            target.transform.localRotation = Quaternion.identity;
            target.transform.localScale = Vector3.one;
        }
    }

    #endregion
}
