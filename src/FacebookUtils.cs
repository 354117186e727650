/*
 * Builds Graph API picture paths and flattens parsed JSON answers into dictionaries, returning
 * empty results rather than null when an answer has the wrong shape.
 */
using System.Collections.Generic;
using Facebook.MiniJSON;

/// <summary>
/// Graph API helpers: the picture path and the JSON answers as dictionaries.
/// </summary>
public static class FacebookUtils
{
    public static string GetPictureURL(string facebookId, int width, int height)
    {
        // The id and sizes are joined as given, so an id of 123 with 50 and 50 gives
        // /123/picture?width=50&height=50.
        return "/" + facebookId + "/picture?width=" + width + "&height=" + height;
    }

    // The top-level fields as text.
    public static Dictionary<string, string> DeserializeJSONProfile(string response)
    {
        var profile = new Dictionary<string, string>();
        var json = Json.Deserialize(response) as Dictionary<string, object>;
        if (json != null)
        {
            foreach (KeyValuePair<string, object> entry in json)
            {
                // Null JSON values stay null, while numbers and nested values become their
                // ToString text.
                profile[entry.Key] = entry.Value != null ? entry.Value.ToString() : null;
            }
        }
        return profile;
    }

    // The rows of the answer's "data" list.
    public static List<Dictionary<string, object>> DeserializeData(string response)
    {
        var rows = new List<Dictionary<string, object>>();
        var json = Json.Deserialize(response) as Dictionary<string, object>;
        object data;
        // Rows come back only when the top level is an object whose data entry is a list. Rows
        // that are not objects are dropped.
        if (json != null && json.TryGetValue("data", out data) && data is List<object>)
        {
            foreach (object row in (List<object>)data)
            {
                var entry = row as Dictionary<string, object>;
                if (entry != null)
                {
                    rows.Add(entry);
                }
            }
        }
        return rows;
    }
}
