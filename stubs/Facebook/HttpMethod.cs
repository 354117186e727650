// Stand-in for the Facebook SDK's Facebook.HttpMethod: the Graph request method.
namespace Facebook
{
    public enum HttpMethod
    {
        GET,
        POST
    }
}
