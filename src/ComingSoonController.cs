/*
 * A rewards popup whose button opens the rate-us URL from game parameters; the back button
 * advances with NextScene rather than closing.
 */
using UnityEngine;
using System.Collections;

public class ComingSoonController : BaseRewardsController {

	public UILabel title;
	public UILabel message;
		
	public void GotToRateUs()
	{
		string rateUs = string.Empty;
		rateUs = DataModel.current.GameParameters["RateUsUrl"].Value;

		Application.OpenURL(rateUs);   
	}
	
	
	IEnumerator Start()
	{
		yield return new WaitForEndOfFrame();
	}
	
	public override void OnBackButton()
	{
		NextScene();		
	}
}
