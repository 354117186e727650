using System;

namespace Vellarix.Helper
{
    /// <summary>
    /// The game's Mobage sign-in: restores the saved session, logs in as a Facebook, Mobage or
    /// guest account, upgrades a guest to Facebook and logs out.
    /// </summary>
    public class MobageHelper
    {
        public enum LoginType
        {
            facebook,
            mobage,
            guest
        }

        static MobageHelper instance;

        public static MobageHelper Instance
        {
            get { return instance ?? (instance = new MobageHelper()); }
        }

        public LoginType loginType;

        public bool LoggedIn
        {
            get { return Mobage.Auth.currentUser != null; }
        }

        public void ReestablishSession(Action<Mobage.CancelableAPIStatus> cb)
        {
            Mobage.Auth.reestablishSession((status, error, user) =>
            {
                LoginType type;
                if (user != null && Enum.TryParse(user.accountType, out type))
                {
                    loginType = type;
                }
                cb(status);
            });
        }

        public void ExecuteLogin(LoginType type, Action<Mobage.CancelableAPIStatus> cb)
        {
            Mobage.Auth.login(type.ToString(), (status, error, user) =>
            {
                if (status == Mobage.CancelableAPIStatus.CancelableAPIStatusOK)
                {
                    loginType = type;
                }
                cb(status);
            });
        }

        // Stops the achievement listener, which saves what it has counted under the leaving
        // player's session, then signs out of Mobage and Facebook and starts a new connection,
        // which sends the player to the login screen.
        public void Logout()
        {
            Singleton<AchievementsListener>.instance.ClearListener();
            Mobage.Auth.logout();
            Singleton<FacebookManager>.instance.Logout();
            Singleton<SessionManager>.instance.Init();
        }

        // The Facebook login links the account on the server; the Mobage user then keeps its id
        // and becomes a Facebook account.
        public void UpgradeGuestUserWithFacebook(Action onDone)
        {
            Singleton<FacebookManager>.instance.LoginUser(() =>
            {
                if (FB.IsLoggedIn)
                {
                    ExecuteLogin(LoginType.facebook, status => onDone());
                }
                else
                {
                    onDone();
                }
            });
        }

        public void showCommunityUI()
        {
            Mobage.SocialService.showCommunityUI();
        }
    }
}
