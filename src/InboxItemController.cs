/*
 * Drives one inbox row. Configure stores the sender's Facebook id, the message id and the request
 * type. It then sets the icon, buttons and localized texts for that type and loads the sender's
 * picture in a callback. Button clicks become OnClaimItem or OnCloseItem events that the inbox
 * scene handles, with the claim's reply type derived from the row type. The scene disables and
 * re-enables the row's buttons around its server calls through OnRequestStart and
 * OnRequestFinished.
 */
using System;
using UnityEngine;
using static ServerUtilities;
using Facebook.MiniJSON;

public class InboxItemController : MonoBehaviour {

    public UITexture fbPicture;

    public string sfbId; //FACEBOOK ID
    public string msgId; //INBOX ID
    public string typeInbox;
    public bool selected=false;
    public UILabel titleLabel;
    public UILabel messageLabel;

    public UISprite messageSprite;

    public UIButton claimButton;
    public UIButton closeButton;
    public UIButton claimSentButton;

    /// <summary>
    /// Handlers receive the row and the reply type string chosen in OnClickClaim.
    /// </summary>
    public delegate void ClaimItem(InboxItemController item, string replyType);
    public event ClaimItem OnClaimItem;
    public delegate void CloseItem(InboxItemController item);
    public event CloseItem OnCloseItem;

    FacebookProfile facebookProfile {
        get {
            return Singleton<FacebookManager>.instance.facebookProfile;
        }
    }

    //Data tomada de la lista de fb
    public void Configure(string fbId, string messageId, string typeRequest) {
        sfbId = fbId;
        msgId = messageId;
        typeInbox = typeRequest;
        ConfigureByType(typeInbox);
        // The picture is applied in a callback, so the texts set above can show before it arrives.
        Singleton<FacebookManager>.instance.RequestFacebookPicture(fbId, delegate(Texture2D fbPic) {
            fbPicture.mainTexture = fbPic;
            fbPicture.MarkAsChanged();
        });
    }
    
    /// <summary>
    /// Maps the row type to a reply: giftSent and giftClaimAndSent reply giftClaim, heartRequest
    /// replies heartGiven, and heartGiven replies heartClaim. Types compare as enum names, matching
    /// the string cases in ConfigureByType. Any other type raises nothing.
    /// </summary>
    public void OnClickClaim() {
        if (OnClaimItem != null) {
            if(typeInbox == FacebookShareMessage.REQ_TYPE.giftSent.ToString()){
                OnClaimItem(this, FacebookShareMessage.REQ_TYPE.giftClaim.ToString());
            }
            if(typeInbox == FacebookShareMessage.REQ_TYPE.heartRequest.ToString()){
                Reporting.LiveClaimed(sfbId);
                OnClaimItem(this, FacebookShareMessage.REQ_TYPE.heartGiven.ToString());
            }
            if(typeInbox == FacebookShareMessage.REQ_TYPE.heartGiven.ToString()){
                // A heartGiven claim is refused with a popup while turns already reach maxHearts.
                // For example, with maxHearts 5 and 5 turns, no event is raised.
                int maxHearts = int.Parse (DataModel.current.GameParameters ["maxHearts"].Value);
                if (Singleton<UserProfileManager>.instance.userProfile.turns >= maxHearts) {
                    var title = Localization.instance.Get ("full_hearts_title");
                    var text = Localization.instance.Get ("full_hearts_msg");
                    PopupManager.ShowPopup (StandardPopupDataModel.Ok (title, text, delegate {
                    })); 
                    Log.Debug("Full hearts");
                    return;
                } else {
                    Reporting.LiveRecieved(sfbId, "1");
                    OnClaimItem(this, FacebookShareMessage.REQ_TYPE.heartClaim.ToString());
                    return;
                }
            }
            if(typeInbox == FacebookShareMessage.REQ_TYPE.giftClaimAndSent.ToString()){
                OnClaimItem(this, FacebookShareMessage.REQ_TYPE.giftClaim.ToString());
            }
        }
    }
    public void OnClickClaimAndSent() {
        if (OnClaimItem != null) {
            OnClaimItem(this, FacebookShareMessage.REQ_TYPE.giftClaimAndSent.ToString());
        }
    }
    public void OnClickClose() {
        if (OnCloseItem != null) {
            OnCloseItem(this);
        }
    }

    /// <summary>
    /// Each button is touched only when it is assigned.
    /// </summary>
    public void OnRequestStart() {

        if (claimButton != null)
            claimButton.enabled = false;
        if (closeButton != null)
            closeButton.enabled = false;
    }

    public void OnRequestFinished() {

        if (claimButton != null)
            claimButton.enabled = true;
        if (closeButton != null)
            closeButton.enabled = true;
    }

    public void RemoveFromList() {
        // DestroyImmediate removes the row at once, so the grid's child count drops before the
        // scene repositions it.
        DestroyImmediate(gameObject);
    }

    private void ConfigureByType (string typeId){
        // Every type starts with the claim label. heartRequest relabels the button, giftSent swaps
        // in the claim-sent button, and giftClaim hides the claim button.
        claimButton.GetComponentInChildren<UILabel>().text = Localization.instance.Get("inbox_claim");
        switch (typeId){
            case "heartRequest":
                messageSprite.spriteName = "inbox_help";
                claimButton.GetComponentInChildren<UILabel>().text = Localization.instance.Get("inbox_send");
                break;
            case "heartGiven":
                messageSprite.spriteName = "inbox_life";
                break;
            case "giftSent":
                messageSprite.spriteName = "inbox_gift";
                claimButton.gameObject.SetActive(false);
                claimSentButton.gameObject.SetActive(true);
                claimSentButton.GetComponentInChildren<UILabel>().text = Localization.instance.Get("inbox_claim_sent");
                break;
            case "giftClaim":
                messageSprite.spriteName = "inbox_gift";
                claimButton.gameObject.SetActive(false);
                break;
            case "giftClaimAndSent":
                messageSprite.spriteName = "inbox_gift";
                break;
        }

        var friendName = facebookProfile.appFriends.ContainsKey(sfbId) ? facebookProfile.appFriends[sfbId].firstName : string.Empty;
        // Text keys are built from the type; for example, giftSent reads inbox_giftSent_title. The
        // ### in the message becomes the sender's first name, or empty text when the sender is not
        // in appFriends.
        titleLabel.text = Localization.instance.Get("inbox_" + typeId + "_title");
        messageLabel.text = Localization.instance.Get("inbox_" + typeId + "_message").Replace("###", friendName);
    }

}
