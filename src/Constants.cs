using System.Collections.Generic;

/// <summary>
/// Game-wide state shared between scenes.
/// </summary>
public static class Constants
{
    public static string currentDeckId;
    public static string currentLevel = "";
    public static IEnumerable<string> keysAchievements;
}
