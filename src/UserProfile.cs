/*
 * Holds one player's profile: currency, hearts and turn counters, tutorial progress, and
 * dictionaries of quest progress, cards, decks, achievements, trophies, collections and gachas.
 * Most methods derive counts from those collections. Several of them read the profile through
 * Singleton<UserProfileManager>.instance.userProfile instead of this instance, so they reflect the
 * active profile. updateUserMobacoins starts a coroutine on that manager, which requests the
 * Mobage currency balance and waits under a lock flag until the callback stores it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic; // necessary for using Dictionary
using LitJson;

public class UserProfile
{
  public enum TutorialState
  {
    tutorialStart,
    Intro,
    Quest1,
    GachaResult,
    MainMenu1,
    Quest2,
    Quest21,
    MainMenu2,
    Quest3,
    Gasha1,
    tutorialDone
  }

  // properties
  public int id;
  public bool pointAndClickTowerOn;// debug
  public bool draggTowerOn = true;// debug
  public int continueItems;
  public string currentDeckId;
  public long version;
  public string iconURL;
  public string fbId = string.Empty;
  private Mobage.User _user;
  private string _username;
  /// <summary>
  /// Returns a placeholder text while no name has been set; assigning null restores it.
  /// </summary>
  public string username
  {
    get
    {
      if (_username == null)
      {
        return "TODO_USER_NAME";
      }

      return _username;
    }
    set
    {
      _username = value;
    }
  }
  private string _thumbnailUrl;
  public string thumbnailUrl
  {
    get
    {
      if (_thumbnailUrl == null)
      {
        return null;
      }

      return _thumbnailUrl;
    }
    set
    {
      _thumbnailUrl = value;;
    }
  }
  public int turns;
  public int apAmount;
  public int freeAPpoints;
  public int userMobacoins;
  public int totalFreeGachasCoins;
  public int level;
  public int xp;
  public long lastCheckTimeStampAchievements;
  public long lastHeartRecharge;
  public long nextHeartAt;
  public long lostHeartFromMaxAt;
  /// <summary>
  /// Defaults to tutorialDone, so a new object starts outside the tutorial.
  /// </summary>
  public TutorialState tutorialState = TutorialState.tutorialDone;
  public int registrationTs;
  public int firstPurchase;
  public int totalPaid;
  public PostTutorialState.Step postTutorialState;
  public GachaPostTutorialState.Step gachaPostTutorialState;
  public JsonData jsonSource;

  public Dictionary<string, QuestProgressDataModel> questsProgress = new Dictionary<string, QuestProgressDataModel>();
  public List<RegionProgressDataModel> regionsProgress = new List<RegionProgressDataModel>();
  public Dictionary<string, TowerEntityDefinition> ownedHeroCards = new Dictionary<string, TowerEntityDefinition>();// cards that the user own
  public Dictionary<string, Deck> decks = new Dictionary<string, Deck>();
  /// <summary>
  /// Indexes decks by currentDeckId, so a missing id throws KeyNotFoundException and a null id
  /// throws ArgumentNullException.
  /// </summary>
  public Deck currentDeck
  {
    get
    {
      return decks[currentDeckId];
    }
  }

  // achievements that user unlocked
  public Dictionary<string, UnlockedAchievementsDataModel> unlockedAchievements =
      new Dictionary<string, UnlockedAchievementsDataModel>();
  //trophies that user won
  public Dictionary<string, EarnedTrophiesPlayerData> earnedTrophies =
      new Dictionary<string, EarnedTrophiesPlayerData>();
  
  public Dictionary<string, CharacterCollectionRecord> heroCollectionRecords =
      new Dictionary<string, CharacterCollectionRecord>();
      
  public Dictionary<string, CharacterCollectionRecord> enemyCollectionRecords =
  new Dictionary<string, CharacterCollectionRecord>(); 
  
  public Dictionary<string, SpecialPowerDefinition> spells =
      new Dictionary<string, SpecialPowerDefinition>();
      
  public Dictionary<string, EarnedRewardsPlayerData> rewards =
      new Dictionary<string, EarnedRewardsPlayerData>(); //rewards for trophies won by user

  public Dictionary<string, EarnedGachas> gachas =
      new Dictionary<string, EarnedGachas>(); //all the gacha gots by the user.
  
  public Settings settings;

  // methods
  public bool HasTurnsToPlay()
  {
    // Zero or negative turns both mean no play.
    return turns > 0;
  }

  public int GetTurns()
  {
    return turns;
  }

  public long GetNextHeartAt()
  {
    return nextHeartAt;
  }

  public long GetLastHeartRecharge()
  {
    return lastHeartRecharge;
  }

  public long GetLostHeartFromMaxAt()
  {
    return lostHeartFromMaxAt;
  }

  /// <summary>
  /// Falls back to a placeholder id when there is no Mobage user or uid.
  /// </summary>
  public string getUid()
  {
    if (_user == null || _user.uid == null)
    {
      return "TODO_USER_ID";
    }

    return _user.uid;
  }


  public int getBronzeTrophiesAmount()
  {
    string trophyKey = "trophy_bronze";
    return getCertainKindTrophiesAmount(trophyKey);
  }

  public int getSilverTrophiesAmount()
  {
    string trophyKey = "trophy_silver";
    return getCertainKindTrophiesAmount(trophyKey);
  }

  public int getGoldTrophiesAmount()
  {
    string trophyKey = "trophy_gold";
    return getCertainKindTrophiesAmount(trophyKey);
  }

  /// <summary>
  /// For each quest, picks the trophy with the highest parsed Priority among its trophyIds, ties
  /// keeping the first, and counts quests per that trophy's SpriteAsset; trophyKey is matched
  /// against sprite assets, not trophy ids. Example: a quest holding a priority 5 trophy_gold and a
  /// priority 2 trophy_silver counts once as gold, and another quest with one priority 1 gold
  /// trophy brings gold to 2.
  /// </summary>
  public int getCertainKindTrophiesAmount(string trophyKey)
  {
    // we count trophies by drawing them, so we count all that use (trophy_gold)x3,... as one
    var drawnTrophies = new Dictionary<string, int>();

    foreach (string questId in Singleton<UserProfileManager>.instance.userProfile.questsProgress.Keys)
    {
      List<string> trophies = Singleton<UserProfileManager>.instance.userProfile.questsProgress[questId].trophyIds;

      int priority = 0;
      string trophySpriteAsset = string.Empty;
      for (int i = 0; i < trophies.Count; i++)
      {
        for (int j = 0; j < DataModel.current.Trophies.Count; j++)
        {
          // int.Parse throws FormatException if a Priority is not numeric.
          if (trophies[i] == DataModel.current.Trophies[trophies[i]].Id &&
              int.Parse(DataModel.current.Trophies[trophies[i]].Priority) > priority)
          {
            priority = int.Parse(DataModel.current.Trophies[trophies[i]].Priority);
            trophySpriteAsset = DataModel.current.Trophies[trophies[i]].SpriteAsset;
          }
        }
      }

      // A quest with no trophy of priority above 0 is counted under string.Empty, which none of
      // the three key wrappers asks for.
      if (drawnTrophies.ContainsKey(trophySpriteAsset))
        drawnTrophies[trophySpriteAsset]++;
      else
        drawnTrophies.Add(trophySpriteAsset, 1);
    }

    // we make this way of count the trophies because some of them could repeat
    // (if trophyId is (trophy_gold)x3,(trophy_silver)x1 we would count this as 4 gold trohpies. Because (trophy_gold)x3 and (trophy_gold)x1 have the same sprite )
    if (drawnTrophies.ContainsKey(trophyKey))
      return drawnTrophies[trophyKey];
    else
      return 0;
  }

  /// <summary>
  /// Presence of a record is enough; the viewed flag is not checked.
  /// </summary>
  public bool hasSeenEnemyId(string enemyId)
  {
    if (enemyCollectionRecords.ContainsKey(enemyId))
      return true;
    return false;
  }

  public int getUnviewedHeroesAmount()
  {
    int cont = 0;
    foreach (CharacterCollectionRecord hero in heroCollectionRecords.Values)
    {
      // Counts records not yet viewed, skipping any whose templateId is "0".
      if (!hero.viewed && hero.templateId != "0")
      {
        cont++;
      }
    }
    return cont;
  }

  public int getUnviewedEnemiesAmount()
  {
    int cont = 0;
    foreach (CharacterCollectionRecord enemey in enemyCollectionRecords.Values)
    {
      if (!enemey.viewed && enemey.templateId != "0")
      {
        cont++;
      }
    }
    return cont;
  }

  public int getAmountNewAchievements()
  {
    long bonfireLastCheckTime = Singleton<UserProfileManager>.instance.userProfile.lastCheckTimeStampAchievements;
    Dictionary<string, UnlockedAchievementsDataModel> listAcheivements = Singleton<UserProfileManager>.instance.userProfile.unlockedAchievements;
    int cont = 0;
    foreach (KeyValuePair<string, UnlockedAchievementsDataModel> achievementPair in listAcheivements)
    {
      UnlockedAchievementsDataModel ach = achievementPair.Value;
      // Counts achievements stamped at or after the last check time, inclusive, that have status 1
      // themselves or any condition with status 1.
      if (ach.timeStampAchievement >= bonfireLastCheckTime)
      {
        if (ach.status == 1 || CheckProgress(ach))
        {
          cont++;
        }
      }
    }
    return cont;
  }

  /// <summary>
  /// Stops at the first condition with status 1; no conditions gives false.
  /// </summary>
  public bool CheckProgress(UnlockedAchievementsDataModel ach)
  {
    bool isProgress = false;
    foreach (KeyValuePair<string, AchievementAndConditions> achievementPair in ach.conditions)
    {
      if (achievementPair.Value.status == 1)
      {
        isProgress = true;
        break;
      }
    }
    return isProgress;
  }

  /// <summary>
  /// Matches the stored model's id rather than the dictionary key, by linear scan of the active
  /// profile's achievements.
  /// </summary>
  public bool isUnlockedTheLevel(string achievementId)
  {
    Dictionary<string, UnlockedAchievementsDataModel> listAcheivements = Singleton<UserProfileManager>.instance.userProfile.unlockedAchievements;
    foreach (KeyValuePair<string, UnlockedAchievementsDataModel> achievementPair in listAcheivements)
    {
      if (achievementPair.Value.id == achievementId)
      {
        return true;
      }
    }
    return false;
  }


  /// <summary>
  /// UserProfile is not a MonoBehaviour, so the coroutine runs on the UserProfileManager singleton.
  /// </summary>
  public void updateUserMobacoins()
  {
    Singleton<UserProfileManager>.instance.StartCoroutine(updateUserMobacoinsCR());
  }

  /// <summary>
  /// While a balance request is pending a second call exits at once; the callback clears the lock
  /// whether or not it failed, and on error userMobacoins keeps its old value.
  /// </summary>
  bool updateMCoinsLock = false;
  public IEnumerator updateUserMobacoinsCR()
  {
    if (updateMCoinsLock)
      yield break;
    updateMCoinsLock = true;

    Mobage.SocialService.getCurrentBalance(delegate(Mobage.SimpleAPIStatus status, Mobage.Error error,
                                                    string currencyName, string currencyIcon, int balance)
    {
      if (error == null)
      {
        userMobacoins = balance;
      }

      updateMCoinsLock = false;
    });

    // Waits one frame at a time until the callback clears the lock.
    while (updateMCoinsLock)
      yield return 0;
    
    yield break;
  }
}
