/*
 * Trophies popup for the current quest. On Start it walks every achievement in the data model and
 * keeps those whose conditions all point at the current level. It stacks one TrophyPopupItem per
 * match, checked when the profile reports that achievement as unlocked.
 */
using System.Collections.Generic;
using UnityEngine;
using MiniJSON;

public class PreBattleTrophiesPopupController : PopupController {

    public GameObject TrophiesContainer;

	void Start () {
		generateItems();
	}

    /// <summary>
    /// An achievement is listed only if all its or-conditions name the current quest.
    /// </summary>
    void generateItems()
    {
        int itemIndex = 0;

        foreach(KeyValuePair<string, Achievement> entry in DataModel.current.Achievements){

            Achievement a = entry.Value;
            // An achievement with no conditions keeps this true and is listed too.
            bool misionCompleted = true;
            
            for (int i = 0; i < a.AndConditions.Count; i++)
            {
                for (int j = 0; j < a.AndConditions[i].OrConditions.Count; j++)
                {
                    misionCompleted = misionCompleted && (a.AndConditions[i].OrConditions[j].QuestId == Singleton<CurrentGame>.instance.currentLevelDefinition.id);
                }
            }

            if(misionCompleted){

                bool alreadyUnlocked = Singleton<UserProfileManager>.instance.userProfile.isUnlockedTheLevel(a.Id);

                // Items created here are always non-empty, and itemIndex counts only listed
                // achievements, so the stack has no gaps.
                createItem(false, alreadyUnlocked, a, itemIndex);

                itemIndex++;
            }

        }
    }

    void createItem(bool isEmpty, bool isChecked, Achievement achievement, int index)
    {
        GameObject trophyItem = (GameObject)Instantiate(Resources.Load("TrophyPopupItem"));
        TrophyPopupItemController trophyItemController = trophyItem.GetComponent<TrophyPopupItemController>();

        trophyItem.transform.parent = TrophiesContainer.transform;
        trophyItem.transform.localScale = Vector3.one;
        // Items stack downward 100 units apart, so index 2 sits at y -200.
        trophyItem.transform.localPosition = new Vector3(
            0,-(index * 100), 0
        );

        trophyItemController.IsEmpty = isEmpty;
        trophyItemController.IsChecked = isChecked;
        trophyItemController.Achievement = achievement;
    }
}
