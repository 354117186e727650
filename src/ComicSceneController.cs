/*
 * Plays the comics a quest sets for a given moment, one panel per click, then moves on to the next
 * scene. Without a model or level id, Start jumps straight to the pre-battle scene. Each
 * ShowNextComic pass walks comic keys c1, c2 and so on, and step keys s1, s2 and so on. It skips
 * comics meant for another moment, and comicIndex and secuenceIndex keep the position between
 * clicks. Once the last step is passed, the Next button appears, and onClickNext pushes or pops to
 * the configured scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ComicSceneController : SceneController {

	public enum appearMoment
	{
		beginning,
		end
	}

	public GameObject comic1_1;
	public GameObject comic1_2;
	public GameObject comic1_3;
	public GameObject container;
	public GameObject nextButton;
	public GameObject handContainer;

	List<GameObject> comicTutorial = new List<GameObject>();

	int comicIndex = 1;
	int secuenceIndex = 1;
	/// <summary>
	/// Once true, later passes skip the loop and only show the Next button again.
	/// </summary>
	bool showNext = false;
	bool showHand = true;
	/// <summary>
	/// Lets LoadComic start a pass only when none it started is pending; cleared there and set
	/// again at the end of ShowNextComic.
	/// </summary>
	bool blockComic = true;
	
	/// <summary>
	/// Panels pile up step by step until ClearScreen destroys them when the comic changes.
	/// </summary>
	List<GameObject> dumpObject;
	private const string COMIC1_DESC= "comicTutorial";

	public class ComicModel : SceneModel
	{
		public string levelId;
		public string appearMoment;
		public SceneRegistry.Scene nextScene;
		public bool makeAPop;
		public SceneModel nextSceneModel;
		public int loadindPopupId = -1;
	}
	
	ComicModel model {
		get { return this.sceneModel as ComicModel; }
	}
	
	void Start()
	{
		Log.Warning("<color=yellow> start comic </color>");
		comicTutorial.Add(comic1_1);
		comicTutorial.Add(comic1_2);
		comicTutorial.Add(comic1_3);

		dumpObject = new List<GameObject>();

		nextButton.SetActive(false);
		showHand = true;

		comicIndex = 1;
		secuenceIndex = 1;
		ComicModel comicDAta = this.sceneModel as ComicModel;

		if (null != comicDAta && null != comicDAta.levelId) 
		{
			LoadComic ();
		} 
		else 
		{
			SceneTransitionManager.PushToScene(SceneRegistry.Scene.PreBattleEnemiesScene);
		}
	}

	void LoadComic()
	{
		Log.Warning("<color=yellow> load comic </color>");
		if (blockComic) {
			blockComic = false;
			StartCoroutine (ShowNextComic ());
		}
	}

	bool SelectComicType(Comic comic)
	{
		Log.Warning("<color=yellow> select comic </color>");
		// The tutorial comic is matched by id and shows the built-in panels instead of its own
		// sequence.
		if (comic.Id == COMIC1_DESC) {
			return ShowComicOnTutorial (comic);
		} else {
			return ShowComic (comic);
		}
	}

	bool ShowComic(Comic comic)
	{
		string sequenceKey = "s" + secuenceIndex;
		return LoadSecuence (comic.ComicSequence, sequenceKey);
	}

	IEnumerator ShowNextComic()
	{
		TutorialUIManager.HideHand();

		bool comicIteration = true;
		Log.Warning("<color=yellow> showNextComic </color>");
		if(!showNext)
		{
			// One step per frame. The loop continues only while the show call returns true,
			// meaning the comic ran out of steps and the next should be tried at once. After a
			// panel is added, it stops and waits for a click.
			while(comicIteration)
			{
				Log.Warning("<color=yellow> 0 </color>");
				if(DataModel.current.Quests[model.levelId].Comics != null && comicIndex <= DataModel.current.Quests[model.levelId].Comics.Count)
				{
					Log.Warning("<color=yellow> 1 </color>");
					Dictionary<string,string> comicNode = DataModel.current.Quests[model.levelId].Comics;
					string comicKey = "c" + comicIndex;
					if(comicNode.ContainsKey(comicKey) && DataModel.current.Comics[comicNode[comicKey]].AppearWhen == model.appearMoment)
					{
						Log.Warning("<color=yellow> 2 </color>");
						Comic comic = DataModel.current.Comics[comicNode[comicKey]];
						comicIteration = SelectComicType(comic);
					}
					else
					{
						// Missing keys and comics for another moment are skipped like a finished
						// comic.
						comicIndex ++;
						ClearScreen();
						secuenceIndex = 1;
					}
				}
				else
				{
					comicIteration = false;
				}
				yield return 0;
			}
			// Next shows once the index is past the last comic, or the last comic has shown every
			// step.
			showNext = IstheLastOne();
		}
		blockComic = true;
		nextButton.SetActive(showNext);
		yield return 0;
	}

	void ClearScreen()
	{
		for(int i = dumpObject.Count-1; 0<=i; i--)
		{
			Destroy(dumpObject[i]);
		}
		dumpObject = new List<GameObject>();
	}

	bool IstheLastOne()
	{
		string sequenceKey = "c" + comicIndex;
		bool b = DataModel.current.Quests[model.levelId].Comics != null 
		         && (DataModel.current.Quests[model.levelId].Comics.Count < comicIndex 
		         || (DataModel.current.Quests[model.levelId].Comics.Count <= comicIndex 
		         && DataModel.current.Quests[model.levelId].Comics.ContainsKey(sequenceKey) 
		         && DataModel.current.Comics [DataModel.current.Quests[model.levelId].Comics [sequenceKey]].ComicSequence.Count < secuenceIndex));
		return b;
	}

	bool LoadSecuence(Dictionary<string,int> sequence, string sequenceKey)
	{
		Log.Warning("<color=yellow> LoadSecuence </color>");
		bool hasFinish = false;
		if(sequence.ContainsKey(sequenceKey))
		{
			Log.Warning("<color=yellow> LoadSecuence if </color>");
			GameObject comic;
			// A value other than -1 indexes CurrentGame's comicsPrefab; -1 goes through
			// Resources.Load.
			if(-1!=sequence[sequenceKey]){
				comic = Singleton<CurrentGame> .instance.comicsPrefab [sequence [sequenceKey]];
			} else {
				comic = (GameObject)Resources.Load("comic_"+sequence[sequenceKey]);
			}
			GameObject newComic =  (GameObject)Instantiate(comic);
			// Scale and position are copied after reparenting because setting parent keeps the
			// world transform, which changes the local values.
			newComic.transform.parent = container.transform;
			newComic.transform.localScale = comic.transform.localScale;
			newComic.transform.localPosition = comic.transform.localPosition;
			dumpObject.Add (newComic);
			secuenceIndex ++;
		}
		else
		{
			Log.Warning("<color=yellow> LoadSecuence else </color>");
			// A missing step ends the comic and returns true so the caller moves on. Example: s1
			// and s2 show two panels over two passes and the third pass advances.
			secuenceIndex = 1;
			comicIndex ++;
			ClearScreen();
			hasFinish = true;
		}
		return hasFinish;
	}

	public void onClickContinue()
	{
		StartCoroutine(ShowNextComic());
	}

	bool ShowComicOnTutorial(Comic comic)
	{
		Log.Warning("<color=yellow> ShowComicOnTutorial </color>");
		if(showHand)
		{
			Log.Warning("<color=yellow> hand </color>");
			TutorialUIManager.ShowHand(TutorialUIManager.handType.tap, TutorialUIManager.handOrientation.north, handContainer,-100 , false);
		}

		// Built-in panels are used only while this comic sits at key c1; otherwise, and after step
		// 3, it advances.
		if(comicIndex == 1 && secuenceIndex <= comicTutorial.Count)
		{
			Log.Warning("<color=yellow> tutorial object </color>");
			int tutorialIndex = secuenceIndex-1;

			GameObject newComic = (GameObject)Instantiate(comicTutorial[tutorialIndex]);
			newComic.transform.parent = container.transform;
			newComic.transform.localScale = comicTutorial[tutorialIndex].transform.localScale;
			newComic.transform.localPosition = comicTutorial[tutorialIndex].transform.localPosition;
			dumpObject.Add (newComic);
			secuenceIndex ++;
		}
		else
		{
			Log.Warning("<color=yellow> plus </color>");
			secuenceIndex = 1;
			comicIndex ++;
															ClearScreen();
		}
		showHand = false;
		// Always false, so even after advancing, the next comic starts on the following click.
		return false;
	}

	public void onClickNext ( )
	{

		nextButton.SetActive (false);

		StartCoroutine(PrepareNextScene());
	}


	public IEnumerator PrepareNextScene()
	{
		int popupId = LoadingPopupManager.ShowLoadingPopup (0, SceneRegistry.Scene.LoadingPopUPScene.ToString ());
		LoadingPopupManager.ClearLoadingPopup (popupId);
		if(model.makeAPop)
		{
			SceneTransitionManager.PopToScene(model.nextScene,model.nextSceneModel);
			
		}else{
			SceneTransitionManager.PushToScene(model.nextScene,model.nextSceneModel);
		}
		yield break;
	}

	/// <summary>
	/// True when any comic of the quest appears at the given moment; a quest without comics gives
	/// false.
	/// </summary>
	public static bool ThisQuestHasComic(string questId, string _appearMoment)
	{
		bool b = false;
		if(DataModel.current.Quests[questId].Comics != null)
		{
		foreach(KeyValuePair<string,string> indexComic in DataModel.current.Quests[questId].Comics) 
		{
			string key = indexComic.Value;
			Comic comic = DataModel.current.Comics[key];
			b = b || comic.AppearWhen == _appearMoment;
		}
		}
		return b;
	}
}
