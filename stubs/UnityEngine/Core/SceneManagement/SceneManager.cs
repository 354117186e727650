// Stand-in for the Unity engine (UnityEngine.SceneManagement): headless; a load only records the scene's
// name (StandIn.LoadedScenes) at the end of the frame, and a single load destroys every object not kept
// by DontDestroyOnLoad. No scene content exists, so nothing is created.
namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode
	{
		Single = 0,
		Additive = 1
	}

	public static class SceneManager
	{
		public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
		{
			LoadSceneAsync(sceneName, mode);
		}

		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
		{
			return StandIn.LoadScene(sceneName, mode == LoadSceneMode.Additive);
		}
	}
}
