/*
 * Closes the thanks popup and picks the next scene. A popup model carrying a seed reward leads to
 * region selection with a hand pointing at the reward's region, going through the level's end
 * comic first when it has one. Any other model returns to the main menu.
 */
using UnityEngine;

public class ThanksForPlayController : PopupController
{
	public class SeedReward : PopupDataModel 
	{
		public EarnedReward seedReward;
	}

	public void onPressContinuePlaying()
	{
		Close();
		//Show Seed reward
		var myPopupModel = popupModel as SeedReward;
		if (myPopupModel != null && myPopupModel.seedReward != null && myPopupModel.seedReward != null)
		{
			var idicateHandModel = new RegionSelectionSceneController.IndicateHand();
			idicateHandModel.pointHand = myPopupModel.seedReward.regionValueOnList;
			idicateHandModel.showHand = true;

			var hasComic = ComicSceneController.ThisQuestHasComic(DisposableSingleton<MinigameManager>.instance.levelDefinitionId, ComicSceneController.appearMoment.end.ToString());
			if (hasComic)
            {
                var comicModel = new ComicSceneController.ComicModel();
                comicModel.levelId = DisposableSingleton<MinigameManager>.instance.levelDefinitionId;
                comicModel.appearMoment = ComicSceneController.appearMoment.end.ToString();
                comicModel.makeAPop = true;
                // After the comic the scene continues to region selection with the same hand
                // model, so the pointer is still shown.
                comicModel.nextScene = SceneRegistry.Scene.RegionSelectionScene;
                comicModel.nextSceneModel = idicateHandModel;
                SceneTransitionManager.PushToScene(SceneRegistry.Scene.ComicScene, comicModel);

            }
			else
			{
                // With no end comic, the game pops straight back to region selection.
                SceneTransitionManager.PopToScene(SceneRegistry.Scene.RegionSelectionScene, idicateHandModel);
			}
		}
		else {
			SceneTransitionManager.PopToScene(SceneRegistry.Scene.MainMenuScene);
		}
	}
}
