/*
 * Shows one stat's upgrade count as three slots, filling slot n when UpgradeNum is at least n. For
 * example, UpgradeNum 2 fills slots one and two, and a null upgrade leaves all three empty. The
 * icon comes from stat, which must not be null.
 */
using UnityEngine;

public class TalentInfo : MonoBehaviour
{
    public UISprite level1;
    public UISprite level2;
    public UISprite level3;
    public UISprite talentIcon;

    public void SetStat(HeroStatUpgrade upgradeStat, Stat stat)
    {
        if (upgradeStat == null || upgradeStat.UpgradeNum < 1)
        {
            level1.spriteName = "TP_Slot_Empty";
        }
        else
        {
            level1.spriteName = "TP_Slot_Full";
        }

        if (upgradeStat == null || upgradeStat.UpgradeNum < 2)
        {
            level2.spriteName = "TP_Slot_Empty";
        }
        else
        {
            level2.spriteName = "TP_Slot_Full";
        }

        if (upgradeStat == null || upgradeStat.UpgradeNum < 3)
        {
            level3.spriteName = "TP_Slot_Empty";
        }
        else
        {
            level3.spriteName = "TP_Slot_Full";
        }
        talentIcon.spriteName = stat.SpriteName;
    }
}
