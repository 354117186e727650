/// <summary>
/// Holds the player's coins behind a private setter, so every change goes through Withdraw or
/// Deposit and raises onWalletFundsChangedHandler. Withdraw logs and returns false when the balance
/// is below the amount; otherwise it subtracts the amount and adds it to coins_used. Deposit
/// rejects negative amounts. With 50 coins, Withdraw(30) leaves 20 and raises coins_used by 30; a
/// second Withdraw(30) returns false and changes nothing.
/// </summary>
public class Wallet : DisposableSingleton<Wallet>
{
    public int coins_used = 0;

    public delegate void WalletFundsChangedHandler();
    public event WalletFundsChangedHandler onWalletFundsChangedHandler;

    private int _coins;

    public int coins
    {
        get
        {
            return _coins;
        }
        private set
        {
            if(value < 0)
            {
                Log.Error("{0}: Attempt to set negative ammount of coins", typeof(Wallet));
            }
            _coins = value;
            if (onWalletFundsChangedHandler != null)
            {
                onWalletFundsChangedHandler();
            }
        }
    }

    public bool HasEnoughCoins(int ammount)
    {
        if(coins >= ammount)
        {
            return true;
        }
        return false;
    }

    public bool Withdraw(int ammount)
    {
        if (!HasEnoughCoins(ammount))
        {
            Log.Error("Player have not enough coins ({0})", ammount);
            return false;
        }
        coins -= ammount;
        coins_used += ammount;
        return true;
    }

    public bool Deposit(int ammount)
    {
        if(ammount < 0)
        {
            Log.Error("{0}: Attempt to deposit negative ammount of coins", typeof(Wallet));
            return false;
        }
        coins += ammount;
        return true;
    }

}
