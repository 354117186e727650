/*
 * Builds the quest map scene. Start reads the profile and tutorial state, sizes the drag panel to
 * the screen, and launches coroutines that place the region map, rebuild the level markers and
 * check for region or quest dialogs. SetLevelsCoroutine replaces the scene's Levels object with
 * prefab copies, marks which quests are open, picks the next-quest flag and scrolls the map to the
 * furthest open quest. Only then does it request friends' pictures for those markers. Tutorial
 * hooks point a hand at fixed targets, and the back button is gated by CurrentGame's locks before
 * it loads region assets and pops to region selection.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using TouchScript.Gestures;

public class MainMenuSceneController: SceneController {
	
	public GameObject mapObject;
	public GameObject toolsObject;
	RegionDefinition regionDef;
	public UIPanel dragPanel;
	public UIRoot uiRoot;
	public BoxCollider panelCollider;
	public Camera myCamera;
	public AudioClip clickOnMeSFX;
	Transform levels;
	public AudioClip bgMusic;
	float screenHeight;
	float screenWidth;
	const string lastQuestCompletedKey="lastQuestCompleted";
	/// <summary>
	/// Key in LAST_PLAYED_QUEST storage that Start compares against the rate-us and like-us quest
	/// lists. It is cleared whenever one of those popups is shown.
	/// </summary>
	const string lastQuestCompletedKey2="lastQuestCompletedKey2";
	const string hasToPlayAnimationTrophyKey="hasToPlayAnimationTrophy";
	public GameObject handTarget;
	public GameObject handTarget2;
	public GameObject handTarget3;
	public UIButton collectionBtn;
	public GameObject easterEgg;
	public GameObject testAsset;
	public Transform TutorialUIContainer;

	/// <summary>
	/// Set in Start; FriendsProgress relies on it being set before SetLevelsCoroutine finishes.
	/// </summary>
	private FacebookProfile facebookProfile;
	public Transform LevelPrefab;
	KeyValueStorage kvs;

	/// <summary>
	/// Start clears the loading popup with this id; nothing in this class assigns it.
	/// </summary>
	public static int popupId;

	IEnumerator Start()
	{
		// Yielding once delays all the setup below by one frame.
		yield return 0;
		if(Singleton<UserProfileManager>.instance.userProfile.postTutorialState != PostTutorialState.Step._END)
		{
			// The collection button stays disabled until the post-tutorial flow reaches _END.
			collectionBtn.isEnabled = false;
		}
		// Tutorial
		if(Singleton<UserProfileManager>.instance.userProfile.tutorialState != UserProfile.TutorialState.tutorialDone &&
		   TutorialState.CurrentStep == TutorialState.Step.MainMenu1)
		{
			// Reports the MainMenu1 tutorial step to the server; an error is only logged and
			// nothing is retried.
			Singleton<SessionManager>.instance.NextStepTutorial(TutorialState.Step.MainMenu1.ToString(),
			                                                    delegate(ServerUtilities.BaseResponse resp)
			                                                    {
				if(resp.error!=null)
				{
					Log.Error("NextStepTutorial error: "+resp.error);
					return;
				}
			});
		}
		
		if(Singleton<UserProfileManager>.instance.userProfile.tutorialState != UserProfile.TutorialState.tutorialDone)
		{
			// While the tutorial is unfinished, the first region is forced even if another one was
			// chosen.
			Singleton<CurrentGame>.instance.currentRegionDefinition = new RegionDefinition(DataModel.current.Regions[0]);
		}

		if(Singleton<UserProfileManager>.instance.userProfile.tutorialState == UserProfile.TutorialState.tutorialDone && 
		   Singleton<UserProfileManager>.instance.userProfile.postTutorialState == PostTutorialState.Step._NULL)
		{
			// The tutorial is finished but the post-tutorial flow has not started, so the third
			// hand prompt is shown.
			OnMainMenu3();
		}

		kvs = KeyValueStorage.Instance(KeyValueStorage.Storage.LAST_TROPHY_ANIMATED);
		facebookProfile = Singleton<FacebookManager>.instance.facebookProfile;
		
		if(Singleton<CurrentGame>.instance.currentRegionDefinition == null)
		{
			Singleton<CurrentGame>.instance.currentRegionDefinition = new RegionDefinition(DataModel.current.Regions[0]);
		}
		regionDef = Singleton<CurrentGame>.instance.currentRegionDefinition;
		
		//Saco información de los trofeos
		
		Constants.keysAchievements = Singleton<UserProfileManager>.instance.userProfile.unlockedAchievements.Keys;
		
		screenHeight = Mathf.Max(uiRoot.maximumHeight, uiRoot.minimumHeight);
		// Width follows the camera's pixel aspect, e.g. a height of 960 on a 1920×1080 camera
		// gives 960 × 1920 / 1080 ≈ 1706.7.
		screenWidth = screenHeight * myCamera.pixelWidth / myCamera.pixelHeight;
		
		dragPanel.clipRange = new Vector4(0, 0, screenWidth, screenHeight);
		// The collider matches the clip area so drags register across the whole visible panel.
		panelCollider.size = new Vector3(screenWidth, screenHeight, 0);
		// initRegion instantiates the map before its first yield, so the map is placed before
		// SetLevelsCoroutine starts on the next line.
		StartCoroutine(initRegion());
		
		Singleton<UserProfileManager>.instance.userProfile.updateUserMobacoins();
		StartCoroutine(SetLevelsCoroutine());
		Singleton<AudioManager>.instance.PlayMusic(bgMusic);
		
		// These cached values feed Update; until they are set, Update skips resizing because
		// panelViewport is null.
		panelViewport=panelCollider.gameObject.GetComponent<UIPanel>();
		viewportMaxHeight=myCamera.transform.parent.gameObject.GetComponent<UIRoot>().maximumHeight;
		viewportMinHeight=myCamera.transform.parent.gameObject.GetComponent<UIRoot>().minimumHeight;

		LoadingPopupManager.ClearLoadingPopup(popupId);

		bool appRated = KeyValueStorage.Instance(KeyValueStorage.Storage.APP_RATED).GetValue<bool>("APP_RATED");

		if(!appRated)
		{
			// If the last completed quest is in the comma-separated rateUsQuest parameter, the key
			// is cleared and the rate popup is shown. The like-us check below then compares
			// against the cleared value, not that quest.
			string lastQuest = KeyValueStorage.Instance(KeyValueStorage.Storage.LAST_PLAYED_QUEST).GetValue<string>(lastQuestCompletedKey2);
			string[] quests = DataModel.current.GameParameters["rateUsQuest"].Value.Split(",".ToCharArray());
			for(int i=0; i< quests.Length;i++)
			{
				if(quests[i].Equals(lastQuest))
				{
					KeyValueStorage.Instance(KeyValueStorage.Storage.LAST_PLAYED_QUEST).
						SetValue<string>(lastQuestCompletedKey2, string.Empty);
					PopupManager.ShowPopup(SceneRegistry.Scene.RateUS);
				}
			}
		}
		bool appLiked = KeyValueStorage.Instance(KeyValueStorage.Storage.APP_LIKED).GetValue<bool>("APP_LIKED");
		
		if(!appLiked)
		{
			string lastQuest = KeyValueStorage.Instance(KeyValueStorage.Storage.LAST_PLAYED_QUEST).GetValue<string>(lastQuestCompletedKey2);
			string[] quests = DataModel.current.GameParameters["likeUsQuest"].Value.Split(",".ToCharArray());
			for(int i=0; i< quests.Length;i++)
			{
				if(quests[i].Equals(lastQuest))
				{
					KeyValueStorage.Instance(KeyValueStorage.Storage.LAST_PLAYED_QUEST).
						SetValue<string>(lastQuestCompletedKey2, string.Empty);
					PopupManager.ShowPopup(SceneRegistry.Scene.LikePopup);
				}
			}
		}
		
		// Sets the lock that makes OnBackButton return early; the coroutine started next only
		// clears longLock.
		Singleton<CurrentGame>.instance.LoadingLock=true;
		StartCoroutine(waitForLoadingToFinishAndUnlockCoroutine());
		
		if(easterEgg!=null)
		{
			easterEgg.SetActive(false);
		}
		if(testAsset!=null)
		{
			testAsset.SetActive(false);
		}
		
	}
	
	/// <summary>
	/// The last applied clip size and aspect, kept so Update resizes only when one of them changes.
	/// </summary>
	float viewportHeight;
	float viewportWidth;
	float viewportAspect;
	float viewportMaxHeight;
	float viewportMinHeight;
	
	UIPanel panelViewport;
	
	public override void Update()
	{
		//hack to enlarge the camera area after first time scene loads
		float finalHeight= (myCamera.pixelHeight<=viewportMaxHeight)? myCamera.pixelHeight : viewportMaxHeight;
		// Clamps the camera height into [min, max]: a pixelHeight of 1200 with max 960 and min 640
		// gives 960, and 500 gives 640.
		finalHeight=(finalHeight>=viewportMinHeight)?finalHeight:viewportMinHeight;
		if(panelViewport != null)
		{
			if(finalHeight !=viewportHeight || viewportAspect != myCamera.aspect)
			{
				viewportHeight = finalHeight;
				// Width is recomputed from the current aspect, so rotation or a window resize is
				// picked up each frame.
				viewportWidth = myCamera.aspect * viewportHeight;
				viewportAspect = myCamera.aspect;
				
				Log.Debug("Resizing Camera clipping to width=" + viewportWidth + ", height=" + viewportHeight);
				panelViewport.clipRange=new Vector4(0,0,viewportWidth,viewportHeight );
			}
		}
		base.Update();
	}
	
	/// <summary>
	/// Regions with a positive assetBundleId use a prefab preloaded into CurrentGame.regionPrefabs;
	/// the rest load "Maps/" plus the region id from Resources.
	/// </summary>
	IEnumerator initRegion()
	{
		GameObject regionPrefab=null;
		if(regionDef.assetBundleId>0)
		{
			regionPrefab = Singleton<CurrentGame>.instance.regionPrefabs[regionDef.assetBundlePrefabId];
		}
		else
		{
			regionPrefab = Resources.Load("Maps/"+regionDef.id, typeof(GameObject)) as GameObject;
		}
		
		
		GameObject regionRenderObject = (GameObject) Instantiate(regionPrefab, Vector3.zero, Quaternion.identity);
		regionRenderObject.transform.parent = mapObject.transform;
		regionRenderObject.transform.localPosition = Vector3.zero;
		regionRenderObject.transform.localScale = new Vector3(1,1,1);
		// Dialogs are checked only after every loading popup is gone, so they are not hidden
		// behind one.
		while(GameObject.FindObjectOfType<LoadingPopupController>() != null)
		{
			yield return 0;
		}
		
		// An empty Constants.currentLevel means no quest was just played, so start-of-region
		// dialogs are checked; otherwise quest-completed dialogs for that level are checked. The
		// server's showDialogs decides whether any popup appears.
		if(Constants.currentLevel.Length==0)
		{
			Singleton<SessionManager>.instance.CheckDialogsSaved (regionDef.id, DialogsAccessDataModel.EventDialog.startARegion.ToString(),
			                                                      delegate(ServerUtilities.DialogRequest response)
			                                                      {
				if(response.error!=null)
				{
					Log.Error("CheckDialogsSaved error: "+response.error);
					return;
				}

				if(response.showDialogs)
				{
					DialogsPopupDataModel dm = DialogsPopupDataModel.ShowSeveralDialogs (DialogsAccessDataModel.GetQuestDialogByEvent(regionDef.id, DialogsAccessDataModel.EventDialog.startARegion));
					PopupManager.ShowPopup(dm, SceneRegistry.Scene.DialogScene);
				}

			});
		}
		else
		{
			//Cuando completan la mision.
			Singleton<SessionManager>.instance.CheckDialogsSaved (Constants.currentLevel, DialogsAccessDataModel.EventDialog.questCompleted.ToString(),
			                                                      delegate(ServerUtilities.DialogRequest response)
			
			                                                      {
				if(response.error!=null)
				{
					Log.Error("CheckDialogsSaved error: "+response.error);
					return;
				}

				if(response.showDialogs)
				{
					DialogsPopupDataModel dm = DialogsPopupDataModel.ShowSeveralDialogs (DialogsAccessDataModel.GetQuestDialogByEvent(Constants.currentLevel, DialogsAccessDataModel.EventDialog.questCompleted));
					PopupManager.ShowPopup(dm, SceneRegistry.Scene.DialogScene);
				}

			});
		}
		
	}

	IEnumerator SetLevelsCoroutine()
	{
		yield return 1;
		// Looks up the scene's "Levels" container, whose children are the marker positions named
		// "Level_<n>".
		levels = GameObject.Find("Levels").transform;
		
		//Creamos la estructura a la que asignar el tween.
		GameObject realLevels=new GameObject();
		realLevels.transform.parent=levels.parent;
		realLevels.name="Levels";
		realLevels.transform.localScale=levels.localScale;
		realLevels.transform.localPosition=levels.localPosition;
		
		int firstLockedLevelIndex = 0;
		
		int lastUnlockedLevel=-1;
		int lastUnlockedLevelIndex = -1;
		GoToMiniGameSceneButtonController lastController = null;
		GoToMiniGameSceneButtonController showRedFlagController = null;
		bool redFlagHasCoin = false;

		// Walks children in reverse, so lastController ends up as the active level with the
		// highest child index.
		for(int i=levels.childCount-1; i>=0; i--)
		{
			Transform levelMark = levels.GetChild(i);
			
			//Cogemos la estructura y la ponemos en realLevels
			Transform levelTranform =Instantiate(LevelPrefab) as Transform;
			levelTranform.parent = realLevels.transform;
			levelTranform.localScale = levelMark.localScale;
			levelTranform.localPosition = levelMark.localPosition;
			
			//Accedemos al controlador y adaptamos el seq que es el name del componente de la escena 
			GoToMiniGameSceneButtonController controller = levelTranform.GetComponent<GoToMiniGameSceneButtonController>();
			string idLevel = levelMark.gameObject.name.Replace("Level_", string.Empty);
			// int.Parse throws if the text after "Level_" is not a whole number.
			controller.levelId = int.Parse(idLevel);
			levelTranform.name = "Level_"+idLevel;
			//Termina el adaptamiento de la estructura.
			
			if(controller == null)
				continue;
			
			controller.ActiveFlag(false);
			controller.ActiveFriend(false);
			
			LevelDefinition level = Singleton<CurrentGame>.instance.getLevelBySeq(controller.levelId);
			if(level != null)
			{
				// A level is open when it has no prerequisite or the prerequisite quest already
				// appears in questsProgress.
				bool active = level.prerequisite == String.Empty || Singleton<UserProfileManager>.instance.userProfile.questsProgress.ContainsKey(level.prerequisite);
				
				if(lastController == null && active)
				{
					lastController = controller;
				}
				if(active)
				{
					// The red next-quest flag goes to the open level with the largest levelId, and
					// its hero coin flag is remembered for after the loop.
					if(showRedFlagController == null || showRedFlagController.levelId < controller.levelId)
					{
						showRedFlagController = controller;
						redFlagHasCoin = level.hasHeroCoin;
					}
				}

				controller.IsNextQuest(false);
				controller.ActiveFlag(active);
				// Hero coins show only on locked levels here; the red-flag level gets its coin
				// back after the loop.
				controller.ActiveHeroCoin(!active && level.hasHeroCoin);
				
				SetHightTrophyEarned(level.id, controller);
				
				if(firstLockedLevelIndex == 0 && active)
				{
					// Drops the first five characters of the level id and parses the rest, keeping
					// the child index of the highest such number among open levels.
					int lvl = int.Parse(level.id.Substring(5));
					if(lvl > lastUnlockedLevel)
					{
						lastUnlockedLevel = lvl;
						lastUnlockedLevelIndex = i;
					}
				}
			}
			
			if(TutorialState.CurrentStep < TutorialState.Step.StartQuestStart)
			{
				// During the early tutorial or before the post-tutorial flow starts, every marker
				// is disabled here, and only lastController is re-enabled below.
				controller.enabled=false;
			}
			else if(Singleton<UserProfileManager>.instance.userProfile.tutorialState == UserProfile.TutorialState.tutorialDone && 
			        Singleton<UserProfileManager>.instance.userProfile.postTutorialState == PostTutorialState.Step._NULL)
			{
				controller.enabled=false;
			}
		}
		
		
		if(TutorialState.CurrentStep < TutorialState.Step.StartQuestStart)
		{
			lastController.enabled = true;
		}
		else if(Singleton<UserProfileManager>.instance.userProfile.tutorialState == UserProfile.TutorialState.tutorialDone && 
		        Singleton<UserProfileManager>.instance.userProfile.postTutorialState == PostTutorialState.Step._NULL)
		{
			lastController.enabled = true;
		}
		// Needs at least one open level, since showRedFlagController and lastController are used
		// without a null check.
		showRedFlagController.IsNextQuest (true);
		showRedFlagController.ActiveHeroCoin(redFlagHasCoin);

		// Moves the map so the furthest open marker sits at x = 0; a marker at x = 350 shifts the
		// map to x = -350. The index refers to the old container, so it is read before that
		// container is destroyed.
		float newX = -levels.GetChild(lastUnlockedLevelIndex).transform.localPosition.x;
		Vector3 newPosition = new Vector3(newX, mapObject.transform.localPosition.y, mapObject.transform.localPosition.z);
		mapObject.transform.localPosition = newPosition;
		
		GameObject.DestroyObject(levels.gameObject);
		// From here on, levels points at the rebuilt markers, which FriendsProgress walks.
		levels=realLevels.transform;
		// The friends' pictures go on the flags, so they are asked for once the flags exist.
		if(Singleton<UserProfileManager>.instance.userProfile.tutorialState == UserProfile.TutorialState.tutorialDone&&
		   facebookProfile.IsLoggedIn)
		{
			FriendsProgress();
		}
		yield return new WaitForEndOfFrame();
	}
	
	
	/// <summary>
	/// Picks the sprite of the earned trophy with the highest numeric priority; with priorities 2
	/// and 5 the priority-5 sprite wins, and ties keep the first one found.
	/// </summary>
	private void SetHightTrophyEarned(string levelId, GoToMiniGameSceneButtonController controller)
	{
		//Comprobamos el trofeo de mayor prioridad que hemos obtenido.
		
		if(Singleton<UserProfileManager>.instance.userProfile.questsProgress.ContainsKey(levelId))
		{
			List<string> trophiesId = Singleton<UserProfileManager>.instance.userProfile.questsProgress[levelId].trophyIds;
			int highPriority=0;
			string trophy = string.Empty;
			for(int j=0;j<trophiesId.Count;j++)
			{
				for(int i = 0; i<DataModel.current.Trophies.Count;i++)
				{
					if(trophiesId[j] == DataModel.current.Trophies[trophiesId[j]].Id)
					{
						// Only priorities above 0 count, so if none qualifies the trophy name
						// keeps its initial value.
						if(int.Parse(DataModel.current.Trophies[trophiesId[j]].Priority) > highPriority)
						{
							highPriority = int.Parse(DataModel.current.Trophies[trophiesId[j]].Priority);
							trophy = DataModel.current.Trophies[trophiesId[j]].SpriteAsset;
						}
					}
				}
			}
			controller.SetTrophy(trophy);
		}

	}

	private void FriendsProgress()
	{
		StartCoroutine(FriendsProgressCoroutine());
	}
	
	private IEnumerator FriendsProgressCoroutine()
	{
		bool waiting = true;
		Singleton<FacebookManager>.instance.RequestAppFriends();
		if(facebookProfile.appFriends.Count>0)
		{
			
			// Sends every app friend id; the callback walks the rebuilt markers.
			Singleton<SessionManager>.instance.GetFriendsProgress(
				new List<string>(facebookProfile.appFriends.Keys).ToArray(),
				delegate(ServerUtilities.BaseResponse response)
			{
				//Guardamos todos los fotos que tenemos de nuestros amigos.
				for(int j=0; facebookProfile.friendsProgress.Count>0 && j<levels.childCount; j++)
				{
					// The loop condition also stops at once when no friend progress was returned.
					GoToMiniGameSceneButtonController controller = levels.GetChild(j).GetComponent<GoToMiniGameSceneButtonController>();
					
					LevelDefinition level = Singleton<CurrentGame>.instance.getLevelBySeq(controller.levelId);
					
					if(level != null && facebookProfile.friendsProgress.ContainsKey(level.id))
					{
						// Only the first friend listed for a level gets a picture on its marker.
						string fbId = facebookProfile.friendsProgress[level.id][0].fbId;
						
						// The picture arrives asynchronously and is handed to the marker through
						// SetFriendPicture.
						Singleton<FacebookManager>.instance.RequestFacebookPicture(fbId, controller.SetFriendPicture);
					}
				}
			});
			// Set right after the request is sent, so the coroutine ends without waiting for the
			// server's reply.
			waiting = false;
		}
		while(waiting)
		{
			yield return 0;
		}
	}
	
	/*
		
		Tutorial
	
	 */
	
	public void OnMainMenu1()
	{
		toolsObject.SetActive(false);
		StartCoroutine(showHand());
	}

	public void OnMainMenu2()
	{
		toolsObject.SetActive(false);
		StartCoroutine(showHandMenu2());
	}
	
	public void OnMainMenu3()
	{
		toolsObject.SetActive(false);
		StartCoroutine(showHandMenu3());
	}

	IEnumerator showHand()
	{
		// Waits while handTarget is missing or a scene transition is running before placing the
		// hand and text.
		while(handTarget == null || SceneTransitionManager.IsTransitioning())
		{
			yield return 0;
		}

		TutorialUIManager.ShowHand(TutorialUIManager.handType.tap, 
		                           TutorialUIManager.handOrientation.south, 
		                           handTarget, 
		                           100,
		                           false);
		TutorialUIManager.ShowText(Localization.instance.Get ("tut_next_quest"), 
		                           TutorialUIManager.position.bot, 
		                           TutorialUIContainer,
		                           true);
	}

	IEnumerator showHandMenu2()
	{
		while(handTarget == null || SceneTransitionManager.IsTransitioning())
		{
			yield return 0;
		}
		
		TutorialUIManager.ShowHand(TutorialUIManager.handType.tap, 
		                           TutorialUIManager.handOrientation.south, 
		                           handTarget2, 
		                           40,
		                           false);
		TutorialUIManager.ShowText(Localization.instance.Get ("tut_next_quest"), 
		                           TutorialUIManager.position.bot, 
		                           TutorialUIContainer,
		                           true);
	}
	
	IEnumerator showHandMenu3()
	{
		while(handTarget == null || SceneTransitionManager.IsTransitioning())
		{
			yield return 0;
		}
		
		TutorialUIManager.ShowHand(TutorialUIManager.handType.tap, 
		                           TutorialUIManager.handOrientation.south, 
		                           handTarget3, 
		                           40,
		                           true);
		TutorialUIManager.ShowText(Localization.instance.Get ("tut_next_quest"), 
		                           TutorialUIManager.position.bot, 
		                           TutorialUIContainer,
		                           true);
	}

	
	/// <summary>
	/// Plays the keyed sound, then pushes the scene onto the navigation stack.
	/// </summary>
	private void goToScene(SceneRegistry.Scene scene, string keySound)
	{
		Singleton<AudioManager>.instance.playSoundFromStringKey(keySound);
		SceneTransitionManager.PushToScene(scene);
	}
	
	/// <summary>
	/// Ignored while a loading popup exists or either CurrentGame lock is set.
	/// </summary>
	public override void OnBackButton()
	{
		//Comprobamos si se estan cargando cosas
		if(GameObject.FindObjectOfType<LoadingPopupController>() != null)
		{
			return;
		}
		//Miro si esta bloqueado la carga por pedir las misiones o cosas asi;
		if(Singleton<CurrentGame>.instance.LoadingLock)
		{
			return;
		}
		
		if(Singleton<CurrentGame>.instance.longLock)
		{
			return;
		}
		
		// The lock is taken before validateGoBack, and returning on a failed validation leaves it
		// set.
		Singleton<CurrentGame>.instance.LoadingLock=true;
		Singleton<AudioManager>.instance.playSoundFromStringKey("redBackButton");
		//Valido se que si quiere ir para tras
		
		if(!validateGoBack())
		{
			return;
		}
		
		// Starts loading region assets, then pops to region selection.
		StartCoroutine(loadRegionsCoroutine());
		
		SceneTransitionManager.PopToScene(SceneRegistry.Scene.RegionSelectionScene);
	}

	public void onEasterEggButton()
	{
		SceneTransitionManager.PushToScene(SceneRegistry.Scene.EasterEggCheatScene);
	}

	
	public void onTestAssetButton()
	{
		SceneTransitionManager.PushToScene(SceneRegistry.Scene.AssetControllerTestScene);
	}
	
	public IEnumerator loadRegionsCoroutine()
	{
		// A local id distinct from the static popupId, used to clear this popup at the end.
		int popupId = LoadingPopupManager.ShowLoadingPopup(0.0f, SceneRegistry.Scene.LoadingABPopUPScene.ToString());
		while(DisposableSingleton<LoadingABPopUPManager>.instance == null)
		{
			yield return 0;
		}

		// Progress counts one step per region, and assetsLoaded below increments for regions
		// without a bundle as well, so it reaches the total.
		DisposableSingleton<LoadingABPopUPManager>.instance.assetsToLoad = DataModel.current.Regions.Count;

		foreach(Region region in DataModel.current.Regions)
		{
			if(region.AssetBundleId > 0)
			{
				// Regions with a bundle are loaded one at a time, each finishing before the next
				// starts.
				yield return StartCoroutine(
					Singleton<AssetBundleManager>.instance.GetRegionMaterialFromAssetBundle(
						region.AssetName,
						region.Id,
						region.AssetBundleId));
			}
			DisposableSingleton<LoadingABPopUPManager>.instance.assetsLoaded++;
		}
		LoadingPopupManager.ClearLoadingPopup(popupId); 
	}
	
	public IEnumerator waitForLoadingToFinishAndUnlockCoroutine()
	{
		while(GameObject.FindObjectOfType<LoadingPopupController>() != null)
		{
			yield return 0;
		}
		// Clears only longLock; LoadingLock, set in Start, is left as it is.
		Singleton<CurrentGame>.instance.longLock=false;
	}
	
}
