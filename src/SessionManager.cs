/*
 * Runs the game's sign-in sequence against the game backend, then funnels the gameplay calls
 * defined here through a single queue. Connect drives ConnectCoroutine through five stages in
 * order: a platform login, a temporary token, an optional data model download, a verifier and the
 * final login. Any failure is recorded in the shared connectionError flag, and a retry popup is
 * offered. Each public request method builds a signed request with BaseRequest and hands it to
 * QueueRequest, which keeps at most one of them in flight. BaseRequest's response handler deals
 * with server error codes and calls ProcessNextRequest to send the next waiting request.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using LitJson;
using UnityEngine;
using Vellarix.Helper;
using System.Linq;
using Debug = UnityEngine.Debug;
using UnityEngine.SceneManagement;


/// <summary>
/// Other managers are reached through Singleton&lt;T&gt;.instance, and this class starts its own
/// coroutines with StartCoroutine, which its base type provides.
/// </summary>
public class SessionManager : Singleton<SessionManager>
{
    /// <summary>
    /// Passed to ConnectionEvent subscribers. ConnectCoroutine moves the state from Connecting to
    /// Connected only once the login response and the profile update have both arrived.
    /// </summary>
    public enum ConnectedState
    {
        Offline,
        Connecting,
        Connected,
        Tutorial
    }

    /// <summary>
    /// Chooses how BaseRequest reacts to a COMMUNICATION error. FatalOnError shows a retry popup
    /// and resends the same request. NonFatalOnError shows a popup and passes the error response to
    /// the callback after it is dismissed. CallerHandleError passes the error response to the
    /// callback at once. For FatalOnError requests the endpoint callback is therefore reached only
    /// on success.
    /// </summary>
    public enum RequestType
    {
        CallerHandleError,
        FatalOnError,
        NonFatalOnError
    }

    /// <summary>
    /// Raised through ConnectionEvent only when SetConnectedState actually changes the value.
    /// </summary>
    public delegate void ConnectionCallback(ConnectedState connectedState);
    public event ConnectionCallback ConnectionEvent;

    /// <summary>
    /// Signature of the per-endpoint handlers given to BaseRequest. The JSON argument is null when
    /// the handler is called from the COMMUNICATION error paths.
    /// </summary>
    private delegate void IntermediateCallback(ServerUtilities.BaseResponse response, JsonData json);

    /// <summary>
    /// Shared failure flag for the connect flow and data model downloads. Connect clears it, and
    /// the token, verifier, login and download failures set it. A download failure started from
    /// BaseRequest also sets it, and it then stays set until the next Connect.
    /// </summary>
    bool connectionError = false;

    /// <summary>
    /// The one request this class has handed to NetworkQueue and not yet finished; null means the
    /// next QueueRequest sends immediately. RetryCurrentRequest reads it, so it must still point at
    /// the failed request when a retry is scheduled.
    /// </summary>
    NetworkQueue.Request currentRequest = null;
    /// <summary>
    /// Requests waiting behind currentRequest. ProcessNextRequest sends them in FIFO order.
    /// </summary>
    Queue<NetworkQueue.Request> requestQueue = new Queue<NetworkQueue.Request>();
    /// <summary>
    /// Session from the token response, replaced whenever the server answers OLD_DATA_MODEL. Its
    /// data model hash, version and URL drive the download, and QueueRequest adds session headers
    /// only once it is set.
    /// </summary>
    ServerUtilities.Session tdSession = null;

    // handles the case of the technical staff uploading a new mobage zip on a player upgrade
    public bool isUpgradingAccount = false;

    public ConnectedState connectedState {
        get { return _connectedState; } }
    /// <summary>
    /// Starts as Connecting, so the first Connect's SetConnectedState(Connecting) raises no event;
    /// only the later change to Connected does.
    /// </summary>
    ConnectedState _connectedState = ConnectedState.Connecting;

    /// <summary>
    /// A call with the current value is ignored, so subscribers see each transition once. Example:
    /// from Connected, a retrying Connect raises Connecting, and the finished coroutine raises
    /// Connected again.
    /// </summary>
    void SetConnectedState(ConnectedState connectedState) {
        if (connectedState == _connectedState) return;
        _connectedState = connectedState;
        if (ConnectionEvent != null) {
            ConnectionEvent(connectedState);
        }
    }

    /// <summary>
    /// Entry point for the first connection; it runs Connect with no completion callback.
    /// </summary>
    public void Init() {
        Connect();
    }

    // Connect has to be called after first connection in order to obtain a new token and dataModel
    private void Connect(System.Action cb = null) {
        SetConnectedState(ConnectedState.Connecting);
        // Cleared before the coroutine starts, so a failure left by an earlier attempt does not
        // stop the new attempt at its first check.
        connectionError = false;

        // Runs when the coroutine ends, either by success or by an early yield break. On failure
        // the popup's button starts a whole new Connect with the same cb, so cb runs only after
        // some attempt succeeds.
        ExecuteAfterCoroutine(ConnectCoroutine(), () => {
            if (connectionError) {
                PopupManager.ShowPopup(StandardPopupDataModel.noLocalizedOk(
                    "Connection Error!",
                    "Connection Error. Try Again !",
                    () => Connect(cb)));
            } else if (cb != null) {
                cb();
            }
        });
    }

    /// <summary>
    /// Runs the login stages in order, each waiting frame by frame on a flag set by an async
    /// callback. Any stage that sets connectionError ends the coroutine before Connected is set.
    /// The token response supplies tdSession, which the data model check and the login both need,
    /// so that stage must come first.
    /// </summary>
    IEnumerator ConnectCoroutine() {
        Stopwatch stopwatch = Stopwatch.StartNew();

        // first: logging in to Mobage
        yield return StartCoroutine(WaitForMobageLogin());

        Log.Info(" SessionManager.ConnectCoroutine MobageLogin");
        
        if (connectionError) {
            yield break;
        }
        

        // second: asking for a temporal token to TD backend
        Log.Info("SessionManager.RequestTemporalToken");
        
        // requestDone is reused as the wait flag for every stage below and reset to false before
        // each one.
        bool requestDone = false;
        string tdRequestToken = null;
        string tdRequestTokenSecret = null;
        stopwatch = Stopwatch.StartNew();
        TestTimeUtility.AddLoginRequest("START", "SessionManager: RequestTokenRequest");

        // Handed straight to NetworkQueue rather than through QueueRequest. It neither waits
        // behind the queued gameplay requests nor occupies currentRequest, and QueueRequest's
        // header step is not applied to it.
        Singleton<NetworkQueue>.instance.Enqueue(
            ServerUtilities.RequestTokenRequest(
                (ServerUtilities.RequestTokenResponse response) =>
                {
                    TestTimeUtility.AddLoginRequest("READY", "SessionManager: RequestTokenRequest");
                    // Both branches set requestDone, so the wait loop always ends; failure is
                    // signalled only through connectionError.
                    if (response.error != null)
                    {
                        Log.Error("ServerUtilities.RequestToken failed: " + response.error.description);
                        connectionError = true;
                        requestDone = true;
                    }
                    else
                    {
                        // tdSession is first assigned here, before any later stage of this
                        // coroutine reads it.
                        tdSession = response.session;
                        tdRequestToken = response.requestToken;
                        tdRequestTokenSecret = response.requestTokenSecret;
                        requestDone = true;
                    }
                }));

        // yield return 0 resumes on the next frame, so this polls once per frame with no timeout.
        while (!requestDone)
        {
            yield return 0;
        }

        if (connectionError)
        {
            yield break;
        }
        Log.Info("SessionManager.RequestTemporalTokenDone");


        // second and a half, Update DataModel file
        if (Singleton<InitializationManager>.instance.dataModelHash != tdSession.dataModelHash ||
           Singleton<InitializationManager>.instance.dataModelVersion != tdSession.dataModelVersion)
        {
            // A mismatch in either the hash or the version triggers a download.
            // UpdateDataModelFile calls back on both success and failure, so the connectionError
            // check after the wait decides which happened.
            requestDone = false;
            UpdateDataModelFile(() => requestDone = true);
            while (!requestDone)
            {
                yield return 0;
            }
            if (connectionError)
            {
                yield break;
            }
        }

        // third: asking for a mobage verifier
        Log.Info("SessionManager.AuthorizeToken");
        // Stays null when AppConfig.skipMobageLogin is set, and the login request is then sent
        // with a null verifier.
        string mobageVerifier = null;

        requestDone = false;
        if (!AppConfig.skipMobageLogin)
        {
            TestTimeUtility.AddLoginRequest("START", "SessionManager: authorizeToken");
            Mobage.Auth.authorizeToken(
				tdRequestToken,
				(Mobage.SimpleAPIStatus status, Mobage.Error error, string verifier) =>
				{
					// Any error from authorizeToken fails the whole attempt. The only recovery is
					// the popup shown by Connect.
					if (error != null)
					{
						connectionError = true;
						requestDone = true;
					}
					else
					{
						mobageVerifier = verifier;
						requestDone = true;
					}
				});
            while (!requestDone)
            {
                yield return 0;
            }
            TestTimeUtility.AddLoginRequest("READY", "SessionManager: authorizeToken");
        }


        if (connectionError)
        {
            yield break;
        }
        Log.Info("SessionManager.AuthorizeTokenDone");


        // fourth: initiating the login (create user if not present)
        Log.Info("SessionManager.Login");
        // A profile already held gets its level back to 0 before the login's profile is merged in,
        // since a profile answer never lowers it: after a log out that profile is the next
        // player's. The queue sends one request at a time, so the last session's answers, its
        // achievement save among them, have all come in before the token's.
        if (Singleton<UserProfileManager>.instance.userProfile != null)
        {
            Singleton<UserProfileManager>.instance.userProfile.level = 0;
        }
        requestDone = false;

        // The login stage waits for two things: the login response (requestDone) and the next
        // UserProfileManager.Updated event (userProfileUpdated). The handler is subscribed before
        // the request is sent, so an update raised before the response callback runs is not
        // missed.
        bool userProfileUpdated = false;
        UserProfileManager.UpdatedCallback userProfileUpdatedHandler = null;
        // Declared before it is assigned so the lambda can remove itself. It runs once,
        // re-initialises the three tutorial state holders and calls updateUserMobacoins on the
        // profile.
        userProfileUpdatedHandler = (newUserProfile) =>
        {
            userProfileUpdated = true;
            Singleton<UserProfileManager>.instance.Updated -= userProfileUpdatedHandler;
            TutorialState.Init();
            PostTutorialState.Init();
            GachaPostTutorialState.Init();
            Singleton<UserProfileManager>.instance.userProfile.updateUserMobacoins();
        };
        Singleton<UserProfileManager>.instance.Updated += userProfileUpdatedHandler;
        // Self-referencing like the handler above, so an OLD_DATA_MODEL answer can download the
        // new data model and resend the same login with the session that came with that answer.
        System.Action loginAction = null;
        loginAction = () =>
        {
            Singleton<NetworkQueue>.instance.Enqueue(
                ServerUtilities.LoginRequest(
                    tdSession, tdRequestToken, tdRequestTokenSecret, mobageVerifier,
                    (ServerUtilities.LoginResponse response) =>
                    {
                        if (response.error != null)
                        {
                            // OLD_DATA_MODEL during login is recovered rather than failed. The new
                            // session replaces tdSession, and after the download loginAction runs
                            // again. If the download fails, the wait ends with connectionError
                            // set.
                            if (response.error.code == ServerUtilities.Error.Code.OLD_DATA_MODEL)
                            {
                                tdSession = response.session;

                                UpdateDataModelFile(() =>
                                {
                                    if (!connectionError)
                                    {
                                        loginAction();
                                    }
                                    else
                                    {
										requestDone = true;
										// userProfileUpdated is forced true on the failure paths
										// because the loop below needs both flags before it can
										// end.
										userProfileUpdated = true;
                                    }
                                });
                            }
                            else
                            {
                                Log.Error("ServerUtilities.Login failed:" + response.error.description);
                                connectionError = true;
								userProfileUpdated = true;
								requestDone = true;
                            }
                        }
                        else
                        {
                            requestDone = true;
                        }
                    }));
        };
        TestTimeUtility.AddLoginRequest("START", "SessionManager: LoginRequest");
        loginAction();
        // Example: the response arrives in frame 10 and the profile update in frame 12; the loop
        // exits in frame 12.
        while (!requestDone || !userProfileUpdated)
        {
            yield return 0;
        }
        TestTimeUtility.AddLoginRequest("READY", "SessionManager: LoginRequest");
        if (connectionError)
        {
            yield break;
        }
        Log.Info("SessionManager.LoginDone");

        // Reached only when every stage succeeded. It raises ConnectionEvent(Connected) if the
        // state was Connecting.
        SetConnectedState(ConnectedState.Connected);

    }

    /// <summary>
    /// Re-establishes the platform session and returns only once MobageHelper reports LoggedIn. An
    /// error goes through a retry popup and a nested call of this method. A cancel leaves this
    /// coroutine waiting for LoggedIn. It never sets connectionError.
    /// </summary>
    public IEnumerator WaitForMobageLogin()
    {
        Log.Info("SessionManager.MobageLogin");

        if (isUpgradingAccount)
        {
            // make sure local DataStore is not mixed up with the remote account of the newly uploaded build
            yield return new WaitForSeconds(1f);
            // Cleared after the one-second wait, so only the first login after an upgrade pays the
            // delay.
            isUpgradingAccount = false;
        }

        bool loginDone = false;
        bool loginRetry = false;
        MobageHelper.Instance.ReestablishSession(status => {
            Log.Info("=====>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>    SessionManager.MobageLogin: status: " + status);
            switch (status) {
                case Mobage.CancelableAPIStatus.CancelableAPIStatusOK:
                    break;
                case Mobage.CancelableAPIStatus.CancelableAPIStatusError:
                    loginRetry = true;
                    break;
                case Mobage.CancelableAPIStatus.CancelableAPIStatusCancel:
                    // hide loading indicator
                    LoadingPopupManager.ClearLoadingPopup(LoadingPopupManager.lastId);
                    // go back to login screen
                    SceneTransitionManager.PushToScene(SceneRegistry.Scene.LoginScene);
                    break;
            }

            // Set after the switch for every status, including ones not listed there, so the wait
            // below ends whatever ReestablishSession reports.
            loginDone = true;
        });

        while (!loginDone) {
            yield return 0;
        }
        Log.Info("=====>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>    SessionManager.MobageLogin: loginDone : true ");

        // After the player dismisses the popup, the whole method runs again nested, including the
        // upgrade-delay check. When the nested run returns, this run still continues to the
        // LoggedIn wait, which the nested run has already waited for.
        if (loginRetry) {

            bool showingRetryDialog = true;
            PopupManager.ShowPopup(StandardPopupDataModel.noLocalizedOk(
                "Connection Error!",
                "Connection Error. Try Again !", () => { showingRetryDialog = false; }));
            while (showingRetryDialog) {
                yield return 0;
            }
            yield return StartCoroutine(WaitForMobageLogin());
        }
        Log.Info("=====>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>    SessionManager.MobageLogin: loginRetry : false ");

        // Polls once per frame with no timeout. After a cancel, the coroutine sits here until
        // LoggedIn becomes true by some other path.
        while (!MobageHelper.Instance.LoggedIn) {
            yield return 0;
        }
        Log.Info("=====>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>    SessionManager.MobageLogin: MobageHelper.Instance.LoggedIn : true !!!!  ");
        Log.Info("SessionManager.MobageLoginDone");

    }

    /// <summary>
    /// Downloads from tdSession.dataModelUrl. On success it runs
    /// InitializationManager.DataModelConnect as a coroutine before action; on failure it calls
    /// action at once. action runs in both outcomes, so callers read connectionError to tell them
    /// apart.
    /// </summary>
    private void UpdateDataModelFile(System.Action action)
    {
        Log.Info("SessionManager.UpdateDataModelFile");
        DownloadDataModelFile(tdSession.dataModelUrl, () => {
            if (!connectionError)
            {
                Log.Info("SessionManager.UpdateDataModelFileDone");
                ExecuteAfterCoroutine(Singleton<InitializationManager>.instance.DataModelConnect(), action);
            }
            else
            {
                action();
            }
        });
    }

    /// <summary>
    /// Retries a failed download by passing the same callback back to DownloadThriftDynamic, making
    /// at most AppConfig.networkRetries + 1 attempts. Example with networkRetries 2: the first
    /// failure leaves retries at 1 and logs 2 more; the second leaves 0 and logs 1; the third gives
    /// -1, sets connectionError and calls action.
    /// </summary>
    void DownloadDataModelFile(string url, System.Action action)
    {
        Log.Info("SessionManager.DownloadDataModelFile");
        int retries = AppConfig.networkRetries;
        System.Action<string> cb = null;
        // Declared before assignment so the callback can hand itself to the next attempt. action
        // runs only after the final outcome, never between attempts.
        cb = (error) =>
        {
            if (error != null)
            {
                if (--retries >= 0)
                {
                    Log.Warning("DownloadDataModelFile failed, will retry {0} more times. Error: {1}", retries + 1, error);
                    Singleton<DataModelFile>.instance.DownloadThriftDynamic(url, cb);
                    return;
                }
                else
                {
                    Log.Error("DownloadDataModelFile failed: " + error);
                    connectionError = true;
                }
            }
            else
            {
                Log.Info("SessionManager.DownloadDataModelFileDone");
            }
            action();
        };
        Singleton<DataModelFile>.instance.DownloadThriftDynamic(url, cb);
    }

    /// <summary>
    /// Shorthand for the full overload with isUsingNotificationServer set to false.
    /// </summary>
    NetworkQueue.Request BaseRequest<ResponseType>(string requestMethod, string endpoint, string body,float showLoadingPopupDelay, RequestType requestType, IntermediateCallback cb) where ResponseType : ServerUtilities.BaseResponse, new()
    {
        return BaseRequest<ResponseType>(requestMethod, endpoint, body, showLoadingPopupDelay, requestType, false, cb);
    }



    /// <summary>
    /// Builds a request to AppConfig.tdServer plus endpoint and attaches the handler that drives
    /// the queue; the request is not sent here. On success the endpoint callback runs before
    /// ProcessNextRequest. A callback that queues a new request therefore sees currentRequest still
    /// set, and its request waits behind any already queued.
    /// </summary>
    NetworkQueue.Request BaseRequest<ResponseType>(string requestMethod, string endpoint, string body, float showLoadingPopupDelay, RequestType requestType, bool isUsingNotificationServer, IntermediateCallback cb) where ResponseType : ServerUtilities.BaseResponse, new()
    {
        string url = AppConfig.tdServer + endpoint;

        NetworkQueue.Request req = new NetworkQueue.Request(url, requestMethod);

        req.showLoadingPopupDelay = showLoadingPopupDelay;
        req.requestType = requestType;
        req.body = body;
        // Signed with the app key and secret only; the other three arguments are null. Session
        // data is added later, in QueueRequest.
        req.OAuth(AppConfig.oauthKey, AppConfig.oauthKeySecret, null, null, null);
        TestTimeUtility.AddRequest("START", req.url, requestType.ToString());
        req.Callback((NetworkQueue.Response res) =>
        {
            TestTimeUtility.AddRequest("READY", req.url, requestType.ToString());
            // A fresh ResponseType is made per response, which is why the where clause requires
            // new(). ParseNetworkResponse fills it, and the code below branches on response.error.
            ResponseType response = new ResponseType();
            ServerUtilities.ParseNetworkResponse(res, response, (JsonData json) =>
            {
                if (response.error != null)
                {
                    // SESSION_EXPIRED, BINARY_UPDATE_REQUIRED and MAINTENANCE only show a popup.
                    // They call neither cb nor ProcessNextRequest, so currentRequest stays set and
                    // later requests wait in requestQueue.
                    if (response.error.code == ServerUtilities.Error.Code.SESSION_EXPIRED)
                    {
                        PopupManager.ShowPopup(StandardPopupDataModel.SessionError(GoToHome));
                    }
                    else if (response.error.code == ServerUtilities.Error.Code.OLD_DATA_MODEL)
                    {
                        // The server's new session replaces tdSession before the download, so
                        // UpdateDataModelFile fetches from its URL. RetryCurrentRequest runs
                        // whether or not the download succeeded.
                        tdSession = response.session;
                        UpdateDataModelFile(RetryCurrentRequest);
                    }
                    else if (response.error.code == ServerUtilities.Error.Code.BINARY_UPDATE_REQUIRED)
                    {
                        PopupManager.ShowPopup(StandardPopupDataModel.BinaryUpdateRequired((response.error.payload as StandardPopupDataModel.BinaryUpdateRequiredConfig)));
                    }
                    else if (response.error.code == ServerUtilities.Error.Code.MAINTENANCE)
                    {
                        PopupManager.ShowPopup(StandardPopupDataModel.Maintenance(response.error.payload as string));
                    }
                    else if (response.error.code == ServerUtilities.Error.Code.COMMUNICATION)
                    {
                        // With traceNetworkRequests on, the report and log include the request
                        // URL; otherwise they carry only the description and request type.
                        if (AppConfig.traceNetworkRequests)
                        {
                            Reporting.NetworkError(ServerUtilities.Error.Code.COMMUNICATION.ToString(), String.Format("Communication Error on endpoint: {0}, Error: {1}, RequestType: {2}", res.request.url, response.error.description, requestType.ToString()), SceneTransitionManager.CurrentSceneDM._scene.ToString());
							Log.Error ("Communication Error on endpoint: {0}, Error: {1}, RequestType: {2}", res.request.url, response.error.description, requestType.ToString());
                        }
                        else
                        {
                            Reporting.NetworkError(ServerUtilities.Error.Code.COMMUNICATION.ToString(), String.Format("Communication Error: {0}, RequestType: {1}", response.error.description, requestType.ToString()), SceneTransitionManager.CurrentSceneDM._scene.ToString());
							Log.Error ("Communication Error: {0}, RequestType: {1}", response.error.description, requestType.ToString());
                        }

                        // The resend happens only when the popup's button is pressed, and the
                        // queue stays paused until then.
                        if (requestType == RequestType.FatalOnError)
                        {
                            PopupManager.ShowPopup(StandardPopupDataModel.NetworkError(RetryCurrentRequest));
                        }
                        else if (requestType == RequestType.NonFatalOnError)
                        {
                            // Both the callback and the queue advance are deferred until the
                            // popup's button is pressed.
                            PopupManager.ShowPopup(StandardPopupDataModel.NetworkErrorNonFatal(() =>
                            {
                                cb(response, null);
                                ProcessNextRequest();
                            }));
                        }
                        else if (requestType == RequestType.CallerHandleError)
                        {
                            cb(response, null);
                            ProcessNextRequest();
                        }
                        else
                        {
                            Reporting.NetworkError(ServerUtilities.Error.Code.COMMUNICATION.ToString(), "Stopping execution!, you need to define a case for this requestType: " + requestType, SceneTransitionManager.CurrentSceneDM._scene.ToString());
                            Log.Error("Stopping execution!, you need to define a case for this requestType: " + requestType);
                        }
                    }
                    else if (response.error.code != ServerUtilities.Error.Code.OUT_OF_SYNC)
                    {
                        if (AppConfig.traceNetworkRequests)
                        {
                            Reporting.NetworkError("traceNetworkRequests", String.Format("Error on endpoint: {0}, Error: {1}, Msg {2}", res.request.url, response.error.description, response.error.payload), SceneTransitionManager.CurrentSceneDM._scene.ToString());
							Log.Error ("Error on endpoint: {0}, Error: {1}, Msg {2}", res.request.url, response.error.description, response.error.payload);
                        }

						// verboseErrors swaps the out-of-sync popup for one showing the raw error
						// description and payload. Both popups use GoToHome as their action.
						if (AppConfig.verboseErrors)
						{
							string _title = "Debug GameServer Error";

							string _message = "[Debug Description: " + response.error.description + " Payload: " + response.error.payload+"]";
						

							Reporting.NetworkError(_title, _message, SceneTransitionManager.CurrentSceneDM._scene.ToString());
							PopupManager.ShowPopup(StandardPopupDataModel.One(_title, _message, "OK", GoToHome));
						}
						else
						{
							PopupManager.ShowPopup (StandardPopupDataModel.OutOfSync (GoToHome));
						}
                    }
                }
                else
                {
                    // Success path: the endpoint callback gets the parsed object and the JSON,
                    // then the next queued request goes out.
                    cb(response, json);
                    ProcessNextRequest();
                }
            });
        });

        return req;
    }

    /// <summary>
    /// Used as the popup action above. It reports a network error with the localized error_gotohome
    /// and error_implemented texts and logs the message.
    /// </summary>
    void GoToHome()
    {
        String _title = Localization.instance.Get("error_gotohome");
        String _message = Localization.instance.Get("error_implemented");
        Reporting.NetworkError(_title, _message, SceneTransitionManager.CurrentSceneDM._scene.ToString());
		Log.Error(_message);
    }

    /// <summary>
    /// When a session exists, adds common headers, session, unique request id and user version. It
    /// then sends the request at once if nothing is in flight, or parks it. Headers are applied at
    /// queue time, so a request retried after OLD_DATA_MODEL goes through these calls again with
    /// the current tdSession.
    /// </summary>
    void QueueRequest(NetworkQueue.Request request)
    {
        // Until ConnectCoroutine has set tdSession, requests go out with only the signature from
        // BaseRequest.
        if (tdSession != null)
        {
            ServerUtilities.AddCommonHeadersToRequest(request);
            ServerUtilities.AddSessionToRequest(tdSession, request);
            ServerUtilities.AddUniqueRequestId(tdSession, request);
            ServerUtilities.AddUserVersion(request);
        }

        // A null currentRequest means nothing from this class is in flight, so this request
        // becomes current and goes to NetworkQueue now.
        if (currentRequest == null)
        {
            currentRequest = request;
            Singleton<NetworkQueue>.instance.Enqueue(request);
        }
        else
        {
            requestQueue.Enqueue(request);
        }
    }

    /// <summary>
    /// Called only from BaseRequest's handler, after an endpoint callback. An empty queue clears
    /// currentRequest so the next QueueRequest sends directly; otherwise the oldest waiting request
    /// becomes current and is sent.
    /// </summary>
    void ProcessNextRequest()
    {
        if (requestQueue.Count == 0)
        {
            currentRequest = null;
            return;
        }
        currentRequest = requestQueue.Dequeue();
        Singleton<NetworkQueue>.instance.Enqueue(currentRequest);
    }

    /// <summary>
    /// Feeds each waiting request a built failure response carrying code OUT_OF_SYNC, then empties
    /// the queue and clears currentRequest. Only requests in requestQueue receive that response.
    /// Because currentRequest is cleared, the next QueueRequest sends immediately.
    /// </summary>
    public void ClearRequestQueue()
    {
        NetworkQueue.Response errorResponse = new NetworkQueue.Response();
        errorResponse.bodyString = "{\"success\": false, \"reason\": {\"code\": \"OUT_OF_SYNC\", \"message\": \"OutOfSync from SessionManager.ClearRequestQueue\"}}";
        foreach (NetworkQueue.Request request in requestQueue)
        {
            request.callback(errorResponse);
        }
        requestQueue.Clear();
        currentRequest = null;
    }

    /// <summary>
    /// Schedules a resend of currentRequest one second later. Used by the FatalOnError popup and
    /// after an OLD_DATA_MODEL download.
    /// </summary>
    void RetryCurrentRequest()
    {
        StartCoroutine(_retryCurrentRequestCR());
    }

    IEnumerator _retryCurrentRequestCR() {
        yield return new WaitForSeconds(1f);
        // currentRequest is cleared before QueueRequest, so the resent request is sent at once
        // instead of being parked behind itself. Requests that arrived in the meantime stay queued
        // behind it. ResetState is called on the same object before it is queued again.
        NetworkQueue.Request request = currentRequest;
        currentRequest = null;
        request.ResetState();
        QueueRequest(request);
    }

    // utilities  
    public void ConsumeContinueItem(System.Action<ServerUtilities.BaseResponse> cb = null) {
        string url = "/user/consumeContinueItem";
        // Every request in this class passes float.MaxValue as showLoadingPopupDelay.
        NetworkQueue.Request request = this.BaseRequest<ServerUtilities.BaseResponse>("POST", url, null, float.MaxValue, RequestType.FatalOnError, (response, json) => {
            if (cb != null) {
                cb(response);
            }
        });

        QueueRequest(request);
    }

    /// <summary>
    /// Sends spellId as the body. The optional cb is reached only on success.
    /// </summary>
    public void UseSpellItem(string spellId, System.Action<ServerUtilities.BaseResponse> cb = null) {
        string endpoint = "/user/useSpellItem";
        NetworkQueue.Request request = this.BaseRequest<ServerUtilities.BaseResponse>("POST", endpoint,
            UriUtility.QueryString(
            "spellId", spellId
        ), float.MaxValue, RequestType.FatalOnError,
            (response, json) => {
                if (cb != null) {
                    cb(response);
                }
            });

        QueueRequest(request);
    }

    /// <summary>
    /// cb has no null check here, unlike the two methods above, so callers must pass one.
    /// </summary>
    public void SellHero(string heroId, System.Action<ServerUtilities.BaseResponse> cb) {
        string endpoint = "/hero/sell";
        string query = UriUtility.QueryString(
            "heroId", heroId
        );
        NetworkQueue.Request request = this.BaseRequest<ServerUtilities.BaseResponse>("POST", endpoint,
            query, float.MaxValue, RequestType.FatalOnError,
            (response, json) => { cb(response); });
        QueueRequest(request);
    }



    /// <summary>
    /// Sends the quest result. The bool goes out as the string true or false.
    /// </summary>
    public void QuestEnd(string levelId, bool questCompleted, float currentHp, string usedDeckId, int levelXp,
        System.Action<ServerUtilities.QuestEndRequest> cb)
    {
        string endpoint = "/quest/end";
        NetworkQueue.Request request = this.BaseRequest<ServerUtilities.QuestEndRequest>("POST", endpoint,
            UriUtility.QueryString(
                "questId", levelId,
                "questCompleted", questCompleted ? "true" : "false",
                "finalHpPrincess", currentHp,
                "usedDeckId", usedDeckId,
                "levelXp", levelXp
            ), float.MaxValue, RequestType.FatalOnError,
            (response, json) =>
            {
                ServerUtilities.QuestEndRequest er = response as ServerUtilities.QuestEndRequest;
                // On success, copies each showReward entry's item and amount into er.showReward
                // and reads earnedTrophies. Missing keys leave those fields as constructed, and cb
                // receives the same QuestEndRequest object.
                if (er.error == null) {
                    if (json.ContainsAndNotNull("showReward"))
                    {
                        for (int i = 0; i < json["showReward"].Count; i++)
                        {
                            ServerUtilities.EarnRewardsItems item = new ServerUtilities.EarnRewardsItems();
                            item.itemId = json["showReward"][i]["item"].GetString();
                            item.amount = json["showReward"][i]["amount"].GetInt();
                            er.showReward.Add(item);
                        }
                    }
  
                    if (json.ContainsAndNotNull("earnedTrophies"))
                    {
                        er.hasEarnedTrophy = json["earnedTrophies"].GetBoolean();
                    }
  
                    cb(er);
                }
            });

		QueueRequest(request);
    }

    /// <summary>
    /// Reads hero._id and coin from the JSON without presence checks; LitJson's indexer throws on a
    /// missing key. coin is read as a string.
    /// </summary>
    public void GachaFree(System.Action<ServerUtilities.GachaResponse> cb)
    {
        string endpoint = "/gacha/free";
        NetworkQueue.Request request = this.BaseRequest<ServerUtilities.GachaResponse>("POST", endpoint, null, float.MaxValue, RequestType.FatalOnError, (response, json) =>
            {
                ServerUtilities.GachaResponse gr = response as ServerUtilities.GachaResponse;

                gr.cardId = (string)json["hero"]["_id"];
                gr.coin = (string)json["coin"];

                cb(gr);
            });
        QueueRequest(request);
    }

    /// <summary>
    /// NonFatalOnError: after a communication error the handler runs with an error response and
    /// null JSON. The error check keeps cb from running then, while the queue still advances.
    /// </summary>
    public void NextStepTutorial(string step, Action<ServerUtilities.BaseResponse> cb) {
        string endpoint = "/user/nextStepTutorial";
        string body = UriUtility.QueryString(
            "stepState", step
        );
        NetworkQueue.Request request = this.BaseRequest<ServerUtilities.BaseResponse>("POST", endpoint, body, float.MaxValue, RequestType.NonFatalOnError,
            (response, json) => {
                ServerUtilities.BaseResponse resp = response as ServerUtilities.BaseResponse;
                if (resp.error == null) {
                    cb(resp);
                }
            });
        QueueRequest(request);
    }

    /// <summary>
    /// Same shape as NextStepTutorial, against the post-tutorial step endpoint.
    /// </summary>
    public void NextStepPostTutorial(string step, Action<ServerUtilities.BaseResponse> cb) {
        string endpoint = "/user/nextStepPostTutorial";
        string body = UriUtility.QueryString(
            "stepState", step
            );
        NetworkQueue.Request request = this.BaseRequest<ServerUtilities.BaseResponse>("POST", endpoint, body, float.MaxValue, RequestType.NonFatalOnError,
            (response, json) => {
                ServerUtilities.BaseResponse resp = response as ServerUtilities.BaseResponse;
                if (resp.error == null) {
                    cb(resp);
                }
            });
        QueueRequest(request);
    }

    /// <summary>
    /// Same shape again, for the gacha post-tutorial step.
    /// </summary>
    public void GachaNextStepPostTutorial(string step, Action<ServerUtilities.BaseResponse> cb) {
        string endpoint = "/user/gachaNextStepPostTutorial";
        string body = UriUtility.QueryString(
            "stepState", step
            );
        NetworkQueue.Request request = this.BaseRequest<ServerUtilities.BaseResponse>("POST", endpoint, body, float.MaxValue, RequestType.NonFatalOnError,
            (response, json) => {
                ServerUtilities.BaseResponse resp = response as ServerUtilities.BaseResponse;
                if (resp.error == null) {
                    cb(resp);
                }
            });
        QueueRequest(request);
    }

    /// <summary>
    /// Same response reading as GachaFree, against the tutorial gacha endpoint.
    /// </summary>
    public void GachaTutorial(System.Action<ServerUtilities.GachaResponse> cb) {
        string endpoint = "/gacha/tutorial";
        NetworkQueue.Request request = this.BaseRequest<ServerUtilities.GachaResponse>("POST", endpoint, null, float.MaxValue, RequestType.FatalOnError, (response, json) => {
            ServerUtilities.GachaResponse gr = response as ServerUtilities.GachaResponse;

            gr.cardId = (string)json["hero"]["_id"];
            gr.coin = (string)json["coin"];

            cb(gr);
        });
        QueueRequest(request);
    }

    /// <summary>
    /// Sends transactionId and passes the parsed response straight to cb without reading anything
    /// from the JSON.
    /// </summary>
    public void CompleteIAP(string transactionId, Action<ServerUtilities.CompleteIAPResponse> cb) {
        string endpoint = "/bank/completeIAP";
        NetworkQueue.Request request = this.BaseRequest<ServerUtilities.CompleteIAPResponse>("POST", endpoint, UriUtility.QueryString(
            "transactionId", transactionId), float.MaxValue, RequestType.FatalOnError,
            (response, json) => {
                ServerUtilities.CompleteIAPResponse resp = response as ServerUtilities.CompleteIAPResponse;
                cb(resp);
            });

        QueueRequest(request);
    }

    /// <summary>
    /// FatalOnError, so this handler runs only on success and can read cost and hero directly.
    /// </summary>
    public void buyItem(string itemPackId, Action<ServerUtilities.BuyItemResponse> cb) {
        string endpoint = "/buy/item";
        NetworkQueue.Request request = this.BaseRequest<ServerUtilities.BuyItemResponse>("POST", endpoint, UriUtility.QueryString(
            "itemPackId", itemPackId), float.MaxValue, RequestType.FatalOnError,
            (response, json) => {
                ServerUtilities.BuyItemResponse resp = response as ServerUtilities.BuyItemResponse;
                // HACK: server should always return itemId field, even when buying a gem package
                // so we cannot rely on its return value, we put the current packId in that case
                if (json.Contains("hero")) {
                  resp.itemId = (string)json["hero"]["_id"];
                } else {
                  resp.itemId = itemPackId;
                }
                // hack the same apply to cost field
                resp.cost = (int)json["cost"];
                cb(resp);
            });

        QueueRequest(request);
    }
    

    /// <summary>
    /// Flattens the decks into name/value pairs for UriUtility.QueryString. Two decks give deck_0,
    /// the first deck's ids, deck_1, the second deck's ids; an empty list gives an empty args
    /// array.
    /// </summary>
    public void UpdateDecks(List<Deck> decks, System.Action<ServerUtilities.DeckResponse> cb) {
        string deck = "/deck/update";
        object[] args = new object[decks.Count * 2];
        for (int i = 0; i < decks.Count; i++) {
            Deck d = decks[i];
            args[i*2] = "deck_" + i;
            args[i*2+1] = d.heroCardIds.ToArray();
        }
        string queryString = UriUtility.QueryString(args);
        NetworkQueue.Request request = this.BaseRequest<ServerUtilities.DeckResponse>("POST", deck, queryString, float.MaxValue, RequestType.FatalOnError,
        (response, json) =>
        {
            ServerUtilities.DeckResponse resp = response as ServerUtilities.DeckResponse;
            cb(resp);
        });

        QueueRequest(request);

    }
    /// <summary>
    /// Sends one stat upgrade for one hero, both ids taken from the HeroAPUpdate.
    /// </summary>
    public void UpdateHeroAP(HeroTrainingPointsController.HeroAPUpdate heroAPUpdate, System.Action<ServerUtilities.UpdateAPResponse> cb)
    {
        string heroAP = "/hero/assignAP";
        string queryString = UriUtility.QueryString(
            "heroId", heroAPUpdate.heroId,
            "heroStatUpgradeId", heroAPUpdate.heroStatUpgradeId
            );
        NetworkQueue.Request request = this.BaseRequest<ServerUtilities.UpdateAPResponse>("POST", heroAP, queryString, float.MaxValue, RequestType.FatalOnError,
        (response, json) =>
        {
            ServerUtilities.UpdateAPResponse resp = response as ServerUtilities.UpdateAPResponse;
            cb(resp);
        });

        QueueRequest(request);
    }
    /// <summary>
    /// Only PushNotifications is sent. Errors, including the one handed over after a non-fatal
    /// popup, are logged and cb is skipped.
    /// </summary>
    public void SaveSettings(Settings settings, System.Action<ServerUtilities.BaseResponse> cb)
    {
        string saveSettings = "/user/saveSettings";
        string queryString = UriUtility.QueryString(
            "pushNotifications", settings.PushNotifications
            );
        NetworkQueue.Request request = this.BaseRequest<ServerUtilities.BaseResponse>("POST", saveSettings, queryString, float.MaxValue, RequestType.NonFatalOnError,
            (response, json) =>
            {
                if (response.error != null)
                {
                    Log.Error("Error: " + response.error);
                    return;
                }

                cb(response);
            });

        QueueRequest(request);
    }
    /// <summary>
    /// Sends the Facebook id; the argument-less cb runs after a successful response.
    /// </summary>
    public void UpdateUserFacebookId(string id, System.Action cb)
    {
        string setFacebookId = "/user/setFacebookId";
        string queryString = UriUtility.QueryString(
            "facebookId", id
            );
        NetworkQueue.Request request = this.BaseRequest<ServerUtilities.BaseResponse>("POST", setFacebookId, queryString, float.MaxValue, RequestType.FatalOnError,
            (response, json) =>
            {
                if (response.error != null)
                {
                    Log.Error("Error: " + response.error);
                    return;
                }

                cb();
            });

        QueueRequest(request);
    }
    /// <summary>
    /// The optional cb ignores the response, so it also runs when the dismissed non-fatal popup
    /// hands over an error.
    /// </summary>
    public void SendSocialMessage(string[] fbIds, string requestId, string requestType, System.Action cb)
    {
        string sendMessage = "/social/sendMessage";
        string queryString = UriUtility.QueryString(
            "friendsFbIdArray", fbIds,
            "fbRequestId", requestId,
            "requestType", requestType
            );
        NetworkQueue.Request request = this.BaseRequest<ServerUtilities.BaseResponse>("POST", sendMessage, queryString, float.MaxValue, RequestType.NonFatalOnError,
            (response, json) =>
            {
                if (cb != null)
                {
                  cb();
                }
              });

        QueueRequest(request);
    }

    /// <summary>
    /// Sends an empty body. As in SendSocialMessage, the optional cb runs on success and also after
    /// a dismissed communication-error popup.
    /// </summary>
    public void SetTimeStampAchievement(System.Action cb)
    {
        string endpoint = "/achievement/setTimeStampAchievement";
        NetworkQueue.Request request = this.BaseRequest<ServerUtilities.BaseResponse>("POST", endpoint, string.Empty, float.MaxValue, RequestType.NonFatalOnError,
            (response, json) =>
            {
                if(cb != null)
                    cb();
            });

        QueueRequest(request);
    }

    /// <summary>
    /// On success, builds gifts from ownGifts and then passes the response to cb. When the key is
    /// missing or null, gifts keeps its constructed value.
    /// </summary>
    public void AcceptRequest(string[] msgIds, string fbRequestId, string messageType, System.Action<ServerUtilities.MessagesResponse> cb)
    {
        string acceptInboxRequest = "/social/acceptInboxRequest";
        NetworkQueue.Request request = this.BaseRequest<ServerUtilities.MessagesResponse>("POST", acceptInboxRequest, UriUtility.QueryString(
            "acceptedRequestIdArray", msgIds,
            "fbRequestId", fbRequestId,
            "messageType", messageType), float.MaxValue, RequestType.NonFatalOnError,
            (response, json) =>
            {
                ServerUtilities.MessagesResponse respo = response as ServerUtilities.MessagesResponse;
                if (respo.error == null)
                {
                    if (json.ContainsAndNotNull("ownGifts"))
                    {
                        respo.gifts = new List<string>();
                        for (int i = 0; i < json["ownGifts"].Count; i++)
                        {
                            string p = json["ownGifts"][i].GetString();
                            respo.gifts.Add(p);
                        }
                    }
                    cb(respo);
                }
            });

        QueueRequest(request);
    }
    /// <summary>
    /// FatalOnError with an optional, argument-less cb that runs only on success.
    /// </summary>
    public void DeleteMessage(string[] msgIds, System.Action cb)
    {
        string deleteMessage = "/social/deleteMessage";
        NetworkQueue.Request request = this.BaseRequest<ServerUtilities.BaseResponse>("POST", deleteMessage, UriUtility.QueryString(
            "messageToBeDeleted", msgIds), float.MaxValue, RequestType.FatalOnError,
            (response, json) =>
            {
                if (cb != null)
                {
                    cb();
                }
            });

        QueueRequest(request);
    }

    /// <summary>
    /// The empty-array branch prepends the bare key templateIds and an ampersand, so the field is
    /// still present, without a value, when no ids are given.
    /// </summary>
    public void MarkCharactersAsViewedInCollection(string[] characterTemplateIds, string subCollection, System.Action cb)
    {
        string markCollectionAsViewed = "/user/markCollectionAsViewed";
        string body;
        if (characterTemplateIds.Length > 0) {
            body = UriUtility.QueryString(
                "templateIds", characterTemplateIds,
                "subCollection", subCollection
            );
        }
        else
        {
            body = "templateIds&" + UriUtility.QueryString(
                "subCollection", subCollection
            );
        }

        NetworkQueue.Request request = this.BaseRequest<ServerUtilities.BaseResponse>("POST", markCollectionAsViewed, body, float.MaxValue, RequestType.NonFatalOnError,
            (response, json) =>
            {
                if (cb != null)
                {
                    cb();
                }
            });

        QueueRequest(request);
    }

    /// <summary>
    /// Same body rule as MarkCharactersAsViewedInCollection, but sent as FatalOnError.
    /// </summary>
    public void addCharactersToCollection(string[] characterTemplateIds, string subCollection, System.Action cb)
    {
        string addCharactersToCollection = "/user/addCharactersToCollection";
        string body;
        if (characterTemplateIds.Length > 0)
        {
            body = UriUtility.QueryString(
                "templateIds", characterTemplateIds,
                "subCollection", subCollection
                );
        }
        else
        {
            body = "templateIds&" + UriUtility.QueryString(
                "subCollection", subCollection
                );
        }

        NetworkQueue.Request request = this.BaseRequest<ServerUtilities.BaseResponse>("POST", addCharactersToCollection, body, float.MaxValue, RequestType.FatalOnError,
            (response, json) =>
            {
                if (cb != null)
                {
                    cb();
                }
            });

        QueueRequest(request);
    }

    /// <summary>
    /// canLogin is filled from isLogged only when that key is present; otherwise it keeps its
    /// constructed value.
    /// </summary>
    public void CheckIfAlreadyLogguedWithFacebook(string id, System.Action<ServerUtilities.CanLoginWithFacebookRequest> cb)
    {
        string checkFacebookId = "/user/checkFacebookId";
        string queryString = UriUtility.QueryString(
            "facebookId", id
            );
        NetworkQueue.Request request = this.BaseRequest<ServerUtilities.CanLoginWithFacebookRequest>("POST", checkFacebookId, queryString, float.MaxValue, RequestType.FatalOnError,
            (response, json) =>
            {
                ServerUtilities.CanLoginWithFacebookRequest resp = response as ServerUtilities.CanLoginWithFacebookRequest;
                if (resp.error == null)
                {
                    if (json.ContainsAndNotNull("isLogged"))
                    {
                        resp.canLogin = json["isLogged"].GetBoolean();
                    }
                    cb(resp);
                }
            });

        QueueRequest(request);
    }

    /// <summary>
    /// Appends one InboxRequest per inbox entry, mapping fbId to fbId, typeRequest to type and _id
    /// to msgId.
    /// </summary>
    public void CheckInboxRequest(System.Action<ServerUtilities.InboxRequestList> cb)
    {
        string getInbox = "/social/getInbox";
        NetworkQueue.Request request = this.BaseRequest<ServerUtilities.InboxRequestList>("POST", getInbox, null, float.MaxValue, RequestType.NonFatalOnError,
            (response, json) =>
            {
                ServerUtilities.InboxRequestList res = response as ServerUtilities.InboxRequestList;
                if (res.error == null)
                {
                    if (json.ContainsAndNotNull("inbox"))
                    {
                        for (int i = 0; i < json["inbox"].Count; i++)
                        {
                            ServerUtilities.InboxRequest ir = new ServerUtilities.InboxRequest();
                            ir.fbId = json["inbox"][i]["fbId"].GetString();
                            ir.type = json["inbox"][i]["typeRequest"].GetString();
                            ir.msgId = json["inbox"][i]["_id"].GetString();
                            res.inboxRequest.Add(ir);
                        }
                    }
                    cb(res);
                }
            });

        QueueRequest(request);
    }

    /// <summary>
    /// Sends the ids with QueryStringRepeat rather than QueryString.
    /// </summary>
    public void GetFriendsProgress(string[] fbIds, System.Action<ServerUtilities.BaseResponse> cb)
    {
        string friendsProgress = "/user/friendsProgress";
        NetworkQueue.Request request = this.BaseRequest<ServerUtilities.BaseResponse>("POST", friendsProgress, UriUtility.QueryStringRepeat("facebookIds", fbIds), float.MaxValue, RequestType.NonFatalOnError,
            (response, json) =>
            {
                // The cb null check also guards the profile update: with no cb, no progress is
                // stored at all.
                if (cb != null && response.error == null)
                {
                    if (json.ContainsAndNotNull("progress"))
                    {
                        response.jsonResponse = json;
                        FacebookProfile facebookProfile = Singleton<FacebookManager>.instance.facebookProfile;
                        // Rebuilt from scratch on each successful call that carries a progress
                        // array, grouping friends by their last quest id.
                        facebookProfile.friendsProgress = new Dictionary<String, List<FacebookFriendProgress>>();
                        for (int i = 0; json["progress"].Count > i; i++)
                        {
                            // Entries without lastQuest are skipped; the others also set the
                            // matching friend's progress in appFriends.
                            if (json["progress"][i].ContainsAndNotNull("lastQuest"))
                            {
                                FacebookFriendProgress facebookFriendProgress = new FacebookFriendProgress();
                                facebookFriendProgress.fbId = json["progress"][i]["fbId"].ToString();
                                facebookFriendProgress.questId = json["progress"][i]["lastQuest"]["_id"].ToString();
                                facebookFriendProgress.trophy = BestTrophy(json["progress"][i]["lastQuest"]["earnTrophies"]);
                                facebookProfile.appFriends[facebookFriendProgress.fbId].progress = facebookFriendProgress;
                                if (!facebookProfile.friendsProgress.ContainsKey(facebookFriendProgress.questId))
                                {
                                    facebookProfile.friendsProgress[facebookFriendProgress.questId] = new List<FacebookFriendProgress>();
                                }
                                facebookProfile.friendsProgress[facebookFriendProgress.questId].Add(facebookFriendProgress);
                                // Re-sorted after every add, ascending by trophy Priority.
                                // Example: priorities 3, then 1, give [1, 3].
                                facebookProfile.friendsProgress[facebookFriendProgress.questId].Sort(SortTrophyPriority);
                                Log.Debug("Progress found for fbId=" + facebookFriendProgress.fbId);
                            }
                        }
                        // cb runs only when the progress key was present.
                        cb(response);
                    }
                }
            });

        QueueRequest(request);
    }

    public void GetInboxBlacklist(System.Action<ServerUtilities.BaseResponse> cb)
    {
        string blackListGift = "/social/blackListGift";
        NetworkQueue.Request request = this.BaseRequest<ServerUtilities.BaseResponse>("POST", blackListGift, null, float.MaxValue, RequestType.NonFatalOnError,
            (response, json) =>
            {
                // With no cb, an error, or no blackList key, nothing happens. Otherwise cb
                // receives the raw JSON through jsonResponse.
                if (cb != null && response.error == null)
                {
                    if (json.ContainsAndNotNull("blackList"))
                    {
                        response.jsonResponse = json;
                        cb(response);
                    }
                }
            });

        QueueRequest(request);
    }

    /// <summary>
    /// Comparison for List.Sort that puts lower Priority values first.
    /// </summary>
    private static int SortTrophyPriority(FacebookFriendProgress o1, FacebookFriendProgress o2)
    {
        return o1.trophy.Priority.CompareTo(o2.trophy.Priority);
    }

    /// <summary>
    /// Looks each name up in DataModel.current.Trophies and keeps the one with the highest
    /// Priority. Ties keep the earlier entry, and an empty array returns null. Example: priorities
    /// 2, 5, 5 return the first trophy with priority 5.
    /// </summary>
    private static Trophy BestTrophy(JsonData trophies)
    {
        Trophy bestTrophy = null;
        for (int i = 0; trophies.Count > i; i++)
        {
            string trophyName = (string)trophies[i];
            Trophy trophy = DataModel.current.Trophies[trophyName];
            if (bestTrophy == null || bestTrophy.Priority.CompareTo(trophy.Priority) < 0)
            {
                bestTrophy = trophy;
            }
        }
        return bestTrophy;
    }

    /// <summary>
    /// showDialogs is read only when present; cb runs only on success.
    /// </summary>
    public void CheckDialogsSaved(string questId, string typeDialog, System.Action<ServerUtilities.DialogRequest> cb)
    {
        string checkDialogAndSave = "/dialog/checkDialogAndSave";
        string queryString = UriUtility.QueryString(
            "questId", questId,
            "dialogType", typeDialog
            );
        NetworkQueue.Request request = this.BaseRequest<ServerUtilities.DialogRequest>("POST", checkDialogAndSave, queryString, float.MaxValue, RequestType.NonFatalOnError,
            (response, json) =>
            {
                ServerUtilities.DialogRequest res = response as ServerUtilities.DialogRequest;
                if (res.error == null)
                {
                    if (json.ContainsAndNotNull("showDialogs"))
                    {
                        res.showDialogs = json["showDialogs"].GetBoolean();
                    }
                    cb(res);
                }
            });

        QueueRequest(request);
    }

    /// <summary>
    /// Each element of the id array is added to achievementId using its ToString.
    /// </summary>
    public void AddNewAchievementStatusInformation(string achievementData, System.Action<ServerUtilities.AchievementsRequest> cb)
    {
        string addNewAchievement = "/achievement/addNewAchievement";
        string queryString = UriUtility.QueryString(
            "achievementsInformation", achievementData
            );
        NetworkQueue.Request request = this.BaseRequest<ServerUtilities.AchievementsRequest>("POST", addNewAchievement, queryString, float.MaxValue, RequestType.FatalOnError,
            (response, json) =>
            {
                ServerUtilities.AchievementsRequest res = response as ServerUtilities.AchievementsRequest;
                if (res.error == null)
                {
                    if (json.ContainsAndNotNull("id"))
                    {
                        for (int i = 0; i < json["id"].Count; i++)
                        {
                            res.achievementId.Add(json["id"][i].ToString());
                        }
                    }
                    cb(res);
                }
            });

        QueueRequest(request);
    }

    /// <summary>
    /// Same empty-array body rule as the collection calls, applied to activeSpellsIds. The response
    /// is parsed as AchievementsRequest, and cb receives it as a BaseResponse.
    /// </summary>
    public void QuestBegin(string[] activeSpellsIds, string questId, System.Action<ServerUtilities.BaseResponse> cb)
    {
        string endpoint = "/quest/begin";
        string body;
        if (activeSpellsIds.Length > 0)
        {
            body = UriUtility.QueryString(
                "activeSpellsIds", activeSpellsIds,
                "questId", questId
                );
        }
        else
        {
            body = "activeSpellsIds&" + UriUtility.QueryString(
                "questId", questId
                );
        }

        NetworkQueue.Request request = this.BaseRequest<ServerUtilities.AchievementsRequest>("POST", endpoint, body, float.MaxValue, RequestType.FatalOnError,
            (response, json) =>
            {
                ServerUtilities.AchievementsRequest res = response as ServerUtilities.AchievementsRequest;
                if (res.error == null)
                {
                    cb(res);
                }
            });

        QueueRequest(request);
    }

	//________________________________________________________________________
	// DEBUG CALLS
	//________________________________________________________________________
	
	public void GiveGachas(int amountInt, System.Action<ServerUtilities.BaseResponse> cb)
	{
		string giveGachas = "/debug/giveGachas";
		string amount = amountInt.ToString();
		// This and the other calls that read userProfile.id need a loaded profile when they are
		// made. The amount is sent as its ToString text.
		string queryString = UriUtility.QueryString(
			"amount", amount,
			"userId", Singleton<UserProfileManager>.instance.userProfile.id
			);
		NetworkQueue.Request request = this.BaseRequest<ServerUtilities.giveGachaResponse>("POST", giveGachas, queryString, float.MaxValue, RequestType.NonFatalOnError,
		                                                                                       (response, json) =>
		                                                                                       {
			ServerUtilities.giveGachaResponse res = response as ServerUtilities.giveGachaResponse;
			if (res.error == null) {
				cb(res);
			}
		});
		
		QueueRequest(request);
	}
	
	/// <summary>
	/// Same body as GiveGachas, sent to the set endpoint and parsed with its own response type.
	/// </summary>
	public void setGachas(int amountInt, System.Action<ServerUtilities.BaseResponse> cb)
	{
		string giveGachas = "/debug/setGachas";
		string amount = amountInt.ToString();
		string queryString = UriUtility.QueryString(
			"amount", amount,
			"userId", Singleton<UserProfileManager>.instance.userProfile.id
			);
		NetworkQueue.Request request = this.BaseRequest<ServerUtilities.setGachaResponse>("POST", giveGachas, queryString, float.MaxValue, RequestType.NonFatalOnError,
		                                                                                  (response, json) =>
		                                                                                  {
			ServerUtilities.setGachaResponse res = response as ServerUtilities.setGachaResponse;
			if (res.error == null) {
				cb(res);
			}
		});
		
		QueueRequest(request);
	}
	
	/// <summary>
	/// On success, hands cb the raw JSON through jsonResponse.
	/// </summary>
	public void CheckFreeGachas(System.Action<ServerUtilities.BaseResponse> cb)
	{
		string checkFreeGachas = "/gacha/checkTimestamp";
		string queryString = UriUtility.QueryString(
			"userId", Singleton<UserProfileManager>.instance.userProfile.id
			);
		NetworkQueue.Request request = this.BaseRequest<ServerUtilities.BaseResponse>("POST", checkFreeGachas, queryString, float.MaxValue, RequestType.NonFatalOnError,
		                                                                                     (response, json) =>
		                                                                                     {
			if (cb != null && response.error == null)
			{
				response.jsonResponse = json;
				cb(response);
			}
		});
		
		QueueRequest(request);
	}
	
	public void MakeADailyGacha(string dailyGachaType, System.Action<ServerUtilities.BaseResponse> cb)
	{
		string makeADailyGacha = "/gacha/makeADailyGacha";
		string queryString = UriUtility.QueryString(
			"dailyGachaType", dailyGachaType,
			"userId", Singleton<UserProfileManager>.instance.userProfile.id
			);
		NetworkQueue.Request request = this.BaseRequest<ServerUtilities.BaseResponse>("POST", makeADailyGacha, queryString, float.MaxValue, RequestType.NonFatalOnError,
		                                                                                       (response, json) =>
		                                                                                       {
			// cb runs only when the response also carries a dailyGiftId.
			if (cb != null && response.error == null && json.ContainsAndNotNull("dailyGiftId"))
			{
				response.jsonResponse = json;
				cb(response);
			}
		});
		
		QueueRequest(request);
	}
	
	public void EraseUser(System.Action<ServerUtilities.BaseResponse> cb)
	{
		// Sends the current profile's id to the remove endpoint; cb runs only on success.
		string eraseUser = "/debug/removeUser";
		string queryString = UriUtility.QueryString(
			"userId", Singleton<UserProfileManager>.instance.userProfile.id
			);
		NetworkQueue.Request request = this.BaseRequest<ServerUtilities.eraseUserResponse>("POST", eraseUser, queryString, float.MaxValue, RequestType.NonFatalOnError,
		                                                                                              (response, json) =>
		                                                                                              {
			ServerUtilities.eraseUserResponse res = response as ServerUtilities.eraseUserResponse;
			if (res.error == null) {
				cb(res);
			}
		});
		
		QueueRequest(request);
	}
}
