// Stand-in for the Mobage SDK's SocialService: the bank and community dialogs open and close at
// once; the balance is a kept value.
namespace Mobage
{
    public static class SocialService
    {
        public delegate void getCurrentBalance_onCompleteCallback(SimpleAPIStatus status, Error error, string currencyName, string currencyIcon, int balance);

        public static int balance;

        public static void getCurrentBalance(getCurrentBalance_onCompleteCallback onComplete)
        {
            onComplete(SimpleAPIStatus.SimpleAPIStatusOk, null, "MobaCoin", string.Empty, balance);
        }

        public static void openBankDialog()
        {
            Mobage.ShowDialog();
        }

        public static void showCommunityUI()
        {
            Mobage.ShowDialog();
        }
    }
}
