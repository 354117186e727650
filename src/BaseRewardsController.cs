using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A reward popup showing earnRewards[rewardModel.index]. The list comes with the model (inbox
/// gifts) or else is the one the finished battle earned. NextScene opens the popup of the next
/// reward, or leaves once all are shown.
/// </summary>
public class BaseRewardsController : PopupController
{
	public class RewardModel : PopupDataModel
	{
		public int index;
		public List<EarnedReward> earnRewards;
	}

	protected RewardModel rewardModel
	{
		get { return popupModel as RewardModel; }
	}

	protected List<EarnedReward> earnRewards
	{
		get { return rewardModel.earnRewards ?? DisposableSingleton<MinigameManager>.instance.listEarnedRewards; }
	}

	public void NextScene()
	{
		Close();
		int next = rewardModel.index + 1;
		if (next < earnRewards.Count)
		{
			EarnedReward reward = earnRewards[next];
			if (reward.type == EarnedReward.THANKS_FOR_PLAY)
			{
				PopupManager.ShowPopup(new ThanksForPlayController.SeedReward { seedReward = reward }, SceneRegistry.Scene.ThanksForPlay);
				return;
			}
			RewardModel model = new RewardModel { index = next, earnRewards = rewardModel.earnRewards };
			SceneRegistry.Scene scene = SceneRegistry.Scene.DefaultReward;
			if (reward.type == EarnedReward.SPECIAL_REWARD)
			{
				scene = SceneRegistry.Scene.HeroCoinsReward;
			}
			else if (reward.type == EarnedReward.COMING_SOON)
			{
				scene = SceneRegistry.Scene.ComingSoonPopup;
			}
			PopupManager.ShowPopup(model, scene);
		}
		else if (rewardModel.earnRewards == null)
		{
			// The battle's rewards are all shown: back to the map.
			SceneTransitionManager.PopToScene(SceneRegistry.Scene.MainMenuScene);
		}
	}
}
