// Stand-in for the game backend: the users, sessions and completed bank transactions, kept in
// memory and in a JSON file so a restart keeps them (--fresh starts from none).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using LitJson;

public class UserStore
{
    readonly string path;
    readonly JsonData root;

    public UserStore(string path, bool fresh)
    {
        this.path = path;
        if (fresh && File.Exists(path)) File.Delete(path);
        root = File.Exists(path) ? JsonMapper.ToObject(File.ReadAllText(path)) : new JsonData();
        foreach (string key in new[] { "users", "sessions" })
        {
            if (!root.ContainsKey(key)) { root[key] = new JsonData(); root[key].SetJsonType(JsonType.Object); }
        }
        if (!root.ContainsKey("completedTransactions")) root["completedTransactions"] = Json.List();
    }

    public JsonData users { get { return root["users"]; } }
    public JsonData completedTransactions { get { return root["completedTransactions"]; } }

    public void Save()
    {
        JsonWriter writer = new JsonWriter();
        root.ToJson(writer);
        File.WriteAllText(path, writer.ToString());
    }

    public string NewSession(string requestToken)
    {
        string id = Guid.NewGuid().ToString("N");
        JsonData session = new JsonData();
        session["requestToken"] = requestToken;
        session["userId"] = "";
        root["sessions"][id] = session;
        return id;
    }

    public bool TokenOfSession(string sessionId, string requestToken)
    {
        return sessionId != null && root["sessions"].ContainsKey(sessionId) && (string)root["sessions"][sessionId]["requestToken"] == requestToken;
    }

    public JsonData UserOfSession(string sessionId)
    {
        if (sessionId == null || !root["sessions"].ContainsKey(sessionId)) return null;
        string userId = (string)root["sessions"][sessionId]["userId"];
        return users.ContainsKey(userId) ? users[userId] : null;
    }

    public JsonData Login(string sessionId, string mobageUserId, string nickname)
    {
        root["sessions"][sessionId]["userId"] = mobageUserId;
        if (!users.ContainsKey(mobageUserId))
        {
            users[mobageUserId] = NewUser.Make(mobageUserId, nickname);
        }
        return users[mobageUserId];
    }

    public JsonData UserOfFacebookId(string fbId)
    {
        foreach (string id in users.Keys)
        {
            if ((string)users[id]["profile"]["fbId"] == fbId) return users[id];
        }
        return null;
    }

    public void Remove(JsonData user)
    {
        string userId = (string)user["key"];
        ((IDictionary)users).Remove(userId);
        List<string> sessions = new List<string>();
        foreach (string id in root["sessions"].Keys)
        {
            if ((string)root["sessions"][id]["userId"] == userId) sessions.Add(id);
        }
        foreach (string id in sessions) ((IDictionary)root["sessions"]).Remove(id);
    }
}
