/*
 * Shares a fixed test link, with a name and a description, through FacebookManager and logs
 * whether the result carried an error.
 */
using UnityEngine;

public class TestFacebookFeed : MonoBehaviour {

	public UILabel label;
	
	public void callFeed()
	{
		FacebookShareMessage message = new FacebookShareMessage();
		message.link = "http://www.google.com";
		message.linkName = "This is my feed for Tower Defense";
		message.linkDescription = "This is the description for my tower defense link and bla bla bla.";
		
		Singleton<FacebookManager>.instance.Share ( message, this.Callback);
	}
	
	/// <summary>
	/// A null Error is treated as success.
	/// </summary>
	private void Callback(FBResult result)
	{
		if (result.Error != null)
		{
			Log.Error("Error Response:\n" + result.Error);
		} else
		{
			Log.Info("Success Response");
		}
	}
}
