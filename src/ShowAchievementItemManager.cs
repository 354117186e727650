/*
 * Fills one achievement row from the data model and the user profile: name, description, icon
 * material, locked or unlocked background, progress bar and a check mark with star animation.
 * Configure hides the check and decorations, sets the bar, then hands over to setQuestComplete or
 * setCheckButtonAndAnimation. Both scan AchievementsListener.achievementStateBefore for the id and
 * show the check only when the id is absent from that list. The stars and icon animation appear
 * only after waitForPrimaryAnimation sees the primary animator reach its end state.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ShowAchievementItemManager: MonoBehaviour 
{
	public UILabel achievementName;
	public UILabel achievementDescription;
	public GameObject progressBar;
	public UISprite progressBarSprite;
	public UITexture achievementAsset;
	public UILabel progressNumberTotal;

    public UISprite backUnLocked;
    public UISprite backLocked;
    public GameObject icon;
    public Animator iconAnimator;
    public UISprite checkButton;
    public Animator primaryAnimator;
    public UISprite star1;
    public UISprite star2;
    public UISprite star3;
    public UISprite ring;

	public void Configure(string achievementId, bool status, bool isQuestComplete) {

        Achievement achievementData = DataModel.current.Achievements[achievementId];

		string idAsset = achievementData.Icon;

		achievementName.text = achievementData.Name;
        achievementDescription.text = achievementData.Description;

		// A positive bundle id takes the material cached under that id; otherwise the material is
		// loaded from Resources by the Icon name.
		if(achievementData.AssetBundleId > 0){
			achievementAsset.material = Singleton<CurrentGame>.instance.achievementMaterials[achievementData.AssetBundleId];
		}else{
			achievementAsset.material = 
				Resources.Load(idAsset, typeof(Material)) as Material;
		}
		gameObject.SetActive(true);

        // Either the stored status or a completed quest is enough for the unlocked background.
        if(status || isQuestComplete)
        {
            backUnLocked.enabled = true;
            backLocked.enabled = false;
        }else
        {
            backUnLocked.enabled = false;
            backLocked.enabled = true;
        }

        // Everything is hidden first, so only the branches below turn the check, stars and ring
        // back on.
        checkButton.enabled = false;
        star1.enabled = false;
        star2.enabled = false;
        star3.enabled = false;
        ring.enabled = false;

		var isMultiple = achievementData.AndConditions.Count > 1;

		setProgressBar (achievementData);

        if (isQuestComplete)
        {
            setQuestComplete(achievementId);
        }else{
            setCheckButtonAndAnimation(achievementId);
        }
    }

    private void setQuestComplete(string achievementId)
    {
        bool isNow = false;
        for (int i = (Singleton<AchievementsListener>.instance.achievementStateBefore.Count - 1); i >= 0; i--)
        {
            var achievementIdN = Singleton<AchievementsListener>.instance.achievementStateBefore[i];
            if(achievementIdN == achievementId){
                isNow = true;
                break;
            }
        }

        // Stays locked only when the id is absent from the before-list and no MinigameManager
        // exists. Otherwise the bar is forced to "100/100", and the check and stars appear only
        // when the id is absent from the list.
        if(!isNow && DisposableSingleton<MinigameManager>.instance == null){
            backUnLocked.enabled = false;
            backLocked.enabled = true;
        }else{
            var dictionary = Singleton<UserProfileManager>.instance.userProfile.unlockedAchievements;
            var isPassAchievemet = !isNow; 
            if (isPassAchievemet)
            {
                checkButton.enabled = true;
                StartCoroutine(waitForPrimaryAnimation());
            }
            progressBarSprite.fillAmount = 1f;
            progressNumberTotal.text = "100/100";
        }
    }

    private void setCheckButtonAndAnimation(string achievementId)
    {
        bool isNow = false;
        for (int i = (Singleton<AchievementsListener>.instance.achievementStateBefore.Count - 1); i >= 0; i--)
        {
            var achievementIdN = Singleton<AchievementsListener>.instance.achievementStateBefore[i];
            if(achievementIdN == achievementId){
                isNow = true;
                break;
            }
        }

        var dictionary = Singleton<UserProfileManager>.instance.userProfile.unlockedAchievements;
        // The check needs all three conditions: the id is absent from the before-list, present in
        // unlockedAchievements, and stored with status 1.
        var isPassAchievemet = !isNow && dictionary.ContainsKey(achievementId) && dictionary[achievementId].status == 1; 

        if (isPassAchievemet)
        {
            checkButton.enabled = true;
            StartCoroutine(waitForPrimaryAnimation());
        }

    }

    private IEnumerator waitForPrimaryAnimation()
    {
        // With no primary animator the coroutine ends at once and the stars and icon animation
        // stay hidden.
        if(primaryAnimator != null)
        {
            var currentState = primaryAnimator.GetCurrentAnimatorStateInfo (0);
            var endState = Animator.StringToHash("Base.endOfAnimation");
            // Polls once per frame, comparing the state's name hash with the hash of
            // "Base.endOfAnimation".
            while (currentState.nameHash != endState)
            {
                currentState = primaryAnimator.GetCurrentAnimatorStateInfo(0);
                endState = Animator.StringToHash("Base.endOfAnimation"); 
                yield return 0;
            }

            star1.enabled = true;
            star2.enabled = true;
            star3.enabled = true;
            ring.enabled = true;
            iconAnimator.enabled = true;

            string hashAnimation = "IconBase.NewAchievementPanel";
            iconAnimator.Play(hashAnimation);
        }
    }

	private void setProgressBar(Achievement achievement)
	{
        Dictionary<string, UnlockedAchievementsDataModel> dictionary = Singleton<UserProfileManager>.instance.userProfile.unlockedAchievements;

		progressBar.SetActive(true);
		progressNumberTotal.enabled = true;

		// Progress sums currentAmount over every stored condition, and the limit sums
		// DistinctiveElementAmount over every AndCondition. Current 7 with limit 5 is clamped to 5
		// and shows "100/100".
		var currentAmount = 0;
		if(dictionary.ContainsKey(achievement.Id)){
			foreach (var thisAchivement in dictionary[achievement.Id].conditions) {
				currentAmount += thisAchivement.Value.currentAmount;
			}
		}

		var amountLimit = 0;
		for(int i = 0; i < achievement.AndConditions.Count; i++){ 
			amountLimit += achievement.AndConditions[i].DistinctiveElementAmount;
		}

		if(amountLimit < currentAmount){
			currentAmount = amountLimit;
		}

		// Value 0 - 1 of water image to represent the progress
        float progress = 0;
		// A zero limit leaves progress at 0 rather than dividing by zero.
		if (amountLimit != 0) {
			progress = (float)currentAmount / (float)amountLimit;
		}

		progressBarSprite.fillAmount = progress;
		// The cast truncates: 2 of 3 gives 0.666 and shows "66/100".
		int percent = (int)(progress * 100);
		progressNumberTotal.text = percent+"/100"; 

	}

}
