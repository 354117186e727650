/*
 * A popup asking for a Facebook like. The like button stores a liked flag, reports "yes" and opens
 * the configured URL, while not-now and back report "no" and close.
 */
using UnityEngine;
using System.Collections;

public class LikeUsController : BaseRewardsController {

	public UILabel title;
	public UILabel message;
	public bool liked = false;
		
	public void GotToLikeUs()
	{
		string like = string.Empty;
		like = DataModel.current.GameParameters["LikeUsFacebook"].Value;
		
		KeyValueStorage.Instance(KeyValueStorage.Storage.APP_LIKED).SetValue<bool>("APP_LIKED", true);

		Reporting.LikeUsClick("yes");
		liked = true;
		
		Application.OpenURL(like);
	}
	
	IEnumerator Start()
	{
		yield return new WaitForEndOfFrame();
	}

	public void OnNotNow()
	{
		Reporting.LikeUsClick("no");
		Close();
	}
	
	public override void OnBackButton()
	{
		Reporting.LikeUsClick("no");
		Close();
	}
	
	/// <summary>
	/// Closes the popup when the app resumes after the user pressed like, which is when they return
	/// from the opened page.
	/// </summary>
	void OnApplicationPause(bool pauseStatus)
	{
		if (!pauseStatus && liked)
		{

			Close();
		}
		
	}
    
    protected override void AdjustCameraAndPosition()
    {
        // Camera depth is the popup id times two plus 55, so id 3 gives 61; the popup is also
        // shifted by minus its id along z.
        int delta = 55;
        this.GetComponentInChildren<Camera>().depth = (this.popupModel.id * 2) + delta;
        transform.AddLocalPosition(new Vector3(0,0, -this.popupModel.id));
    }
}
