using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Timing log of login steps and server requests: a "START" is remembered, the matching "READY"
/// logs the seconds in between.
/// </summary>
public static class TestTimeUtility
{
    static readonly Dictionary<string, float> started = new Dictionary<string, float>();

    public static void AddLoginRequest(string phase, string label)
    {
        Add(phase, label);
    }

    public static void AddRequest(string phase, string url, string requestType)
    {
        Add(phase, requestType + " " + url);
    }

    static void Add(string phase, string label)
    {
        float start;
        if (phase == "START")
        {
            started[label] = Time.realtimeSinceStartup;
        }
        else if (started.TryGetValue(label, out start))
        {
            started.Remove(label);
            Log.Debug("{0}: {1:0.000}s", label, Time.realtimeSinceStartup - start);
        }
    }
}
