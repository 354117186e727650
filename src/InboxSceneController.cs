/*
 * Runs the inbox screen. Start hooks the scene's own button handlers to its request events and
 * loads the inbox from the server. For each request it creates a row, routes the row's claim and
 * close events here, and ties the row's buttons to the scene's request events. Replies that answer
 * a friend first go through a Facebook app request and then a server accept. Other claims and
 * deletes go to the server only, and each of these ends in ResizeGrid. CheckGifts turns granted
 * gift ids into a reward popup. Sending a gift is guarded by CurrentGame.longLock, loads a
 * blacklist, then opens a Facebook request.
 */
using UnityEngine;
using System.Collections.Generic;
using static ServerUtilities;
using Facebook.MiniJSON;
using System.Collections;
using System;

public class InboxSceneController : SceneController {

    public GameObject InboxGrid;
    public GameObject InboxMessage;

    public UIButton ClaimButton;
    public UIButton GiftButton;
    public UIButton backButton;

    public UILabel inboxReceivedLabel;

    public GameObject emptyInbox;

    public UILabel inboxTitle;

    public static bool allSelected = false;

    /// <summary>
    /// Both request events are raised without a null check, so they depend on Start having
    /// subscribed the scene's own handlers first.
    /// </summary>
    public delegate void RequestFinished();
    public event RequestFinished OnRequestStart;
    public event RequestFinished OnRequestFinished;
    public delegate void RequestStart();

    private string[] blackList;
    private int popupId;

    /// <summary>
    /// Per-type batches filled by RequestAllMessages and replaced with new lists when it finishes.
    /// </summary>
    private List<InboxItemController> msgIdsHeartGiven = new List<InboxItemController>();
    private List<InboxItemController> msgIdsGiftClaim = new List<InboxItemController>();
    private List<InboxItemController> msgIdsGiftClaimAndSent = new List<InboxItemController>();
    UserProfile userProfile {
        get {
            return Singleton<UserProfileManager>.instance.userProfile;
        }
    }

    void Start() {
        inboxTitle.text = Localization.instance.Get("inbox_title");
        OnRequestFinished += OnRequestFinishedEvent;
        OnRequestStart += OnRequestStartEvent;
        inboxReceivedLabel.text = "0";
        emptyInbox.SetActive(true);
        CheckInbox();
    }

    void CheckInbox() {
        // Builds the rows once from the server list. GetChild(i) treats row i as the row created
        // in the same iteration, which holds while the grid starts empty and each new row becomes
        // its last child.
        Singleton<SessionManager>.instance.CheckInboxRequest(delegate (ServerUtilities.InboxRequestList response) {
                if (response.error != null) {
                    Log.Error("response error get InboxRequest");
                    return;
                } 

                // Claim is disabled while the grid has no rows; a non-empty response enables it
                // again below.
                if (InboxGrid.gameObject.transform.childCount <= 0)
                    ClaimButton.enabled = false;
                
                if(response.inboxRequest.Count == 0){
                    inboxReceivedLabel.text = response.inboxRequest.Count.ToString();
                    emptyInbox.SetActive(true);
                    return;
                }else{
                    emptyInbox.SetActive(false);
                    inboxReceivedLabel.text = response.inboxRequest.Count.ToString();
                    ClaimButton.enabled = true;
                    for (int i = 0; i < response.inboxRequest.Count; i++) {
                        InboxGrid.transform.InstantiateAsChild(InboxMessage);
                        InboxGrid.transform.GetComponent<UIGrid>().repositionNow = true;
                        InboxItemController inboxItemController = InboxGrid.transform.GetChild(i).GetComponent<InboxItemController>();
                        inboxItemController.Configure(response.inboxRequest[i].fbId, response.inboxRequest[i].msgId, response.inboxRequest[i].type);
                        inboxItemController.OnClaimItem += ClaimRequested;
                        inboxItemController.OnCloseItem += DeleteRequested;
                        // Every row's buttons follow the scene's request events, so all rows are
                        // disabled while any request runs.
                        OnRequestFinished += inboxItemController.OnRequestFinished;
                        OnRequestStart += inboxItemController.OnRequestStart;
                    }
                    return;
                }
        });
    }

    public void OnRequestStartEvent() {
        ClaimButton.enabled = false;
        GiftButton.enabled = false;
    }

    public void OnRequestFinishedEvent() {
        ClaimButton.enabled = true;
        GiftButton.enabled = true;
    }

    /// <summary>
    /// Wraps one row in a list so that it shares the batch paths. Replies of giftClaimAndSent or
    /// heartGiven go through a Facebook request first. giftClaim and heartClaim replies are only
    /// accepted on the server.
    /// </summary>
    void ClaimRequested(InboxItemController item, string replyType) {
        List<InboxItemController> items = new List<InboxItemController>();
        items.Add(item);
        if(replyType == FacebookShareMessage.REQ_TYPE.giftClaimAndSent.ToString() || replyType == FacebookShareMessage.REQ_TYPE.heartGiven.ToString()){
            StartCoroutine(RequestMessages(items, replyType));
        }else{
            StartCoroutine(AcceptRequest(items, replyType));       
        }
    }

    public void ClaimAll() {
        Singleton<AudioManager>.instance.playSoundFromStringKey("okPopupButton");
        StartCoroutine(RequestAllMessages());
    }

    /// <summary>
    /// Groups rows by their own type, not a reply type, so heartRequest and giftSent rows are left
    /// out. Each non-empty group runs in turn, and the next group starts only after the previous
    /// coroutine finishes.
    /// </summary>
    IEnumerator RequestAllMessages() {

        List<string> msgIds = new List<string>();

        for (int i = 0; i < InboxGrid.transform.childCount; i++) {
            InboxItemController item = InboxGrid.transform.GetChild(i).gameObject.GetComponent<InboxItemController>();
            msgIds.Add(item.msgId);
            if (item.typeInbox == FacebookShareMessage.REQ_TYPE.heartGiven.ToString()) {
                msgIdsHeartGiven.Add(item);
            }
            if (item.typeInbox == FacebookShareMessage.REQ_TYPE.giftClaim.ToString()) {
                msgIdsGiftClaim.Add(item);
            }
            if (item.typeInbox == FacebookShareMessage.REQ_TYPE.giftClaimAndSent.ToString()) {
                msgIdsGiftClaimAndSent.Add(item);
            }
        }
        if (msgIdsHeartGiven.Count > 0) {
            yield return StartCoroutine(RequestMessages(msgIdsHeartGiven, FacebookShareMessage.REQ_TYPE.heartGiven.ToString()));
        }
        if (msgIdsGiftClaim.Count > 0) {
            yield return StartCoroutine(RequestMessages(msgIdsGiftClaim, FacebookShareMessage.REQ_TYPE.giftClaim.ToString()));
        }
        if (msgIdsGiftClaimAndSent.Count > 0) {
            yield return StartCoroutine(RequestMessages(msgIdsGiftClaimAndSent, FacebookShareMessage.REQ_TYPE.giftClaimAndSent.ToString()));
        }
        msgIdsHeartGiven = new List<InboxItemController>();
        msgIdsGiftClaim = new List<InboxItemController>();
        msgIdsGiftClaimAndSent = new List<InboxItemController>();
    }

    /// <summary>
    /// Sends one Facebook app request to every row's sender, then accepts the messages on the
    /// server with the returned request id. When items is empty, to stays null, waiting never
    /// becomes true and the coroutine ends at once.
    /// </summary>
    IEnumerator RequestMessages(List<InboxItemController> items, string messageType) {
        OnRequestStart();
        bool waiting = false;
        FacebookShareMessage shareMsg = new FacebookShareMessage();
        string[] IdsToRequest = ListoToIdsArray(items);
        if (IdsToRequest.Length > 0) {
            shareMsg.to = ListoToFBIdsArray(items);
            shareMsg.message = Localization.instance.Get("inbox_accept_your_gift");
        }
        if (shareMsg.to != null && shareMsg.to.Length > 0) {
            waiting = true;
            Singleton<FacebookManager>.instance.AppRequest(shareMsg, delegate (FBResult result) {
                if (result.Error != null) {
                    Log.Debug("Error Response:\n" + result.Error);
                    OnRequestFinished();
                }
                else {

                    var dict = Json.Deserialize(result.Text) as Dictionary<string, object>;
                    object requestId;

                    // The server accept needs the request id from the response's request field;
                    // without that field nothing is accepted.
                    if (dict.TryGetValue("request", out requestId)) {
                        if (items.Count > 0) {
                            // Only the first row's sender is kept, for CheckGifts to report.
                            Reporting.socialTemp = items[0].sfbId;
                        }

                        Singleton<SessionManager>.instance.AcceptRequest(IdsToRequest, requestId.ToString(), messageType, delegate (MessagesResponse resp){
                            Debug.Log("Request done..!");
                            string title;
                            string text;

                            if(messageType == FacebookShareMessage.REQ_TYPE.giftClaimAndSent.ToString()){
                                title = Localization.instance.Get("send_gift_ok_title");
                                text = Localization.instance.Get ("send_gift_ok_message");
                            } else {
                                title = Localization.instance.Get("inbox_heartRequest_title");
                                text = Localization.instance.Get("inbox_heartRequest_message");
                            }
                            
                            // Gifts are shown and rows removed only after the user closes this
                            // confirmation popup.
                            PopupManager.ShowPopup (StandardPopupDataModel.Ok (title, text, delegate {
                                CheckGifts(resp.gifts);
                                ResizeGrid(items);
                                
                            })); 
                        });
                    }
                    else {
                        Log.Error("Error getting Facebook request");
                    }
                }

                // Runs after both a failed and a successful dialog. waiting is cleared here rather
                // than in the server callback, so the coroutine can end before the server answers.
                Reporting.FacebookAction("3");
                waiting = false;
            });
        }

        while (waiting) {
            yield return 0;
        }

        OnRequestFinished();
    }

    /// <summary>
    /// Server-only accept with an empty request id. The rows are removed right after the call is
    /// made, without waiting for the answer.
    /// </summary>
    private IEnumerator AcceptRequest(List<InboxItemController> items, string messageType) {
        OnRequestStart();
        bool waiting = false;
        string[] IdsToRequest = ListoToIdsArray(items);
        if (items.Count > 0) {
            Reporting.socialTemp = items[0].sfbId;
        }
        Singleton<SessionManager>.instance.AcceptRequest(IdsToRequest, string.Empty, messageType, delegate (MessagesResponse resp){
            Debug.Log("AcceptRequest done..!");
            CheckGifts(resp.gifts);
            waiting = false;
            Reporting.FacebookAction("3");
        });

        ResizeGrid(items);

        while (waiting) {
            yield return 0;
        }

        OnRequestFinished();
    }

    /// <summary>
    /// Destroys the given rows and asks the grid to reposition. It then re-queries the inbox only
    /// to update the count label and adds no rows.
    /// </summary>
    private void ResizeGrid(List<InboxItemController> items) {
        foreach (InboxItemController item in items) {
            item.RemoveFromList();
            InboxGrid.transform.GetComponent<UIGrid>().repositionNow = true;
        }
        Singleton<SessionManager>.instance.CheckInboxRequest(delegate (ServerUtilities.InboxRequestList response) {
                if (response.error != null) {
                    Log.Error("CheckInboxRequest: " + response.error);
                    return;
                }
                inboxReceivedLabel.text = response.inboxRequest.Count.ToString();
        });
    }

    /// <summary>
    /// Message ids in list order; an empty list gives an empty array.
    /// </summary>
    string[] ListoToIdsArray(List<InboxItemController> list) {
        string[] ids = new string[list.Count];
        for (int i = 0; i < list.Count; i++) {
            ids[i] = list[i].msgId;
        }
        return ids;
    }

    /// <summary>
    /// Sender Facebook ids, index-aligned with ListoToIdsArray for the same list.
    /// </summary>
    string[] ListoToFBIdsArray(List<InboxItemController> list) {
        string[] ids = new string[list.Count];
        for (int i = 0; i < list.Count; i++) {
            ids[i] = list[i].sfbId;
        }
        return ids;
    }

    void DeleteRequested(InboxItemController item) {
        List<InboxItemController> items = new List<InboxItemController>();
        items.Add(item);
        StartCoroutine(DeleteMessage(items));
    }

    /// <summary>
    /// The rows are removed in the server callback, and the request buttons stay disabled until
    /// that callback clears waiting.
    /// </summary>
    private IEnumerator DeleteMessage (List<InboxItemController> items){
        bool waiting = true;
        OnRequestStart();
        Singleton<SessionManager>.instance.DeleteMessage(ListoToIdsArray(items), delegate{
            Debug.Log("AcceptRequest done..!");
            ResizeGrid(items);
            waiting = false;
        });

        while (waiting) {
            yield return 0;
        }
        OnRequestFinished();
    }

    /// <summary>
    /// longLock blocks another send until SendGiftRequest clears it at its end. The gift button is
    /// disabled and a loading popup shown before the coroutine starts.
    /// </summary>
    public void Sendgift() {
        if (Singleton<CurrentGame>.instance.longLock) return;
        Singleton<CurrentGame>.instance.longLock = true;
        GiftButton.isEnabled = false;
        popupId = LoadingPopupManager.ShowLoadingPopup();
        Singleton<AudioManager>.instance.playSoundFromStringKey("okPopupButton");
        Reporting.SendGiftClick();
        StartCoroutine(SendGiftRequest());
    }

    /// <summary>
    /// Discards any earlier list, then fills blackList with the listed ids in response order. It
    /// stays null when the response has no blackList entry.
    /// </summary>
    IEnumerator GetBlackList() {
        
        bool waiting = true;

        Singleton<SessionManager>.instance.GetInboxBlacklist(delegate (BaseResponse resp){
            Debug.Log("Blacklist done..!");
            blackList = null;
            if(resp.jsonResponse.ContainsAndNotNull("blackList")){
                blackList = new string[resp.jsonResponse["blackList"].Count];
                for (int i = 0; resp.jsonResponse["blackList"].Count > i; i++) {
                   blackList[i] = resp.jsonResponse["blackList"][i].GetString();
                }
            }
            waiting = false;
        });

        while (waiting) {
            yield return 0;
        }        
    }

    IEnumerator SendGiftRequest() {
        bool waiting = true;

        yield return StartCoroutine(GetBlackList());

        FacebookShareMessage shareMsg = new FacebookShareMessage();
        shareMsg.message = Localization.instance.Get("sendgift_message_invite");
        shareMsg.excludeIds = blackList;
        Singleton<FacebookManager>.instance.AppRequest(shareMsg, delegate (FBResult result) {
            if (result.Error != null) {
                waiting = false;
                GiftButton.isEnabled = true;
                LoadingPopupManager.ClearLoadingPopup(popupId);
                Log.Error("Error Response:\n" + result.Error);
            }
            else if (result.Text.Contains("\"cancelled\":true}")) {
                // A cancelled dialog is detected by matching the raw response text, not by parsing
                // it.
                waiting = false;
                GiftButton.isEnabled = true;
                LoadingPopupManager.ClearLoadingPopup(popupId);
                Debug.Log("FB Login cancelled");
            }
            else {
                FbDebug.Log("Success Response");
                GiftButton.isEnabled = true;
                LoadingPopupManager.ClearLoadingPopup(popupId);
                
                var dict = Json.Deserialize(result.Text) as Dictionary<string, object>;
                object requestId, toId;

                // If "request" or "to" is missing, or "to" is empty, waiting is cleared and no
                // social message is sent.
                if (dict.TryGetValue("request", out requestId) && dict.TryGetValue("to", out toId)) {

                    // The to value is a JSON list of id strings. It is copied into a string array
                    // for reporting and for the server call.
                    List<object> toIds = (List<object>)toId;

                    if (toIds.Count > 0) {
                        string[] fbIds = new string[toIds.Count];
                        for (int i = 0; i < toIds.Count; i++) {
                            fbIds[i] = (string)toIds[i];
                        }
                        Reporting.SendGift(fbIds);

                        Singleton<SessionManager>.instance.SendSocialMessage(fbIds, (string)requestId,
                            FacebookShareMessage.REQ_TYPE.giftSent.ToString(), delegate {
                            Debug.Log("SessionManager.instance.SendFacebookIds updated sucessfull");
                            string title = Localization.instance.Get("send_gift_ok_title");
                            string text = Localization.instance.Get("send_gift_ok_text");
                            PopupManager.ShowPopup (StandardPopupDataModel.Ok (title, text, delegate {})); 
                            waiting = false;
                        });
                    } else {
                        waiting = false;
                    }
                } else {
                    waiting = false;
                }
            }
        });

        // On the success path waiting is cleared only after the server confirms the social
        // message, so longLock stays held until then.
        while (waiting) {
            yield return 0;
        }

        GiftButton.isEnabled = true;
        Singleton<CurrentGame>.instance.longLock = false;
        Reporting.FacebookAction("3");
    }

    /// <summary>
    /// Builds one reward per gift id found in DataModel.Gifts and skips unknown ids. All rewards
    /// are shown in a single popup. The report uses the sender saved in socialTemp and then clears
    /// it, so only one report is made per saved sender.
    /// </summary>
    private void CheckGifts(List<string> gifts) {
        List<EarnedReward> ers = new List<EarnedReward>();
        foreach(string giftId in gifts){
            EarnedReward er = new EarnedReward();
            if (DataModel.current.Gifts.ContainsKey(giftId)) {
                var gift = DataModel.current.Gifts[giftId];
                er.itemId = gift.ItemId;
                er.amount = gift.Amount;
                er.itemName = Localization.instance.Get("item_" + gift.ItemId);
                er.type = EarnedReward.INBOX_REWARD;
                er.spriteName = DataModel.current.Items [gift.ItemId].SpriteName;
                ers.Add(er);
            }
        }
        if (ers.Count > 0) {
            if (Reporting.socialTemp != null) {
                Reporting.ReceiveGift(Reporting.socialTemp, gifts[0], ers[0].itemId, ers[0].amount.ToString());
                Reporting.socialTemp = null;
            }
            BaseRewardsController.RewardModel popupData = new BaseRewardsController.RewardModel();
            popupData.index = 0;
            popupData.earnRewards = ers;
            PopupManager.ShowPopup(popupData, SceneRegistry.Scene.DefaultReward);
        }
    }

    /// <summary>
    /// LoadingLock stops repeated back presses. When the previous scene is the main menu, it stores
    /// a loading popup id in MainMenuSceneController.popupId and pops to that scene; otherwise it
    /// pops one scene.
    /// </summary>
    public override void OnBackButton() {
        if (Singleton<CurrentGame>.instance.LoadingLock) return;
        Singleton<CurrentGame>.instance.LoadingLock = true;
        backButton.enabled = false;
        if (compareToPreviousScene(SceneRegistry.Scene.MainMenuScene)) {
            MainMenuSceneController.popupId = LoadingPopupManager.ShowLoadingPopup();
            SceneTransitionManager.PopToScene(SceneRegistry.Scene.MainMenuScene);
        } else {
            SceneTransitionManager.PopScene();
        }

    }
}
