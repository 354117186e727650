public static partial class ServerUtilities
{
    /// <summary>
    /// A failed call: the server's reason code and message, or COMMUNICATION when no readable
    /// answer came. payload is the maintenance message or the BinaryUpdateRequiredConfig.
    /// </summary>
    public class Error
    {
        // UNKNOWN: a reason code this client does not know.
        public enum Code
        {
            SESSION_EXPIRED,
            OLD_DATA_MODEL,
            BINARY_UPDATE_REQUIRED,
            MAINTENANCE,
            COMMUNICATION,
            OUT_OF_SYNC,
            UNKNOWN
        }

        public Code code;
        public string description;
        public object payload;

        public override string ToString()
        {
            return code + ": " + description;
        }
    }
}
