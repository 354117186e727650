/*
 * Builds the two OAuth-signed login calls and turns every backend answer into a BaseResponse.
 * RequestTokenRequest and LoginRequest both go through AuthRequest, which posts to
 * AppConfig.tdServer, decorates the request and, when the answer arrives, runs
 * ParseNetworkResponse. ParseNetworkResponse uses ParseError for failure reasons and the
 * reflective Fill for response fields. requestCount is the only shared state and is used by
 * AddUniqueRequestId.
 */
using System;
using System.Reflection;
using LitJson;

/// <summary>
/// The backend's login calls, the common request decoration and the parsing of every answer
/// into a BaseResponse: error codes, the session, the user profile and the server clock.
/// </summary>
public static partial class ServerUtilities
{
    /// <summary>
    /// Counts calls to AddUniqueRequestId over the whole process; it is never reset, so ids keep
    /// rising across sessions.
    /// </summary>
    static int requestCount;

    public static NetworkQueue.Request RequestTokenRequest(Action<RequestTokenResponse> cb)
    {
        // With no signed-in user, both user fields are passed as null.
        Mobage.User user = Mobage.Auth.currentUser;
        return AuthRequest("/auth/requestToken", UriUtility.QueryString(
            "mobageUserId", user != null ? user.uid : null,
            "nickname", user != null ? user.nickname : null), null, null, null, cb);
    }

    /// <summary>
    /// The request token pair comes from an earlier RequestTokenRequest answer; the token goes both
    /// into the body and, with the verifier, into the OAuth signature.
    /// </summary>
    public static NetworkQueue.Request LoginRequest(Session session, string requestToken, string requestTokenSecret, string verifier, Action<LoginResponse> cb)
    {
        Mobage.User user = Mobage.Auth.currentUser;
        return AuthRequest("/auth/login", UriUtility.QueryString(
            "session", session.id,
            "requestToken", requestToken,
            "verifier", verifier,
            "mobageUserId", user != null ? user.uid : null,
            "nickname", user != null ? user.nickname : null), requestToken, requestTokenSecret, verifier, cb);
    }

    static NetworkQueue.Request AuthRequest<T>(string endpoint, string body, string token, string tokenSecret, string verifier, Action<T> cb) where T : BaseResponse, new()
    {
        NetworkQueue.Request request = new NetworkQueue.Request(AppConfig.tdServer + endpoint, "POST");
        request.body = body;
        request.requestType = SessionManager.RequestType.CallerHandleError;
        request.OAuth(AppConfig.oauthKey, AppConfig.oauthKeySecret, token, tokenSecret, verifier);
        AddCommonHeadersToRequest(request);
        AddUserVersion(request);
        // Every answer, a transport failure included, reaches ParseNetworkResponse, so cb also
        // sees COMMUNICATION errors in response.error.
        request.Callback(res =>
        {
            T response = new T();
            ParseNetworkResponse(res, response, json =>
            {
                // Maintenance and a required update stop the login at their popup.
                Error error = response.error;
                if (error != null && error.code == Error.Code.MAINTENANCE)
                {
                    // The as casts match the payloads ParseError builds for these two codes; the
                    // popup gets null if the payload has another type.
                    PopupManager.ShowPopup(StandardPopupDataModel.Maintenance(error.payload as string));
                }
                else if (error != null && error.code == Error.Code.BINARY_UPDATE_REQUIRED)
                {
                    PopupManager.ShowPopup(StandardPopupDataModel.BinaryUpdateRequired(error.payload as StandardPopupDataModel.BinaryUpdateRequiredConfig));
                }
                else
                {
                    cb(response);
                }
            });
        });
        return request;
    }

    /// <summary>
    /// A transport failure or an unreadable body is COMMUNICATION; {"success":false,"reason":...}
    /// becomes the error. Otherwise the answer's keys fill the response's fields of the same name,
    /// "user" is merged into the profile and "ts" sets the server clock before cb gets the JSON.
    /// </summary>
    public static void ParseNetworkResponse(NetworkQueue.Response res, BaseResponse into, Action<JsonData> cb)
    {
        JsonData json = null;
        string failure = res.error;
        if (failure == null)
        {
            try
            {
                // A throw from the JSON reader becomes a COMMUNICATION failure that carries its
                // message.
                json = JsonMapper.ToObject(res.bodyString);
            }
            catch (Exception e)
            {
                failure = "Unreadable answer: " + e.Message;
            }
            // A top-level array, scalar or null is refused as well, because the key lookups below
            // need an object.
            if (failure == null && (json == null || !json.IsObject))
            {
                failure = "Unreadable answer";
            }
        }
        if (failure != null)
        {
            into.error = new Error { code = Error.Code.COMMUNICATION, description = failure };
            // Callers get a null JSON here and must look at into.error instead.
            cb(null);
            return;
        }
        if (json.ContainsAndNotNull("ts"))
        {
            // This is read even when success is false, so failed answers still update the server
            // clock.
            TimeUtility.ServerTs = json["ts"].GetLong();
        }
        Fill(into, json);
        // A missing "success" key counts as success; the error is set after Fill, so the parsed
        // reason is what the callback sees.
        if (json.Contains("success") && !json["success"].GetBoolean())
        {
            into.error = ParseError(json["reason"]);
        }
        if (json.ContainsAndNotNull("user"))
        {
            // The profile merge is started before cb, with an empty completion callback.
            Singleton<UserProfileManager>.instance.UpdateUserProfile(json["user"], () => { });
        }
        cb(json);
    }

    static Error ParseError(JsonData reason)
    {
        // Starts as UNKNOWN, so a missing reason object or an unrecognised code string still
        // yields an error.
        Error error = new Error { code = Error.Code.UNKNOWN };
        if (reason == null || !reason.IsObject)
        {
            return error;
        }
        Error.Code code;
        if (reason.ContainsAndNotNull("code") && Enum.TryParse(reason["code"].GetString(), out code))
        {
            error.code = code;
        }
        error.description = reason.ContainsAndNotNull("message") ? reason["message"].GetString() : null;
        // Example: {"code":"MAINTENANCE","message":"Back soon"} gives payload "Back soon", which
        // AuthRequest passes to the maintenance popup; BINARY_UPDATE_REQUIRED wraps the message in
        // a config instead, and both ignore any "payload" key.
        if (error.code == Error.Code.MAINTENANCE)
        {
            error.payload = error.description;
        }
        else if (error.code == Error.Code.BINARY_UPDATE_REQUIRED)
        {
            error.payload = new StandardPopupDataModel.BinaryUpdateRequiredConfig { message = error.description };
        }
        else if (reason.ContainsAndNotNull("payload"))
        {
            error.payload = reason["payload"].GetString();
        }
        return error;
    }

    // Public fields of plain types take the value of the key of the same name; a Session field
    // takes the "session" object.
    static void Fill(object target, JsonData json)
    {
        // Only public instance fields are visited, so properties and private fields of the
        // response are left alone.
        foreach (FieldInfo field in target.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            // Missing and null keys are skipped, so those fields keep their initial values.
            if (!json.ContainsAndNotNull(field.Name))
            {
                continue;
            }
            JsonData value = json[field.Name];
            Type type = field.FieldType;
            if (type == typeof(Session) && value.IsObject)
            {
                // A fresh Session is filled recursively from the nested object and replaces any
                // previous one.
                Session session = new Session();
                Fill(session, value);
                field.SetValue(target, session);
            }
            else if (value.IsObject || value.IsArray)
            {
                // Other objects and arrays, lists included, are not mapped; neither are field
                // types outside the chain below.
                continue;
            }
            else if (type == typeof(string)) field.SetValue(target, value.GetString());
            else if (type == typeof(int)) field.SetValue(target, value.GetInt());
            else if (type == typeof(long)) field.SetValue(target, value.GetLong());
            else if (type == typeof(float)) field.SetValue(target, value.GetFloat());
            else if (type == typeof(bool)) field.SetValue(target, value.GetBoolean());
        }
    }

    public static void AddCommonHeadersToRequest(NetworkQueue.Request request)
    {
        request.headers["Accept"] = "application/json";
    }

    public static void AddSessionToRequest(Session session, NetworkQueue.Request request)
    {
        request.headers["X-Session"] = session.id;
    }

    public static void AddUniqueRequestId(Session session, NetworkQueue.Request request)
    {
        // Example: session "s1" gets "s1-1", then "s1-2" on the next call.
        request.headers["X-Request-Id"] = session.id + "-" + (++requestCount);
    }

    public static void AddUserVersion(NetworkQueue.Request request)
    {
        request.headers["X-Client-Version"] = AppConfig.clientVersion;
    }
}
