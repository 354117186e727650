/*
 * Backs one hero's profile panel: it binds a hero card from the user profile, toggles between the
 * bio and stats panels, records attribute points the player adds, prices the next point and sells
 * the hero. Configure must run first, because it sets heroUpdateObject and hero, which the other
 * methods read. Point state lives in three ArrayScriptHeroProfile bars, where white sprites count
 * as available. Stat labels are recomputed from each bar's total level on a linear 20-level scale
 * and painted white after a reset or green otherwise.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using static ServerUtilities;


public class HeroProfileItemController : MonoBehaviour {

	public UILabel strCostLabel;
	public UILabel agiCostLabel;
	public UILabel intCostLabel;
	public UILabel salePriceLabel;

	public UILabel levelLabel;
	public UILabel hpLabel;
	public UILabel blockLabel;
	public UILabel dodgeLabel;
	public UILabel aspdLabel;
	public UILabel critLabel;
	public UILabel ablchanceLabel;

	public GameObject bioPanel;
	public GameObject statsPanel;

	public GameObject strengthPoints;
	public GameObject agilityPoints;
	public GameObject intelligencePoints;

	public GameObject sellButton;
	public ArrayScriptHeroProfile strengthArray;
	public ArrayScriptHeroProfile agilityArray;
	public ArrayScriptHeroProfile LuckArray;

	public GameObject pointPrefab;

	public GameObject strengthButton;
	public GameObject agilityButton;
	public GameObject intelligenceButton;

	public UISprite leftArrow;
	public UISprite rightArrow;
	public HeroProfileSceneController scene;

	private RenderCharacterController renderChar;

	public TowerEntityDefinition hero;

	private Color lightBlue;
	private Color darkBlue;
	private Color yellow;


	/// <summary>
	/// Pending attribute totals for one hero; the free counters count how many of the additions
	/// were made with free points.
	/// </summary>
	public class HeroAPUpdate {
		public string heroId;
		public int strength;
		public int agility;
		public int intelligence;

		public int freeStrength;
		public int freeAgility;
		public int freeIntelligence;
	}

	public HeroAPUpdate heroUpdateObject;

	public enum APPointStatus{
		assiged,
		available,
		unavailable
	}
		

	public void Configure(HeroAPUpdate _heroUpdateObject, bool hideLeftArrow, bool hideRightArrow){
		heroUpdateObject = _heroUpdateObject;
		// The hero is looked up by heroUpdateObject.heroId among the owned cards, so that id must
		// be owned.
		hero = Singleton<UserProfileManager>.instance.userProfile.ownedHeroCards [heroUpdateObject.heroId];
		leftArrow.gameObject.SetActive (!hideLeftArrow);
		rightArrow.gameObject.SetActive (!hideRightArrow);
		levelLabel.text = hero.level.ToString ();
		salePriceLabel.text = hero.salePrice.ToString ();
		resetAllSubStats ();
	}

	/// <summary>
	/// Spawns one point sprite under container at localposition, colours it, draws it at depth 71
	/// and registers it in pointList with its status.
	/// </summary>
	private void CreatePoint(GameObject container, Vector3 localposition, Color pointColor, Dictionary<UISprite, APPointStatus> pointList, APPointStatus status) { 
		GameObject _point = (GameObject)Instantiate(pointPrefab, localposition , Quaternion.identity);
	
		// Local scale and position are saved before reparenting and written back after it, because
		// setting parent keeps world values and would otherwise change them; the point thus sits
		// at localposition inside container.
		Vector3 scaleTemp= _point.transform.localScale;
		Vector3 positionTemp = _point.transform.localPosition;
		
		_point.transform.parent = container.transform;
		_point.transform.localScale = scaleTemp;
		_point.transform.localPosition = positionTemp;
		_point.GetComponent<UISprite>().color = pointColor;
		_point.GetComponent<UISprite>().depth = 71;
		pointList.Add(_point.GetComponent<UISprite>(), status);
		
	}

	

	public void ShowHeroBio() {
		Singleton<AudioManager>.instance.playSoundFromStringKey("heroStoryStatsButton");
		bioPanel.SetActive (true);
		statsPanel.SetActive (false);
	}

	public void ShowStatsEditor() {
		Singleton<AudioManager>.instance.playSoundFromStringKey("heroStoryStatsButton");
		bioPanel.SetActive (false);
		statsPanel.SetActive (true);
	}

	/*ADD AVAILABLE AP POINT*/
	public bool AddPoint(AddAPButton.APType type, bool free) {
		switch(type) {
			case AddAPButton.APType.strength:
			// The loop body returns on the first sprite, so it acts only as a non-empty check: an
			// empty list returns false with no counters changed. Each call adds exactly one point,
			// and the button is disabled when no white sprite remains.
			foreach (UISprite a in strengthArray.SpriteList) {
				if (free) {
					heroUpdateObject.freeStrength++;
				}
				heroUpdateObject.strength++;

				if(!areTherePointsAvailable(strengthArray.SpriteList)) {
					strengthButton.GetComponent<UIButton>().UpdateColor(false, true);
					strengthButton.GetComponent<UIButton>().enabled = false;
				}
				else {
					strengthButton.GetComponent<UIButton>().enabled = true;
				}
				return true;
			}
			return false;

			case AddAPButton.APType.agility:
				foreach (UISprite a in agilityArray.SpriteList) {
				if (free) {
					heroUpdateObject.freeAgility++;
				}
				heroUpdateObject.agility++;
				if(!areTherePointsAvailable(agilityArray.SpriteList)) {
					agilityButton.GetComponent<UIButton>().UpdateColor(false, true);
					agilityButton.GetComponent<UIButton>().enabled = false;
				}
				else {
					agilityButton.GetComponent<UIButton>().enabled = true;
				}
				return true;
			}
			return false;

			case AddAPButton.APType.intelligence:
				// The intelligence type is tracked with LuckArray and the intelligence counters.
				foreach (UISprite a in LuckArray.SpriteList) {
				if (free) {
					heroUpdateObject.freeIntelligence++;
				}
				heroUpdateObject.intelligence++;
				if(!areTherePointsAvailable(LuckArray.SpriteList)) {
					intelligenceButton.GetComponent<UIButton>().UpdateColor(false, true);
					intelligenceButton.GetComponent<UIButton>().enabled = false;
				}
				else {
					intelligenceButton.GetComponent<UIButton>().enabled = true;
				}
				return true;
			}
			return false;
			default:
				return false;
		}
	}
	
	/*NEXT AP POINT COST*/public int GetNextAPPointCost (AddAPButton.APType type){
		int cost = 0;
		int index = 0;
		string rarityId = DataModel.current.Heroes[hero.towerTemplateId].RarityId;

		switch(type) {
		case AddAPButton.APType.strength:
			index = (strengthArray.lightBlueBars () + 1);
			// The cost table is treated as cumulative under keys "l1", "l2" and so on, so the next
			// point costs the difference between its level and the previous one. For example, two
			// light blue bars give index 3, and with l2 = 30 and l3 = 50 the cost is 20. At index
			// 1, the l1 value is used as it is.
			cost = (index > 1) ? DataModel.current.ApCosts[rarityId].Definition["l"+index] - DataModel.current.ApCosts[rarityId].Definition["l"+(index-1)] : DataModel.current.ApCosts[rarityId].Definition["l"+index];
			return cost;
			
		case AddAPButton.APType.agility:
			index = (agilityArray.lightBlueBars () + 1);
			cost = (index > 1) ? DataModel.current.ApCosts[rarityId].Definition["l"+index] - DataModel.current.ApCosts[rarityId].Definition["l"+(index-1)] : DataModel.current.ApCosts[rarityId].Definition["l"+index];
			return cost;
			
		case AddAPButton.APType.intelligence:
			index = (LuckArray.lightBlueBars () + 1);
			cost = (index > 1) ? DataModel.current.ApCosts[rarityId].Definition["l"+index] - DataModel.current.ApCosts[rarityId].Definition["l"+(index-1)] : DataModel.current.ApCosts[rarityId].Definition["l"+index];
			return cost;			
		}
		// Any other type costs 0.
		return cost;
	}

	/*SELL HERO*/public void SellHero() {
		StartCoroutine (SellHeroCoroutine ());
	}

	private IEnumerator SellHeroCoroutine() {
		Singleton<AudioManager>.instance.playSoundFromStringKey("sellHeroButton");

		// The SellHero callback clears waiting, and the loop below polls it each frame, which
		// keeps the loading popup up until the server answers.
		bool waiting = true;		

		int popupId = LoadingPopupManager.ShowLoadingPopup (0, SceneRegistry.Scene.LoadingPopUPScene.ToString ());

		Singleton<SessionManager>.instance.SellHero (hero.id, delegate(BaseResponse response) {
			waiting = false;
			
			if (response.error != null) {
				Log.Error ("Response error in MiniGame Start");
				return;
			}
			return;
		});
		while (waiting) {
			yield return 0;
		}
		
		LoadingPopupManager.ClearLoadingPopup (popupId);
		
		// The hero is removed from the local card list, and the scene popped, after any response,
		// including one that carried an error.
		Singleton<UserProfileManager>.instance.userProfile.ownedHeroCards.Remove (hero.id);
		
		SceneTransitionManager.PopScene ();
		
		
	}
	
	/*TEST BUTTON FOR LEVEL UP*/public void acceptButtonTest() {
		Debug.Log ("acceptButton TEST");
		// Forces the hero to level 4 and the profile to 2 free points.
		Singleton<UserProfileManager>.instance.userProfile.ownedHeroCards [hero.id].level = 4;
		Singleton<UserProfileManager>.instance.userProfile.freeAPpoints = 2;
	}
	
	/*TEST FOR AVAILABLE AP POINTS*/public bool areTherePointsAvailable(UISprite[] array) {
		foreach(UISprite a in array) {
			// A point sprite counts as available only while its colour is exactly white.
			if(a.color == Color.white) {
				return true;
			}
		}
		return false;
	}

	public void onBackButton() {
		Singleton<AudioManager>.instance.playSoundFromStringKey("redBackButton");
		scene.OnBackButton ();
	}


	public void updateAgiStats() {
		updateAgiStats (false);
	}

	public void updateAgiStats(bool reset) {
		float dodgeMax = 0.13f;
		float dodgeMin = 0.08f;
		float aspdMax = 1.2f; 
		float aspdMin = 0.8f;

		// Each stat is min + totalLvl * (max - min) / 20, floored to a tenth of a percent. Agility
		// 0 gives 8% dodge and 0.8 attacks per second; attack speed is not rounded.
		dodgeLabel.text = "" + Mathf.Floor (((agilityArray.totalLvl () * ((dodgeMax - dodgeMin) / 20)) + dodgeMin) * 1000) / 10 + "%";
		aspdLabel.text = "" + (agilityArray.totalLvl () * ((aspdMax - aspdMin) / 20) + aspdMin) + " attacks per second";

		// true paints the labels white, as resetAllSubStats does after Configure; false paints
		// them green.
		if (reset) {
			dodgeLabel.color = Color.white;
			aspdLabel.color = Color.white;
		} else {
			dodgeLabel.color = Color.green;
			aspdLabel.color = Color.green;
		}
	}
	public void updateStrStats() {
		updateStrStats (false);
	}
	public void updateStrStats(bool reset) {
		float hpMax = 483f;
		float hpMin = 62f;
		float blockMax = 0.06f;
		float blockMin = 0.05f;

		// Health is floored to a whole number: strength 10 gives 62 + 10 * 21.05 = 272.5, shown as
		// 272.
		hpLabel.text = "" + Mathf.Floor(strengthArray.totalLvl () * ((hpMax - hpMin) / 20) + hpMin);
		blockLabel.text = "" + Mathf.Floor(((strengthArray.totalLvl () * ((blockMax - blockMin) / 20)) + blockMin)*1000)/10 + "%";

		if (reset) {
			hpLabel.color = Color.white;
			blockLabel.color = Color.white;
		} else {
			hpLabel.color = Color.green;
			blockLabel.color = Color.green;
		}
	}
	public void updateLuckStats() {
		updateLuckStats (false);
	}
	public void updateLuckStats(bool reset) {
		float critMax = 0.1f;
		float critMin = 0.05f;
		float ablMax = 0.08f;
		float ablMin = 0.05f;
		
		// Crit and ability chance use the same scale, floored to a tenth of a percent: luck 0
		// gives 5% for both.
		critLabel.text = "" + (Mathf.Floor(((LuckArray.totalLvl () * ((critMax - critMin) / 20)) + critMin)*1000) / 10) + "%";
		ablchanceLabel.text = "" + Mathf.Floor(((LuckArray.totalLvl () * ((ablMax - ablMin) / 20)) + ablMin)*1000)/10 + "%";

		if (reset) {
			critLabel.color = Color.white;
			ablchanceLabel.color = Color.white;
		} else {
			critLabel.color = Color.green;
			ablchanceLabel.color = Color.green;
		}
	}

	public void resetAllSubStats() {
		// Refreshes all three stat groups from the current bar totals and paints them white;
		// Configure calls it last.
		updateAgiStats (true);
		updateStrStats (true);
		updateLuckStats (true);
	}
}
