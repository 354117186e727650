/*
 * Builds the popup model for an achievement id, aimed at the AchievementsUnlocked scene.
 */
using UnityEngine;

public class AchievementsUnlockedPopupDataModel : PopupDataModel
{
	public string title;
	public string AchievementAsset;
	public int assetBundleId;
	
	/// <summary>
	/// An id missing from DataModel gives an empty title and asset and bundle id 0, which sends the
	/// popup down its Resources path.
	/// </summary>
	public static AchievementsUnlockedPopupDataModel ShowAchievementUnlockAnimation(string id)
	{
		string name = string.Empty;
		string asset = string.Empty;
		int assetBundle = 0;
		if(DataModel.current.Achievements.ContainsKey(id))
		{
			Achievement tempAchi = DataModel.current.Achievements[id];
			name =  tempAchi.Name;
			asset = tempAchi.Icon;
			assetBundle = tempAchi.AssetBundleId;
		}
		return new AchievementsUnlockedPopupDataModel() 
		{ 
			scene = SceneRegistry.Scene.AchievementsUnlocked,
			title = name,
			AchievementAsset = asset,
			assetBundleId = assetBundle
		};		
	}
}
