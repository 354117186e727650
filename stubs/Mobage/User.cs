// Stand-in for the Mobage SDK's User: the local user this machine signed in as.
namespace Mobage
{
    public class User
    {
        public string uid;
        public string nickname;
        // guest, mobage or facebook: how the user signed in.
        public string accountType;
    }
}
