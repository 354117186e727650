public static partial class ServerUtilities
{
    /// <summary>
    /// The backend session and the data-model file it expects the client to run.
    /// </summary>
    public class Session
    {
        public string id;
        public string dataModelHash;
        public int dataModelVersion;
        public string dataModelUrl;
    }
}
