/*
 * Holds the arguments for feed posts and app requests that FacebookManager forwards to FB.Feed and
 * FB.AppRequest. Feed fields default to empty strings, except the link name, picture, action name
 * and action link, which have fixed values.
 */
using System;
using Facebook;
using System.Collections.Generic;
using UnityEngine;
//----------------------------------------------------
public class FacebookShareMessage
//----------------------------------------------------
{
	#region REQUEST TYPE
    //----------------------------------------------------
    public enum REQ_TYPE
    //----------------------------------------------------
    {
        /// <summary>
        /// Each member has an explicit value from 0 to 5, so reordering the members does not change
        /// their numbers.
        /// </summary>
        heartGiven = 0,
        heartRequest = 1,
        heartClaim = 2,
        giftClaim = 3,
        giftSent = 4,
        giftClaimAndSent = 5
    };
	#endregion

    public string toId = String.Empty;
    public string link = String.Empty;
    public string linkName = "Checkout my Friend, Protect the Princess!";
    public string linkCaption = String.Empty;
    public string linkDescription = String.Empty;
    public string picture = "http://assets-sandbox.mobage.com/system/products/icons/000/005/041/small/5041.png?1381785644";
    public string mediaSource = String.Empty;
    public string actionName = "Play Now!";
    public string actionLink = "http://www.google.cl";
    public string reference = String.Empty;

	#region AppRequest
    //*---------------
    //* AppRequests
    //*---------------
	public string[] to;
	/// <summary>
	/// Sent as the app request text; the recipients in to and excludeIds are null unless assigned.
	/// </summary>
	public string message = String.Empty;
	public string[] excludeIds;
    public string requestType;
    /// <summary>
    /// Forwarded as the feed properties by ShareCoroutine and null by default.
    /// </summary>
    public Dictionary<string, string[]> properties;
    public FacebookDelegate callback;
	#endregion
    
}
