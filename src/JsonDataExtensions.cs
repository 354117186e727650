/*
 * Extension methods that read LitJson values as CLR types. Value unwraps a JsonData to its string,
 * int, long, double or bool, and falls back to JSON text for arrays and objects. The Get methods
 * then convert that result with invariant culture, so a string "3.5" and a number 3.5 both give
 * 3.5f from GetFloat.
 */
using System;
using System.Globalization;
using LitJson;

/// <summary>
/// Typed reads of LitJson values; numbers and strings convert into one another.
/// </summary>
public static class JsonDataExtensions
{
    public static bool Contains(this JsonData json, string key)
    {
        // IsObject is checked first so that arrays and scalars answer false.
        return json.IsObject && json.ContainsKey(key);
    }

    public static bool ContainsAndNotNull(this JsonData json, string key)
    {
        return json.Contains(key) && json[key] != null;
    }

    public static string GetString(this JsonData json)
    {
        return Convert.ToString(Value(json), CultureInfo.InvariantCulture);
    }

    public static int GetInt(this JsonData json)
    {
        // A double goes through Convert.ToInt32, which rounds half to even: 2.5 gives 2 and 3.5
        // gives 4.
        return Convert.ToInt32(Value(json), CultureInfo.InvariantCulture);
    }

    public static long GetLong(this JsonData json)
    {
        return Convert.ToInt64(Value(json), CultureInfo.InvariantCulture);
    }

    public static float GetFloat(this JsonData json)
    {
        return Convert.ToSingle(Value(json), CultureInfo.InvariantCulture);
    }

    public static bool GetBoolean(this JsonData json)
    {
        return Convert.ToBoolean(Value(json), CultureInfo.InvariantCulture);
    }

    public static JsonData GetJsonData(this JsonData json)
    {
        return json;
    }

    static object Value(JsonData json)
    {
        if (json.IsString) return (string)json;
        if (json.IsInt) return (int)json;
        if (json.IsLong) return (long)json;
        if (json.IsDouble) return (double)json;
        if (json.IsBoolean) return (bool)json;
        return json.ToJson();
    }
}
