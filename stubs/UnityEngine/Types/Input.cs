// Stand-in for the Unity engine (UnityEngine): no input arrives unless a test sets it here
// (mousePosition, touches, SetKey); a press or release shows in GetKeyDown/GetMouseButtonDown/Up
// during the next frame only.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
		static readonly Dictionary<KeyCode, int> downFrame = new Dictionary<KeyCode, int>();
		static readonly Dictionary<KeyCode, int> upFrame = new Dictionary<KeyCode, int>();

		public static Vector3 mousePosition { get; set; }
		public static Touch[] touches { get; set; } = new Touch[0];
		public static int touchCount { get { return touches.Length; } }
		public static bool multiTouchEnabled { get; set; }

		// For tests: presses or releases a key, or mouse button n as KeyCode.Mouse0 + n.
		public static void SetKey(KeyCode key, bool pressed)
		{
			if (pressed ? held.Add(key) : held.Remove(key))
			{
				(pressed ? downFrame : upFrame)[key] = Time.frameCount + 1;
			}
		}

		public static bool GetKeyDown(KeyCode key) { return InFrame(downFrame, key); }
		public static bool GetMouseButton(int button) { return held.Contains(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonDown(int button) { return InFrame(downFrame, KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonUp(int button) { return InFrame(upFrame, KeyCode.Mouse0 + button); }

		// StandIn.Reset: no key held and no input left over, since frames count from zero again.
		internal static void Reset()
		{
			held.Clear();
			downFrame.Clear();
			upFrame.Clear();
			mousePosition = Vector3.zero;
			touches = new Touch[0];
		}

		static bool InFrame(Dictionary<KeyCode, int> frames, KeyCode key)
		{
			int frame;
			return frames.TryGetValue(key, out frame) && frame == Time.frameCount;
		}
	}
}
