// Stand-in for the game backend: small helpers over LitJson values (numbers read through the game's
// own JsonDataExtensions, whatever type a value was read back from the users file with).
using System;
using LitJson;

public static class Json
{
    public static JsonData List()
    {
        JsonData list = new JsonData();
        list.SetJsonType(JsonType.Array);
        return list;
    }

    public static JsonData Object()
    {
        JsonData obj = new JsonData();
        obj.SetJsonType(JsonType.Object);
        return obj;
    }

    public static long Long(JsonData value)
    {
        return value == null ? 0 : value.GetLong();
    }

    public static int Int(JsonData value)
    {
        return (int)Long(value);
    }

    public static string Str(JsonData value)
    {
        return value == null ? null : value.IsString ? (string)value : value.ToJson();
    }

    public static JsonData Find(JsonData list, string key, string id)
    {
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i] != null && Str(list[i][key]) == id) return list[i];
        }
        return null;
    }

    public static bool Has(JsonData list, string value)
    {
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i] != null && Str(list[i]) == value) return true;
        }
        return false;
    }

    public static void RemoveAt(JsonData list, int index)
    {
        ((System.Collections.IList)list).RemoveAt(index);
    }
}
