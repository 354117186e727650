/*
 * Resolves numeric bundle ids or sprite names to asset bundle files under the persistent data
 * folder and opens each file at most once. Each successful open is kept in an in-memory table, and
 * assets loaded from the bundles are stored in the CurrentGame caches. Every public entry point
 * runs a coroutine that first waits while blocked is set, then calls Bundle, which opens and
 * caches the file. The coroutine then either hands the bundle to a callback or loads one named
 * asset and stores it. The typed getters do no work when their cache already holds the key, and
 * ClearLoadedBundles empties the table so the next request reopens files from disk.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Loads asset bundles from Application.persistentDataPath/AssetBundles and fills the CurrentGame
/// caches with the assets the callers read. A bundle id of 0 or less means no bundle. An asset
/// whose bundle is not there is loaded from Resources by its name instead.
/// </summary>
public class AssetBundleManager : Singleton<AssetBundleManager>
{
    // While set (during the unused-asset unload), loads wait.
    public bool blocked { get; set; }

    /// <summary>
    /// Opened bundles keyed by file name, which is either the id as text or the sprite name; only
    /// successful opens are added, and ClearLoadedBundles is the only place entries are removed.
    /// </summary>
    readonly Dictionary<string, AssetBundle> loaded = new Dictionary<string, AssetBundle>();

    public void GetAssetBundle(int bundleId, Action<string, AssetBundle, AssetBundleDataModel> done)
    {
        // Returns at once; done runs later from the coroutine, possibly several frames later if
        // blocked is set.
        StartCoroutine(GetAssetBundleCoroutine(bundleId, done));
    }

    IEnumerator GetAssetBundleCoroutine(int bundleId, Action<string, AssetBundle, AssetBundleDataModel> done)
    {
        while (blocked)
        {
            yield return null;
        }
        // model stays null when the data model has no bundle table or no entry for this id, and
        // done still receives it.
        AssetBundleDataModel model = null;
        if (DataModel.current.AssetBundles != null)
        {
            DataModel.current.AssetBundles.TryGetValue(bundleId, out model);
        }
        // Ids of 0 or less never touch the file system, so done gets the not-available text; for
        // example, id 0 yields "Asset bundle 0 is not available" with a null bundle.
        AssetBundle bundle = bundleId > 0 ? Bundle(bundleId.ToString()) : null;
        // The first argument is an error text when no bundle was found and null on success, so
        // callers test it for null.
        done(bundle == null ? "Asset bundle " + bundleId + " is not available" : null, bundle, model);
    }

    public IEnumerator GetEntityPrefabFromAssetBundle(string assetName, int bundleId)
    {
        // Nothing is loaded when the id is 0 or less or the prefab is already cached, and the
        // coroutine then ends without yielding.
        if (bundleId > 0 && !CurrentGame.instance.characterPrefabs.ContainsKey(bundleId))
        {
            // The store callback writes whatever Fetch produced, including null, so a load that
            // found nothing still marks the id as present and later calls skip it.
            yield return StartCoroutine(Fetch<GameObject>(bundleId.ToString(), assetName, a => CurrentGame.instance.characterPrefabs[bundleId] = a));
        }
    }

    public IEnumerator GetRegionMaterialFromAssetBundle(string assetName, string regionId, int bundleId)
    {
        // The cache key is the bundle id alone, so the first material stored for an id is returned
        // for every later request with that id.
        if (bundleId > 0 && !CurrentGame.instance.regionMaterials.ContainsKey(bundleId))
        {
            yield return StartCoroutine(Fetch<Material>(bundleId.ToString(), assetName, a => CurrentGame.instance.regionMaterials[bundleId] = a));
        }
    }

    public IEnumerator GetRegionPrefabFromAssetBundle(string regionId, int bundleId)
    {
        if (bundleId > 0 && !CurrentGame.instance.regionPrefabs.ContainsKey(bundleId))
        {
            // Here the region id doubles as the asset name inside the bundle.
            yield return StartCoroutine(Fetch<GameObject>(bundleId.ToString(), regionId, a => CurrentGame.instance.regionPrefabs[bundleId] = a));
        }
    }

    public IEnumerator GetAchievementMaterialFromAssetBundle(string assetName, int bundleId)
    {
        if (bundleId > 0 && !CurrentGame.instance.achievementMaterials.ContainsKey(bundleId))
        {
            yield return StartCoroutine(Fetch<Material>(bundleId.ToString(), assetName, a => CurrentGame.instance.achievementMaterials[bundleId] = a));
        }
    }

    public IEnumerator GetGachaMenuMaterialFromAssetBundle(string assetName, int bundleId)
    {
        if (bundleId > 0 && !CurrentGame.instance.gachaMenu.ContainsKey(bundleId))
        {
            yield return StartCoroutine(Fetch<Material>(bundleId.ToString(), assetName, a => CurrentGame.instance.gachaMenu[bundleId] = a));
        }
    }

    // Sprites of a hash group come one per bundle, named after the sprite.
    public IEnumerator GetCharacterIconSpriteFromAssetBundle(string spriteName)
    {
        // The sprite name serves as bundle file name, asset name and cache key at once; for
        // example, "x" opens AssetBundles/x and loads its asset "x".
        if (!CurrentGame.instance.heroIconAtlas.ContainsKey(spriteName))
        {
            yield return StartCoroutine(Fetch<GameObject>(spriteName, spriteName, a => CurrentGame.instance.heroIconAtlas[spriteName] = a));
        }
    }

    public IEnumerator GetCharacterDialogSpriteFromAssetBundle(string spriteName)
    {
        if (!CurrentGame.instance.dialogMaterials.ContainsKey(spriteName))
        {
            // Loaded as a Material, whereas the icon path loads a GameObject.
            yield return StartCoroutine(Fetch<Material>(spriteName, spriteName, a => CurrentGame.instance.dialogMaterials[spriteName] = a));
        }
    }

    public void ClearLoadedBundles(bool unloadAllLoadedObjects)
    {
        // Unload(true) also destroys objects already loaded from the bundles, while false keeps
        // them alive; either way the CurrentGame caches are left untouched here.
        foreach (AssetBundle bundle in loaded.Values)
        {
            bundle.Unload(unloadAllLoadedObjects);
        }
        // After clearing, Bundle reopens each file on its next request.
        loaded.Clear();
    }

    public void PreloadAssetBundles(int[] bundleIds)
    {
        StartCoroutine(Preload(bundleIds));
    }

    IEnumerator Preload(int[] bundleIds)
    {
        // The loop yields after every entry, so each id costs at least one frame and file opens
        // are spread over frames; ids of 0 or less only use up a frame.
        foreach (int bundleId in bundleIds)
        {
            // Checked per id, so setting blocked mid-preload pauses before the next file is
            // opened.
            while (blocked)
            {
                yield return null;
            }
            if (bundleId > 0)
            {
                // Opened only to fill the loaded table; the returned bundle is dropped.
                Bundle(bundleId.ToString());
            }
            yield return null;
        }
    }

    IEnumerator Fetch<T>(string bundleName, string assetName, Action<T> store) where T : UnityEngine.Object
    {
        while (blocked)
        {
            yield return null;
        }
        AssetBundle bundle = Bundle(bundleName);
        // With no bundle file, the asset is looked up by the same name in Resources. The as-cast
        // yields null when nothing is found or the object has another type, and store is called
        // either way.
        store((bundle != null ? bundle.Load(assetName, typeof(T)) : Resources.Load(assetName, typeof(T))) as T);
    }

    AssetBundle Bundle(string name)
    {
        AssetBundle bundle;
        if (!loaded.TryGetValue(name, out bundle))
        {
            // The path is persistentDataPath/AssetBundles/name; for example, bundle id 12 opens a
            // file named "12".
            bundle = AssetBundle.CreateFromFile(Path.Combine(Application.persistentDataPath, "AssetBundles", name));
            // A failed open is not cached, so the next call with this name tries the file again.
            if (bundle != null)
            {
                loaded[name] = bundle;
            }
        }
        return bundle;
    }
}
