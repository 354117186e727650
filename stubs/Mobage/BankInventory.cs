// Stand-in for the Mobage SDK's BankInventory: any item id is a known bank item.
namespace Mobage
{
    public static class BankInventory
    {
        public delegate void getItemForId_onCompleteCallback(SimpleAPIStatus status, Error error, ItemData item);

        public static void getItemForId(string itemId, getItemForId_onCompleteCallback onComplete)
        {
            if (string.IsNullOrEmpty(itemId))
            {
                onComplete(SimpleAPIStatus.SimpleAPIStatusError, new Error("No item id"), null);
                return;
            }
            onComplete(SimpleAPIStatus.SimpleAPIStatusOk, null, new ItemData { id = itemId });
        }
    }
}
