/*
 * Caches the signed-in Facebook user's data: profile fields, own picture, app friends by id, and
 * friend progress lists. Login state and user id are read live from FB, not stored. The two
 * getters answer from the cache and otherwise ask FacebookManager, whose requests fill these
 * fields before calling back.
 */
using Facebook;
using System;
using System.Collections.Generic;
using UnityEngine;

//-------------------------
public class FacebookProfile
//-------------------------
{
    //-------------------------
    public Dictionary<string, string> profile;
    public Texture2D picture;
    public Dictionary<string, FacebookFriend> appFriends = new Dictionary<string, FacebookFriend>();
    /// <summary>
    /// No initial value, so this stays null until assigned.
    /// </summary>
    public Dictionary<string, List<FacebookFriendProgress>> friendsProgress;

    public bool IsLoggedIn
    {
        get { return FB.IsLoggedIn; }
    }

    public String UserId
    {
        get { return FB.UserId; }
    }
    //--------------------------------
    public bool sessionUpdated;

    /// <summary>
    /// With a cached picture and no callback, this does nothing and makes no request.
    /// </summary>
    public void GetMyPicture(FacebookManager.PictureDelegate callback = null)
    {
        if (picture != null)
        {
            if (callback != null)
                callback(picture);
            return;
        }

        FacebookManager.instance.RequestMyPicture(callback);
    }

    public void GetMyProfile(System.Action callback = null )
    {
        if (profile != null)
        {
            if (callback != null)
                callback();
            return;
        }

        FacebookManager.instance.RequestProfileData(callback);
    }
}
