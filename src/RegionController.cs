/*
 * Shows one region on the region map and opens it when tapped. setRegionDefinition marks the
 * region blocked or open from its prerequisite quest and status, shows a darkened or normal
 * texture to match, and prints completion as a percentage. onClick refuses blocked regions and any
 * tap while the shared loading or long lock is held; otherwise it sets both locks and runs a
 * coroutine that stores the region, loads its prefab from an asset bundle when one is set, waits
 * for the popups and curtain, and pushes the main menu scene.
 */
using UnityEngine;
using System.Collections;

public class RegionController : MonoBehaviour {
    private RegionDefinition _regionDef;
    public UILabel label;
    public UITexture textureOn;
    public UITexture textureOff;
    public UILabel percent;

    private bool isLoading;

    public virtual RegionDefinition regionDef {
        get {
            return _regionDef;
        }
    }

    public void setRegionDefinition(RegionDefinition regionDef) {
        _regionDef = regionDef;
        label.text = Localization.instance.Get(regionDef.id + "_name");
        // A region is open when its prerequisite is empty or already in the player's quest
        // progress and its status is not DEACTIVATED; the result is written onto the definition
        // itself.
        if ((_regionDef.prerequisite == string.Empty || UserProfileManager.instance.userProfile.questsProgress.ContainsKey(_regionDef.prerequisite)) && _regionDef.regionStatus() != RegionDefinition.STATUS.DEACTIVATED)
            _regionDef.blocked = false;
        else {
            _regionDef.blocked = true;
        }
        if (_regionDef.blocked) {
            if (_regionDef.assetBundleId > 0) {
                // The widget's existing shader is saved and reapplied after the bundle material is
                // swapped in, so the region keeps the shader the widget was set up with.
                Shader regionOff = textureOff.material.shader;
                textureOff.material = (Material)CurrentGame.instance.regionMaterials[_regionDef.assetBundleId];
                textureOff.material.shader = regionOff;
                textureOff.color = Color.black;
            } else {
                textureOff.material = (Material)Resources.Load("Materials/" + _regionDef.assetName);
                textureOff.color = Color.black;
            }
            textureOff.gameObject.SetActive(true);
            textureOn.gameObject.SetActive(false);
        } else {
            if (_regionDef.assetBundleId > 0) {
                Shader regionOn = textureOn.material.shader;
                textureOn.material = (Material)CurrentGame.instance.regionMaterials[_regionDef.assetBundleId];
                textureOn.material.shader = regionOn;
            } else {
                textureOn.material = (Material)Resources.Load("Materials/" + _regionDef.assetName);
            }
            textureOff.gameObject.SetActive(false);
            textureOn.gameObject.SetActive(true);
        }
        float total = 0;
        // Progress counts quest entries whose id starts with the region id, over the level count:
        // 3 of 8 gives floor(37.5) = 37%. An empty level list divides by 1 instead of 0.
        int totalLevel = regionDef.levels.Count != 0 ? regionDef.levels.Count : 1;
        foreach (System.Collections.Generic.KeyValuePair<string, QuestProgressDataModel> pair in UserProfileManager.instance.userProfile.questsProgress) {
            if (pair.Value.id.StartsWith(regionDef.id))
                total += 1;
        }
        percent.text = System.Math.Floor(total / totalLevel * 100) + "%";
    }

    public void onClick() {
        if (_regionDef.blocked) {
            return;
        }

        if (CurrentGame.instance.LoadingLock) {
            return;
        }

        if (CurrentGame.instance.longLock) {
            return;
        }

        // Both locks are set before the coroutine starts, so further taps return early until the
        // locks are cleared elsewhere.
        CurrentGame.instance.LoadingLock = true;
        CurrentGame.instance.longLock = true;
        StartCoroutine(OnClickCoroutine());
    }

    IEnumerator OnClickCoroutine() {
        CurrentGame.instance.currentRegionDefinition = _regionDef;
        var keySound = "regionButton";
        playSound(keySound);

        int popupId = LoadingPopupManager.ShowLoadingPopup(0f, SceneRegistry.Scene.LoadingABPopUPScene.ToString());
        
        // The popup scene loads asynchronously, so its manager instance is polled each frame
        // before its counters are set.
        while (LoadingABPopUPManager.instance == null) {
            yield return 0;
        }

        // The popup is told to expect one asset; the loaded count is only raised when a bundle
        // prefab is actually fetched.
        LoadingABPopUPManager.instance.assetsToLoad = 1;
        if(_regionDef.assetBundlePrefabId > 0) {
            yield return StartCoroutine(AssetBundleManager.instance.GetRegionPrefabFromAssetBundle(_regionDef.id, _regionDef.assetBundlePrefabId));
            LoadingABPopUPManager.instance.assetsLoaded++;
        }

        LoadingPopupManager.ClearLoadingPopup(popupId);

        // Waits until the asset bundle popup's manager is gone, then shows the regular loading
        // popup whose id the main menu controller keeps.
        while (LoadingABPopUPManager.instance != null) {
            yield return 0;
        }

        MainMenuSceneController.popupId = LoadingPopupManager.ShowLoadingPopup(0f, SceneRegistry.Scene.LoadingPopUPScene.ToString());
        while (CurtainController.instance.status != CurtainController.CurtainStatus.FINISHED) {
            yield return 0;
        }
        SceneTransitionManager.PushToScene(SceneRegistry.Scene.MainMenuScene);
    }

    private void playSound(string keySound) {
        Singleton<AudioManager>.instance.playSoundFromStringKey(keySound);
    }
}
