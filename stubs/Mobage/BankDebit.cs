// Stand-in for the Mobage SDK's BankDebit: the bank answers unpaid (the debit is refused and nothing
// is granted) unless a test's own call sets StandInPayForTests. A paid transaction's id is written
// with its item id, one per line, to PaidTransactionsFile for the backend stand-in.
using System;
using System.IO;

namespace Mobage
{
    public static class BankDebit
    {
        public delegate void createTransactionForItem_onCompleteCallback(CancelableAPIStatus status, Error error, Transaction transaction);
        public delegate void openTransaction_onCompleteCallback(SimpleAPIStatus status, Error error, Transaction transaction);

        // For tests only: never read from settings or the environment.
        public static bool StandInPayForTests;

        public static string PaidTransactionsFile
        {
            get { return Path.Combine(Mobage.StandInDir, "paid_transactions.txt"); }
        }

        public static void createTransactionForItem(ItemData item, int quantity, string comment, createTransactionForItem_onCompleteCallback onComplete)
        {
            if (!StandInPayForTests || item == null || quantity < 1)
            {
                onComplete(CancelableAPIStatus.CancelableAPIStatusError, new Error("The payment was not made"), null);
                return;
            }
            onComplete(CancelableAPIStatus.CancelableAPIStatusOK, null, new Transaction { transactionId = Guid.NewGuid().ToString("N"), item = item });
        }

        public static void openTransaction(Transaction transaction, openTransaction_onCompleteCallback onComplete)
        {
            if (!StandInPayForTests || transaction == null)
            {
                onComplete(SimpleAPIStatus.SimpleAPIStatusError, new Error("The payment was not made"), transaction);
                return;
            }
            File.AppendAllText(PaidTransactionsFile, transaction.transactionId + " " + transaction.item.id + "\n");
            onComplete(SimpleAPIStatus.SimpleAPIStatusOk, null, transaction);
        }
    }
}
