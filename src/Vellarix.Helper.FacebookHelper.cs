using System;

namespace Vellarix.Helper
{
    /// <summary>
    /// Opens the Facebook session the login screen's Facebook sign-in needs.
    /// </summary>
    public class FacebookHelper
    {
        static FacebookHelper instance;

        public static FacebookHelper Instance
        {
            get { return instance ?? (instance = new FacebookHelper()); }
        }

        // cb gets whether a Facebook session is open afterwards.
        public void EstablishFacebookSession(Action<bool> cb)
        {
            if (FB.IsLoggedIn)
            {
                cb(true);
                return;
            }
            FB.Login("email,publish_actions", result => cb(FB.IsLoggedIn));
        }
    }
}
