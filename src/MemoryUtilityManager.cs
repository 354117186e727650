/// <summary>
/// Handles a memory-warning message by logging it and calling MemoryUtility.ReleaseMemoryCache.
/// </summary>
public class MemoryUtilityManager : Singleton< MemoryUtilityManager > {
    public void ReceivedMemoryWarning(string unusedMessage) {
        Log.Info("MemoryUtilityManager.ReceivedMemoryWarning");
        MemoryUtility.ReleaseMemoryCache();
    }
}
