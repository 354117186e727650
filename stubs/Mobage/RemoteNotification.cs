// Stand-in for the Mobage SDK's RemoteNotification: the push flag is kept, nothing is sent.
namespace Mobage
{
    public static class RemoteNotification
    {
        public delegate void setRemoteNotificationsEnabled_onCompleteCallback(SimpleAPIStatus status, Error error);

        public static bool enabled { get; private set; }

        public static void setRemoteNotificationsEnabled(bool enabled, setRemoteNotificationsEnabled_onCompleteCallback onComplete)
        {
            RemoteNotification.enabled = enabled;
            if (onComplete != null)
            {
                onComplete(SimpleAPIStatus.SimpleAPIStatusOk, null);
            }
        }
    }
}
