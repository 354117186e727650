// Stand-in for the Unity engine (UnityEngine): headless, a clip holds no curves, only its length in seconds.
namespace UnityEngine
{
	public class AnimationClip : Object
	{
		public float length { get; set; }
	}
}
