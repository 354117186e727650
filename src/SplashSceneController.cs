/*
 * Starts the game from the splash screen. StartGameCoroutine shows a loading popup, waits until
 * initialisation is online-ready, and picks the next scene from the profile's tutorial state. A
 * finished tutorial goes through Router, which loads region assets from bundles while a progress
 * popup counts them and then opens region selection. The GachaResult state asks the server for a
 * tutorial card, loads its hero prefab if the prefab lives in a bundle, and shows the result. Each
 * of the other states clears the popup and sets a fixed scene to push.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SplashSceneController : SceneController {
	
    /// <summary>
    /// When true, the Intro state opens the video scene instead of the animation scene.
    /// </summary>
    public bool USE_INTRO_VIDEO_SCENE = false;

	private SceneRegistry.Scene introScene;
	
	void Start()
	{
		StartCoroutine(StartGameCoroutine());
	}

    public override void Awake() {
        base.Awake();
    }
			
	public void OnIntroTutorialStep(){
	}


	/// <summary>
	/// Fetches a bundle, loads the named prefab into CurrentGame.heroesPrefabs under the bundle id,
	/// and yields frames until the callback has run, so callers can yield on it.
	/// </summary>
	public IEnumerator GetEntityPrefabFromAssetBundle(string assetName, int assetBundleId)
	{
		bool waiting = true;
		string error = null;
		
		AssetBundle assetBundle;
		
		// The callback loads the prefab and fills heroesPrefabs keyed by bundle id; a second load
		// for the same id replaces the entry.
		Singleton<AssetBundleManager>.instance.GetAssetBundle(assetBundleId, delegate(string err, AssetBundle ab, AssetBundleDataModel m) {
			assetBundle = ab;
			error = err;
			// A null bundle ends the wait without storing a prefab; the error is recorded but not
			// returned.
			if (assetBundle == null) { waiting = false; return; }
			
			GameObject gameObject = assetBundle.Load(assetName, typeof(GameObject)) as GameObject;
			Singleton<CurrentGame>.instance.heroesPrefabs[assetBundleId] = gameObject;

			waiting = false;
		});
		
		while (waiting) {
 			yield return 0;
 		}
		yield break;
	}
	
	IEnumerator StartGameCoroutine()
	{

		int loadingPopupId = LoadingPopupManager.ShowLoadingPopup(0.0f, SceneRegistry.Scene.LoadingProgressPopUPScene.ToString());
 		
		// Wait for Intialization to finish.
		while (Singleton<InitializationManager>.instance.CurrentState != InitializationManager.State.OnlineReady) {		
			yield return 0;
		}

		// User has passed through intro before.
		if (Singleton<UserProfileManager>.instance.userProfile.tutorialState == UserProfile.TutorialState.tutorialDone){
			LoadingPopupManager.ClearLoadingPopup(loadingPopupId);
			StartCoroutine(Router());
			yield break;
		}

		// User HAS NOT passed through intro before.
		if( Singleton<UserProfileManager>.instance.userProfile.tutorialState == UserProfile.TutorialState.Intro){
            introScene = SceneRegistry.Scene.IntroAnimationFinalScene;
			if( USE_INTRO_VIDEO_SCENE == true ) {
				introScene = SceneRegistry.Scene.IntroVideoScene;
			}
		}
		
        // The state checks are separate ifs rather than else-ifs, and every state except
        // GachaResult falls through to the single push at the end.
        if( Singleton<UserProfileManager>.instance.userProfile.tutorialState == UserProfile.TutorialState.Quest1) {
            LoadingPopupManager.ClearLoadingPopup(loadingPopupId);
            introScene = SceneRegistry.Scene.MiniGameScene;
        }
        
        if (Singleton<UserProfileManager>.instance.userProfile.tutorialState == UserProfile.TutorialState.GachaResult){
            
			LoadingPopupManager.ClearLoadingPopup(loadingPopupId);
			
			int popupId = LoadingPopupManager.ShowLoadingPopup(0, SceneRegistry.Scene.LoadingPopUPScene.ToString());
			
			bool waiting = true;
			string newCardId = string.Empty; 
			
			Singleton<SessionManager>.instance.GachaTutorial(
				(Action<ServerUtilities.GachaResponse>) delegate (ServerUtilities.GachaResponse response) {
				if (response.error != null) {
					Log.Error("response error in MiniGame Start");
					return;
				}
				
				Log.Debug("response...cardId " + response.cardId);
				newCardId = response.cardId;
				waiting = false;
				}
			);
			while (waiting) {
				yield return 0;
			}
			
			
			// The prefab is fetched only when the card's asset bundle id is positive; otherwise
			// the result scene opens without it.
			if( Singleton<UserProfileManager>.instance.userProfile.ownedHeroCards[newCardId].assetBundleId > 0) {
				yield return StartCoroutine(GetEntityPrefabFromAssetBundle(
					Singleton<UserProfileManager>.instance.userProfile.ownedHeroCards[newCardId].assetName, 
					Singleton<UserProfileManager>.instance.userProfile.ownedHeroCards[newCardId].assetBundleId)
				);
			}
			
			LoadingPopupManager.ClearLoadingPopup(popupId);
			
			SceneTransitionManager.PushToScene(SceneRegistry.Scene.GachaResultsScene, new GachaResultsController.Model() { cardId = newCardId});
			yield break;
        }
		
		if( Singleton<UserProfileManager>.instance.userProfile.tutorialState == UserProfile.TutorialState.Gasha1) {
			LoadingPopupManager.ClearLoadingPopup(loadingPopupId);
			
			// This state clears the splash popup and also whatever popup id LoadingPopupManager
			// issued last, then shows a new loading popup whose id isn't kept.
			int lastOldPopupId = LoadingPopupManager.lastId;
			LoadingPopupManager.ClearLoadingPopup(lastOldPopupId);			
			LoadingPopupManager.ShowLoadingPopup(0, SceneRegistry.Scene.LoadingPopUPScene.ToString());			
			
			introScene = SceneRegistry.Scene.NewGachaStoreScene;
		}
		
        if( Singleton<UserProfileManager>.instance.userProfile.tutorialState == UserProfile.TutorialState.Quest2) {
			LoadingPopupManager.ClearLoadingPopup(loadingPopupId);
            introScene = SceneRegistry.Scene.PreBattleEnemiesScene;
        }

        if( Singleton<UserProfileManager>.instance.userProfile.tutorialState == UserProfile.TutorialState.Quest3) {
			LoadingPopupManager.ClearLoadingPopup(loadingPopupId);
            introScene = SceneRegistry.Scene.PreBattleEnemiesScene;
        }
			
		if( Singleton<UserProfileManager>.instance.userProfile.tutorialState == UserProfile.TutorialState.MainMenu1) {
			LoadingPopupManager.ClearLoadingPopup(loadingPopupId);
			
			// The splash popup id, already cleared above, is handed to the main menu through
			// MainMenuSceneController.popupId.
			MainMenuSceneController.popupId = loadingPopupId;
			introScene = SceneRegistry.Scene.MainMenuScene;
		}

		SceneTransitionManager.PushToScene(introScene);
	}
	
	IEnumerator Router()
	{
		SceneTransitionManager.ClearHistory();
		Singleton<SessionManager>.instance.ClearRequestQueue();
		int popupId = LoadingPopupManager.ShowLoadingPopup(0, SceneRegistry.Scene.LoadingABPopUPScene.ToString());
		
		// Waits for the popup's manager to exist before setting its counters.
		while (DisposableSingleton<LoadingABPopUPManager>.instance==null) {
 			yield return 0;
 		}
 		
 		// Progress counts every region, bundled or not, and assetsLoaded rises for each one; with
 		// 5 regions of which 2 have bundles, 2 materials load and the count still reaches 5 of 5.
 		DisposableSingleton<LoadingABPopUPManager>.instance.assetsToLoad = DataModel.current.Regions.Count;
		
		foreach (Region region in DataModel.current.Regions){
			if (region.AssetBundleId > 0) {
				yield return StartCoroutine(Singleton<AssetBundleManager>.instance.GetRegionMaterialFromAssetBundle(region.AssetName, region.Id, region.AssetBundleId));
			}
			DisposableSingleton<LoadingABPopUPManager>.instance.assetsLoaded++;
		}
		
		LoadingPopupManager.ClearLoadingPopup(popupId);
		
		// After clearing the popup, waits until its manager is gone before pushing region
		// selection.
		while (DisposableSingleton<LoadingABPopUPManager>.instance!=null) {
 			yield return 0;
 		}
 		
		SceneTransitionManager.PushToScene(SceneRegistry.Scene.RegionSelectionScene);
		
		yield break;
	}
}
