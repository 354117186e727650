// Stand-in for the Mobage SDK's Auth: local sign-in (the session is kept in a file on this machine)
// and the verifier for the game server's request token ("uid:requestToken").
using System;
using System.IO;

namespace Mobage
{
    public static class Auth
    {
        public delegate void authorizeToken_onCompleteCallback(SimpleAPIStatus status, Error error, string verifier);
        public delegate void login_onCompleteCallback(CancelableAPIStatus status, Error error, User user);

        public static User currentUser { get; private set; }

        static string SessionFile
        {
            get { return Path.Combine(Mobage.StandInDir, "session.txt"); }
        }

        // The saved session is restored; with none the answer is Cancel.
        public static void reestablishSession(login_onCompleteCallback onComplete)
        {
            if (currentUser == null && File.Exists(SessionFile))
            {
                string[] lines = File.ReadAllLines(SessionFile);
                if (lines.Length >= 3)
                {
                    currentUser = new User { uid = lines[0], nickname = lines[1], accountType = lines[2] };
                }
            }
            if (currentUser == null)
            {
                onComplete(CancelableAPIStatus.CancelableAPIStatusCancel, null, null);
            }
            else
            {
                onComplete(CancelableAPIStatus.CancelableAPIStatusOK, null, currentUser);
            }
        }

        // accountType: guest, mobage or facebook. With nobody signed in a new local user is made; a
        // signed-in user (a guest being upgraded) keeps its uid and takes the new account type.
        public static void login(string accountType, login_onCompleteCallback onComplete)
        {
            if (currentUser == null)
            {
                string uid = Random.Shared.Next(10000000, 100000000).ToString();
                currentUser = new User { uid = uid, nickname = (accountType == "guest" ? "Guest" : "Player") + uid.Substring(4) };
            }
            currentUser.accountType = accountType;
            File.WriteAllLines(SessionFile, new[] { currentUser.uid, currentUser.nickname, accountType });
            onComplete(CancelableAPIStatus.CancelableAPIStatusOK, null, currentUser);
        }

        public static void logout()
        {
            currentUser = null;
            File.Delete(SessionFile);
        }

        public static void authorizeToken(string requestToken, authorizeToken_onCompleteCallback onComplete)
        {
            if (currentUser == null || string.IsNullOrEmpty(requestToken))
            {
                onComplete(SimpleAPIStatus.SimpleAPIStatusError, new Error("Not signed in"), null);
                return;
            }
            onComplete(SimpleAPIStatus.SimpleAPIStatusOk, null, currentUser.uid + ":" + requestToken);
        }
    }
}
