/*
 * Runs the hero profile screen. Once the online state is ready, it reads the scene model, or
 * builds one from the current deck. It then fills a scrollable list with one AP-update entry per
 * owned hero in the deck and jumps to the selected hero. ConfigureInstance sets up each list row
 * and points the row and its three add buttons back at this controller. The bio and stats panels
 * replace each other, selling goes through the session manager, and GetNextAPPointCost prices the
 * next point from the rarity's AP cost table.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using static ServerUtilities;
using System.Collections;

public class HeroProfileSceneController : SceneController {

	public GameObject bioPanel;
	public GameObject statsPanel;

	public String heroId;
	public Deck deck;
	public TowerEntityDefinition towerDefinition;
	
	/// <summary>
	/// Set only in Start. The members that read it assume Start has already run.
	/// </summary>
	private Model model;
	
	public class Model : SceneModel
	{
		public String heroId;
		public Deck deck;
		public TowerEntityDefinition towerDefinition;
	}
	#region imlement
	/// <summary>
	/// States used by the three point dictionaries. GetNextAPPointCost counts assiged points (only
	/// those with a matching sprite colour) and stops at the first available one.
	/// </summary>
	public enum APPointStatus{
		assiged, available, unavailable
	}
	public int currentAP = 0;
	public GameObject pointPrefab;
	public UILabel salePriceLabel;
	public UILabel apAmountLabel;
	public UILabel levelLabel;
	public GameObject strengthPoints;
	public GameObject agilityPoints;
	public GameObject intelligencePoints;
	public Dictionary <UISprite,APPointStatus> strengthPointsList=new Dictionary<UISprite, APPointStatus>();
	public Dictionary <UISprite,APPointStatus> agilityPointsList=new Dictionary<UISprite, APPointStatus>();
	public Dictionary <UISprite,APPointStatus> intelligencePointsList=new Dictionary<UISprite, APPointStatus>();
	public GameObject strengthButton;
	public GameObject agilityButton;
	public GameObject intelligenceButton;

    private RenderCharacterController renderChar;
	public ScrollableList list;
	/// <summary>
	/// One entry per deck hero the user owns, in deck order. Its indices are the row indices passed
	/// to ConfigureInstance and GotoRow.
	/// </summary>
	public List<HeroProfileItemController.HeroAPUpdate> heroUpdateObjects = new List<HeroProfileItemController.HeroAPUpdate>();
	#endregion
	
	/// <summary>
	/// Polls once per frame until initialization reaches OnlineReady, then yields one more frame
	/// before reading the user profile.
	/// </summary>
	IEnumerator Start()
	{
		while (Singleton<InitializationManager>.instance.CurrentState != InitializationManager.State.OnlineReady) {
			yield return 0;
		}
		yield return 0;		
		//get user ap
		currentAP = Singleton<UserProfileManager>.instance.userProfile.apAmount;
		apAmountLabel.text = currentAP.ToString();
		

        model = (sceneModel as Model);

        // With no model passed in, a model is built from the current deck with its first hero
        // selected and stored as the scene's model. towerDefinition is not set on this path.
        if (model == null) {  // Debug
            model = new Model();

            model.deck = Singleton<UserProfileManager>.instance.userProfile.currentDeck;
            model.heroId = model.deck.heroCardIds[0];

            SceneTransitionManager.ReplaceCurrentSceneModel(model);
        }

		//populate the AP objects for the scrollable list
		foreach (String _heroId in model.deck.heroCardIds) {
			// Null slots and heroes missing from ownedHeroCards are skipped, so the list can have
			// fewer rows than the deck has slots.
			if (_heroId != null && Singleton<UserProfileManager>.instance.userProfile.ownedHeroCards.ContainsKey(_heroId)){
				heroUpdateObjects.Add(new HeroProfileItemController.HeroAPUpdate(){heroId = _heroId});
			}
		}
		
		// store model content
		heroId = model.heroId;
		deck = model.deck;
		towerDefinition = model.towerDefinition;
		
		//GIVE NEW HERO ID TO SCROLLABLE LIST AND GO TO THAT HERO
		int heroIndex=0;
		// heroIndex is a position in heroUpdateObjects, matching the list rows that GotoRow takes.
		// If the id is absent, heroIndex stays 0; with duplicates, the last match wins.
		for(int i=0; i<heroUpdateObjects.Count;i++){
			if(heroUpdateObjects[i].heroId == heroId){
				heroIndex = i;
			}
		}

		Debug.Log("Before configure Instance");

		//configure list
		list.SetConfigureInstanceDelegate(ConfigureInstance);
		// The configure delegate is registered first because ReloadData builds the rows that call
		// it.
		list.ReloadData(heroUpdateObjects.Count);
		list.GotoRow(heroIndex, true);
	}

	/// <summary>
	/// Called by the list for row i. i indexes heroUpdateObjects, so the list must be loaded with
	/// exactly heroUpdateObjects.Count rows.
	/// </summary>
	private void ConfigureInstance(Transform row, int i){
		HeroProfileItemController.HeroAPUpdate heroObject = heroUpdateObjects[i];

		HeroProfileItemController hero = row.gameObject.GetComponent<HeroProfileItemController>();
		
		hero.scene = this;
		
		// The first and last flags compare against the row count.
		hero.Configure(heroObject, (i==0), (i==heroUpdateObjects.Count-1));

		//configure buttons
		hero.strengthButton.GetComponent<AddAPButton>().controller = this;
		hero.agilityButton.GetComponent<AddAPButton>().controller = this;
		hero.intelligenceButton.GetComponent<AddAPButton>().controller = this;
	}

	public void ShowHeroBio(){
		bioPanel.SetActive(true);
		statsPanel.SetActive(false);
	}
	
	
	public void ShowStatsEditor(){
		bioPanel.SetActive(false);
		statsPanel.SetActive(true);
	}
	
	public void SellHero(){
		StartCoroutine(SellHeroCoroutine());		
	}
	
	/// <summary>
	/// Shows a loading popup and asks the server to sell the hero, then polls each frame until the
	/// callback clears waiting. Only then does it hide the popup, drop the hero id from the deck
	/// and pop the scene.
	/// </summary>
	private IEnumerator SellHeroCoroutine()
	{
		var waiting = true;
		var popupId = LoadingPopupManager.ShowLoadingPopup();
		
		Singleton<SessionManager>.instance.SellHero(heroId, delegate(ServerUtilities.BaseResponse response) {
			waiting = false;
			
			if (response.error != null) {
				Log.Error("Response error in MiniGame Start");
				return;
			}
		});
		
		while (waiting) {
			yield return 0;
		}
		
		LoadingPopupManager.ClearLoadingPopup(popupId);
		
		model.deck.heroCardIds.Remove(heroId);
		SceneTransitionManager.PopScene();
	}

	// Auxiliaries


	public int GetNextAPPointCost(AddAPButton.APType type){
		// Walks one attribute's points. It adds one per assiged point whose sprite is cyan or
		// green, plus one for the first available point, and then prices that count. Example: two
		// counted points followed by an available one give a count of 3 and a cost of l3 minus l2.
		// An available first point gives a count of 1 and a cost of l1. With no available point,
		// or an unknown type, the result is 0.
		int next_cost = 0;
		int minus_cost = 0;

		// The hero data of the model's tower template gives the rarity, which selects the cost
		// table that is read.
		string rarityId = DataModel.current.Heroes [model.towerDefinition.towerTemplateId].RarityId;

		switch(type){
		case AddAPButton.APType.strength:
			foreach (KeyValuePair<UISprite,APPointStatus> point in strengthPointsList){
				if(point.Value == APPointStatus.assiged){
					if(point.Key.color == Color.cyan || point.Key.color == Color.green){
						minus_cost += 1;
					}
				}
				if (point.Value == APPointStatus.available){
					minus_cost += 1;
					// For a count above 1 the price is the difference between the entries for
					// count and count minus 1. For a count of 1 it is the l1 entry itself.
					next_cost = minus_cost > 1 ? DataModel.current.ApCosts[rarityId].Definition["l" + minus_cost] - DataModel.current.ApCosts[rarityId].Definition["l" + (minus_cost-1)] : DataModel.current.ApCosts[rarityId].Definition["l" + minus_cost];
					return next_cost;
				}
			}
			break;
		case AddAPButton.APType.agility:
			foreach (KeyValuePair<UISprite,APPointStatus> point in agilityPointsList){
				if(point.Value == APPointStatus.assiged){
					if(point.Key.color == Color.cyan || point.Key.color == Color.green){
						minus_cost += 1;
					}
				}
				if (point.Value == APPointStatus.available){
					minus_cost += 1;
					next_cost = minus_cost > 1 ? DataModel.current.ApCosts[rarityId].Definition["l" + minus_cost] - DataModel.current.ApCosts[rarityId].Definition["l" + (minus_cost-1)] : DataModel.current.ApCosts[rarityId].Definition["l" + minus_cost];
					return next_cost;
				}
			}
			break;
		case AddAPButton.APType.intelligence:
			foreach (KeyValuePair<UISprite,APPointStatus> point in intelligencePointsList){
				if(point.Value == APPointStatus.assiged){
					if(point.Key.color == Color.cyan || point.Key.color == Color.green){
						minus_cost += 1;
					}
				}
				if (point.Value == APPointStatus.available){
					minus_cost += 1;
					next_cost = minus_cost > 1 ? DataModel.current.ApCosts[rarityId].Definition["l" + minus_cost] - DataModel.current.ApCosts[rarityId].Definition["l" + (minus_cost-1)] : DataModel.current.ApCosts[rarityId].Definition["l" + minus_cost];
					return next_cost;
				}
			}
			break;
		default:
			break;
		}

		return next_cost;
	}

	/// <summary>
	/// True when any of the three attribute changes in the entry is non-zero.
	/// </summary>
	public bool areThereUpdates(HeroProfileItemController.HeroAPUpdate heroUpdateObject){
		return (heroUpdateObject.strength != 0 || heroUpdateObject.agility != 0 || heroUpdateObject.intelligence != 0);
	}
}
