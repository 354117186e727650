using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A path hint marker: walks its queued tile centres at speed, keeping its height, and goes at
/// the end of the path.
/// </summary>
public class PathIndicatorBehaviour : MonoBehaviour
{
	public Queue<Vector2> path;
	public float speed = 3f;

	void Update()
	{
		if (path == null || path.Count == 0)
		{
			Destroy(gameObject);
			return;
		}
		Vector3 next = new Vector3(path.Peek().x, transform.position.y, path.Peek().y);
		Vector3 toNext = next - transform.position;
		float step = speed * Time.deltaTime;
		if (toNext.magnitude <= step)
		{
			transform.position = next;
			path.Dequeue();
		}
		else
		{
			transform.position += toNext.normalized * step;
		}
	}
}
