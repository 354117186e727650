using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class MemoryUtility {
	public static void ReleaseMemoryCache() {
		Log.Info("MemoryUtility.ReleaseMemoryCache");
		AssetBundleManager.instance.ClearLoadedBundles(true);
		// Bundle loading stays blocked until the unused-asset unload completes.
		AssetBundleManager.instance.blocked = true;
		AssetBundleManager.instance.StartCoroutine(UnloadUnusedAssets());
	}
	
	private static IEnumerator UnloadUnusedAssets() {
		yield return Resources.UnloadUnusedAssets();
		AssetBundleManager.instance.blocked = false;

		// Preload asset bundles in the background!
		// If done synchronous, it will cause the app to crash
		UserProfile userProfile = UserProfileManager.instance.userProfile;
		if (userProfile != null) {
			// The list is empty, so nothing is actually preloaded yet.
			List< int > bundleIds = new List<int>();
			AssetBundleManager.instance.PreloadAssetBundles(bundleIds.ToArray());
		}
	}
}
