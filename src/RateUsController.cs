/*
 * A rate-us popup: the rate button saves a rated flag, reports "yes" and opens the configured URL,
 * while not-now and back report "no" and close.
 */
using UnityEngine;
using System.Collections;

public class RateUsController : BaseRewardsController {

	public UILabel title;
	public UILabel message;
	public bool rated = false;
		
	public void GotToRateUs()
	{
		string rateUs = string.Empty;
		rateUs = DataModel.current.GameParameters["RateUsUrl"].Value;
		
		KeyValueStorage.Instance(KeyValueStorage.Storage.APP_RATED).SetValue<bool>("APP_RATED", true);

		Reporting.RateUsClick("yes");
		rated = true;
		
		Application.OpenURL(rateUs);   
	}
	
	IEnumerator Start()
	{
		yield return new WaitForEndOfFrame();
	}

	public void OnNotNow()
	{
		Reporting.RateUsClick("no");
		Close();
	}
	
	public override void OnBackButton()
	{
		Reporting.RateUsClick("no");
		Close();
	}
	
	/// <summary>
	/// When the app resumes after the user pressed rate, the popup closes itself.
	/// </summary>
	void OnApplicationPause(bool pauseStatus)
	{
		if (!pauseStatus && rated)
		{

			Close();
		}
		
	}
	
}
