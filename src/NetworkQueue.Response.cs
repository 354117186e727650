public partial class NetworkQueue
{
    /// <summary>
    /// What came back for a request: the body text, or the transport error (null when the server
    /// answered with a success status).
    /// </summary>
    public class Response
    {
        public Request request;
        public string bodyString;
        public string error;
    }
}
