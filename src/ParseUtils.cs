using System;

public static class ParseUtils
{
    /// <summary>
    /// The enum value named by value, or defaultValue when it is missing or names no value.
    /// </summary>
    public static T ParseEnum<T>(string value, T defaultValue, bool ignoreCase) where T : struct
    {
        T result;
        return value != null && Enum.TryParse(value, ignoreCase, out result) && Enum.IsDefined(typeof(T), result) ? result : defaultValue;
    }
}
