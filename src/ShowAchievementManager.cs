/*
 * Works out how many achievements tied to the current level's quest the player has completed.
 * Start keeps only the achievements whose conditions all name that quest. It hands each kept
 * achievement to one container item along with its unlocked and quest-complete flags, counts the
 * completed ones, and shows the count and the player's level. The total in the label is every kept
 * achievement, but only as many as there are containers get configured and counted.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ShowAchievementManager : MonoBehaviour
{
    public List<GameObject> achievementContainer;
    public UILabel numberAchievement;
    public UILabel userLevel;
    // Use this for initialization
    void Start()
    {
        var questAchievemnts = GetQuestAchievements(DataModel.current.Achievements);
        var achievementsCompleted = CompareQuestQuestWithUnlockAchievements(questAchievemnts);
        numberAchievement.text = achievementsCompleted + "/" + questAchievemnts.Count;

        // Adding to an empty string turns the numeric level into label text.
        userLevel.text = string.Empty + Singleton<UserProfileManager>.instance.userProfile.level;
    }

    List<Achievement> GetQuestAchievements(Dictionary<string,Achievement> achievements)
    {
        List<Achievement> achievementsList = new List<Achievement>();
        foreach (var achievementInfo in achievements)
        {
            var auxAchivement = achievementInfo.Value;
            var isQuestAchievement = CheckQuestInAchievementConditions(auxAchivement);
            if (isQuestAchievement)
            {
                achievementsList.Add(auxAchivement);
            }
        }
        return achievementsList;
    }

    private bool CheckQuestInAchievementConditions(Achievement achievement)
    {
        // Starting at true means an achievement with no conditions, or only empty or-lists, counts
        // as belonging to the quest.
        bool isQuestInCondition = true;
        for (int i = 0; i < achievement.AndConditions.Count; i++)
        {
            var andCondition = achievement.AndConditions[i];
            for (int j = 0; j < andCondition.OrConditions.Count; j++)
            {
                var orCondition = andCondition.OrConditions[j];
                var currentQuestId = Singleton<CurrentGame>.instance.currentLevelDefinition.id;
                if (orCondition.QuestId != currentQuestId)
                {
                    // One condition naming another quest disqualifies the whole achievement, so
                    // both loops stop early.
                    isQuestInCondition = false;
                    break;
                }
            }
            if(!isQuestInCondition)
                break;
        }
        return isQuestInCondition;
    }

    int CompareQuestQuestWithUnlockAchievements(List<Achievement> achievements)
    {
        var index = 0;
        var achievementsCompleted = 0;
        // The loop stops at the shorter list. With 5 achievements and 3 containers, only the first
        // 3 are configured and counted, and the label can read 2/5.
        for (int i = 0; i < achievements.Count && index < achievementContainer.Count; index++, i++)
        {
            Achievement achievement = achievements[i];
            var unlockedAchievements = Singleton<UserProfileManager>.instance.userProfile.unlockedAchievements;
            // An achievement counts as unlocked only when the profile has an entry for it whose
            // status equals 1.
            var isAchievementUnlocked = unlockedAchievements.ContainsKey(achievement.Id) && unlockedAchievements[achievement.Id].status == 1;
            var isAchievementQuestComplete = AchievementsListener.posibleEventType.questComplete.ToString() == achievement.Type;
            achievementContainer[index].GetComponent<ShowAchievementItemManager>().Configure(achievement.Id, isAchievementUnlocked, isAchievementQuestComplete);
            // Either flag is enough to count the achievement as completed.
            if (isAchievementUnlocked || isAchievementQuestComplete)
            {
                achievementsCompleted++;
            }
        }
        return achievementsCompleted;
    }
}
