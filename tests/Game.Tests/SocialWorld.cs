namespace GameTests;

using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Text;
using LitJson;
using UnityEngine;

// The social screens built in code as their scenes hold them, and friends who play on the backend
// stand-in from their own phones (signed in over HTTP).
static class SocialWorld
{
	static readonly HttpClient http = new HttpClient();

	public static UserProfile Profile
	{
		get { return Singleton<UserProfileManager>.instance.userProfile; }
	}

	public static string PopupTitle
	{
		get { return (PopupManager.CurrentPopupDM as StandardPopupDataModel)?.title; }
	}

	public static string Me
	{
		get { IFacebook.StandInAccount.Load(); return IFacebook.StandInAccount.UserId; }
	}

	// A fresh guest online, past the tutorial, logged out of Facebook, with these friends on it.
	public static void Online(params string[] friends)
	{
		FB.Logout();
		IFacebook.StandInAccount.Friends.Clear();
		foreach (string fbId in friends) IFacebook.StandInAccount.Friends[fbId] = "Pal" + fbId + " Smith";
		GameWorld.Login();
		Profile.tutorialState = UserProfile.TutorialState.tutorialDone;
		Mobage.Analytics.Events.Clear();
	}

	// A controller on a GameObject with a widget for each engine or NGUI field, set before Awake.
	public static T Screen<T>(GameObject go = null) where T : MonoBehaviour
	{
		return GameWorld.Screen<T>(go, false);
	}

	public static T Show<T>(T c) where T : Component
	{
		c.gameObject.SetActive(true);
		return c;
	}

	// A prefab the scene names: Resources keeps it out of the scene.
	public static GameObject Prefab(GameObject go, string path = null)
	{
		StandIn.RegisterPrefab(path ?? "Tests/" + go.name, go);
		go.SetActive(true);
		return go;
	}

	public static StandardPopupDataModel Popup
	{
		get { return PopupManager.CurrentPopupDM as StandardPopupDataModel; }
	}

	// Quest begun on the server: one heart spent.
	public static void SpendHeart()
	{
		bool done = false;
		Singleton<SessionManager>.instance.QuestBegin(new string[0], "R001L01", r => done = true);
		Until(() => done);
	}

	// Every user the server keeps (read again while the server is writing the file).
	public static JsonData Users()
	{
		return GameWorld.Users();
	}

	public static void Until(Func<bool> done)
	{
		if (!GameWorld.Until(done)) throw new TimeoutException("Not reached");
	}

	// The player's Facebook account taken back from earlier tests' users.
	public static void FreeFacebook()
	{
		JsonData users = Users();
		foreach (string uid in users.Keys)
		{
			if ((string)users[uid]["profile"]["fbId"] == Me && uid != Mobage.Auth.currentUser.uid) Call(SignIn(uid), "/debug/removeUser", "");
		}
	}

	// The player's Facebook account linked through the game.
	public static void LinkFacebook()
	{
		FreeFacebook();
		Singleton<FacebookManager>.instance.LoginUser();
		Until(() => (string)GameWorld.ServerUser()["profile"]["fbId"] == Me && Profile.fbId == Me);
	}

	// A Facebook friend who also plays, signed in on his own phone; what he sends reaches the player.
	public static string Friend(string fbId, params string[] sends)
	{
		string session = SignIn("friend" + fbId);
		Call(session, "/user/setFacebookId", "facebookId=" + fbId);
		foreach (string type in sends)
		{
			Call(session, "/social/sendMessage", "friendsFbIdArray=" + Me + "&fbRequestId=1&requestType=" + type);
		}
		return session;
	}

	public static JsonData FriendsInbox(string fbId)
	{
		return Call(Friend(fbId), "/social/getInbox", "")["inbox"];
	}

	public static JsonData Call(string session, string path, string fields)
	{
		var body = new StringContent(fields + "&session=" + session, Encoding.UTF8, "application/x-www-form-urlencoded");
		return JsonMapper.ToObject(http.PostAsync(GameWorld.Url + path, body).Result.Content.ReadAsStringAsync().Result);
	}

	public static string SignIn(string mobageUserId)
	{
		JsonData token = Call("", "/auth/requestToken", "");
		string session = (string)token["session"]["id"];
		Call(session, "/auth/login", "requestToken=" + token["requestToken"] + "&mobageUserId=" + mobageUserId);
		return session;
	}

	// Console lines (the engine's log, URLs opened, quitting) written by the action and the frames
	// after it, until one holds the text.
	public static string Log(Action action, string until)
	{
		return GameWorld.Log(action, until);
	}
}
