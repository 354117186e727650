/*
 * Converts between 3D positions and 2D points on the ground plane, taking x and z as the 2D pair
 * and rebuilding 3D points with y set to zero.
 */
using UnityEngine;

public class VectorUtils
{
	public static Vector2 GetPosition2D(Transform t)
	{
		return GetPosition2D (t.position);
	}

	public static Vector2 GetPosition2D(Vector3 pos)
	{
		return new Vector2 (pos.x, pos.z);
	}

	public static Vector3 GetPosition3D(Vector2 pos)
	{
		return new Vector3 (pos.x, 0, pos.y);
	}

	public static Vector3 GetPosition3D(Vector3 pos)
	{
		return new Vector3 (pos.x, 0, pos.y);
	}
}
