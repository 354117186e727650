// Stand-in for the Unity engine (UnityEngine): headless, a full-screen movie plays nothing and ends at once.
namespace UnityEngine
{
	public enum FullScreenMovieControlMode
	{
		CancelOnInput,
		Hidden
	}

	public static class Handheld
	{
		public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode) { return true; }
	}
}
