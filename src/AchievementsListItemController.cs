/*
 * Fills one list row with either one or two achievement cells, passing each item to the
 * ItemAchievementController on that side.
 */
using UnityEngine;

public class AchievementsListItemController : MonoBehaviour {

	public GameObject RightSide;
    public GameObject LeftSide;
    
    /// <summary>
    /// The one-item overload hides the right cell, for example for an odd last item.
    /// </summary>
    public void ConfigureList(Achievement itemLeft) 
        {
        LeftSide.gameObject.SetActive(true);
		LeftSide.transform.GetComponent<ItemAchievementController>().Configure(itemLeft);
        RightSide.gameObject.SetActive(false);
	}
    
    public void ConfigureList(Achievement itemLeft, Achievement itemRight)
	{
		LeftSide.gameObject.SetActive(true);        
        LeftSide.transform.GetComponent<ItemAchievementController>().Configure(itemLeft);
        RightSide.gameObject.SetActive(true);
        RightSide.transform.GetComponent<ItemAchievementController>().Configure(itemRight);
    }
}
