/*
 * Popup that, one frame after starting, hands each owned hero card in the current deck to the next
 * slot in HeroesContainer for its experience animation, and offers buttons that return to the main
 * menu or go to the store.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;


public class HeroExperienceSceneController : PopupController
{
	public List<GameObject> HeroesContainer = new List<GameObject>();

	private IEnumerator Start()
	{
		yield return 0;
		var userProfile = Singleton<UserProfileManager>.instance.userProfile;

		var usedIndex = 0;
		List<string> heroCardIds = userProfile.decks[userProfile.currentDeckId].heroCardIds;
		// Stops at whichever list is shorter; usedIndex advances only for cards found in
		// ownedHeroCards, so heroes fill the slots from the front and null or unknown ids leave no
		// gap.
		for (var index = 0; index < heroCardIds.Count && index < HeroesContainer.Count; index ++)
		{
			var heroCardId = heroCardIds[index];
			if (heroCardId != null && userProfile.ownedHeroCards.ContainsKey(heroCardId))
			{
			    var tower = userProfile.ownedHeroCards[heroCardId];

			    var levelUpHeroItem = HeroesContainer[usedIndex].GetComponent<HeroExperienceItemController>();
					usedIndex++;
					levelUpHeroItem.Configure(tower);
			}
		}
	}

	public void NextScene()
	{
        Close();
		// The loading popup's id is stored in MainMenuSceneController.popupId before the pop.
		MainMenuSceneController.popupId = LoadingPopupManager.ShowLoadingPopup(0.0f, SceneRegistry.Scene.LoadingPopUPScene.ToString());
        SceneTransitionManager.PopToScene(SceneRegistry.Scene.MainMenuScene);
    }

    public void UseCoins()
    {
        Close();
        SceneTransitionManager.PopToScene(SceneRegistry.Scene.StoreMainScene);
	}
}
