// Stand-in for the Unity engine (UnityEngine): headless, no rendering.
namespace UnityEngine
{
	public enum SendMessageOptions
	{
		RequireReceiver = 0,
		DontRequireReceiver = 1
	}
}
