/*
 * Wraps the Facebook SDK's FB calls for login, profile data, pictures, friends, feed sharing, app
 * requests, photo upload and object posting. Nearly every public action starts a coroutine that
 * first yields on LoginUserCoroutine, so the login attempt and its server account check finish
 * before the FB call is made. Replies arrive through SDK callbacks that set local flags, which the
 * coroutines poll once per frame. Fetched data goes into the shared facebookProfile instance,
 * which FacebookProfile's getters read back.
 */
using Facebook;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//-------------------------
public class FacebookManager : Singleton<FacebookManager>
//-------------------------
{
    // --------------------------------
    public void Initialize()
    // --------------------------------
    {
        FB.Init(SetInit, null);
    }
    // --------------------------------
    void SetInit()
    // --------------------------------
    {
        // A session that already exists at start-up goes straight to OnLoggedIn, without the
        // account check done in LoginUserCoroutine.
        if (FB.IsLoggedIn)
            OnLoggedIn();
    }
    public void Logout()
    {
        FB.Logout();
    }
    // --------------------------------
    public void LoginUser(Action callback = null)
    // --------------------------------
    {
        StartCoroutine(LoginUserCoroutine(callback));
    }
    /// <summary>
    /// The loading popup covers the whole attempt, up to the server's account check. It is cleared
    /// and the callback runs whether login succeeded, was refused (after the warning logs out), or
    /// was skipped because the user was already logged in.
    /// </summary>
    private IEnumerator LoginUserCoroutine(Action callback = null)
    {
        // The popup id is kept so this exact popup can be cleared after the wait loop.
        int popupLoadingId = LoadingPopupManager.ShowLoadingPopup(0, SceneRegistry.Scene.LoadingPopUPScene.ToString());
        // The flag is captured by the SDK and server callbacks below. Each path that ends the
        // attempt sets it to false to release the polling loop.
        Boolean waiting = false;

        if (!FB.IsLoggedIn)
        {
            waiting = true;

            // Login asks for the email and publish_actions permissions.
            FB.Login("email,publish_actions", delegate (FBResult fbResult)
            {
                if (FB.IsLoggedIn)
                {
                    //second condition checking if the user has already login in and saved or it user id match the one store in the session
                    if (UserProfileManager.instance.userProfile.fbId == string.Empty || FB.UserId == UserProfileManager.instance.userProfile.fbId)
                        SessionManager.instance.CheckIfAlreadyLogguedWithFacebook(FB.UserId, (request) =>
                        {
                            if (request.error != null)
                            {
                                Log.Error("Error: " + request.error.ToString());
                            }
                            else
                            {
                                // An accepted link runs OnLoggedIn, which records the id on the
                                // server and fetches any missing profile data.
                                if (request.canLogin)
                                { 
                                    OnLoggedIn();
                                    waiting = false;
                                }
                                else
                                { 
                                    string _text = "You're trying to login with other account of facebook, please try with your registered account";
                                    PopupManager.ShowPopup(StandardPopupDataModel.Ok("Warning", _text, () =>
                                    {
                                        Logout();
                                        waiting = false;
                                    }));
                                }
                            }
                        });
                    else
                    {
                        // This branch is taken when the profile already stores a different fbId,
                        // so the server is not asked.
                        string _text = "You're trying to login with other account of facebook, please try with your registered account";
                        PopupManager.ShowPopup(StandardPopupDataModel.Ok("Warning", _text, () =>
                        {
                            Logout();
                            waiting = false;
                        }));
                    }
                }
                // A live session waits on for the server's account check: the callback below runs
                // once the link is accepted, or once the warning has logged out.
                else
                    waiting = false;
            });
        }

        // Polls once per frame until waiting is cleared.
        while (waiting)
            yield return 0;

        LoadingPopupManager.ClearLoadingPopup(popupLoadingId);

        if (callback != null)
            callback();
    }

    // --------------------------------
    void OnLoggedIn()
    {
        // sessionUpdated is set only when the server confirms, so repeated logins before that
        // reply send the id again.
        if (!facebookProfile.sessionUpdated)
        {
            Log.Info("FACEBOOK: Logged in. ID: " + FB.UserId);

            SessionManager.instance.UpdateUserFacebookId(FB.UserId, () =>
            {
                UnityEngine.Debug.Log("SessionManager.instance.UpdateUserFacebookId ---> updated sucessfull");
                facebookProfile.sessionUpdated = true;

            });
        }

        // Each piece is fetched only while it is missing. Entries added to appFriends by
        // RequestFacebookPicture make the count non-zero, which skips the friend query.
        if (facebookProfile.profile == null) RequestProfileData();
        if (facebookProfile.picture == null) RequestMyPicture();
        if (facebookProfile.appFriends.Count == 0) RequestAppFriends();
    }
    // --------------------------------
    private IEnumerator RequestProfileDataCoroutine()
    // --------------------------------
    {
        // Lets a coroutine yield until the profile reply arrives; the callback runs on error as
        // well as on success.
        var waiting = true;
        RequestProfileData(() => { waiting = false; });
        while (waiting)
            yield return 0;
    }
    //-------------------------
    public void RequestProfileData(Action callback = null)
    //-------------------------
    {
        Log.Debug("FACEBOOK: Requesting profile");

        // Only id and first_name are requested. On error the cached profile stays as it was, and
        // the callback still runs.
        FB.API("/me?fields=id,first_name", HttpMethod.GET, delegate (FBResult fbResult)
        {
            if (fbResult.Error != null)
            {
                FbDebug.Warn(fbResult.Error);
            }
            else
            {
                facebookProfile.profile = FacebookUtils.DeserializeJSONProfile(fbResult.Text);
            }
            if (callback != null)
                callback();
        });
    }
    //---------------------------------
    public delegate void OnLoggedCompleteDelegate();
    //---------------------------------

    // --------------------------------
    public void RequestFacebookPicture(string facebookId, PictureDelegate callback = null)
    // --------------------------------
    {
        // The cache is used only when a callback is supplied; a call without one always fetches.
        if (facebookProfile.appFriends.ContainsKey(facebookId) && facebookProfile.appFriends[facebookId].picture != null && callback != null)
        {
            callback(facebookProfile.appFriends[facebookId].picture as Texture2D);
            return;
        }

        // "BIG" maps to an 80 by 80 image in RequestPictureCoroutine.
        StartCoroutine(RequestPictureCoroutine(facebookId, "BIG", delegate (Texture2D picture)
        {
            // The result is stored even when it is null after an error. An unknown id gets a new
            // FacebookFriend holding only its id and picture.
            if (facebookProfile.appFriends.ContainsKey(facebookId))
            {
                facebookProfile.appFriends[facebookId].picture = picture;
            }
            else
            {
                FacebookFriend _newFriend = new FacebookFriend();
                _newFriend.fbId = facebookId;
                _newFriend.picture = picture;
                facebookProfile.appFriends[_newFriend.fbId] = _newFriend;
            }

            if (callback != null) callback(picture);
        }));
    }
    // --------------------------------
    public void RequestMyPicture(PictureDelegate callback = null)
    // --------------------------------
    {
        // Same rule as for friends: a cached picture is returned only to a caller that passed a
        // callback.
        if (facebookProfile.picture != null && callback != null)
        {
            callback(facebookProfile.picture);
            return;
        }

        StartCoroutine(RequestPictureCoroutine("me", "BIG", delegate (Texture2D picture)
        {
            facebookProfile.picture = picture;
            if (callback != null) callback(picture);
        }));
    }
    // --------------------------------
    private IEnumerator RequestPictureCoroutine(String facebookId, String size, PictureDelegate callback)
    // --------------------------------
    {
        Log.Info("FACEBOOK: Getting picture");

        Texture2D picture = null;
        // Unrecognised size strings keep this 64-pixel default. For example, "SMALL" gives 32 by
        // 32 and "EXTRA_BIG" gives 128 by 128.
        int imageSize = 64;
        switch (size)
        {
            case "VERY_SMALL": imageSize = 16; break;
            case "SMALL": imageSize = 32; break;
            case "MEDIUM": imageSize = 64; break;
            case "BIG": imageSize = 80; break;
            case "EXTRA_BIG": imageSize = 128; break;
        }

        var waiting = true;
        FB.API(FacebookUtils.GetPictureURL(facebookId, imageSize, imageSize), HttpMethod.GET,
            delegate (FBResult fbResult)
            {
                if (fbResult.Error != null)
                {
                    FbDebug.Warn(fbResult.Error);
                }
                else
                {
                    picture = fbResult.Texture;
                }
                waiting = false;
            });

        while (waiting)
            yield return 0;

        // The callback receives null after an error. It is invoked without a null check, so
        // callers must pass one; both callers in this class do.
        callback(picture);
        yield return new WaitForEndOfFrame();
    }
    // --------------------------------
    public delegate void PictureDelegate(Texture2D picture);
    // --------------------------------
    // --------------------------------
    public void Share(FacebookShareMessage shareMsg, FacebookDelegate callback)
    // --------------------------------
    {
        StartCoroutine(ShareCoroutine(shareMsg, callback));
    }
    // --------------------------------
    private IEnumerator ShareCoroutine(FacebookShareMessage shareMsg, FacebookDelegate callback)
    // --------------------------------
    { 
        // Unlike AppRequestCoroutine, this does not check the login result before opening the feed
        // dialog.
        yield return StartCoroutine(LoginUserCoroutine());

        // A null message ends the coroutine without calling callback.
        if (shareMsg == null)
        {
            Log.Error("FACEBOOK: ShareMsg is null");
            yield break;
        }

        Log.Debug("FACEBOOK: Sharing " + shareMsg.linkName + " - " + shareMsg.linkDescription);

        FB.Feed(
            toId: shareMsg.toId,
            link: shareMsg.link,
            linkName: shareMsg.linkName,
            linkCaption: shareMsg.linkCaption,
            linkDescription: shareMsg.linkDescription,
            picture: shareMsg.picture,
            mediaSource: shareMsg.mediaSource,
            actionName: shareMsg.actionName,
            actionLink: shareMsg.actionLink,
            reference: shareMsg.reference,
            properties: shareMsg.properties,
            callback: callback
        );
    }
    // --------------------------------
    public void AppRequest(FacebookShareMessage shareMsg, FacebookDelegate callback)
    // --------------------------------
    {
        StartCoroutine(AppRequestCoroutine(shareMsg, callback));
    }
    // --------------------------------
    private IEnumerator AppRequestCoroutine(FacebookShareMessage shareMsg, FacebookDelegate callback)
    // --------------------------------
    {
        yield return StartCoroutine(LoginUserCoroutine());

        // Requests are sent only with a live session. If the login was refused or skipped, the
        // coroutine stops here and callback is never called.
        if (!FB.IsLoggedIn)
        {
            Log.Error("FACEBOOK: You are not logged into facebook");
            yield break;
        }

        if (shareMsg != null)
        {
            FacebookDelegate cb = callback;
            // Only the message, recipient ids and excluded ids are passed from shareMsg; the
            // remaining arguments are empty strings or null.
            FB.AppRequest(shareMsg.message, shareMsg.to, "", shareMsg.excludeIds, null, "", "", cb);
        }
        else
        {
            Log.Error("FACEBOOK: ShareMsg is null");
        }
    }
    // --------------------------------
    public void GetFriendDataById(FacebookDelegate callback, String id)
    // --------------------------------
    {
        StartCoroutine(GetFriendDataByIdCoroutine(callback, id));
    }
    // --------------------------------
    private IEnumerator GetFriendDataByIdCoroutine(FacebookDelegate callback, String id)
    // --------------------------------
    {
        yield return StartCoroutine(LoginUserCoroutine());

        Log.Debug("FACEBOOK: Getting App Friend by Id");

        long uid;
        // Parsing into a long means only a numeric value is placed in the query below. An id that
        // fails to parse ends the coroutine without calling callback.
        if (!long.TryParse(id, out uid))
        {
            Log.Error("FACEBOOK: Invalid friend id");
            yield break;
        }

        // Plus signs stand for spaces in this URL-encoded FQL query.
        string QUERY = "SELECT+uid,first_name,name,pic_small+FROM+user+WHERE+uid=" + uid;
        FB.API("/fql?q=" + QUERY, HttpMethod.GET, callback);
    }

    // --------------------------------
    public void PublishScreenshot(string message, FacebookDelegate callback = null)
    // --------------------------------
    {
        StartCoroutine(PublishScreenshotCoroutine(message, callback));
    }
    // --------------------------------
    public IEnumerator PublishScreenshotCoroutine(string message, FacebookDelegate callback)
    // --------------------------------
    {
        yield return StartCoroutine(LoginUserCoroutine());

        // ReadPixels must run after rendering has finished, so the capture waits for the end of
        // the frame.
        yield return new WaitForEndOfFrame();

        int width = Screen.width;
        int height = Screen.height;
        // The texture is screen-sized RGB24 with no alpha channel and no mipmaps, matching the
        // full-screen rectangle read next.
        var tex = new Texture2D(width, height, TextureFormat.RGB24, false);
        tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
        tex.Apply();
        byte[] screenshot = tex.EncodeToPNG();

        var wwwForm = new WWWForm();
        // The PNG bytes and the message are sent as multipart form fields to the photos endpoint.
        wwwForm.AddBinaryData("image", screenshot, "InteractiveConsole.png");
        wwwForm.AddField("message", message);

        FB.API("me/photos", HttpMethod.POST, callback, wwwForm);
    }
    // --------------------------------
    public void RequestAppFriends()
    // --------------------------------
    {
        Log.Debug("FACEBOOK: Getting App Friends, appId=" + FB.AppId);

        // Selects friends who also use the app, with their names and small picture URL.
        string QUERY = "SELECT+uid,first_name,name,pic_small+FROM+user+WHERE+is_app_user=1+AND+uid+IN+(SELECT+uid2+FROM+friend+WHERE+uid1=me())";
        FB.API("/fql?q=" + QUERY, HttpMethod.GET, delegate (FBResult fbResult)
        {
            if (fbResult.Error != null)
            {
                FbDebug.Error(fbResult.Error);
                return;
            }

            String friends = String.Empty;
            var data = FacebookUtils.DeserializeData(fbResult.Text);
            foreach (var entry in data)
            {
                FacebookFriend friend = new FacebookFriend();
                friend.fbId = entry["uid"].ToString();
                friend.firstName = entry["first_name"].ToString();
                friend.name = entry["name"].ToString();
                friend.smallPicUrl = entry["pic_small"].ToString();
                // Each friend is stored under its id. A fresh object replaces any existing entry,
                // so a picture cached earlier for that id is dropped.
                facebookProfile.appFriends[friend.fbId] = friend;
                friends += entry["first_name"].ToString() + ", ";
            }
            // The log text is built from the first names joined with commas.
            Log.Debug("FACEBOOK: " + friends + "are playing this App.");
        });
    }
    // --------------------------------
    public void ShareObject(FacebookShareMessage obj, FacebookDelegate callback = null)
    // --------------------------------
    {
        StartCoroutine(ShareObjectCoroutine(obj, callback));
    }
    // --------------------------------
    public IEnumerator ShareObjectCoroutine(FacebookShareMessage obj, FacebookDelegate callback)
    // --------------------------------
    {
        
        yield return StartCoroutine(LoginUserCoroutine());

        // Every field of the posted object is fixed; nothing from the message argument goes into
        // this form.
        var form = new Dictionary<string, string>();
        form["type"] = "protecttheprincess:trophy_silver";
        form["image"] = "http://png-3.findicons.com/files/icons/2431/business_clean/128/trophy.png";
        form["title"] = "Trophy Silver";
        form["description"] = "";

        Log.Debug("Sharing Trophy Silver");
        
        FB.API("me/objects/protecttheprincess:trophy_silver", HttpMethod.POST, callback, form);
    }

    /// <summary>
    /// Shared cache that the request methods fill and FacebookProfile's getters read.
    /// </summary>
    public FacebookProfile facebookProfile = new FacebookProfile();
}
