/*
 * Sets a reward's sprite and passes the amount to its label as a localization parameter.
 */
using UnityEngine;

public class RewardSpriteControler: MonoBehaviour
{
    public UISprite rewardIcon;
    public UILabel rewardAmount;

    public void ChangeIcon(string spriteName, int amount)
    {

        rewardIcon.spriteName = spriteName;
        rewardAmount.SetLocalizationParameters(amount);
    }
}
