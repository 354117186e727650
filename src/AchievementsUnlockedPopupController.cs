/*
 * Shows an unlocked-achievement popup for 2.5 seconds and then closes it. While it exists, the
 * listener's isAchievementPopUp flag stays true and the popup notification count is one higher.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AchievementsUnlockedPopupController : PopupController
{
	public UILabel titleAchievement;
	public UITexture achievementAsset;
	private AchievementsUnlockedPopupDataModel model;
	public AudioClip unlockedSFX;
	
	public override void Awake()
	{
		Singleton<AchievementsListener>.instance.isAchievementPopUp = true;

		base.Awake();
		PopupManager.ModifyNotificationCount(1);
	}

	IEnumerator Start()
	{
		model = popupModel as AchievementsUnlockedPopupDataModel;
		if(model != null)
		{
			titleAchievement.text = model.title;
			if(model.assetBundleId > 0)
			{
				// A positive assetBundleId picks a preloaded material from CurrentGame by that id;
				// zero or less loads the material by name from Resources.
				achievementAsset.material = Singleton<CurrentGame>.instance.achievementMaterials[model.assetBundleId] as Material;
			}
			else
			{
				achievementAsset.material = Resources.Load(model.AchievementAsset, typeof(Material)) as Material;
			}
		}
		playSound("AchievementUnlockedSceneAppears");
		yield return new WaitForSeconds(2.5f);
		Close();
	}

	// Undoes what Awake raised, once, whether the popup closes itself or a scene load takes it; the
	// +1 and -1 must stay paired or the notification count drifts.
	protected override void OnDestroy()
	{
		PopupManager.ModifyNotificationCount(-1);
		Singleton<AchievementsListener>.instance.isAchievementPopUp = false;
		base.OnDestroy();
	}

	/// <summary>
	/// Empty, so the back button does not dismiss the popup.
	/// </summary>
	public override void OnBackButton()
	{
	}

	void playSound(string keySound){
		Singleton<AudioManager> .instance.playSoundFromStringKey(keySound);
	}

}
