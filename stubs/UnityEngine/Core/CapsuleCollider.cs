// Stand-in for the Unity engine (UnityEngine): headless; the capsule stands along its local Y axis.
namespace UnityEngine
{
	public class CapsuleCollider : Collider
	{
		public Vector3 center { get; set; }
		public float radius { get; set; } = 0.5f;
		public float height { get; set; } = 2f;

		internal override void LocalBox(out Vector3 center, out Vector3 extents)
		{
			center = this.center;
			extents = new Vector3(radius, Mathf.Max(height * 0.5f, radius), radius);
		}
	}
}
