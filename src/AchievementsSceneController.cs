/*
 * Fills the trophies screen with its title, total and unlocked counts, and a grid of rows holding
 * two achievements each, with one achievement alone in the last row when the total is odd. The
 * back button pops to the main menu behind a loading popup when that was the previous scene, and
 * otherwise pops one scene.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class AchievementsSceneController : SceneController {

	public UILabel TotalAchievements;

	public UILabel unlockedTotalAchievements;

	public UILabel achievementTitle;

	public GameObject AchievementListItem;
	
	public GameObject AchievementsGrid;

	public GameObject notifAchievementsObject;

	void Start () 
	{
		achievementTitle.text =Localization.instance.Get("trophies_title");

		int TotAchievements = DataModel.current.Achievements.Count;
		TotalAchievements.text = DataModel.current.Achievements.Count.ToString();	
		unlockedTotalAchievements.text = CountCurrentUnlockAchievement(Singleton<UserProfileManager>.instance.userProfile.unlockedAchievements).ToString();

		// Order follows the enumeration order of the Achievements dictionary.
		List<Achievement> achievementsList = new List<Achievement>();
		foreach (var achevPair in DataModel.current.Achievements)
		{			
			achievementsList.Add(achevPair.Value);
		}

		// Rows at two per row. The +0.1 makes odd totals round up, since Math.Round rounds 2.5 to
		// 2: 5 achievements give round(2.6) = 3 rows, 4 give round(2.1) = 2, and 0 give none.
		double value = Math.Round(TotAchievements /2f +0.1f);
		int indexer = 0;
		for (int i = 0; i < value; i++) 
		{
			// GetChild(i) below assumes the new row is the grid's i-th child, so the grid must
			// start empty.
			AchievementsGrid.transform.InstantiateAsChild(AchievementListItem);
			// The odd last row is tested before the first-row case. Trace for 5: row 0 gets items
			// 0 and 1 and indexer becomes 1; row 1 gets 2 and 3 and indexer becomes 3; row 2 gets
			// item 4 alone.
			if(i == value - 1 && TotAchievements%2 >0)
			{
				AchievementsGrid.transform.GetChild(i).GetComponent<AchievementsListItemController>().ConfigureList(achievementsList[indexer + 1]);
			}else if(i ==0)
			{
				AchievementsGrid.transform.GetChild(i).GetComponent<AchievementsListItemController>().ConfigureList(achievementsList[indexer],achievementsList[indexer+1]);
				indexer ++;
			}else{
				AchievementsGrid.transform.GetChild(i).GetComponent<AchievementsListItemController>().ConfigureList(achievementsList[indexer +1],achievementsList[indexer+2]);
				indexer = indexer + 2;
			}

		}
		//Save last time show de achievement 
		Singleton<SessionManager>.instance.SetTimeStampAchievement( () =>{
			Log.Debug("++++++++++++++++ SessionManager.instance.SetTimeStampAchievement");
			Log.Debug("<color=white>last check achievement: </color>" + Singleton<UserProfileManager>.instance.userProfile.lastCheckTimeStampAchievements);
			});
	}

	/// <summary>
	/// Counts only profile entries with status 1.
	/// </summary>
	int CountCurrentUnlockAchievement(Dictionary<string, UnlockedAchievementsDataModel> unlockAch){
		int counter = 0;
		foreach(var unlockAchv in unlockAch){
			if(unlockAchv.Value.status == 1){
				counter++;
			}
		}
		return counter;
	}

	public void OnEventButtonClick()
	{
		Singleton<AudioManager> .instance.playSoundFromStringKey("eventFilterButton");
		Debug.Log("OnEventButtonClick clicked..!");	
	}
	
	public void OnAllButtonClick()
	{
		Singleton<AudioManager> .instance.playSoundFromStringKey("allFilterButton");
		Debug.Log("OnAllButtonClick clicked..!");	
	}

	public override void OnBackButton()
	{
		Singleton<AudioManager> .instance.playSoundFromStringKey("redBackButton");

		if (compareToPreviousScene(SceneRegistry.Scene.MainMenuScene)) 
		{
			MainMenuSceneController.popupId = LoadingPopupManager.ShowLoadingPopup (0, SceneRegistry.Scene.LoadingPopUPScene.ToString ());
			SceneTransitionManager.PopToScene (SceneRegistry.Scene.MainMenuScene);
		} 
		else
		{
			SceneTransitionManager.PopScene ();
		}
	}
}
