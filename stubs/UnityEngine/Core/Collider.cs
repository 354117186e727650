// Stand-in for the Unity engine (UnityEngine): headless; a collider is its box in world space
// (the corners of its local box carried through the transform), for triggers and casts.
namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }

		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; (object)t != null; t = t.parentT)
				{
					Rigidbody body = t.GetComponent<Rigidbody>();
					if ((object)body != null)
					{
						return body;
					}
				}
				return null;
			}
		}

		internal virtual void LocalBox(out Vector3 center, out Vector3 extents)
		{
			center = Vector3.zero;
			extents = Vector3.zero;
		}

		internal void WorldBounds(out Vector3 min, out Vector3 max)
		{
			Vector3 center, e;
			LocalBox(out center, out e);
			min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
			max = -min;
			for (int i = 0; i < 8; i++)
			{
				Vector3 p = transform.TransformPoint(center + new Vector3((i & 1) == 0 ? -e.x : e.x, (i & 2) == 0 ? -e.y : e.y, (i & 4) == 0 ? -e.z : e.z));
				min = new Vector3(Mathf.Min(min.x, p.x), Mathf.Min(min.y, p.y), Mathf.Min(min.z, p.z));
				max = new Vector3(Mathf.Max(max.x, p.x), Mathf.Max(max.y, p.y), Mathf.Max(max.z, p.z));
			}
		}

		public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			return Physics.Cast(this, ray.origin, ray.direction, Vector3.zero, maxDistance, out hitInfo);
		}
	}
}
