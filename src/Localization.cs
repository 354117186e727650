using System.Collections.Generic;
using LitJson;
using UnityEngine;

/// <summary>
/// Key to localized text, read from the language file Resources/Localization/&lt;language&gt;.
/// A key the file lacks is given back as it is.
/// </summary>
public class Localization
{
    const string language = "English";

    static Localization _instance;

    public static Localization instance
    {
        get { return _instance ?? (_instance = new Localization()); }
    }

    readonly Dictionary<string, string> values = new Dictionary<string, string>();

    Localization()
    {
        TextAsset file = Resources.Load<TextAsset>("Localization/" + language);
        if (file != null)
        {
            values = JsonMapper.ToObject<Dictionary<string, string>>(file.text);
        }
    }

    public string Get(string key)
    {
        string value;
        return key != null && values.TryGetValue(key, out value) ? value : key;
    }
}
