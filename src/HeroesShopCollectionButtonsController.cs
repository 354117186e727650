/*
 * Handles a row of menu buttons: each click handler opens a scene and plays the sound keyed by its
 * name. A shared LoadingLock on CurrentGame lets only the first tap count; the handlers set it and
 * nothing in this class clears it. The heroes and collection buttons first load, one by one, the
 * prefab bundles for the current deck's heroes into CurrentGame.heroesPrefabs. The gacha and team
 * buttons wait for the curtain to finish before pushing their scene.
 */
using System.Collections;
using System.Collections.Generic;
using static ServerUtilities;
using UnityEngine;

public class HeroesShopCollectionButtonsController : MonoBehaviour {
	public UIButton gachaButton;

	void Awake()
	{
	}

	void Start()
	{
		// Without that entry in questsProgress, the gacha button is disabled and this whole button
		// object is hidden.
		if(!Singleton<UserProfileManager>.instance.userProfile.questsProgress.ContainsKey("R001L05")) {
			gachaButton.enabled = false;
			gameObject.SetActive(false);
		}
		// The inbox check only logs an error; its response is not otherwise used here.
		Singleton<SessionManager>.instance.CheckInboxRequest(delegate(InboxRequestList response) {
			if(response.error != null){
				Log.Error("HeroesShopCollectionButtonsController.Star --> CheckInboxRequest: " + response.error);
				
			}

		});
		
		int totalUnviewedStuff = Singleton<UserProfileManager>.instance.userProfile.getUnviewedEnemiesAmount() + Singleton<UserProfileManager>.instance.userProfile.getUnviewedHeroesAmount();
		int totalGachaCoins = Singleton<UserProfileManager>.instance.userProfile.totalFreeGachasCoins;
	}

	void Update()
	{
	}
	public void OnClickGacha() {
		if (Singleton<CurrentGame>.instance.LoadingLock) {
			return;
		}
		Singleton<CurrentGame>.instance.LoadingLock = true;

		Reporting.ClawClic ();

		StartCoroutine (GoToGachaStore());
	}


	private IEnumerator GoToGachaStore(){
		LoadingPopupManager.ShowLoadingPopup (0, SceneRegistry.Scene.LoadingPopUPScene.ToString ());
		
		// Polls every frame until the curtain reports FINISHED, so the scene push happens only
		// after the curtain is done.
		while (Singleton<CurtainController>.instance.status != CurtainController.CurtainStatus.FINISHED) {
			yield return 0;
		}
		
		goToScene (SceneRegistry.Scene.NewGachaStoreScene, "myHeroesButton");
	}
	
	public IEnumerator GetEntityPrefabFromAssetBundle(string assetName, int assetBundleId)
	{
		bool waiting = true;
		string error = null;
		AssetBundle assetBundle;
		
		// The callback sets waiting to false on both paths, and the loop below yields each frame
		// until then, so a caller's yield return blocks until the bundle is handled.
		Singleton<AssetBundleManager>.instance.GetAssetBundle(assetBundleId,	delegate(string err, AssetBundle ab, AssetBundleDataModel m) {
			assetBundle = ab;
			error = err;
			// When no bundle comes back, the error is logged and nothing is cached, so a later
			// call will try that bundle again.
			if (assetBundle == null) {
				Log.Error("HeroesShopCollectionButtonsController.GetEntityPrefabFromAssetBundle --> GetAssetBundle: " + error);
				waiting = false;
				return;
			}
			
			GameObject newPrefab = assetBundle.Load(assetName, typeof(GameObject)) as GameObject;
			
			// The prefab is cached under the bundle id, which PrepareHeroesAssets checks before
			// loading.
			Singleton<CurrentGame>.instance.heroesPrefabs.Add(assetBundleId, newPrefab);
	
			waiting = false;
		});	
		
		while (waiting)
		{
			yield return 0;
		}
	}

	/// <summary>
	/// Loads the prefab bundle for each deck hero that has none cached yet, one at a time, before
	/// opening deck management, or the collection for the collection button. Empty deck slots are
	/// skipped.
	/// </summary>
	public IEnumerator PrepareHeroesAssets(string scene) {
		int popupId = LoadingPopupManager.ShowLoadingPopup (0, SceneRegistry.Scene.LoadingPopUPScene.ToString ());
		
		foreach (string cardId in Singleton<UserProfileManager>.instance.userProfile.currentDeck.heroCardIds) {
			if (cardId == null || cardId.Equals (string.Empty)) {
				continue;
			}
			TowerEntityDefinition def = Singleton<UserProfileManager>.instance.userProfile.ownedHeroCards [cardId];
			// Only bundle ids above zero are loaded, and bundles already cached are skipped.
			if (def.assetBundleId > 0 && ! Singleton<CurrentGame>.instance.heroesPrefabs.ContainsKey(def.assetBundleId))
			{
				yield return StartCoroutine(GetEntityPrefabFromAssetBundle(def.assetName, def.assetBundleId));
			}
		}

		LoadingPopupManager.ClearLoadingPopup (popupId);
			
		// Any scene string other than collectionButton opens deck management; the same string also
		// serves as the click sound key.
		goToScene(scene == "collectionButton" ? SceneRegistry.Scene.CollectionScene : SceneRegistry.Scene.DeckManagementScene, scene);
	}

	public void OnClickHeroes() {
		if (Singleton<CurrentGame>.instance.LoadingLock) {
			return;
		}
		Singleton<CurrentGame>.instance.LoadingLock = true;
		StartCoroutine(PrepareHeroesAssets("myHeroesButton"));
	}
	
	public void OnClickShop() {
		if (Singleton<CurrentGame>.instance.LoadingLock) {
			return;
		}
		Singleton<CurrentGame>.instance.LoadingLock = true;
		goToScene(SceneRegistry.Scene.StoreMainScene, "shopButton");
	}
	
	public void OnClickCollection() {
		if (Singleton<CurrentGame>.instance.LoadingLock) {
			return;
		}
		Singleton<CurrentGame>.instance.LoadingLock = true;
		StartCoroutine(PrepareHeroesAssets("collectionButton"));
	}
	
	
	public void OnClickInbox() {
		if (Singleton<CurrentGame>.instance.LoadingLock) {
			return;
		}
		Singleton<CurrentGame>.instance.LoadingLock = true;
		goToScene(SceneRegistry.Scene.InboxNewScene, "inboxButton");
	}
	
	public void OnClickSettings() {
		if (Singleton<CurrentGame>.instance.LoadingLock) {
			return;
		}
		Singleton<CurrentGame>.instance.LoadingLock = true;
		goToScene(SceneRegistry.Scene.SettingsScene, "settingsButton");
	}
	
	private void goToScene(SceneRegistry.Scene scene, string keySound)
	{
		Singleton<AudioManager>.instance.playSoundFromStringKey(keySound);

		SceneTransitionManager.PushToScene(scene);
	}
	
	public void OnClickTrophies() {
		if (Singleton<CurrentGame>.instance.LoadingLock) {
			return;
		}
		Singleton<CurrentGame>.instance.LoadingLock = true;

		goToScene(SceneRegistry.Scene.AchievementsScene, "trophiesButton");
	}
	
	public void OnClickYoutTeam() {
		if (Singleton<CurrentGame>.instance.LoadingLock) {
			return;
		}
		Singleton<CurrentGame>.instance.LoadingLock = true;

		// Turns off the team screen's static SHOW_PLAY_BUTTON flag before that screen is pushed.
		TeamManagementController.SHOW_PLAY_BUTTON = false;
	
		StartCoroutine (PushToTeamManagement ());
		
		
	}
	
	private IEnumerator PushToTeamManagement() {
		
		// Waits until no LoadingABPopUPManager instance exists, then shows the loading popup,
		// keeps its id on MainMenuSceneController and waits for the curtain.
		while (LoadingABPopUPManager.instance != null) {
			yield return 0;
		}		
		
		MainMenuSceneController.popupId = LoadingPopupManager.ShowLoadingPopup (0, SceneRegistry.Scene.LoadingPopUPScene.ToString ());
		
		while (Singleton<CurtainController>.instance.status != CurtainController.CurtainStatus.FINISHED) {
			yield return 0;
		}

		// The inboxButton sound key is used for this push too.
		goToScene(SceneRegistry.Scene.TeamManagementScene, "inboxButton");
	}
}
