// Stand-in for the Facebook SDK's FbDebug: logs through the engine's Debug.
using UnityEngine;

public static class FbDebug
{
    public static void Log(string msg)
    {
        Debug.Log(msg);
    }

    public static void Warn(string msg)
    {
        Debug.LogWarning(msg);
    }

    public static void Error(string msg)
    {
        Debug.LogError(msg);
    }
}
