// Stand-in for the Unity engine (UnityEngine): headless, no rendering; no GUI events arrive.
namespace UnityEngine
{
	public enum EventType
	{
		Layout,
		keyDown
	}

	public class Event
	{
		public static Event current { get; set; } = new Event();

		public EventType type { get; set; }
		public char character { get; set; }
	}
}
