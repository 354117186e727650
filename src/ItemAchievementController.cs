/*
 * Fills one trophy entry from an Achievement with its name, description, icon and a frame picked
 * by icon name. A progress bar shows the profile's saved condition amounts.
 */
using UnityEngine;

public class ItemAchievementController : MonoBehaviour 
{
	public UILabel trophyName;
	public UILabel descriptionTrophy;
	public GameObject progressBar;
	public UISprite progressBarSprite;
	public UISprite trophyAsset;
	public UISprite unlockedAchievement;
	public GameObject goldTrophy;
	public GameObject silverTrophy;
	public GameObject bronzeTrophy;
	
	public void Configure(Achievement achievement)
	{
		trophyName.text = achievement.Name;
		descriptionTrophy.text = achievement.Description;
		trophyAsset.spriteName = achievement.TrophyAsset;

		ActivateAndSetProgress(achievement);
		setProgressBar(achievement);
		turnOnTrophyFrame(achievement.TrophyAsset);
	}

	void turnOnTrophyFrame(string trophyName){
		// Only exact gold and silver names get those frames; any other name shows bronze.
		switch(trophyName){
		case "trophy_gold":
			goldTrophy.SetActive(true);
			break;
		case "trophy_silver":
			silverTrophy.SetActive(true);
			break;
		default:
			bronzeTrophy.SetActive(true);
			break;
		}
	}
	
	public void ActivateAndSetProgress( Achievement achievement)
	{
		var unlockedAchievements = Singleton<UserProfileManager> .instance.userProfile.unlockedAchievements;
		// The unlockedAchievement sprite is hidden when the status is 1 or CheckProgress accepts
		// the saved entry; without a profile entry it is left as it is.
		if(unlockedAchievements.ContainsKey(achievement.Id))
		{
			if(unlockedAchievements[achievement.Id].status == 1 || 
				Singleton<UserProfileManager> .instance.userProfile.CheckProgress(unlockedAchievements[achievement.Id]))
			{
				unlockedAchievement.gameObject.SetActive(false);
			}
		}
	}

	void setProgressBar(Achievement achievement)
	{
		progressBar.gameObject.SetActive(true);
		var unlockedAchievements = Singleton<UserProfileManager> .instance.userProfile.unlockedAchievements;
		int totalInPogress = 0;
		if(unlockedAchievements.ContainsKey(achievement.Id))
		{
			foreach (var inProcessdouble in unlockedAchievements[achievement.Id].conditions)
			{
				totalInPogress += inProcessdouble.Value.currentAmount;
				
			}
		}
		int total = 0;
		for (int i = 0; i < achievement.AndConditions.Count; i++) 
		{			
			total += achievement.AndConditions[i].DistinctiveElementAmount;
		}
		// Caps progress at the total required by all AND conditions. Example: needs 10 and 5,
		// saved 6 and 3, fill 9/15 = 0.6; a required total of 0 leaves the bar empty.
		if(total < totalInPogress) 
		{
			totalInPogress = total;
		}
		float percentage = 0;
		if(total != 0)
		{
			percentage = (float)totalInPogress/total;
		}
		progressBarSprite.fillAmount = percentage;
		
	}
}
