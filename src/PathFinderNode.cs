/*
 * Holds one grid cell: its coordinates, a bitmask of the movement kinds allowed to cross it, and
 * the A* scores and parent link that PathFinder.GetPath writes during a search.
 */
using UnityEngine;

public class PathFinderNode
{
	public PathFinderNode parent;

	public int mask;

	public PathFinderNode(int _i, int _j)
	{
		this.point = new Point(_i, _j);
	}

	public Point point
	{
		get;
		set;
	}

	public int f
	{
		get;
		set;
	}

	public int g
	{
		get;
		set;
	}

	public int h
	{
		get;
		set;
	}

	/// <summary>
	/// Walkable when the node shares any bit with a_mask; for example, mask 5 gives 0 against 2 and
	/// 4 against 4.
	/// </summary>
	public bool isWalkable(int a_mask)
	{
		return (this.mask & a_mask) > 0;
	}

	public void UpdateObstacle()
	{
		this.mask = DisposableSingleton<Scenario>.instance.GetTile(this.point).mask;
	}

	public override string ToString()
	{
		return string.Format("({0},{1},f{2},g{3},h{4})", new object[]
		{
			this.point.x,
			this.point.z,
			this.f,
			this.g,
			this.h
		});
	}
}
