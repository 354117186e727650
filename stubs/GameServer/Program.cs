// Stand-in for the game backend: the HTTP program on 127.0.0.1 (port from the first argument or
// GAME_SERVER_URL, default 8080) that answers the game's calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using LitJson;

public static class Program
{
    static bool maintenance;
    static Version minClientVersion;
    static byte[] dataModelFile;
    static string dataModelHash;
    static string baseUrl;
    public static DataModel dataModel;
    public static UserStore store;

    public static long Now { get { return DateTime.UtcNow.Ticks / 10000; } }

    public static int Main(string[] args)
    {
        int port = 8080;
        string url = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
        if (!string.IsNullOrEmpty(url))
        {
            port = new Uri(url).Port;
        }
        string minVersion = Environment.GetEnvironmentVariable("GAME_SERVER_MIN_CLIENT_VERSION");
        foreach (string arg in args)
        {
            if (arg == "--maintenance") maintenance = true;
            else if (arg.StartsWith("--min-client-version=")) minVersion = arg.Substring("--min-client-version=".Length);
            else if (!arg.StartsWith("--")) port = int.Parse(arg);
        }
        maintenance |= Environment.GetEnvironmentVariable("GAME_SERVER_MAINTENANCE") == "1";
        if (!string.IsNullOrEmpty(minVersion)) minClientVersion = new Version(minVersion);
        string dataPath = Environment.GetEnvironmentVariable("GAME_SERVER_DATA");
        if (string.IsNullOrEmpty(dataPath))
        {
            dataPath = Path.Combine(Path.GetTempPath(), "game-server-users.json");
        }
        store = new UserStore(dataPath, Array.IndexOf(args, "--fresh") >= 0);

        dataModel = Config.Build();
        dataModelFile = Config.Write(dataModel);
        dataModelHash = HashUtility.MD5(dataModelFile);
        if (HashUtility.MD5(Config.Write(Config.Read(dataModelFile))) != dataModelHash)
        {
            throw new InvalidDataException("The data-model file does not read back as written");
        }
        baseUrl = "http://127.0.0.1:" + port;

        HttpListener listener = new HttpListener();
        listener.Prefixes.Add(baseUrl + "/");
        listener.Start();
        Console.WriteLine("GameServer listening on " + baseUrl + " (data model " + dataModelHash + ", users in " + dataPath + ")");
        while (true)
        {
            HttpListenerContext context = listener.GetContext();
            try
            {
                Handle(context);
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                context.Response.Abort();
            }
        }
    }

    static void Handle(HttpListenerContext context)
    {
        string path = context.Request.Url.AbsolutePath;
        Console.WriteLine(context.Request.HttpMethod + " " + path);
        if (path == "/datamodel")
        {
            Send(context, 200, "application/octet-stream", dataModelFile);
            return;
        }
        string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
        if (context.Request.HttpMethod == "GET") body = context.Request.Url.Query.TrimStart('?');
        Call call = new Call(body);
        JsonData answer;
        if (maintenance)
        {
            answer = Error("MAINTENANCE", "The game is under maintenance. Please come back later.");
        }
        else if (minClientVersion != null && !(Version.TryParse(context.Request.Headers["X-Client-Version"], out Version client) && client >= minClientVersion))
        {
            answer = Error("BINARY_UPDATE_REQUIRED", "Please update the game to version " + minClientVersion + " or later.");
        }
        else if (path == "/auth/requestToken")
        {
            answer = RequestToken(call);
        }
        else if (path == "/auth/login")
        {
            answer = Login(call);
        }
        else
        {
            string session = call.Field("session") ?? context.Request.Headers["X-Session"];
            call.user = store.UserOfSession(session);
            if (call.user == null)
            {
                answer = Error("SESSION_EXPIRED", "Unknown session");
            }
            else
            {
                answer = Endpoints.Run(path, call);
                store.Save();
            }
        }
        answer["ts"] = Now;
        Send(context, 200, "application/json", Encoding.UTF8.GetBytes(answer.ToJson()));
    }

    static JsonData RequestToken(Call call)
    {
        JsonData answer = Success();
        string token = Guid.NewGuid().ToString("N");
        answer["session"] = Session(store.NewSession(token));
        answer["requestToken"] = token;
        answer["requestTokenSecret"] = Guid.NewGuid().ToString("N");
        return answer;
    }

    static JsonData Login(Call call)
    {
        string sessionId = call.Field("session");
        string token = call.Field("requestToken");
        string mobageUserId = call.Field("mobageUserId");
        string verifier = call.Field("verifier");
        if (!store.TokenOfSession(sessionId, token))
        {
            return Error("SESSION_EXPIRED", "Unknown session or request token");
        }
        if (!string.IsNullOrEmpty(verifier) && string.IsNullOrEmpty(mobageUserId))
        {
            mobageUserId = verifier.Substring(0, verifier.IndexOf(':'));
        }
        if (string.IsNullOrEmpty(mobageUserId) || (!string.IsNullOrEmpty(verifier) && verifier != mobageUserId + ":" + token))
        {
            return Error("SESSION_EXPIRED", "The verifier does not match the request token");
        }
        JsonData user = store.Login(sessionId, mobageUserId, call.Field("nickname"));
        store.Save();
        JsonData answer = Success(user);
        answer["session"] = Session(sessionId);
        return answer;
    }

    static JsonData Session(string id)
    {
        JsonData session = new JsonData();
        session["id"] = id;
        session["dataModelHash"] = dataModelHash;
        session["dataModelVersion"] = Config.Version;
        session["dataModelUrl"] = baseUrl + "/datamodel";
        return session;
    }

    public static JsonData Success(JsonData user = null)
    {
        JsonData answer = new JsonData();
        answer["success"] = true;
        if (user != null)
        {
            // Every profile sent carries the hearts the time passed has given back.
            UserState.RefillHearts(user);
            answer["user"] = user["profile"];
        }
        return answer;
    }

    public static JsonData Error(string code, string message)
    {
        JsonData answer = new JsonData();
        answer["success"] = false;
        answer["reason"] = new JsonData();
        answer["reason"]["code"] = code;
        answer["reason"]["message"] = message;
        return answer;
    }

    static void Send(HttpListenerContext context, int status, string type, byte[] bytes)
    {
        context.Response.StatusCode = status;
        context.Response.ContentType = type;
        context.Response.ContentLength64 = bytes.Length;
        context.Response.OutputStream.Write(bytes, 0, bytes.Length);
        context.Response.Close();
    }
}
