// Stand-in for the Unity engine (UnityEngine): headless, immediate-mode GUI draws nothing and is never clicked.
namespace UnityEngine
{
	public static class GUILayout
	{
		public static void BeginVertical(string style) { }
		public static void EndVertical() { }
		public static bool Button(GUIContent content) { return false; }
	}
}
