using LitJson;

public static partial class ServerUtilities
{
    /// <summary>
    /// What every backend answer carries: the error (null on success), the session when the
    /// answer names one, and the raw JSON where a caller keeps it.
    /// </summary>
    public class BaseResponse
    {
        public Error error;
        public Session session;
        public JsonData jsonResponse;
    }
}
