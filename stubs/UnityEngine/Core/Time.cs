// Stand-in for the Unity engine (UnityEngine): headless; the clock is StandIn's frames, not the wall clock.
namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float timeScale { get; set; } = 1f;
		public static int frameCount { get; internal set; }

		// Unscaled time since start, summed from the frames StandIn has run.
		public static float realtimeSinceStartup { get; internal set; }
	}
}
