// Stand-in for the Unity engine (UnityEngine): headless; the preferences live in a JSON file in
// Application.persistentDataPath, written on every change, so they survive a restart.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;
		static string loadedFrom;

		static string PrefsFile
		{
			get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); }
		}

		// Each value keeps its kind ("f:"), as Unity's getters ask for one kind.
		static Dictionary<string, string> Values
		{
			get
			{
				string file = PrefsFile;
				if (values == null || loadedFrom != file)
				{
					values = File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file)) : new Dictionary<string, string>();
					loadedFrom = file;
				}
				return values;
			}
		}

		static string Get(string key, string kind)
		{
			string value;
			return Values.TryGetValue(key, out value) && value.StartsWith(kind) ? value.Substring(2) : null;
		}

		static void Set(string key, string value)
		{
			Values[key] = value;
			Save();
		}

		public static float GetFloat(string key, float defaultValue = 0f)
		{
			string value = Get(key, "f:");
			return value == null ? defaultValue : float.Parse(value, CultureInfo.InvariantCulture);
		}

		public static void SetFloat(string key, float value)
		{
			Set(key, "f:" + value.ToString("R", CultureInfo.InvariantCulture));
		}

		public static void DeleteAll()
		{
			Values.Clear();
			Save();
		}

		public static void Save()
		{
			File.WriteAllText(PrefsFile, JsonSerializer.Serialize(Values));
		}
	}
}
