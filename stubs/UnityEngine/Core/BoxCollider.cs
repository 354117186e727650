// Stand-in for the Unity engine (UnityEngine): headless, no rendering.
namespace UnityEngine
{
	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;

		internal override void LocalBox(out Vector3 center, out Vector3 extents)
		{
			center = this.center;
			extents = size * 0.5f;
		}
	}
}
