using System;

/// <summary>
/// Build settings of this client. The game backend is the one named by GAME_SERVER_URL.
/// </summary>
public static class AppConfig
{
    public static string tdServer = (Environment.GetEnvironmentVariable("GAME_SERVER_URL") ?? "http://127.0.0.1:8080").TrimEnd('/');
    public static bool skipMobageLogin = false;
    // Extra attempts after the first failed download.
    public static int networkRetries = 2;
    public static string oauthKey = "td-local-client";
    public static string oauthKeySecret = "td-local-secret";
    public static bool traceNetworkRequests = false;
    public static bool verboseErrors = false;
    public static string clientVersion = "1.0.0";
}
