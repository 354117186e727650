// Stand-in for the Facebook SDK's FB: logged out until Login; then, across starts until Logout as the
// SDK keeps its session, the local account of IFacebook.StandInAccount, with Graph answers (the user, pictures, FQL friend rows, posts), feed
// posts and app requests built from it and its friends.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Facebook;
using Facebook.MiniJSON;
using IFacebook;
using UnityEngine;

public static class FB
{
    static long lastId = DateTime.UtcNow.Ticks / 10000;

    public static bool IsLoggedIn
    {
        get { return StandInAccount.LoggedIn; }
    }

    public static string UserId
    {
        get { return IsLoggedIn ? StandInAccount.UserId : string.Empty; }
    }

    /// <summary>
    /// AppId always stays empty in this stub, while the SDK sets it during Init.
    /// </summary>
    public static string AppId { get; private set; } = string.Empty;

    /// <summary>
    /// This stub calls onInitComplete at once and ignores onHideUnity and authResponse, unlike the
    /// SDK, which sets itself up first.
    /// </summary>
    public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity = null, string authResponse = null)
    {
        if (onInitComplete != null)
        {
            onInitComplete();
        }
    }

    /// <summary>
    /// Login here succeeds at once with no dialog and ignores scope, unlike the SDK, which asks the
    /// user for those permissions.
    /// </summary>
    public static void Login(string scope = "", FacebookDelegate callback = null)
    {
        StandInAccount.LoggedIn = true;
        Answer(callback, new Dictionary<string, object> { { "is_logged_in", true }, { "user_id", UserId } });
    }

    public static void Logout()
    {
        StandInAccount.LoggedIn = false;
    }

    public static void API(string query, HttpMethod method, FacebookDelegate callback = null, Dictionary<string, string> formData = null)
    {
        FBResult result = Graph(query, method);
        if (callback != null)
        {
            callback(result);
        }
    }

    /// <summary>
    /// The form is dropped in this stub, while the SDK sends it with the request.
    /// </summary>
    public static void API(string query, HttpMethod method, FacebookDelegate callback, WWWForm formData)
    {
        API(query, method, callback);
    }

    /// <summary>
    /// The link and picture arguments are ignored and no dialog is shown, unlike the SDK's feed
    /// dialog.
    /// </summary>
    public static void Feed(string toId = "", string link = "", string linkName = "", string linkCaption = "", string linkDescription = "",
        string picture = "", string mediaSource = "", string actionName = "", string actionLink = "", string reference = "",
        Dictionary<string, string[]> properties = null, FacebookDelegate callback = null)
    {
        if (!IsLoggedIn)
        {
            Fail(callback, "Not logged in");
            return;
        }
        Answer(callback, new Dictionary<string, object> { { "id", UserId + "_" + NextId() } });
    }

    // Without given recipients the request goes to every friend not excluded; with nobody to send
    // to, the dialog is cancelled.
    public static void AppRequest(string message, string[] to = null, string filters = "", string[] excludeIds = null,
        int? maxRecipients = null, string data = "", string title = "", FacebookDelegate callback = null)
    {
        if (!IsLoggedIn)
        {
            Fail(callback, "Not logged in");
            return;
        }
        IEnumerable<string> ids = to != null && to.Length > 0 ? to : StandInAccount.Friends.Keys.Except(excludeIds ?? new string[0]);
        List<object> recipients = ids.Take(maxRecipients ?? int.MaxValue).Cast<object>().ToList();
        if (recipients.Count == 0)
        {
            Answer(callback, new Dictionary<string, object> { { "cancelled", true } });
            return;
        }
        Answer(callback, new Dictionary<string, object> { { "request", NextId() }, { "to", recipients } });
    }

    static FBResult Graph(string query, HttpMethod method)
    {
        if (!IsLoggedIn)
        {
            return new FBResult(null, "An active access token must be used to query information about the current user.");
        }
        string[] parts = query.TrimStart('/').Split(new[] { '?' }, 2);
        string[] path = parts[0].Split('/');
        var args = new Dictionary<string, string>();
        foreach (string pair in parts.Length > 1 ? parts[1].Split('&') : new string[0])
        {
            string[] kv = pair.Split(new[] { '=' }, 2);
            args[kv[0]] = kv.Length > 1 ? Uri.UnescapeDataString(kv[1].Replace('+', ' ')) : string.Empty;
        }
        Dictionary<string, object> person = Person(path[0]);
        string value;
        if (method == HttpMethod.POST && person != null && path.Length > 1)
        {
            return new FBResult(Json.Serialize(new Dictionary<string, object> { { "id", NextId() } }));
        }
        if (method == HttpMethod.GET && person != null && path.Length == 1)
        {
            if (args.TryGetValue("fields", out value))
            {
                person = value.Split(',').Where(person.ContainsKey).ToDictionary(k => k, k => person[k]);
            }
            return new FBResult(Json.Serialize(person));
        }
        if (method == HttpMethod.GET && person != null && path.Length == 2 && path[1] == "picture")
        {
            int width, height;
            width = args.TryGetValue("width", out value) && int.TryParse(value, out width) ? width : 50;
            height = args.TryGetValue("height", out value) && int.TryParse(value, out height) ? height : width;
            return new FBResult(string.Empty, null, new Texture2D(width, height));
        }
        if (method == HttpMethod.GET && path[0] == "fql" && args.TryGetValue("q", out value))
        {
            IEnumerable<string> ids = value.Contains("is_app_user") ? StandInAccount.Friends.Keys
                : new[] { Regex.Match(value, @"\buid\s*=\s*(\w+)").Groups[1].Value };
            List<object> rows = ids.Select(Person).Where(p => p != null).Select(p => (object)new Dictionary<string, object>
            {
                { "uid", p["id"] }, { "first_name", p["first_name"] }, { "name", p["name"] }, { "pic_small", p["id"] + "/picture?type=small" }
            }).ToList();
            return new FBResult(Json.Serialize(new Dictionary<string, object> { { "data", rows } }));
        }
        return new FBResult(null, "Unsupported Graph request: " + method + " " + query);
    }

    // "me", the user's own id or a friend's id; null for anyone else.
    static Dictionary<string, object> Person(string id)
    {
        string name;
        if (id == "me" || id == UserId)
        {
            id = UserId;
            name = StandInAccount.UserName;
        }
        else if (!StandInAccount.Friends.TryGetValue(id, out name))
        {
            return null;
        }
        return new Dictionary<string, object> { { "id", id }, { "name", name }, { "first_name", name.Split(' ')[0] } };
    }

    static string NextId()
    {
        return (++lastId).ToString();
    }

    static void Answer(FacebookDelegate callback, Dictionary<string, object> json)
    {
        if (callback != null)
        {
            callback(new FBResult(Json.Serialize(json)));
        }
    }

    static void Fail(FacebookDelegate callback, string error)
    {
        if (callback != null)
        {
            callback(new FBResult(null, error));
        }
    }
}
