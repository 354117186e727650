using System.Collections;
using UnityEngine;

/// <summary>
/// A level flag on the region map: flag, red "next quest" flag, friend avatar, hero-coin and trophy
/// overlays. A tap on an unlocked, enabled flag opens the level's start comic or its pre-battle scene.
/// </summary>
public class GoToMiniGameSceneButtonController : MonoBehaviour
{
	public int levelId;

	public GameObject flag;
	public GameObject nextQuestFlag;
	public GameObject friend;
	public UITexture friendPicture;
	public GameObject heroCoin;
	public UISprite trophy;

	public void ActiveFlag(bool active)
	{
		flag.SetActive(active);
	}

	public void ActiveFriend(bool active)
	{
		friend.SetActive(active);
	}

	public void IsNextQuest(bool next)
	{
		nextQuestFlag.SetActive(next);
	}

	public void ActiveHeroCoin(bool active)
	{
		heroCoin.SetActive(active);
	}

	public void SetTrophy(string spriteName)
	{
		trophy.spriteName = spriteName;
		trophy.enabled = spriteName != string.Empty;
	}

	public void SetFriendPicture(Texture2D picture)
	{
		friendPicture.mainTexture = picture;
		ActiveFriend(picture != null);
	}

	public void OnClick()
	{
		LevelDefinition level = Singleton<CurrentGame>.instance.getLevelBySeq(levelId);
		if (!enabled || level == null || !flag.activeSelf || Singleton<CurrentGame>.instance.LoadingLock || Singleton<CurrentGame>.instance.longLock)
		{
			return;
		}
		Singleton<CurrentGame>.instance.LoadingLock = true;
		Singleton<AudioManager>.instance.playSoundFromStringKey("nextSceneButton");
		Singleton<CurrentGame>.instance.currentLevelDefinition = level;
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
