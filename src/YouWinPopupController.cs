/*
 * Runs the victory popup. On start it plays an appearance sound, picks the trophy for the finished
 * level from the princess's remaining health, reads the earned rewards from the minigame manager,
 * and plays a star sound. The chosen trophy sets the popup sprite and is what gets shared to
 * Facebook. NextScene closes the popup.
 */
using UnityEngine;
using System.Collections.Generic;
using Facebook;

public class YouWinPopupController : PopupController 
{
    public GameObject YouWinPopup;
    public AudioClip youWinSFX1Star;
    public AudioClip youWinSFX2Star;
    public AudioClip youWinSFX3Star;
    public UISprite trophyPopUpSprite;
    
    /// <summary>
    /// Stays null when the princess's health beats no trophy condition, and sharing is then
    /// skipped.
    /// </summary>
    private Trophy currentTrophy;
    private List<ServerUtilities.EarnRewardsItems> earnRewards;    

    void Start()
    {
        playSound("youWinPopupAppears");
        SetFinalTrophy(DisposableSingleton<MinigameManager>.instance.levelDefinitionId);
        earnRewards = DisposableSingleton<MinigameManager>.instance.earnRewards;
        // Always plays the three-star clip, whichever trophy was reached.
        playSFXThreeStar();
    }
    
    public void NextScene()
    {
        playSound("okPopupButton");
        
        this.Close();
    }
    
    /// <summary>
    /// True only when the profile has the reward id and that reward also holds the item id.
    /// </summary>
    private bool UserHasReward(string rewardId, string itemId)
    {
        if(Singleton<UserProfileManager>.instance.userProfile.rewards.ContainsKey(rewardId))
        {
            if(Singleton<UserProfileManager>.instance.userProfile.rewards[rewardId].items.ContainsKey(itemId))
            {
                return true;
            }
        }
        return false;
    }
    
    public void playSFXOneStar()
    {
        _playStarsSFX(1);
    }
    
    public void playSFXTwoStar()
    {
        _playStarsSFX(2);
    }
    
    public void playSFXThreeStar()
    {
        _playStarsSFX(3);
    }
    
    private void _playStarsSFX(int amount)
    {
        AudioClip starAudio;
        switch(amount)
        {
            case 1:
                starAudio = youWinSFX1Star;
                break;
            case 2:
                starAudio = youWinSFX2Star;
                break;
            case 3:
                starAudio = youWinSFX3Star;
                break;
            // Any amount outside 1–3 falls back to the one-star clip.
            default:
                starAudio = youWinSFX1Star;
                break;
        }
        
        Singleton<AudioManager>.instance.PlaySfx(starAudio);
    }
    
    public void OnClickPublishScore()
    {
        playSound("shareProfileOnFBookButton");
        // The button sound still plays first, even when there is no trophy to share.
        if (currentTrophy == null)
            return;
        
        FacebookShareMessage message = new FacebookShareMessage();
        message.link = "http://www.game-site.example";
        message.linkName = "Victory - \"Protect The Princess\"";
        message.linkDescription = "I win the " + currentTrophy.SpriteAsset + ". I challenge you defeat me!.";
        message.picture = currentTrophy.ImageUrl;
        
        Singleton<FacebookManager>.instance.Share(message, Callback);
    }
    
    private void Callback(FBResult result)
    {
        // Only failures are reported to the player; a successful share shows nothing.
        if (result.Error != null)
        {
            FbDebug.Log("Error Response:\n" + result.Error);
            PopupManager.ShowPopup(StandardPopupDataModel.Ok("Share Victory", "Error trying to share you victory.\nPlease try again."));
        }
    }
    
    void SetFinalTrophy(string lvlId)
    {
        Dictionary<string, Quest> quests = DataModel.current.Quests;
        Dictionary<string, Trophy> trophies = DataModel.current.Trophies;
        int trophiesCount = DataModel.current.Quests[lvlId].Trophies.Count;
        // The ascending sort matters because the loop keeps overwriting currentTrophy, so the
        // highest beaten condition wins. With conditions 10, 50 and 80 and 60 HP, the trophy at 50
        // is chosen. The comparison is strict, so 50 HP would not beat 50.
        quests[lvlId].Trophies.Sort(SortTrophy);

        for(int i = 0; i < trophiesCount; i++)
        {
            if (DisposableSingleton<EntityFactory>.instance.princessEntity.currentHp > quests[lvlId].Trophies[i].Condition)
            {
                currentTrophy = trophies[quests[lvlId].Trophies[i].Id];
            }
        }

        if (currentTrophy != null)
        {
            // A continued game always shows the bronze sprite, and the flag is cleared so the next
            // win is unaffected.
            if (DisposableSingleton<MinigameManager>.instance.isContinue)
            {
                trophyPopUpSprite.spriteName = "trophy_bronze";
                DisposableSingleton<MinigameManager>.instance.isContinue = false;
            }
            else
                trophyPopUpSprite.spriteName = currentTrophy.SpriteAsset;
        }
    }

    /// <summary>
    /// Orders trophies by ascending condition. List.Sort is not stable, so equal conditions keep no
    /// defined order.
    /// </summary>
    private static int SortTrophy(ItemTrophy t1, ItemTrophy t2)
    {
        return t1.Condition.CompareTo(t2.Condition);
    }
    
    private void playSound(string keySound)
    {
        Singleton<AudioManager>.instance.playSoundFromStringKey(keySound);
    }
}
