// Stand-in for the Unity engine (UnityEngine): headless; casts and overlaps by plain geometry against
// the world boxes of enabled colliders on active objects (a sweep is the ray against the box grown by
// the swept shape's half size).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Physics
	{
		/// <summary>
		/// Every shape is tested as the axis-aligned box around its eight world corners, so a
		/// rotated box or a capsule reaches farther than Unity's exact collider shapes.
		/// </summary>
		internal static List<Collider> Colliders()
		{
			var live = new List<Collider>();
			foreach (GameObject go in StandIn.objects)
			{
				if (go.activeInHierarchy)
				{
					foreach (Component c in go.components)
					{
						if (c is Collider && ((Collider)c).enabled)
						{
							live.Add((Collider)c);
						}
					}
				}
			}
			return live;
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity)
		{
			hitInfo = new RaycastHit();
			bool any = false;
			foreach (Collider c in Colliders())
			{
				RaycastHit hit;
				if (Cast(c, ray.origin, ray.direction, Vector3.zero, maxDistance, out hit) && (!any || hit.distance < hitInfo.distance))
				{
					hitInfo = hit;
					any = true;
				}
			}
			return any;
		}

		public static RaycastHit[] SphereCastAll(Vector3 origin, float radius, Vector3 direction, float maxDistance = float.PositiveInfinity)
		{
			// The sphere is swept as a cube of side 2 × radius, so hits near the cube's corners
			// come sooner than Unity's sphere gives.
			return CastAll(origin, new Vector3(radius, radius, radius), direction, maxDistance);
		}

		public static RaycastHit[] CapsuleCastAll(Vector3 point1, Vector3 point2, float radius, Vector3 direction, float maxDistance = float.PositiveInfinity)
		{
			Vector3 half = point2 - point1;
			// The capsule is swept as the box that encloses it, centred on the segment's midpoint,
			// rather than as Unity's rounded capsule.
			half = new Vector3(Math.Abs(half.x), Math.Abs(half.y), Math.Abs(half.z)) * 0.5f + new Vector3(radius, radius, radius);
			return CastAll((point1 + point2) * 0.5f, half, direction, maxDistance);
		}

		static RaycastHit[] CastAll(Vector3 origin, Vector3 half, Vector3 direction, float maxDistance)
		{
			var hits = new List<RaycastHit>();
			foreach (Collider c in Colliders())
			{
				RaycastHit hit;
				if (Cast(c, origin, direction, half, maxDistance, out hit))
				{
					hits.Add(hit);
				}
			}
			return hits.ToArray();
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			return Colliders().FindAll(c =>
			{
				Vector3 min, max;
				c.WorldBounds(out min, out max);
				Vector3 nearest = new Vector3(Mathf.Clamp(position.x, min.x, max.x), Mathf.Clamp(position.y, min.y, max.y), Mathf.Clamp(position.z, min.z, max.z));
				return (nearest - position).sqrMagnitude <= radius * radius;
			}).ToArray();
		}

		// Slab test of the ray against the collider's box grown by half. A ray that starts inside misses,
		// as in Unity; a sweep that starts overlapping hits at distance 0.
		internal static bool Cast(Collider c, Vector3 origin, Vector3 direction, Vector3 half, float maxDistance, out RaycastHit hit)
		{
			hit = new RaycastHit();
			Vector3 min, max, d = direction.normalized;
			c.WorldBounds(out min, out max);
			float[] o = { origin.x, origin.y, origin.z }, v = { d.x, d.y, d.z };
			float[] lo = { min.x - half.x, min.y - half.y, min.z - half.z }, hi = { max.x + half.x, max.y + half.y, max.z + half.z };
			float enter = 0f, exit = maxDistance;
			bool inside = true;
			for (int k = 0; k < 3; k++)
			{
				if (Math.Abs(v[k]) < 1e-8f)
				{
					if (o[k] < lo[k] || o[k] > hi[k])
					{
						return false;
					}
					continue;
				}
				float t1 = (lo[k] - o[k]) / v[k], t2 = (hi[k] - o[k]) / v[k];
				if (t1 > t2)
				{
					float swap = t1;
					t1 = t2;
					t2 = swap;
				}
				if (t1 > enter)
				{
					enter = t1;
					inside = false;
				}
				exit = Math.Min(exit, t2);
				if (enter > exit)
				{
					return false;
				}
			}
			if (inside && half == Vector3.zero)
			{
				return false;
			}
			hit = new RaycastHit { collider = c, distance = enter };
			return true;
		}
	}
}
