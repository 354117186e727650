/*
 * Declares the answer types of the backend calls as nested classes of ServerUtilities; each one
 * adds to BaseResponse only the public fields its answer carries.
 */
using System.Collections.Generic;

// The answers of the single backend calls: plain fields, filled from the keys of the same name by
// ParseNetworkResponse or by the SessionManager call that reads them.
public static partial class ServerUtilities
{
    public class RequestTokenResponse : BaseResponse
    {
        public string requestToken;
        public string requestTokenSecret;
    }

    public class LoginResponse : BaseResponse
    {
    }

    public class GachaResponse : BaseResponse
    {
        public string cardId;
        public string coin;
    }

    public class BuyItemResponse : BaseResponse
    {
        public string itemId;
        /// <summary>
        /// Fill converts the JSON value with GetInt, so a missing or null "cost" leaves 0.
        /// </summary>
        public int cost;
    }

    public class CompleteIAPResponse : BaseResponse
    {
        public string transactionId;
    }

    public class DeckResponse : BaseResponse
    {
    }

    public class UpdateAPResponse : BaseResponse
    {
    }

    public class giveGachaResponse : BaseResponse
    {
    }

    public class setGachaResponse : BaseResponse
    {
    }

    public class eraseUserResponse : BaseResponse
    {
    }

    public class QuestEndRequest : BaseResponse
    {
        /// <summary>
        /// Fill skips JSON arrays, so ParseNetworkResponse never fills this list; it starts empty
        /// rather than null.
        /// </summary>
        public List<EarnRewardsItems> showReward = new List<EarnRewardsItems>();
        public bool hasEarnedTrophy;
    }

    /// <summary>
    /// Not a BaseResponse: an element of showReward, holding one item id and its count.
    /// </summary>
    public class EarnRewardsItems
    {
        public string itemId;
        public int amount;
    }

    public class InboxRequestList : BaseResponse
    {
        public List<InboxRequest> inboxRequest = new List<InboxRequest>();
    }

    public class InboxRequest
    {
        public string fbId;
        public string type;
        public string msgId;
    }

    public class MessagesResponse : BaseResponse
    {
        /// <summary>
        /// Like the other lists here, it starts empty so readers can iterate it even when the
        /// answer held no such array.
        /// </summary>
        public List<string> gifts = new List<string>();
    }

    public class CanLoginWithFacebookRequest : BaseResponse
    {
        public bool canLogin;
    }

    public class DialogRequest : BaseResponse
    {
        public bool showDialogs;
    }

    public class AchievementsRequest : BaseResponse
    {
        public List<string> achievementId = new List<string>();
    }
}
