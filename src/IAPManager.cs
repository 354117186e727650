/*
 * Wraps Mobage banking into one purchase flow. PurchaseItem looks up the bank item, then
 * PurchaseBankItem creates and opens a transaction and asks SessionManager to complete it on the
 * server. Each step runs inside the previous step's callback. A failure at lookup, creation or
 * opening reports Error, and a user cancel reports Cancelled.
 */
using UnityEngine;
using LitJson;
using Mobage;


// Abstracts the banking api from mobage.
public class IAPManager {

        public static void PurchaseItem(string name, PurchaseItemCallback callback)
        {
            // A failed lookup is forwarded as-is and stops the chain before any transaction is
            // created.
            GetBankItem(name,delegate(Result result, ItemData item) 
            {
                if (result != Result.Success)
                {
                    callback(result);
                    return;
                }
                else
                {
                    PurchaseBankItem(item,callback);
                }
            });
 
        }

        public static void GetBankItem(string name, GetBankItemCallback callback)
        {

            string itemNameCopy = name;

            BankInventory.getItemForId(
                                        itemNameCopy,
                                        delegate(SimpleAPIStatus status, Mobage.Error error, ItemData itemData) 
                                        {

                // Any status other than OK yields Error with a null item, so callers must check
                // the result before touching the item.
                if (status != SimpleAPIStatus.SimpleAPIStatusOk)
                {
                    Log.Error("PurchaseItem failed to getItemForId: " + error.description);
                    callback(Result.Error, null);
                    return;
                }

                callback(Result.Success, itemData);
                                        });


        }



        public static void PurchaseBankItem(ItemData itemData, PurchaseItemCallback callback)
        {
    		// Creates a transaction for one unit of the item. Error and Cancel statuses return
    		// early, and any other status goes on to openTransaction.
    		BankDebit.createTransactionForItem(itemData, 1, "A", delegate(CancelableAPIStatus status, Mobage.Error error, Transaction transaction) {

    			if (status == CancelableAPIStatus.CancelableAPIStatusError)
    			{
    				Log.Error("PurchaseItem failed to createTransactionForItem: " + error.description);
                    callback(Result.Error);
    				return;
    			}
    			else if(status == CancelableAPIStatus.CancelableAPIStatusCancel)
    			{
                    callback(Result.Cancelled);
                    return;
                }
               
                Log.Info("IAP transactionId: " + transaction.transactionId);

                BankDebit.openTransaction(transaction, delegate(SimpleAPIStatus status2, Mobage.Error error2, Transaction transaction2) {
                    if (status2 != SimpleAPIStatus.SimpleAPIStatusOk)	
                    {
                        Log.Warning("PurchaseItem failed to openTransaction: " + error2.description);	
                        callback(Result.Error);
                        return;
                    }
                    else
                    {
                        // Success is reported only after the server completion responds without an
                        // error. A response carrying an error is logged and ends the chain there.
                        Singleton<SessionManager>.instance.CompleteIAP( transaction.transactionId, delegate(ServerUtilities.CompleteIAPResponse response) {

    	       			    if (response.error!=null)
    		                {
                                Log.Warning(">>response error in instructing server to send to Mobage complete request");		
    		                    return;
    		                }
    						
    						Log.Debug(">>response...transactionID "+response.transactionId);

                            callback(Result.Success);

    				    });
                    }
                });


            });

			

		}
	/// <summary>
	/// Outcome passed to both callback types.
	/// </summary>
	public enum Result{
		Success,
		Cancelled,
		Error,
	}

	public delegate void PurchaseItemCallback(Result result);
	public delegate void GetBankItemCallback(Result result,ItemData item);


}
