/*
 * Shows the profile's level in a label once at start; it is not refreshed afterwards.
 */
using UnityEngine;

public class ProfileLevelButtons : MonoBehaviour
{
    public UILabel levelLabel;

    void Start()
    {
        levelLabel.text = Singleton<UserProfileManager>.instance.userProfile.level.ToString();
    }

    void Update()
    {
    }
}
