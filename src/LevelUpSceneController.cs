using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Popup that lists the current deck's heroes, one level-up row per hero.
/// </summary>
public class LevelUpSceneController : PopupController {

	public ScrollableList levelUpList;

	List<string> currentHeroesIds;

	/// <summary>
	/// The one-frame yield runs the rest of setup on the next frame.
	/// </summary>
	IEnumerator Start () {
		yield return 0;

		currentHeroesIds = new List<string>();
				
		// Take Hero current in the deck  						
		foreach(string s in Singleton<UserProfileManager>.instance.userProfile.decks[Constants.currentDeckId].heroCardIds) {
			// Only non-empty slots whose id is in ownedHeroCards are listed, so list indices match
			// currentHeroesIds.
			if(s != null && s.Length > 0 && Singleton<UserProfileManager>.instance.userProfile.ownedHeroCards.ContainsKey(s)) {
				currentHeroesIds.Add(s);
			}
		}

		levelUpList.SetConfigureInstanceDelegate (ConfigureInstance);
		levelUpList.ReloadData (currentHeroesIds.Count);
		// Scrolls straight to row 2 with no animation.
		levelUpList.GotoRow (2, false);
	}


	/// <summary>
	/// Called by the list for each row index; rows whose hero is missing or null are left
	/// unconfigured.
	/// </summary>
	void ConfigureInstance(Transform row, int i) {
		if (Singleton<UserProfileManager>.instance.userProfile.ownedHeroCards.ContainsKey(currentHeroesIds[i]) 
		    && Singleton<UserProfileManager>.instance.userProfile.ownedHeroCards[currentHeroesIds[i]] != null) 
		{			
			TowerEntityDefinition tower = Singleton<UserProfileManager>.instance.userProfile.ownedHeroCards[currentHeroesIds[i]];
			LevelUpHeroListItemController levelUpItemController = (LevelUpHeroListItemController)row.gameObject.GetComponent<LevelUpHeroListItemController>();  			
			levelUpItemController.Configure(tower);  			
		}
	}

	/// <summary>
	/// Closes this popup, stores the loading popup's id in MainMenuSceneController.popupId, and
	/// then pops back to the main menu scene.
	/// </summary>
	public void NextScene() {		
		this.Close();
		MainMenuSceneController.popupId = LoadingPopupManager.ShowLoadingPopup (0f, SceneRegistry.Scene.LoadingPopUPScene.ToString ());
		SceneTransitionManager.PopToScene(SceneRegistry.Scene.MainMenuScene);
	}
}
