// Stand-in for the Mobage SDK's Transaction: a bank debit the stand-in let through.
namespace Mobage
{
    public class Transaction
    {
        public string transactionId;
        public ItemData item;
    }
}
