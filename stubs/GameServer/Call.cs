// Stand-in for the game backend: one call's form fields (application/x-www-form-urlencoded, arrays
// as repeated keys, with or without "[]") and the signed-in user it acts on.
using System;
using System.Collections.Generic;
using LitJson;

public class Call
{
    readonly Dictionary<string, List<string>> fields = new Dictionary<string, List<string>>();
    public JsonData user;

    public Call(string body)
    {
        foreach (string pair in body.Split('&'))
        {
            if (pair.Length == 0) continue;
            int eq = pair.IndexOf('=');
            string key = Unescape(eq < 0 ? pair : pair.Substring(0, eq));
            if (key.EndsWith("[]")) key = key.Substring(0, key.Length - 2);
            if (!fields.ContainsKey(key)) fields[key] = new List<string>();
            if (eq >= 0) fields[key].Add(Unescape(pair.Substring(eq + 1)));
        }
    }

    static string Unescape(string s)
    {
        return Uri.UnescapeDataString(s.Replace('+', ' '));
    }

    public string Field(string key)
    {
        return fields.ContainsKey(key) && fields[key].Count > 0 ? fields[key][0] : null;
    }

    public List<string> Array(string key)
    {
        return fields.ContainsKey(key) ? fields[key] : new List<string>();
    }

    public JsonData profile { get { return user["profile"]; } }
}
