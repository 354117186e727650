using System.Collections;
using UnityEngine;

/// <summary>
/// A level flag on the region map: its flag marker (passed flag, red "next quest" flag, trophy), its
/// friend marker and the hero-coin overlay. A tap on an unlocked, enabled flag opens the level's
/// start comic or its pre-battle scene, or the get-more-lives scene for a player without turns.
/// </summary>
public class GoToMiniGameSceneButtonController : MonoBehaviour
{
	public int levelId;

	public FlagMarkerController flagMarker;
	public FriendMarkerController friendMarker;
	public GameObject heroCoin;

	public void ActiveFlag(bool active)
	{
		flagMarker.ChangeStatus(active);
	}

	public void ActiveFriend(bool active)
	{
		friendMarker.gameObject.SetActive(active);
	}

	public void IsNextQuest(bool next)
	{
		flagMarker.IsNextQuest(next);
	}

	public void ActiveHeroCoin(bool active)
	{
		heroCoin.SetActive(active);
	}

	public void SetTrophy(string spriteName)
	{
		flagMarker.SetTrophy(spriteName);
	}

	public void SetFriendPicture(Texture2D picture)
	{
		friendMarker.SetFriendPicture(picture);
		ActiveFriend(picture != null);
	}

	public void OnClick()
	{
		LevelDefinition level = Singleton<CurrentGame>.instance.getLevelBySeq(levelId);
		if (!enabled || level == null || !flagMarker.button.enabled || Singleton<CurrentGame>.instance.LoadingLock || Singleton<CurrentGame>.instance.longLock)
		{
			return;
		}
		Singleton<CurrentGame>.instance.LoadingLock = true;
		Singleton<AudioManager>.instance.playSoundFromStringKey("nextSceneButton");
		// As the victory screen's Replay: a player without turns is sent for more lives instead.
		if (!Singleton<UserProfileManager>.instance.userProfile.HasTurnsToPlay())
		{
			SceneTransitionManager.PushToScene(SceneRegistry.Scene.GetMoreLifesScene);
			return;
		}
		// As Replay, a fresh definition of the level: the region's cached one keeps the wave queue
		// an earlier battle emptied.
		Singleton<CurrentGame>.instance.currentLevelDefinition = new LevelDefinition(level.id);
		// The map tutorial steps hand over to the pre-battle steps (MainMenu1 -> Quest2, MainMenu2 -> Quest3).
		if (TutorialState.CurrentStep == TutorialState.Step.MainMenu1 || TutorialState.CurrentStep == TutorialState.Step.MainMenu2)
		{
			TutorialState.Advance();
		}
		StartCoroutine(OpenLevel());
	}

	private IEnumerator OpenLevel()
	{
		string id = Singleton<CurrentGame>.instance.currentLevelDefinition.id;
		LoadingPopupManager.ShowLoadingPopup(0f, SceneRegistry.Scene.LoadingPopUPScene.ToString());
		while (Singleton<CurtainController>.instance.status != CurtainController.CurtainStatus.FINISHED)
		{
			yield return 0;
		}
		string start = ComicSceneController.appearMoment.beginning.ToString();
		if (ComicSceneController.ThisQuestHasComic(id, start))
		{
			ComicSceneController.ComicModel model = new ComicSceneController.ComicModel();
			model.levelId = id;
			model.appearMoment = start;
			model.nextScene = SceneRegistry.Scene.PreBattleEnemiesScene;
			SceneTransitionManager.PushToScene(SceneRegistry.Scene.ComicScene, model);
		}
		else
		{
			SceneTransitionManager.PushToScene(SceneRegistry.Scene.PreBattleEnemiesScene);
		}
	}
}
