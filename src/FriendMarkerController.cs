/*
 * Shows a friend's picture on a marker by drawing the texture at depth 30.
 */
using UnityEngine;

public class FriendMarkerController : MonoBehaviour
{
	public UITexture friendPicture;
	
	public void SetFriendPicture(Texture pic)
	{
		Log.Info("Setting friend picture");
		friendPicture.depth = 30;
		friendPicture.enabled = true;
		friendPicture.mainTexture = pic;
	}
}
