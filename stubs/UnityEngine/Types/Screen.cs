// Stand-in for the Unity engine (UnityEngine): headless, no rendering; a test may set the size.
namespace UnityEngine
{
	public static class Screen
	{
		public static int width { get; set; } = 1024;
		public static int height { get; set; } = 768;
	}
}
