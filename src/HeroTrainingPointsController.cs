/*
 * Shows one owned hero card, lets the player pick one of four stat slots and spend AP to train it,
 * and lets them sell the hero. Start reads cardId from the scene model, builds a 3D preview, fills
 * the labels, binds each base stat to the offensive, defensive, special or skill slot, and selects
 * offensive. Selecting a slot prepares a HeroAPUpdate for that stat's next upgrade level. The
 * training button sends that request to the session manager, waits for the callback, rebuilds
 * every view and reports before-and-after stat snapshots to analytics. Selling and going back both
 * pop the scene from a coroutine.
 */
using UnityEngine;
using Maniac.Tools;
using System.Collections;
using System.Collections.Generic;
using Maniac.Managers;
using Maniac.Gameplay;

public class HeroTrainingPointsController : SceneController
{
	public Transform heroPreviewPrefab;
	public GameObject heroContainer;

	public UILabel heroNameLabel;
	public UILabel hpLabel;
	public UILabel damageLabel;
	public UILabel rangeLabel;
	public UILabel speedLabel;
	public UILabel freeApLabel;
	public UILabel sellPriceLabel;

	/// <summary>
	/// Set in Start from sceneModel; card and the methods that read cardId depend on Start having
	/// run.
	/// </summary>
	private Model model;

	//Controllers
	public StatLevelController offensive;
	public StatLevelController defensive;
	public StatLevelController special;
	public StatLevelController skill;
	
	/// <summary>
	/// The slot whose details are shown and which the training button upgrades; starts as
	/// offensive.
	/// </summary>
	private StatLevelController selectedController;

	//Selected Stat Info
	public UILabel statLabel;
	public UILabel statDescription;
	public UILabel initialValueLabel;
	public UILabel increaseValueLabel;
	public UILabel costLabel;
	public UIButton trainingButton;
	public UILabel ApCoins;
	public UILabel MobaCoins;

	/// <summary>
	/// Request for the selected slot's next upgrade; SetStatDetails replaces it only when that
	/// upgrade entry exists, and otherwise leaves the training button disabled.
	/// </summary>
	private HeroAPUpdate heroUpdateObject;

	public class Model : SceneModel
	{
		public string cardId;
	}

	public class HeroAPUpdate
	{
		public string heroId;
		public string heroStatUpgradeId;
		public int cost;
	};
	private UserProfile userProfile {
		get { return Singleton<UserProfileManager>.instance.userProfile; }
	}

	//string analytics var
	private string descStatsInit;
	/// <summary>
	/// descStatsInit holds the snapshot taken before the current upgrade; SendUpgradeStats moves it
	/// forward to descStatsFinal after each report.
	/// </summary>
	private string descStatsFinal;
	/// <summary>
	/// Cost saved before the request is sent, because UpdateHeroes calls SetStatDetails, which
	/// rebuilds heroUpdateObject before analytics read the cost.
	/// </summary>
	private int lastCost;

	/// <summary>
	/// Null when cardId is null or the profile no longer owns that card, as after a sale.
	/// </summary>
	TowerEntityDefinition card {
		get { 
			if (model.cardId == null) {
				return null;
			}
			if (!userProfile.ownedHeroCards.ContainsKey (model.cardId)) {
				return null;
			}
			return string.IsNullOrEmpty (model.cardId) ? null : userProfile.ownedHeroCards [model.cardId];
		}
	}
	
	void Start ()
	{
	    // The model must be set first, since every later step reads card through it; the baseline
	    // stat description is captured only after _SetStats has bound the slots.
	    model = sceneModel as Model;
		_CreateRender();
		_SetLabels();
		_SetStats ();
		descStatsInit = CurrentStatDescription ();
		selectedController = offensive;
		offensive.selectStat = true;
		SetStatDetails ();
		LoadingPopupManager.ClearLoadingPopup (LoadingPopupManager.lastId);
	}

	/// <summary>
	/// Creates all the necessary objects for the hero render.
	/// </summary>
	private void _CreateRender ()
	{
		// The preview is parented to the container and reset to unit scale and zero local
		// position; if card is null it is left unconfigured.
		Transform heroRenderTransform = Instantiate(heroPreviewPrefab) as Transform;
		heroRenderTransform.parent = heroContainer.transform;
		heroRenderTransform.localScale = Vector3.one;
		heroRenderTransform.localPosition = Vector3.zero;
		RenderCharacterController characterRenderController = heroRenderTransform.GetComponent<RenderCharacterController>();
		RenderCharacterController.RenderCharacterConfig config = RenderCharacterController.GetDefaultConfig();
		config.animationLoop = true;
		config.trainingButton = true;
		if(card == null){
			Log.Error("Card is null!!");
			return;
		}
		characterRenderController.Configure (card, config);
		
		// Passing true to GetComponentsInChildren makes inactive children take the container's
		// layer as well.
		SetLayerRecursively(heroRenderTransform, heroContainer.gameObject.layer);
		
	}

	/// <summary>
	/// Fills the hero labels from the card and starts two coroutines that keep the coin labels
	/// current.
	/// </summary>
	public void _SetLabels(){
		freeApLabel.text = "x " + userProfile.apAmount.ToString();
		heroNameLabel.text = Localization.instance.Get(card.templateId + "_name");

		ApCoins.text = userProfile.apAmount.ToString();
		MobaCoins.text = "...";

		StartCoroutine (getCurrentBalance ());
		StartCoroutine (getApAmountBalance ());

		hpLabel.text = card.hp.ToString();
		damageLabel.text = card.attackDamage.ToString();
		sellPriceLabel.text = card.salePrice.ToString ();

		//Calculamos Range
		foreach (string rangeKey in DataModel.current.Ranges.Keys) {
			Range range = DataModel.current.Ranges [rangeKey];
			// Takes the first range whose Value is at or above the effective range (base times the
			// Range factor), in key enumeration order; if none matches, the label keeps its
			// previous text. Example: effective range 3 against entries 2, 4, 6 gives the name of
			// the 4 entry.
			if ((card.range * card.factorList["Range"]  <= range.Value)) {
				rangeLabel.text = range.Name;
				break;
			}
		}
		//Calculamos Speed
		foreach (string speedKey in DataModel.current.Speeds.Keys) {
			Speed speed = DataModel.current.Speeds [speedKey];
			// Speed is chosen the same way, using attack speed times the AttackSpeed factor.
			if ((card.attackSpeed * card.factorList["AttackSpeed"]  <= speed.Value)) {
				speedLabel.text = speed.Name;
				break;
			}
		}
	}

	/// <summary>
	/// Refreshes the coin balance once a second while the behaviour runs; Unity stops the coroutine
	/// when the object is destroyed.
	/// </summary>
	private IEnumerator getCurrentBalance() {
		while (true) {
			MobaCoins.text = Singleton<UserProfileManager>.instance.userProfile.userMobacoins.ToString();
			yield return new WaitForSeconds (1);
		}
	}

	private IEnumerator getApAmountBalance(){
		while (true) {
			ApCoins.text =  userProfile.apAmount.ToString();
			yield return new WaitForSeconds (1);
		}
	}
	
	private void SetLayerRecursively (Transform go, int layerNumber) {
		foreach (Transform child in go.gameObject.GetComponentsInChildren<Transform>(true)) {
			child.gameObject.layer = layerNumber;
		}
	}

	private void _SetStats ()
	{
		if(card == null){
			Log.Warning ("Card is null");
			return;
		}

		// Routes each base stat to a slot: FixedOnRandom stats go to skill, then Offensive and
		// Defensive by Type, and everything else to special. A later stat for the same slot
		// overwrites an earlier one.
		foreach (string statId in card.baseStatsLevel.Keys) {
			Stat stat = DataModel.current.Stats[statId];
			// This value is the id of the stat's current upgrade entry, not a level number;
			// CalculateMaxStat uses it as a key into HeroesStatsUpgrades.
			string heroStatUpgradeId = card.baseStatsLevel[statId]; 
			StatLevelController statController = null;
			if(stat.FixedOnRandom){
				statController = skill;
			} else if (stat.Type == "Offensive"){
				statController = offensive;
			} else if (stat.Type == "Defensive"){
				statController = defensive;
			} else {
				statController = special;
			}
			statController.heroStatUpgradeId = heroStatUpgradeId;
			statController.statName = stat.Id;
			statController.StatVal = InitialValue(stat.Id);
			InitialValue(statId);
			// UpdateHeroes calls _SetStats again, and the suscribed flag stops onSelectHandler
			// from being added twice.
			if(!statController.suscribed){
				statController.onSelect += onSelectHandler;
				statController.suscribed = true;
			}
		}
	}

	/// <summary>
	/// The clicked slot has already turned on its own highlight in onClickSelected; this clears the
	/// other three so exactly one stays highlighted.
	/// </summary>
	private void onSelectHandler (StatLevelController controller){
		this.selectedController = controller;
		if (selectedController != skill) {
			skill.selectStat = false;	
		}
		if (selectedController != offensive) {
			offensive.selectStat = false;	
		}
		if (selectedController != defensive) {
			defensive.selectStat = false;	
		}
		if (selectedController != special) {
			special.selectStat = false;	
		}
		SetStatDetails ();
	}
	
	private void SetStatDetails (){
		// The button starts disabled and is re-enabled only when a next-level upgrade entry
		// exists.
		trainingButton.enabled = false;;
		if (selectedController == null) {
			statLabel.text = string.Empty;
			statDescription.text = string.Empty;
			initialValueLabel.text = string.Empty;
			increaseValueLabel.text = string.Empty;
			costLabel.text = string.Empty;
		} else {
			statLabel.text = Localization.instance.Get(selectedController.stat.Id);
			statDescription.text = Localization.instance.Get(selectedController.stat.Id + "_description");
			increaseValueLabel.text = string.Empty;

			string statId = selectedController.stat.Id;
			// The next upgrade id is built from the stat id, the card rarity and the current
			// upgrade number plus one. Example: stat Range, rarityId 2 and UpgradeNum 1 give
			// "Range-R2-L2". If the key is missing, the cost stays empty and the button stays
			// disabled.
			string upgradeId = selectedController.stat.Id + "-R" + card.rarityId + "-L" + (selectedController.heroStatUpgrade.UpgradeNum + 1);

			initialValueLabel.text = InitialValue (statId);

			if (DataModel.current.HeroesStatsUpgrades.ContainsKey(upgradeId)) {
				trainingButton.enabled = true;;
				HeroStatUpgrade upgrade = DataModel.current.HeroesStatsUpgrades[upgradeId];
				costLabel.text = upgrade.Cost.ToString();
				heroUpdateObject = new HeroAPUpdate();
				heroUpdateObject.heroId = model.cardId;
				heroUpdateObject.heroStatUpgradeId = upgradeId;
				heroUpdateObject.cost = (int)DataModel.current.HeroesStatsUpgrades[upgradeId].Cost;
				initialValueLabel.text = InitialValue(statId);
				string increaseStr = IncreaseValue(DataModel.current.HeroesStatsUpgrades[upgradeId]);
				// A plus sign is added unless the formatted increase already contains a minus
				// sign.
				increaseValueLabel.text = (increaseStr.IndexOf ("-") == -1 ? "+": string.Empty) + increaseStr;		
				
			} else {
				increaseValueLabel.text = string.Empty;
				costLabel.text = string.Empty;
			}
		}
	}

	/// <summary>
	/// Sends the selected upgrade when the profile has enough AP and otherwise opens the AP store.
	/// Example: a cost of 50 with 40 AP opens the store; with 50 AP the request goes out.
	/// </summary>
	public void OnTrainingButton(){
		 
		if(heroUpdateObject.cost > userProfile.apAmount)
		{
			PopupManager.ShowPopup(SceneRegistry.Scene.StoreApPointsPopup);
		}else{
			lastCost = heroUpdateObject.cost;
			Singleton<AudioManager>.instance.playSoundFromStringKey("redBackButton");
			// Disabling the button stops a second tap from sending another request before the
			// reply; SetStatDetails re-enables it.
			trainingButton.enabled = false;;
			StartCoroutine(UpdateHeroes());
		}
	}

	/// <summary>
	/// After the reply, slots, labels and details are rebuilt from the profile; analytics must run
	/// after _SetStats so the selected slot's heroStatUpgrade shows the new level.
	/// </summary>
	public IEnumerator UpdateHeroes(){
		yield return StartCoroutine(SendUpdateAPRequest());
		freeApLabel.text = userProfile.apAmount.ToString();
		_SetStats();
		_SetLabels();
		SetStatDetails();
		SendUpgradeStats ();
		yield break;
	}
	#region Analytics
	/// <summary>
	/// Reports the before and after stat strings, the short name and new level of the upgraded
	/// stat, and the cost. isFinalStatUpgrade is 1 when the selected slot has reached 3;
	/// isReadyToCall is 1 when all four slots have.
	/// </summary>
	private void SendUpgradeStats(){
		int TOTAL_UPGRADE_STAT = 3; //Maximum upgrade level to grow
		descStatsFinal = CurrentStatDescription();

		string statSelectedUpgrade = GetShortNameFor (selectedController.stat.Id);
		string numSelectedUpgrade = selectedController.heroStatUpgrade.UpgradeNum.ToString();

		string maxUpgradeStat = TOTAL_UPGRADE_STAT.ToString();

        string apCoinCost = lastCost.ToString();

        string isFinalStatUpgrade = "0";

        string isReadyToCall = "0";

        if (selectedController.heroStatUpgrade.UpgradeNum >= TOTAL_UPGRADE_STAT) {
			isFinalStatUpgrade = "1";
		}

        if (offensive.heroStatUpgrade.UpgradeNum >= TOTAL_UPGRADE_STAT &&
			defensive.heroStatUpgrade.UpgradeNum >= TOTAL_UPGRADE_STAT &&
			special.heroStatUpgrade.UpgradeNum >= TOTAL_UPGRADE_STAT &&
			skill.heroStatUpgrade.UpgradeNum >= TOTAL_UPGRADE_STAT) 
		{
			isReadyToCall = "1";
		}

		//Record Data.
		Reporting.HeroUpgrade (descStatsInit,descStatsFinal,statSelectedUpgrade,numSelectedUpgrade,maxUpgradeStat,apCoinCost,isFinalStatUpgrade,isReadyToCall);
		descStatsInit = descStatsFinal;
	}
	#endregion

	/// <summary>
	/// Polls a flag every frame until the session callback clears it. The highest upgrade level is
	/// sampled before the request and again inside the callback, so a rise can be detected.
	/// </summary>
	public IEnumerator SendUpdateAPRequest ()
	{
		bool waiting = true;
        
        int preMaxStat = CalculateMaxStat ();
        int beforeAP = Singleton<UserProfileManager>.instance.userProfile.apAmount;

        Singleton<SessionManager>.instance.UpdateHeroAP (heroUpdateObject, delegate(ServerUtilities.UpdateAPResponse response)
        {
            waiting = false;

            int afterMaxStat = CalculateMaxStat ();

            int afterAP = Singleton<UserProfileManager>.instance.userProfile.apAmount;

            //Notify distinctive element Hero Ap
            Dictionary<string ,int> dictionaryDistinctive = new Dictionary<string ,int> ();
            // Every reply, whatever its content, queues a heroAp achievement event targeting the
            // hero template.
            dictionaryDistinctive.Add(InformationAchievementElement.distinctiveElement.heroAp.ToString(), 1);

            string target = card.templateId;//Get heroId
            string targetTpe = InformationAchievementElement.posibleTargetType.hero.ToString();
            string subTarget = string.Empty;
            string typeCube = string.Empty;

            StackEventAchievement stackEventAchievement = new StackEventAchievement(target, targetTpe, subTarget,typeCube,dictionaryDistinctive);
            Singleton<AchievementsListener> .instance.AddEventAchievementTostack(stackEventAchievement);

            //Notify distinctive element  spend Ap 
            if (preMaxStat < afterMaxStat) 
            {
                dictionaryDistinctive = new Dictionary<string ,int> ();
                dictionaryDistinctive.Add(InformationAchievementElement.distinctiveElement.spendAp.ToString(), 1);

                target = card.templateId;//Get heroId
                targetTpe = InformationAchievementElement.posibleTargetType.action.ToString();
                subTarget = string.Empty;
                typeCube = string.Empty;

                stackEventAchievement = new StackEventAchievement(string.Empty, targetTpe, subTarget,typeCube,dictionaryDistinctive);
                Singleton<AchievementsListener> .instance.AddEventAchievementTostack(stackEventAchievement);
            }

         }
      );
       while (waiting)
       {
       	yield return 0;
       }

       yield break;

     }
      
    /// <summary>
    /// Returns the highest UpgradeNum among the card's current upgrade entries, or 0 when none
    /// resolve. Example: entries at levels 1, 3 and 2 give 3.
    /// </summary>
    private int CalculateMaxStat () {
        
        int maxStat = 0;
        bool isFirst = true;
        
        if (card.baseStatsLevel != null) {
            foreach (string key in card.baseStatsLevel.Keys) {
                string statId = card.baseStatsLevel [key];
                if (DataModel.current.HeroesStatsUpgrades.ContainsKey (statId)) {
                    maxStat = System.Math.Max (maxStat, DataModel.current.HeroesStatsUpgrades [statId].UpgradeNum);             
                }
            }
        }
        
        return maxStat;
    }

	/// <summary>
	/// Checks sellability first (on refusal CanSellHeroes shows its own popup), then asks for
	/// confirmation before selling.
	/// </summary>
	public void OnSellHero(){
		if (!CanSellHeroes ()) {
			return;
		}

		string title = Localization.instance.Get ("YesNo_sellHero");
		string subtitle = Localization.instance.Get ("YesNo_sellHeroText");

		PopupManager.ShowPopup(StandardPopupDataModel.NoYes(title, subtitle, () => {
			ConfirmSell();
		}));
	}

	/// <summary>
	/// Refuses when the player owns no more heroes than minHereosForSelling: a minimum of 3 with 3
	/// owned refuses, while 4 owned passes. It also refuses when this hero is the only one left in
	/// the current deck. int.Parse throws if the parameter is not an integer.
	/// </summary>
	public bool CanSellHeroes(){
		bool can = true;

		int minHereosForPublic = int.Parse (DataModel.current.GameParameters["minHereosForSelling"].Value);
		if (userProfile.ownedHeroCards.Count <= minHereosForPublic) {
			string title = Localization.instance.Get("ok_minHeroesForSelling_title");
			string subtitle = Localization.instance.Get ("ok_minHeroesForSelling_message").Replace("###", minHereosForPublic.ToString ());
			PopupManager.ShowPopup (StandardPopupDataModel.Ok(title, subtitle));
			can = false;
		} else {
			Deck d = userProfile.decks [userProfile.currentDeckId];
			TeamManagementController.CleanDeck (d);
			if(d.heroCardIds.Contains (model.cardId) && d.heroCardIds.Count <= 1){
				string title = Localization.instance.Get("ok_lastHeroOnDeck_title");
				string subtitle = Localization.instance.Get("ok_lastHeroOnDeck_message");
				PopupManager.ShowPopup (StandardPopupDataModel.Ok(title, subtitle));
				can = false;
			}
		}
		return can;
	}

	private void ConfirmSell(){
		StartCoroutine(SellHeroCoroutine());
	}

	/// <summary>
	/// Shows a loading popup and waits for the sell reply. An error reply is only logged, so the
	/// local card removal and the scene pop still happen.
	/// </summary>
	private IEnumerator SellHeroCoroutine(){
		Singleton<AudioManager>.instance.playSoundFromStringKey("sellHeroButton");
		bool waiting = true;
		int popupId = LoadingPopupManager.ShowLoadingPopup(0, SceneRegistry.Scene.LoadingPopUPScene.ToString());
		Singleton<SessionManager>.instance.SellHero(card.id, delegate(ServerUtilities.BaseResponse response) {
			waiting = false;
			if(response.error != null){
				Log.Error("Response error on Saling hero");
			}
		});
		while(waiting){
			yield return 0;
		}
		
		LoadingPopupManager.ClearLoadingPopup(popupId);
		if(userProfile.ownedHeroCards.ContainsKey(model.cardId)){
			userProfile.ownedHeroCards.Remove(model.cardId);
		}
		
		SceneTransitionManager.PopScene();
	}

	#region Stat Description
	/// <summary>
	/// Effective value (base times factor) rounded per stat, with no unit suffix, for analytics
	/// strings; chance and regen values are scaled by 100. Example: CriticalChance 0.125 gives
	/// "12.5".
	/// </summary>
	private string AnalyticValue(string statNameId){
		float initialValue = card.GetStatValue(statNameId)*card.factorList[statNameId];
		switch (statNameId) {
			case "AttackSpeed":
				return System.Math.Round(initialValue, 2).ToString();
			case "CriticalDamage": 
				return System.Math.Round(initialValue, 1).ToString();
			case "CriticalChance": 
				return System.Math.Round(initialValue * 100, 1).ToString();
			case "Range": 
				return System.Math.Round(initialValue, 1).ToString();
			case "BlockAmount": 
				return System.Math.Round(initialValue).ToString();
			case "HPRegen": 
				return System.Math.Round(initialValue * 100, 2).ToString();
			case "BlockChance": 
				return System.Math.Round(initialValue * 100, 1).ToString();
			case "DodgeChance": 
				return System.Math.Round(initialValue * 100, 1).ToString();
			case "EvolutionCosts":
				return System.Math.Round(initialValue).ToString();
			case "StunTime":
				return System.Math.Round(initialValue, 1).ToString();
			case "CharacterCoolDown":
				return System.Math.Round(initialValue, 1).ToString();
			case "SkillTimer":
				return System.Math.Round(initialValue, 1).ToString();
			default:
				return System.Math.Round(initialValue, 2).ToString();
		}
	}
	
	/// <summary>
	/// Same effective value as AnalyticValue, but formatted for display with x, % or s suffixes;
	/// here BlockAmount keeps two decimals and EvolutionCosts is shown as a percentage.
	/// </summary>
	private string InitialValue(string statNameId){
		float initialValue = card.GetStatValue(statNameId)*card.factorList[statNameId];
		switch (statNameId) {
			case "AttackSpeed":
				return System.Math.Round(initialValue, 2).ToString();
			case "CriticalDamage": 
				return System.Math.Round(initialValue, 1).ToString() + "x";
			case "CriticalChance": 
				return System.Math.Round(initialValue * 100, 1).ToString() + "%";
			case "Range": 
				return System.Math.Round(initialValue, 1).ToString();
			case "BlockAmount": 
				return System.Math.Round(initialValue, 2).ToString();
			case "HPRegen": 
				return System.Math.Round(initialValue * 100, 2).ToString() + "%";
			case "BlockChance": 
				return System.Math.Round(initialValue * 100, 1).ToString() + "%";
			case "DodgeChance": 
				return System.Math.Round(initialValue * 100, 1).ToString() + "%";
			case "EvolutionCosts":
				return System.Math.Round(initialValue * 100, 1).ToString() + "%";
			case "StunTime":
				return System.Math.Round(initialValue, 1).ToString() + "s";
			case "CharacterCoolDown":
				return System.Math.Round(initialValue, 1).ToString() + "s";
			case "SkillTimer":
				return System.Math.Round(initialValue, 1).ToString() + "s";
			default:
				return System.Math.Round(initialValue, 2).ToString();
		}
	}
	
	/// <summary>
	/// The shown gain is the base value times the gap between the upgrade's multiplier and the
	/// card's current factor. Example: base 2, current factor 1.1 and AmountMult 1.2 give 0.2,
	/// which Range displays as "20%".
	/// </summary>
	private string IncreaseValue(HeroStatUpgrade upgrade){
		string statNameId = upgrade.Stat;
		float initialValue = card.GetStatValue(statNameId)*(upgrade.AmountMult - card.factorList[statNameId]);
		switch (statNameId) {
			case "AttackSpeed":
				return System.Math.Round(initialValue, 2).ToString();
			case "CriticalDamage": 
				return System.Math.Round(initialValue, 1).ToString() + "x";
			case "CriticalChance": 
				return System.Math.Round(initialValue * 100, 1).ToString() + "%";
			case "Range":
				return System.Math.Round((initialValue*100)).ToString() + "%";
			case "BlockAmount": 
				return System.Math.Round(initialValue, 2).ToString();
			case "HPRegen": 
				return System.Math.Round(initialValue * 100, 2).ToString() + "%";
			case "BlockChance": 
				return System.Math.Round(initialValue * 100, 1).ToString() + "%";
			case "DodgeChance": 
				return System.Math.Round(initialValue * 100, 1).ToString() + "%";
			case "EvolutionCosts":
				return System.Math.Round(initialValue * 100, 1).ToString() + "%";
			case "StunTime":
				return System.Math.Round(initialValue, 1).ToString() + "s";
			case "CharacterCoolDown":
				return System.Math.Round(initialValue, 1).ToString() + "s";
			case "SkillTimer":
				return System.Math.Round(initialValue, 1).ToString() + "s";
			default:
				return System.Math.Round(initialValue, 2).ToString();
		}
	}
	
	private string TotalValue(HeroStatUpgrade upgrade){
		string statNameId = upgrade.Stat;
		float initialValue = card.GetStatValue(statNameId)*upgrade.AmountMult;
		switch (statNameId) {
		case "AttackSpeed":
			return System.Math.Round(initialValue, 2).ToString();
		case "CriticalDamage": 
			return System.Math.Round(initialValue, 2).ToString() + "x";
		case "CriticalChance": 
			return System.Math.Round(initialValue * 100).ToString() + "%";
		case "Range": 
			return System.Math.Round((initialValue * 100)).ToString() + "%";
		case "BlockAmount": 
			return System.Math.Round(initialValue, 2).ToString();
		case "HPRegen": 
			return System.Math.Round(initialValue * 100, 1).ToString() + "%";
		case "BlockChance": 
			return System.Math.Round(initialValue * 100, 1).ToString() + "%";
		case "DodgeChance": 
			return System.Math.Round(initialValue * 100, 1).ToString() + "%";
		case "EvolutionCosts":
			return System.Math.Round(initialValue * 100, 1).ToString() + "%";
		case "StunTime":
			return System.Math.Round(initialValue, 1).ToString() + "s";
		case "CharacterCoolDown":
			return System.Math.Round(initialValue, 1).ToString() + "s";
		case "SkillTimer":
			return System.Math.Round(initialValue, 1).ToString() + "s";
		default:
			return System.Math.Round(initialValue, 2).ToString();
		}
	}

	/// <summary>
	/// Short codes used in analytics strings; unknown ids pass through unchanged.
	/// </summary>
	public string GetShortNameFor(string fullName){

		switch(fullName){
			case "AttackSpeed":
				return "AS";
			case "CriticalDamage": 
				return "CD";
			case "CriticalChance": 
				return "CC";
			case "Range": 
				return "RR";
			case "BlockAmount": 
				return "BK";
			case "HPRegen": 
				return "HR";
			case "BlockChance": 
				return "BC";
			case "DodgeChance": 
				return "DG";
			case "EvolutionCosts":
				return "CR";
			case "StunTime":
				return "ST";
			case "CharacterCoolDown":
				return "HC";
			case "SkillTimer":
				return "SC";
			case "SkillPower" :
				return "SP";
			default:
				return fullName;
		};
	}

	/// <summary>
	/// Builds "ID:" plus the template id, then ",code:value" for each base stat in key order, for
	/// example "...,AS:1.25,RR:3.5".
	/// </summary>
	public string CurrentStatDescription(){
		string stat = string.Empty;
		//Append hero ref
		stat = "ID:" + card.towerTemplateId;
		foreach(string statId in card.baseStatsLevel.Keys) {
			stat += "," + GetShortNameFor(statId) + ":" + AnalyticValue(statId); 
		}
		return stat;
	}
	#endregion

	/// <summary>
	/// Latches on the first back press so repeated presses do not start more pop coroutines.
	/// </summary>
	private bool _onBackButton;

	public override void OnBackButton ()
	{
		if (_onBackButton)
			return;

		_onBackButton = true;
		StartCoroutine (PopSceneCoroutine ());
	}

	/// <summary>
	/// Shows a loading popup and pops only once the curtain status reads FINISHED, checking every
	/// frame.
	/// </summary>
	private IEnumerator PopSceneCoroutine ()
	{
		LoadingPopupManager.ShowLoadingPopup (0f, SceneRegistry.Scene.LoadingPopUPScene.ToString ());

		while (Singleton<CurtainController>.instance.status != CurtainController.CurtainStatus.FINISHED)
			yield return 0;
		
		SceneTransitionManager.PopScene ();
	}
}
