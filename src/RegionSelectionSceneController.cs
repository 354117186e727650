/*
 * Builds the region selection screen by listing every non-hidden region from the data model in a
 * scrollable list. It then schedules a rebuild for the soonest time any region that is not always
 * active is due to change, and it also rebuilds when the app resumes. Each rebuild reloads the
 * list, which calls ConfigureInstance for each row to bind a RegionDefinition and, if the scene
 * model asks, to show a tutorial hand. The back button offers to quit through a confirmation
 * popup, guarded by the shared locks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RegionSelectionSceneController : SceneController {
    public ScrollableList regionsList;
    public AudioClip bgMusic;
    public GameObject easterEgg;
    public GameObject testAsset;
    public GameObject regionListParent;
	public UIButton collectionBtn;

	private List<RegionDefinition> regionsDefs = new List<RegionDefinition>();

    private IEnumerator Start()
    {
        yield return 0;
		
		// The collection button stays disabled until the post-tutorial steps reach their end.
		if( Singleton<UserProfileManager>.instance.userProfile.postTutorialState != PostTutorialState.Step._END ) {
			collectionBtn.isEnabled = false;
		}
		
        // Clean popups
        if (FindObjectOfType<LoadingPopupController>() != null) {
            LoadingPopupManager.ClearLoadingPopup(LoadingPopupManager.lastId);
        }
        
        // Clear history
        SceneTransitionManager.ClearHistory();
        // Passing true scrolls the list back to the first row; later rebuilds keep the current
        // scroll position.
        createRegions(true);
		
        Singleton<AudioManager>.instance.PlayMusic(bgMusic);
        Reporting.WorldsListdisplayed();

        if (easterEgg != null) {
            easterEgg.SetActive(false);
        }
			
	    if(testAsset != null) {
			testAsset.SetActive(false);
		}
		
    }

    /// <summary>
    /// Scene model passed in when entering this scene; showHand together with pointHand picks which
    /// row index gets the tutorial hand.
    /// </summary>
    public class IndicateHand : SceneModel {
        public bool showHand;
        public int pointHand;
    }

    private void showMyHand(GameObject islan, int i)
    {
        IndicateHand airBenderController = sceneModel as IndicateHand;
        // The hand appears only once, because showHand is cleared after the first matching row is
        // configured, so rows rebuilt later don't show it again.
        if (airBenderController != null && airBenderController.showHand && airBenderController.pointHand == i) {
            TutorialUIManager.ShowHand(TutorialUIManager.handType.tap, TutorialUIManager.handOrientation.south, islan, 80, false);
            airBenderController.showHand = false;
        }
    }

    void createRegions(bool goToRowZero)
    {
        addRegionsDefs();
        
        if (goToRowZero) {
            regionsList.GotoRow(0, false);
        }
        scheduleNextRegionSelectionSceneUpdate();
    }
    
    void updateRegions()
    {
        createRegions(false);
    }

    void addRegionsDefs()
    {
        // Rebuilt from scratch each time so that regionsDefs indices match the row indices passed
        // to ConfigureInstance.
        regionsDefs.Clear();
        for (int index = 0; index < DataModel.current.Regions.Count; index++) {
			Region thisRegion = DataModel.current.Regions[index];
			RegionDefinition regionDefinition = new RegionDefinition(thisRegion);
			// Hidden regions are left out of both the list and the index mapping, so row i isn't
			// necessarily DataModel region i.
			if(regionDefinition.regionStatus() == RegionDefinition.STATUS.HIDEN) 
				continue;
			regionsDefs.Add(regionDefinition);
        }
        regionsList.SetConfigureInstanceDelegate(ConfigureInstance);
        regionsList.ReloadData(regionsDefs.Count);
    }
    
    void ConfigureInstance(Transform row, int i)
    {
        RegionDefinition regionDef = regionsDefs[i];

        RegionController regionCtrlr = row.GetComponent<RegionController>();
        showMyHand(row.gameObject, i);
        regionCtrlr.setRegionDefinition(regionDef);
    }
    
    void scheduleNextRegionSelectionSceneUpdate()
    {
        // Determine the next time one of the regions should update.
        // Initial value has to be greater than the max time in the future that we would ever schedule another update.
        long nextRegionSelectionSceneUpdateTicks = TimeUtility.DayInMilliseconds * 10000L;

        for (int index = 0; index < DataModel.current.Regions.Count; index++) {
			Region thisRegion = DataModel.current.Regions[index];
			RegionDefinition regionDefinition = new RegionDefinition(thisRegion);
			if( regionDefinition.alwaysActive == true ) {
				continue;
			}
            // The soonest event among regions that aren't always active wins; for example, deltas
            // of 3 minutes and 1 minute give 1 minute.
            long ticksDelta = regionDefinition.nextRegionUpdateEventTicks();
            if (ticksDelta < nextRegionSelectionSceneUpdateTicks) {
                nextRegionSelectionSceneUpdateTicks = ticksDelta;
            }
        }
        
        StartCoroutine("scheduleUpdateRegions", nextRegionSelectionSceneUpdateTicks);
    }
    
    IEnumerator scheduleUpdateRegions(long nextRegionSelectionSceneUpdateTicks)
    {
        // For example, 600,000,000 ticks is 60,000 ms, or 60 s, and the wait becomes 65 s once the
        // buffer is added.
        long milliSecs = nextRegionSelectionSceneUpdateTicks / 10000L; // ticks per millisecond
        float secs = milliSecs/1000.0f;
        yield return new WaitForSeconds(secs + 5.0f); // 5 second buffer
        
        updateRegions();
    }
    
    public void OnApplicationPause(bool pause)
    {
        // On resume the list is rebuilt to reflect time that passed while paused, and another
        // update coroutine is scheduled.
        if(!pause)
        {
            updateRegions();
        }
    }

    private void testMethod()
    {
        Reporting.GameRegistration();
    }

    public void OnClickProfile()
    {
		goToScene(SceneRegistry.Scene.PlayerProfile, "profileButton");
    }

	private void goToScene(SceneRegistry.Scene scene, string keySound) {
		playSound(keySound);
		SceneTransitionManager.PushToScene(scene);
	}
	
	private void playSound(string keySound) {
		Singleton<AudioManager>.instance.playSoundFromStringKey( keySound );
	}

	public void onEasterEggButton()
	{
		SceneTransitionManager.PushToScene(SceneRegistry.Scene.EasterEggCheatScene);
	}
	
	public void onTestAssetButton()
	{
		SceneTransitionManager.PushToScene(SceneRegistry.Scene.AssetControllerTestScene);
	}

	public override void OnBackButton()
	{
        if(Singleton<CurrentGame>.instance.LoadingLock)
        {
             return; 
        }
        
        if(Singleton<CurrentGame>.instance.longLock)
        {
             return; 
        }
        
        // The lock is taken here even when popups are already open and no confirmation is shown.
        Singleton<CurrentGame>.instance.LoadingLock = true;
        
		// The quit confirmation appears only when no other popup is open; yes calls Quit and no
		// passes null.
		if( PopupManager.PopupCount == 0 ) {
			string title = Localization.instance.Get("confirmation");
			string body = Localization.instance.Get("want_quit");
			
            PopupManager.ShowPopup(
                StandardPopupDataModel.NoYes(
                    title,
                    body,
                    Quit,
                    null));
        }
	}
}
