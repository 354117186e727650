// Stand-in for the Unity engine (UnityEngine): headless, no rendering.
namespace UnityEngine
{
	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public float distance { get; internal set; }
	}
}
