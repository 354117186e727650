/*
 * Shows the profile's AP amount in a label once at start, and on click opens the AP store popup
 * behind the shared CurrentGame loading lock.
 */
using UnityEngine;


public class BuyApPoints : MonoBehaviour
{
    public UILabel ApCoins;

    private UserProfile userProfile
    {
        get
        {
            return Singleton<UserProfileManager>.instance.userProfile;
        }
    }
    void Start()
    {
        ApCoins.text = userProfile.apAmount.ToString();
    }

	
	public void OnClickApPoint()
	{
        if(Singleton<CurrentGame>.instance.LoadingLock)
        {
            return;
        }
        
        // The lock is taken before the tutorial check, so it is set even when no popup opens.
        Singleton<CurrentGame>.instance.LoadingLock = true;
        
        if (Singleton<UserProfileManager>.instance.userProfile.tutorialState == UserProfile.TutorialState.tutorialDone)
	    {			
		    PopupManager.ShowPopup(SceneRegistry.Scene.StoreApPointsPopup);
		}
	}
}
