/*
 * Runs the team-building screen: a deck of up to ELEMENTS_NUM heroes shown in slots, a scrolling
 * list of the player's owned heroes in rows of ELEMENTS_NUM, and a capacity meter. Start waits for
 * the online-ready state and the scene transition, preloads hero prefabs from asset bundles,
 * computes capacity, fills the slots from the current deck and configures the list. Picking a list
 * item adds its hero to the deck, and a slot's remove event takes one out; each change reruns
 * LoadDeck and pushes the remaining capacity to the rows. Leaving, starting a match or selling
 * first saves all decks to the server, and CurrentGame's LoadingLock and longLock block a second
 * request.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TeamManagementController : SceneController
{

	/// <summary>
	/// Used both as the deck size limit in SelectHeroListItem and as the number of heroes per list
	/// row.
	/// </summary>
	public static int ELEMENTS_NUM = 5;
	public static bool SHOW_PLAY_BUTTON = true;
	public GameObject currentTeam;
	public InfoPanel infoPanel;

	public UILabel meter;

	public CenteredScrollableList deckList;

	private Deck _deck;
	/// <summary>
	/// Each read fetches the current deck from the profile again and strips null or empty ids in
	/// place, so callers get a compact list; UnCleanDeck pads it back out before a save.
	/// </summary>
	private Deck deck
	{
		get 
		{
			_deck = userProfile.decks [userProfile.currentDeckId];
			CleanDeck (_deck);
			return _deck;
		}
	}
	private UserProfile userProfile
	{
		get
		{
			return Singleton<UserProfileManager>.instance.userProfile;
		}
	}

	/// <summary>
	/// Slot controllers found under currentTeam, sorted by idMember; LoadDeck shows deck position
	/// idMember in each one.
	/// </summary>
	List<TeamMemberController> team;

	/// <summary>
	/// Rows the scroll list has configured so far; tutorial and capacity updates walk this list.
	/// </summary>
	List<HeroRow> rows;
	int rowData;
	int currentRow;
	int maxHeroCapacity;

	public UILabel ApCoins;
	public UILabel MobaCoins;

	/// <summary>
	/// Copy of the deck ids taken in Start, after loading; sendDeckChanges compares it with
	/// DeckFinal.
	/// </summary>
	List<string> DeckInitial;

	List<string> DeckFinal;

	public UIButton applyButton;


	public Transform tutorialUIContainer;
	public GameObject handHeroSelection;
	public HeroListItem tutorialHeroListItem;
	public UIButton backButton;

	public GameObject spiral1;
	public GameObject spiral2;


	private IEnumerator Start()
	{
		// Profile and server data are needed below, so nothing runs until the online-ready state
		// is reached.
		while (Singleton<InitializationManager>.instance.CurrentState != InitializationManager.State.OnlineReady) 
		{
			yield return 0;
		}


		// Apply stays off during loading and is only switched back on at the end of Start, once
		// both tutorials are done.
		applyButton.enabled = false;

		MobaCoins.text = "...";
		// Both loops refresh their label every second for as long as this object runs coroutines.
		this.StartCoroutine (getCurrentBalance ());
		this.StartCoroutine (getApAmountBalance ());

	
		while (SceneTransitionManager.IsTransitioning()) 
		{
			yield return 0;
		}
	
		yield return new WaitForSeconds (1);
	
		infoPanel.OnSellSelectedHero += SellSelectedHero;
		team = new List<TeamMemberController> (currentTeam.GetComponentsInChildren<TeamMemberController> ());
		team.Sort (delegate(TeamMemberController a, TeamMemberController b) {
			return a.idMember - b.idMember;	
		});

		//PianoDePreDescarga
		List<TowerEntityDefinition> heroes = new List<TowerEntityDefinition>(userProfile.ownedHeroCards.Values);
		// Loads each owned hero prefab that has a positive bundle id and is not yet cached, one at
		// a time, so that slots and list items can render them.
		foreach(TowerEntityDefinition heroDef in heroes)
		{
			if (heroDef.assetBundleId > 0 && !Singleton<CurrentGame>.instance.characterPrefabs.ContainsKey(heroDef.assetBundleId))
			{
				yield return StartCoroutine(Singleton<AssetBundleManager>.instance.GetEntityPrefabFromAssetBundle(DataModel.current.AssetBundleDefinitions["heroes"].AssetBundles[heroDef.assetBundleId].AssetName, heroDef.assetBundleId));
			}
		}

		// Capacity has to be known before LoadDeck updates the meter and before rows are
		// configured with the remaining capacity.
		CaculateMeter ();

		//Carga el Deck del perfil del jugador
		yield return StartCoroutine (LoadDeck ());

		//Comienza el infinite Scroll de Héroes
		rows = new List<HeroRow> ();
		deckList.pageChanged += UpdateRow;
		// Number of rows is the owned hero count divided by ELEMENTS_NUM, rounded up; for example,
		// 12 heroes in rows of 5 give 3 rows.
		rowData = (int)(Mathf.Ceil ((float)userProfile.ownedHeroCards.Count / (float)ELEMENTS_NUM)) ;
		deckList.SetConfigureInstanceDelegate (ConfigureInstance);
		deckList.ReloadData (rowData);
		deckList.GotoRow (0, true);

		DeckInitial = new List<string>();

		foreach(string item in deck.heroCardIds)
		{
			DeckInitial.Add(item);
		}

		// Entering during the post tutorial locks both buttons and advances the step; back stays
		// locked for as long as the post tutorial has not reached _END.
		if (Singleton<UserProfileManager>.instance.userProfile.tutorialState == UserProfile.TutorialState.tutorialDone && Singleton<UserProfileManager>.instance.userProfile.postTutorialState != PostTutorialState.Step._END) 
		{
			applyButton.enabled = false;
			backButton.enabled = false;
			PostTutorialState.Advance ();
		}
		if (Singleton<UserProfileManager>.instance.userProfile.postTutorialState != PostTutorialState.Step._END) 
		{
			backButton.enabled = false;
		}
		applyButton.transform.gameObject.SetActive (SHOW_PLAY_BUTTON);

		//Remover el Popup en caso de que siga saliendo
		if (GameObject.FindObjectOfType<LoadingPopupController>() != null)
		{
			LoadingPopupManager.ClearLoadingPopup(LoadingPopupManager.lastId);
		}
	
		spiral1.SetActive(false);
		spiral2.SetActive(false);

		if(Singleton<UserProfileManager>.instance.userProfile.tutorialState == UserProfile.TutorialState.tutorialDone && Singleton<UserProfileManager>.instance.userProfile.postTutorialState == PostTutorialState.Step._END)
		{
			applyButton.enabled = true;
		}
	}

	IEnumerator getCurrentBalance()
	{
		while(true)
		{
			MobaCoins.text = Singleton<UserProfileManager>.instance.userProfile.userMobacoins.ToString ();
			yield return new WaitForSeconds (1);
		}
	}

	IEnumerator getApAmountBalance()
	{
		while (true) {
			ApCoins.text = userProfile.apAmount.ToString ();
			yield return new WaitForSeconds(1);
		}

	}

	/// <summary>
	/// Waits for the first list row. It then disables every item there that has a hero, records the
	/// last such item, enables only that one, and points the tutorial hand and text at it.
	/// </summary>
	IEnumerator OnPostTutorial2Coroutine()
	{
		while (rows.Count < 1) 
		{
			yield return 0;
		}
		for (int i = 0; i < rows[0].heroItems.Count; i++) 
		{			
			if(rows[0].heroItems[i] != null && rows[0].heroItems[i].heroDef != null)
			{
				rows[0].heroItems[i].enabled = false;
				tutorialHeroListItem = rows[0].heroItems[i];
			}
		}
		tutorialHeroListItem.enabled = true;
		TutorialUIManager.ShowHand(TutorialUIManager.handType.tap, TutorialUIManager.handOrientation.east, tutorialHeroListItem.gameObject, 100, false);
		TutorialUIManager.ShowText(Localization.instance.Get("tutorial_select_hero"), TutorialUIManager.position.bot, tutorialUIContainer);
	}

	public void OnPostTutorial2()
	{
		StartCoroutine (OnPostTutorial2Coroutine ());
	}

	/// <summary>
	/// The table row with Id level-1 holds the level's capacity; rows past the end of the table
	/// fall back to the last entry. With 10 entries, level 12 uses key "9".
	/// </summary>
	void CaculateMeter()
	{
		int level = userProfile.level - 1;

		if(level >=  DataModel.current.UserLevels.Count)
		{
			string maxlevel = (DataModel.current.UserLevels.Count - 1).ToString();
			maxHeroCapacity = DataModel.current.UserLevels[maxlevel].HeroCapacity;
		}else
		{
			maxHeroCapacity = DataModel.current.UserLevels[level.ToString()].HeroCapacity;
		}
	}

	void UpdateMeter()
	{
		meter.text = GetHungrylevel() + "/" + maxHeroCapacity;
	}

	/// <summary>
	/// Sums deckCost over the deck plus, when heroDef is given, the candidate's cost, so an
	/// addition can be tested before it is made; for example, deck costs 3 and 4 with a 2-cost
	/// candidate give 9.
	/// </summary>
	int GetHungrylevel (TowerEntityDefinition heroDef = null)
	{
		int hungry = 0;
		foreach (var item in deck.heroCardIds) 
		{
			hungry+= userProfile.ownedHeroCards[item].deckCost;
		}
		if (heroDef != null) 
		{
			hungry += heroDef.deckCost;
		}
		return hungry;
	}

	/// <summary>
	/// Next post tutorial step: the picked hero item is disabled and the hand moves to the
	/// now-enabled apply button.
	/// </summary>
	public void OnPostTutorial3()
	{
		Reporting.StepCompletion(Reporting.TUT_STEP_45);
		
		applyButton.enabled = true;
		tutorialHeroListItem.enabled = false;
		TutorialUIManager.ShowHand(TutorialUIManager.handType.tap, TutorialUIManager.handOrientation.west, applyButton.gameObject, 100, false);
		TutorialUIManager.AddToPositionVector(new Vector3(-320, 0, 0));
		TutorialUIManager.ShowText(Localization.instance.Get("tutorial_save_deck_text"), TutorialUIManager.position.bot, tutorialUIContainer);
	}

	/// <summary>
	/// For each slot, shows the owned hero at deck position idMember, or clears the slot when that
	/// position is past the end, empty or not owned. The remove handler is attached only once per
	/// slot, tracked by Suscribed, and during the post tutorial slot colliders are turned off so
	/// heroes can't be removed. There is no yield before the end, so a StartCoroutine call finishes
	/// it at once.
	/// </summary>
	IEnumerator LoadDeck()
	{
		foreach (TeamMemberController member in team) 
		{
			string cardId = null;
			if (deck.heroCardIds.Count > member.idMember) 
			{
				cardId = deck.heroCardIds [member.idMember];

			} 
			if (cardId != null && cardId != string.Empty && userProfile.ownedHeroCards.ContainsKey(cardId))
			{
				TowerEntityDefinition towerDef = userProfile.ownedHeroCards[cardId];
				member.SetHero (towerDef);

				if (!member.Suscribed)
				{
					member.OnRemoveHeroItem += RemoveTeamMember; 
					member.Suscribed = true;
					if(Singleton<UserProfileManager>.instance.userProfile.tutorialState == UserProfile.TutorialState.tutorialDone && Singleton<UserProfileManager>.instance.userProfile.postTutorialState != PostTutorialState.Step._END)
					{
						member.collider.enabled = false;
					}
				}
			} else 
			{			
				member.UnSetHero ();
			}
		}
		UpdateMeter ();
		yield break;
	}
		

	void UpdateRow(int row)
	{
		currentRow = row;
	}

	/// <summary>
	/// Gives row i the owned heroes at indices i*ELEMENTS_NUM up to ELEMENTS_NUM more; for example,
	/// row 2 takes indices 10 to 14, and the last row may take fewer. The row also receives the
	/// remaining capacity and is added to rows only once.
	/// </summary>
	void ConfigureInstance (Transform row, int i)
	{
		
		int first = i * ELEMENTS_NUM;
		int last = first + ELEMENTS_NUM;

		List<TowerEntityDefinition> heroDefList = new List<TowerEntityDefinition>(userProfile.ownedHeroCards.Values);
		List<TowerEntityDefinition> auxList = new List<TowerEntityDefinition>();
		for(int j = first; j < last && j < heroDefList.Count; j ++)
		{
			auxList.Add(heroDefList[j]);
		}
		HeroRow item = row.gameObject.GetComponent<HeroRow> ();
		item.Configure (auxList, SelectHeroListItem, maxHeroCapacity - GetHungrylevel());

		if(!rows.Contains(item))
		{
			rows.Add (item);
		}
	}

	/// <summary>
	/// During the post tutorial, only the highlighted hero is accepted, and picking it advances the
	/// step. A hero is added only when the item isn't marked used, the deck has a free slot and
	/// lacks the id, and the new total stays within capacity. When it would go over capacity, the
	/// popup appears only if the item's brackets flag is already set; this method sets that flag
	/// after every selection.
	/// </summary>
	void SelectHeroListItem (TowerEntityDefinition heroDef, HeroListItem heroListItem)
	{
		if(Singleton<UserProfileManager>.instance.userProfile.tutorialState == UserProfile.TutorialState.tutorialDone && Singleton<UserProfileManager>.instance.userProfile.postTutorialState != PostTutorialState.Step._END)
		{
			if(tutorialHeroListItem != null && tutorialHeroListItem.heroDef.id != heroListItem.heroDef.id)
			{
				//Si no es el primer heroe no hacer nada
				return;
			}
			PostTutorialState.Advance();
		}
		
		if(!heroListItem.UsedOnDeck && deck.heroCardIds.Count < ELEMENTS_NUM && !deck.heroCardIds.Contains(heroDef.id))
		{
			if(GetHungrylevel(heroDef) > maxHeroCapacity)
			{

				if (heroListItem.brackets){
					string strTitle = Localization.instance.Get("ok_heroCapacity_title");
					string strMessage = Localization.instance.Get("ok_heroCapacity_message");

					PopupManager.ShowPopup(StandardPopupDataModel.Ok(strTitle, strMessage));
				}

			}
			else
			{
				heroListItem.UsedOnDeck = true;
				deck.heroCardIds.Add (heroDef.id);
				StartCoroutine (LoadDeck ());
			}
		}

		// Runs on every accepted selection, even when nothing was added, so the rows reflect the
		// current remaining capacity and the info panel shows the picked hero.
		UpdateRows (maxHeroCapacity - GetHungrylevel());
		heroListItem.brackets = true;
		infoPanel.hero = heroDef;

	}

	/// <summary>
	/// Handler for a slot's remove event; it rebuilds the slots and pushes the new remaining
	/// capacity to the rows.
	/// </summary>
	void RemoveTeamMember(TowerEntityDefinition hero)
	{
		deck.heroCardIds.Remove (hero.id);
		StartCoroutine (LoadDeck ());
		UpdateRows (maxHeroCapacity - GetHungrylevel());
	}

	void UpdateRows(int remainingCapacity)
	{
		foreach(HeroRow row in rows)
		{
			row.UpdateRow(remainingCapacity);
		}
	}

	/// <summary>
	/// Nulls each row's hero list before the list is reloaded after a sale.
	/// </summary>
	void ResetRows()
	{
		foreach(HeroRow row in rows)
		{
			row.heroList = null;
		}
	}

	/// <summary>
	/// Removes null and empty ids in place; i steps back after each removal so that the element
	/// shifted into position i is checked as well.
	/// </summary>
	public static void CleanDeck(Deck deck)
	{
		for(int i = 0; i < deck.heroCardIds.Count; i++)
		{
			if(deck.heroCardIds[i] == null || deck.heroCardIds[i] == string.Empty)
			{
				deck.heroCardIds.RemoveAt(i);
				i--;
			}
		}
	}

	/// <summary>
	/// Pads the deck with nulls up to ELEMENTS_NUM entries before saving; a deck already at or
	/// above that length is left unchanged.
	/// </summary>
	void UnCleanDeck(Deck deck)
	{
		for(int i = deck.heroCardIds.Count; i < ELEMENTS_NUM; i++)
		{
			deck.heroCardIds.Add(null);
		}
	}

	/// <summary>
	/// LoadingLock makes a second sell request return at once while it is set.
	/// </summary>
	void SellSelectedHero()
	{
		if(Singleton<CurrentGame>.instance.LoadingLock) return;
		Singleton<CurrentGame>.instance.LoadingLock = true;
		StartCoroutine(SellSelectedHeroCoroutine());
	}

	/// <summary>
	/// Behind a loading popup, this saves the decks and sells the hero, then rebuilds the slots,
	/// the row count, the list and the capacity from the smaller hero collection.
	/// </summary>
	IEnumerator SellSelectedHeroCoroutine()
	{

		int popupId = LoadingPopupManager.ShowLoadingPopup(0f, SceneRegistry.Scene.LoadingPopUPScene.ToString());
		yield return StartCoroutine(OnSellCoroutine());
		ResetRows();
		StartCoroutine (LoadDeck ());
		infoPanel.hero = null;
		deckList.pageChanged += UpdateRow;
		yield return new WaitForEndOfFrame();
		rowData = (int)(Mathf.Ceil ((float)userProfile.ownedHeroCards.Count / (float)ELEMENTS_NUM)) ;
		deckList.ReloadData (rowData);
		deckList.GotoRow (0, true);
		UpdateRows (maxHeroCapacity - GetHungrylevel());
		ApCoins.text = userProfile.apAmount.ToString();
		LoadingPopupManager.ClearLoadingPopup(popupId);
	}

	public override void OnBackButton ()
	{
		// Back does nothing until both tutorials are done, while a loading popup or spiral1 is
		// showing, or while either lock is held. Otherwise it takes LoadingLock and runs the
		// save-and-leave coroutine on the AudioManager singleton instead of this object.
		if(Singleton<UserProfileManager>.instance.userProfile.tutorialState != UserProfile.TutorialState.tutorialDone || Singleton<UserProfileManager>.instance.userProfile.postTutorialState != PostTutorialState.Step._END)
		{
			return;
		}
		if (GameObject.FindObjectOfType<LoadingPopupController>() != null || spiral1.activeInHierarchy)
		{
			return;
		}
		if(Singleton<UserProfileManager>.instance.userProfile.postTutorialState != PostTutorialState.Step._END)
		{
			return;
		}
		if(Singleton<CurrentGame>.instance.LoadingLock) return;

		if(Singleton<CurrentGame>.instance.longLock) return;
		
		Singleton<CurrentGame>.instance.LoadingLock = true;
		Singleton<AudioManager>.instance.playSoundFromStringKey("redBackButton");
		Singleton<AudioManager>.instance.StartCoroutine(OnSaveCoroutine());
	}

	public void OnStartButton()
	{
		if(Singleton<CurrentGame>.instance.LoadingLock) return;
		if(Singleton<CurrentGame>.instance.longLock) return;

		Singleton<CurrentGame>.instance.LoadingLock = true;
		Singleton<CurrentGame>.instance.longLock = true;
		StartCoroutine(OnStartButtonCoroutine());
	}

	/// <summary>
	/// Waits until no asset bundle loading popup exists, shows a loading popup and waits for the
	/// curtain to finish. During the post tutorial it reports the final step and advances it on the
	/// server. The deck is saved before the mini game scene is pushed with the current level's id,
	/// its spells and the saved deck.
	/// </summary>
	IEnumerator OnStartButtonCoroutine()
	{
		while(DisposableSingleton<LoadingABPopUPManager>.instance != null)
		{
			yield return 0;
		}
		int popupId = LoadingPopupManager.ShowLoadingPopup(0f, SceneRegistry.Scene.LoadingPopUPScene.ToString());
		while(Singleton<CurtainController>.instance.status != CurtainController.CurtainStatus.FINISHED)
		{
			yield return 0;
		}
		applyButton.enabled = false;
		if(Singleton<UserProfileManager>.instance.userProfile.tutorialState == UserProfile.TutorialState.tutorialDone && Singleton<UserProfileManager>.instance.userProfile.postTutorialState != PostTutorialState.Step._END)
		{
			
			Reporting.StepCompletion(Reporting.TUT_STEP_46);
			PostTutorialState.Advance();
			Singleton<SessionManager>.instance.NextStepPostTutorial(PostTutorialState.Step._END.ToString(), (ServerUtilities.BaseResponse resp) => {
				
				if(resp.error != null)
				{
					Log.Error(@"NextStepTutorial error: "+resp.error);
					return;
				}
			});
		}

		if(Singleton<UserProfileManager>.instance.userProfile.gachaPostTutorialState != GachaPostTutorialState.Step._END)
		{
			Reporting.StepCompletion(Reporting.TUT_STEP_51);
		}
		
		Singleton<AudioManager>.instance.playSoundFromStringKey("nextSceneButton");
		yield return StartCoroutine(OnSaveDeckCoroutine());
		MiniGameSceneController.Model model = new MiniGameSceneController.Model();
		model.levelId = Singleton<CurrentGame>.instance.currentLevelDefinition.id;
		model.activeSpells = Singleton<CurrentGame>.instance.currentLevelDefinition.spells;
		model.activeDeck = userProfile.decks[userProfile.currentDeckId];
		SceneTransitionManager.PushToScene(SceneRegistry.Scene.MiniGameScene, model);
		yield return new WaitForEndOfFrame();
		applyButton.enabled = true;

	}

	/// <summary>
	/// Saves first, then returns to the main menu behind a loading popup when that was the previous
	/// scene; otherwise it pops one scene.
	/// </summary>
	IEnumerator OnSaveCoroutine()
	{
		yield return StartCoroutine(OnSaveDeckCoroutine());
		if(compareToPreviousScene(SceneRegistry.Scene.MainMenuScene))
		{
			MainMenuSceneController.popupId = LoadingPopupManager.ShowLoadingPopup(0f, SceneRegistry.Scene.LoadingPopUPScene.ToString());
			
			while(Singleton<CurtainController>.instance.status != CurtainController.CurtainStatus.FINISHED)
			{
				yield return 0;
			}
			
			SceneTransitionManager.PopToScene(SceneRegistry.Scene.MainMenuScene);
		} else 
		{
			SceneTransitionManager.PopScene ();
		}
	}

	IEnumerator OnSellCoroutine()
	{
		yield return StartCoroutine(OnSaveDeckCoroutine());
		yield return StartCoroutine(SellHeroCoroutine());
	}

	/// <summary>
	/// Pads the current deck, sends every deck to the server and waits for the reply. The callback
	/// puts back the deck id read before the call and reports changes; by then, reads through deck
	/// strip the padding again.
	/// </summary>
	public IEnumerator OnSaveDeckCoroutine()
	{
		bool waiting = true;
		string before = userProfile.currentDeckId;
	
		UnCleanDeck(deck);

		List<Deck> decks = new List<Deck>(userProfile.decks.Values);

		Singleton<SessionManager>.instance.UpdateDecks(decks, (ServerUtilities.DeckResponse response) =>
		{
			userProfile.currentDeckId = before;
			this.sendDeckChanges();
			waiting = false;
		});
		
		while(waiting)
		{
			yield return 0;
		}
	}

	/// <summary>
	/// Sells the hero shown in the info panel and waits for the reply; an error is only logged, so
	/// the caller reloads the screen either way.
	/// </summary>
	IEnumerator SellHeroCoroutine()
	{
		Singleton<AudioManager>.instance.playSoundFromStringKey("sellHeroButton");
		bool waiting = true; 
		Singleton<SessionManager>.instance.SellHero(infoPanel.hero.id, (ServerUtilities.BaseResponse response) =>
		{
			waiting = false;
			if(response.error != null)
			{
				Log.Error ("Response error on Saling hero");
				return;
			}
		}
		);
		while(waiting)
		{
			yield return 0;
		}
	}

	/// <summary>
	/// Reports a change when the lengths differ and the initial deck is not empty, or when any
	/// position of the initial deck differs; for example, [a,b] against [a,c] differ at position 1.
	/// An empty initial deck never triggers a report.
	/// </summary>
	void sendDeckChanges ()
	{
		bool requestReportServer = false;

		DeckFinal = new List<string>();
		foreach(string item in deck.heroCardIds)
		{
			DeckFinal.Add(item);
		}

		if(DeckInitial.Count != DeckFinal.Count && DeckInitial.Count > 0)
		{
			requestReportServer = true;
		}else
		{
			for( int i = 0; i < DeckInitial.Count; i++)
			{
				if(DeckInitial[i] != DeckFinal[i])
				{
					requestReportServer = true;
				}
			}
		}

		if(requestReportServer)
		{
			Reporting.ChangeHeroInDeck(DeckInitial,DeckFinal);
		}

	}
}
