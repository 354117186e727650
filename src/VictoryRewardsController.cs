/*
 * Runs the victory popup shown after a won level. It picks the trophy sprite from the princess's
 * remaining health and animates the rank bar from the XP and rank stored at level start to the
 * profile's current values. It then reveals the princess, a reward preview and the level's
 * trophies, and finally sends the player onward. Start drives the sequence, and
 * getXpAndLevelUserStats must fill the XP fields before prepareRankLabelAndBar and
 * startBarAnimation read them. startBarAnimation chains the bar, rank-up and main-panel coroutines
 * one after another, while NextScene and Replay leave through PopToSceneCoroutine.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class VictoryRewardsController : PopupController
{	
    public UISprite trophyPopUpSprite;
    public UISprite lootSing;
    public GameObject replayButton;
    public UIButton nextButton;
    public GameObject princess;
    public GameObject TrophiesContainer;
	private Trophy currentTrophy;
    public UIPanel reward;
    public UILabel rewardLabelName;
    public UILabel rewardLabelDescription;
    public UISprite rankFilledBar;
    public UILabel rankNumberLabel;
    public GameObject rankUpEffects;
	public UILabel heroCapacityChickens;
    public Animator rankUpAnimator;
	public Animator trophyAnimator;
	public GameObject mainVictoryPanel;
	/// <summary>
	/// Set on the first NextScene call, so any later tap or back press is ignored.
	/// </summary>
	bool _nextTappedFlag;

    /// <summary>
    /// Fields ending in Normalized are measured from the floor of their rank, so they run from 0 to
    /// the rank's span and can be divided to give a bar fill.
    /// </summary>
    int oldXp;
    int oldRank;
    int minPointOldRank;
    int maxPointOldRank;
    int oldXpNormalized;
    int maxPointOldRankNormalized;
    int newXp;
    int newRank;
    int minPointActualRank;
    int maxPointActualRank;
    int newXpNormalized;
    int maxPointNewRankNormalized;

    /// <summary>
    /// Read from MinigameManager on every access, so after NextScene replaces that list this
    /// returns the new empty one.
    /// </summary>
    List<EarnedReward> earnRewards { get{ return DisposableSingleton<MinigameManager>.instance.listEarnedRewards; } }

    IEnumerator Start ()
    {
        // Delays the whole setup by one frame.
        yield return 0;
        playSound("youWinPopupAppears");

        SetFinalTrophy(DisposableSingleton<MinigameManager>.instance.levelDefinitionId);

        if(Singleton<UserProfileManager>.instance.userProfile.tutorialState != UserProfile.TutorialState.tutorialDone){
            replayButton.SetActive(false);
        }            
        sendAnalytics();
        // Must run before the next two calls, which read the fields it fills.
        getXpAndLevelUserStats();
        prepareRankLabelAndBar();
        StartCoroutine(startBarAnimation());
    }

    /// <summary>
    /// Reports the following tutorial step only when the last reported step is one of these five;
    /// any other step sends nothing.
    /// </summary>
    private void sendAnalytics(){
        if(Reporting.GetLastStep() == Reporting.TUT_STEP_15)             Reporting.StepEndLevel(Reporting.TUT_STEP_16);
        else if(Reporting.GetLastStep() == Reporting.TUT_STEP_29)        Reporting.StepEndLevel(Reporting.TUT_STEP_30);
        else if(Reporting.GetLastStep() == Reporting.TUT_STEP_38)        Reporting.StepEndLevel(Reporting.TUT_STEP_39);
        else if(Reporting.GetLastStep() == Reporting.TUT_STEP_47)        Reporting.StepEndLevel(Reporting.TUT_STEP_48);
        else if(Reporting.GetLastStep() == Reporting.TUT_STEP_52)        Reporting.StepEndLevel(Reporting.TUT_STEP_53);
    }

    /// <summary>
    /// An achievement is listed only when every OrCondition across all its AndConditions names the
    /// current level, so one condition for another quest excludes it, and an achievement with no
    /// conditions passes. Each listed item takes the next index, so items stack in dictionary
    /// order.
    /// </summary>
    void GenerateTrophies ()
	{
		Dictionary<string, Achievement> achievements = DataModel.current.Achievements;
		int index = 0;

		bool achievementValidForScene = true;
		foreach (KeyValuePair<string, Achievement> achievement in achievements)
		{
			Achievement ach = achievement.Value;
			achievementValidForScene = true;

			for (int i = 0; i < ach.AndConditions.Count; i++) {
				for (int f = 0; f < ach.AndConditions [i].OrConditions.Count; f++) {
					achievementValidForScene = achievementValidForScene && ach.AndConditions [i].OrConditions [f].QuestId == Singleton<CurrentGame>.instance.currentLevelDefinition.id;
				}
			}

			if (achievementValidForScene) {
				//se cumple la condicion
				bool hasTrophy = Singleton<UserProfileManager>.instance.userProfile.isUnlockedTheLevel (ach.Id);
				createItem (false, hasTrophy, ach, index);
				index++;
			}
		}
	}

	/// <summary>
	/// Loads and instantiates the VictoryTrophyItem prefab from Resources on each call, parents it
	/// under TrophiesContainer and places it 100 units below the previous one: index 2 sits at y =
	/// -200.
	/// </summary>
	void createItem(bool isEmpty, bool isChecked, Achievement achievement, int index)
	{
        GameObject auxPrefab = (GameObject)Instantiate(Resources.Load("VictoryTrophyItem"));
	    TrophyPopupItemController vTrophyGO = auxPrefab.GetComponent<TrophyPopupItemController>();
		auxPrefab.transform.parent = TrophiesContainer.transform;
		auxPrefab.transform.localScale = Vector3.one;
		auxPrefab.transform.localPosition = new Vector3(0, -index * 100, 0);

		vTrophyGO.IsEmpty = isEmpty;
		vTrophyGO.IsChecked = isChecked;
		vTrophyGO.Achievement = achievement;
	}

	/// <summary>
	/// After the ascending sort, the loop ends on the highest threshold that the princess's current
	/// HP strictly exceeds: with conditions 0, 50 and 80 and 60 HP, the 50 trophy is chosen. The
	/// sort reorders the quest's own list in place. If no threshold is exceeded, currentTrophy
	/// stays null and the sprite is left as it was.
	/// </summary>
	void SetFinalTrophy (string lvlId)
	{
		//get last tropfy
		Dictionary<string, Quest> quests = DataModel.current.Quests;
		Dictionary<string, Trophy> trophies = DataModel.current.Trophies;

		int count = DataModel.current.Quests[lvlId].Trophies.Count;

		//sort the list
		quests[lvlId].Trophies.Sort(SortTrophy);

		for (int i = 0; i < count; i++)
		{
			if (DisposableSingleton<EntityFactory>.instance.princessEntity.currentHp > quests[lvlId].Trophies[i].Condition)
			{
				currentTrophy = trophies[quests[lvlId].Trophies[i].Id];
				
			}
		}

		if (currentTrophy != null)
		{
			// A continued level always shows the bronze sprite, and the continue flag is cleared
			// here so it does not carry over.
			if (DisposableSingleton<MinigameManager>.instance.isContinue)
			{
				trophyPopUpSprite.spriteName = "trophy_bronze";
				DisposableSingleton<MinigameManager>.instance.isContinue = false;
			}
			else 
			{
				trophyPopUpSprite.spriteName = currentTrophy.SpriteAsset;
			}
		}
		
		
	}

	/// <summary>
	/// Ascending comparison by Condition, used by List.Sort in SetFinalTrophy.
	/// </summary>
	static int SortTrophy (ItemTrophy t1, ItemTrophy t2)
	{
		return t1.Condition.CompareTo(t2.Condition);
	}

    /// <summary>
    /// If turns remain, closes the popup, shows a loading popup and replaces the current level
    /// definition with a fresh one built from the same id. It then returns to TeamManagementScene
    /// once the curtain finishes. Without turns it opens GetMoreLifesScene instead.
    /// </summary>
    public void Replay(){
        if(Reporting.GetLastStep() == Reporting.TUT_STEP_16) Reporting.StepEndLevel(Reporting.TUT_STEP_16_REPLAY);
        if(Singleton<UserProfileManager>.instance.userProfile.HasTurnsToPlay())
        {
            Close();
            MainMenuSceneController.popupId = LoadingPopupManager.ShowLoadingPopup(0f, SceneRegistry.Scene.LoadingPopUPScene.ToString());
            Singleton<CurrentGame>.instance.currentLevelDefinition = new LevelDefinition(Singleton<CurrentGame>.instance.currentLevelDefinition.id);
            // The coroutine runs on MinigameManager, so its lifetime follows that object rather
            // than this popup, on which Close has just been called.
            DisposableSingleton<MinigameManager>.instance.StartCoroutine(PopToSceneCoroutine (SceneRegistry.Scene.TeamManagementScene));
        }
        else
        {
            SceneTransitionManager.PushToScene(SceneRegistry.Scene.GetMoreLifesScene);
        }
    }

    /// <summary>
    /// Resets the MiniGameRealTime factor to 1, then polls every frame until the curtain reports
    /// FINISHED before closing and popping to the scene with the optional model.
    /// </summary>
    IEnumerator PopToSceneCoroutine(SceneRegistry.Scene scene, SceneModel model = null) 
    {
        Singleton<MiniGameRealTime>.instance._factor = 1;
        while (Singleton<CurtainController>.instance.status != CurtainController.CurtainStatus.FINISHED)
        {
            yield return 0;
        }

        Close ();
        SceneTransitionManager.PopToScene(scene,model);
    }

    public override void OnBackButton(){
        NextScene();
    }

    /// <summary>
    /// Only the first earned reward decides the next step, and RewardModel.index 0 points the next
    /// popup at it. THANKS_FOR_PLAY leads to region selection with a hand on the reward's region,
    /// through the end comic when the quest has one. With no rewards, the list is replaced by an
    /// empty one and the player goes to the main menu, again through the end comic if present.
    /// </summary>
    public void NextScene(){
        if (_nextTappedFlag)
        {
            return;
        }
        _nextTappedFlag = true;
        nextButton.enabled = false;
        playSound("okPopupButton");
        DisposableSingleton<MinigameManager>.instance.isPaused = false;
        if(earnRewards.Count > 0)
        {
            int itemIndex = 0;
            BaseRewardsController.RewardModel rewardModel = new BaseRewardsController.RewardModel();
            rewardModel.index = itemIndex;
            if(earnRewards[itemIndex].type == EarnedReward.SPECIAL_REWARD)
            {
                Close();
                PopupManager.ShowPopup(rewardModel, SceneRegistry.Scene.HeroCoinsReward);
            }
            else if(earnRewards[itemIndex].type == EarnedReward.COMING_SOON)
            {
                 Close();
                 PopupManager.ShowPopup (rewardModel, SceneRegistry.Scene.ComingSoonPopup);
            }
            else if(earnRewards[itemIndex].type == EarnedReward.THANKS_FOR_PLAY){
                // The hand settings travel as the next scene's model, so region selection points
                // at regionValueOnList.
                RegionSelectionSceneController.IndicateHand indicateHand = new RegionSelectionSceneController.IndicateHand();
                indicateHand.pointHand = earnRewards[itemIndex].regionValueOnList;
                indicateHand.showHand = true;
                if(ComicSceneController.ThisQuestHasComic(DisposableSingleton<MinigameManager>.instance.levelDefinitionId, ComicSceneController.appearMoment.end.ToString())){
                    ComicSceneController.ComicModel model = new ComicSceneController.ComicModel ();
                    model.levelId = DisposableSingleton<MinigameManager>.instance.levelDefinitionId;
                    model.appearMoment = ComicSceneController.appearMoment.end.ToString();
                    model.makeAPop = true;
                    model.nextScene = SceneRegistry.Scene.RegionSelectionScene;
                    model.nextSceneModel = indicateHand;
                    SceneTransitionManager.PushToScene (SceneRegistry.Scene.ComicScene, model);
                }else{
                    Close();
                    StartCoroutine(PopToSceneCoroutine(SceneRegistry.Scene.RegionSelectionScene,indicateHand));
                }
            }
            else
            {
                Close();
                PopupManager.ShowPopup (rewardModel, SceneRegistry.Scene.DefaultReward);
            }
        }
        else
        {
            DisposableSingleton<MinigameManager>.instance.listEarnedRewards = new List<EarnedReward>();
            if(ComicSceneController.ThisQuestHasComic(DisposableSingleton<MinigameManager>.instance.levelDefinitionId, ComicSceneController.appearMoment.end.ToString())){
                Log.Warning("<color=yellow> have comic </color>");
                ComicSceneController.ComicModel model = new ComicSceneController.ComicModel ();
                model.levelId = DisposableSingleton<MinigameManager>.instance.levelDefinitionId;
                model.appearMoment = ComicSceneController.appearMoment.end.ToString();
                model.makeAPop = true;
                model.nextScene = SceneRegistry.Scene.MainMenuScene;
                model.nextSceneModel = null;
                Close();
                SceneTransitionManager.PushToScene (SceneRegistry.Scene.ComicScene, model);
            }else{
                // The loading popup id is stored on MainMenuSceneController, and Close runs inside
                // PopToSceneCoroutine once the curtain finishes.
                MainMenuSceneController.popupId = LoadingPopupManager.ShowLoadingPopup(0f, SceneRegistry.Scene.LoadingPopUPScene.ToString());
                StartCoroutine(PopToSceneCoroutine(SceneRegistry.Scene.MainMenuScene));
            }
        }
    }

    /// <summary>
    /// Hides every reward widget, then shows only the first earned reward whose item type is
    /// SIMPLE_REWARD and whose amount is positive; if none qualifies, the widgets stay hidden.
    /// </summary>
    void GenerateRewardsPrewiev ()
	{
		reward.enabled = false;
        rewardLabelDescription.enabled = false;
        lootSing.enabled = false;
        rewardLabelName.enabled = false;

        if(earnRewards.Count > 0){
            for (int i = 0; i < earnRewards.Count; i++) {
                if((DataModel.current.Items[earnRewards[i].itemId].Type == EarnedReward.SIMPLE_REWARD) && (earnRewards[i].amount > 0))
                {
                    SetReward(DataModel.current.Items[earnRewards[i].itemId].SpriteName, earnRewards[i].amount, DataModel.current.Items[earnRewards[i].itemId].Name, DataModel.current.Items[earnRewards[i].itemId].Description);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Turns the reward widgets back on and fills in the icon with its amount and the localized
    /// name and description.
    /// </summary>
    void SetReward (string spriteName, int amount, string name, string description)
	{
        reward.enabled = true;
        rewardLabelDescription.enabled = true;
        rewardLabelName.enabled = true;
        lootSing.enabled = true;

		reward.GetComponent<RewardSpriteControler>().ChangeIcon(spriteName, amount);
        rewardLabelDescription.SetLocalizationParameters(description);
        rewardLabelName.SetLocalizationParameters(name);
	}

	/// <summary>
	/// Renders the princess's character definition playing the "win" animation, without the
	/// affinity icon.
	/// </summary>
	void ShowPrincess ()
	{
		RenderCharacterController.RenderCharacterConfig config = RenderCharacterController.GetDefaultConfig();
		config.showAffinityIcon = false;
		config.playNewAnimationString = "win";
		config.playANewAnimation = true;
		
		CharacterEntityDefinition princessEntityDefinition = DisposableSingleton<EntityFactory>.instance.princessEntity.princessEntityDefinition;
		princess.GetComponent<RenderCharacterController>().Configure(princessEntityDefinition, config);
	}

    private void playSound(string keySound){
        Singleton<AudioManager>.instance.playSoundFromStringKey(keySound);
    }

    /// <summary>
    /// Places XP inside each rank's band, whose floor is the limit of the rank below. If the limit
    /// for rank 1 were 100 and for rank 2 were 250, rank 2 with 160 XP would give 60 of a 150 span.
    /// A stored start level of 0 or less is treated as rank 1.
    /// </summary>
    private void getXpAndLevelUserStats(){
        oldXp = DisposableSingleton<MinigameManager>.instance.initXP;
        oldRank = (DisposableSingleton<MinigameManager>.instance.initUserLevel) > 0 ? DisposableSingleton<MinigameManager>.instance.initUserLevel : 1;
        minPointOldRank = UserProfileManager.getMaxXpLimitForLevel(oldRank - 1);
        maxPointOldRank = UserProfileManager.getMaxXpLimitForLevel(oldRank);
        oldXpNormalized = oldXp - minPointOldRank;
        maxPointOldRankNormalized = maxPointOldRank - minPointOldRank;

        newXp = Singleton<UserProfileManager>.instance.userProfile.xp;
        newRank = Singleton<UserProfileManager>.instance.userProfile.level;
        minPointActualRank = UserProfileManager.getMaxXpLimitForLevel(newRank - 1);
        maxPointActualRank = UserProfileManager.getMaxXpLimitForLevel(newRank);
        newXpNormalized = newXp - minPointActualRank;
        maxPointNewRankNormalized = maxPointActualRank - minPointActualRank;

    }

    private void prepareRankLabelAndBar(){
        rankNumberLabel.text = oldRank.ToString();
        // Converts both ints to float for the division, then clamps so the fill stays within 0..1.
        float percent = float.Parse(oldXpNormalized.ToString())/float.Parse(maxPointOldRankNormalized.ToString());
        rankFilledBar.fillAmount = Mathf.Clamp(percent,0f,1f);
    }

    /// <summary>
    /// After 1.2 seconds, fills the bar and plays a rank-up once for each level gained, then fills
    /// from 0 to the new rank's fraction. From rank 3 to rank 5: i = 2 fills and shows level 4, i =
    /// 1 fills and shows level 5, and i = 0 fills to the new percent. If newRank is below oldRank
    /// the loop is skipped and only the main animation runs.
    /// </summary>
    private IEnumerator startBarAnimation(){
        yield return new WaitForSeconds(1.2f);

        // The first segment starts from the bar's current fill; every later segment starts from 0.
        float nextStart = rankFilledBar.fillAmount;
        int diffLevels = newRank - oldRank;
        
        for(int i = diffLevels; i >= 0; i--){
            if(i == 0){
                float percent = float.Parse(newXpNormalized.ToString())/float.Parse(maxPointNewRankNormalized.ToString());
                yield return StartCoroutine(animateRankBar(nextStart,percent));
            }
            else if(i > 0){
                yield return StartCoroutine(animateRankBar(nextStart,1));
                int currentNewLevel = newRank - i +1;
                yield return StartCoroutine(animateRankUpEffect(currentNewLevel));
                nextStart = 0;
            }
        }

        StartCoroutine(showMainAnimation());
        yield return 0;
    }

    /// <summary>
    /// The duration is a game parameter scaled by the distance covered: a parameter of 2 and a move
    /// from 0.2 to 0.7 take 1 second. The string is parsed with the invariant culture, so a dot is
    /// the decimal separator. The fill is clamped to at most the target so the last frame cannot
    /// overshoot, and the growing-bar sound stops when the fill ends.
    /// </summary>
    private IEnumerator animateRankBar(float from, float to){
        float currentDistance = from;
        float aTime = float.Parse(DataModel.current.GameParameters["timeHpBarFadeOutAfterDamage"].Value, System.Globalization.CultureInfo.InvariantCulture);
        aTime *= (to - from);
        AudioSource barSfx = Singleton<AudioManager>.instance.playSoundFromStringKey("levelUpGrowingBar");

        float t = 0.0f;
        while (t < 1.0f) {
            currentDistance = from + (to - from) * t;
            rankFilledBar.fillAmount = Mathf.Clamp(currentDistance, 0, to);
            yield return null;
            t += Time.deltaTime / aTime;
        }
        barSfx.Stop();
        yield return 0;
    }

    /// <summary>
    /// Deactivating and then activating rankUpEffects restarts it even if it is already active. The
    /// labels show the level just reached and its hero capacity, then the routine holds 0.8 seconds
    /// before the next bar segment.
    /// </summary>
    private IEnumerator animateRankUpEffect(int currentNewLevel){
        rankUpEffects.SetActive(false);
        rankUpEffects.SetActive(true);
        Singleton<AudioManager>.instance.playSoundFromStringKey("levelUpReachNewLevel");;
        heroCapacityChickens.text = UserProfileManager.getHeroCapacityForLevel(currentNewLevel).ToString();
        rankNumberLabel.text = currentNewLevel.ToString();
        yield return new WaitForSeconds(0.8f);
    }

    private IEnumerator hideRankBar(){

        yield return 0;
    }

    /// <summary>
    /// Triggers both animators and waits 2 seconds, then reveals the main panel and builds the
    /// princess, the reward preview and the trophy list.
    /// </summary>
    private IEnumerator showMainAnimation(){
       
        rankUpAnimator.SetBool("rankUpAnimReady", true);
        trophyAnimator.SetBool("continueAnimation", true);

        yield return new WaitForSeconds(2f);

        mainVictoryPanel.SetActive(true);
        ShowPrincess();
		GenerateRewardsPrewiev ();
		GenerateTrophies ();        
    }
}
