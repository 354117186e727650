// Stand-in for the Unity engine (UnityEngine): headless player on this machine. Level loads go through
// StandIn.LoadScene; persistentDataPath is UNITY_PERSISTENT_DATA_PATH or a folder in the
// user's home (or temp); Quit and OpenURL are only logged, since the host owns the process and there
// is no browser.
using System;
using System.Globalization;
using System.IO;
using System.Net.NetworkInformation;

namespace UnityEngine
{
	public static class Application
	{
		public static string persistentDataPath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
				if (string.IsNullOrEmpty(path))
				{
					string home = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
					path = Path.Combine(string.IsNullOrEmpty(home) ? Path.GetTempPath() : home, ".config", "unity3d", "StandIn");
				}
				Directory.CreateDirectory(path);
				return path;
			}
		}

		public static string loadedLevelName
		{
			get { return StandIn.loadedLevel; }
		}

		public static NetworkReachability internetReachability
		{
			get { return NetworkInterface.GetIsNetworkAvailable() ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable; }
		}

		public static SystemLanguage systemLanguage
		{
			get
			{
				SystemLanguage language;
				string english = CultureInfo.CurrentUICulture.EnglishName.Split(' ')[0];
				return Enum.TryParse(english, out language) ? language : SystemLanguage.Unknown;
			}
		}

		public static void LoadLevel(string name)
		{
			StandIn.LoadScene(name, false);
		}

		public static void LoadLevelAdditive(string name)
		{
			StandIn.LoadScene(name, true);
		}

		public static void Quit()
		{
			Debug.Log("Application.Quit");
		}

		public static void OpenURL(string url)
		{
			Debug.Log("Application.OpenURL " + url);
		}
	}
}
