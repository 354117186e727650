/*
 * Plain data holders that pair a friend's profile fields and loaded picture with that friend's
 * quest progress and trophy.
 */
using UnityEngine;
using LitJson;

public class FacebookFriend {
	public string fbId;
	public string name;
	public string smallPicUrl;
	public string firstName;
	public Texture picture;
	public FacebookFriendProgress progress;
}

public class FacebookFriendProgress {
	public string fbId;
	public string questId;
	public Trophy trophy;
}
