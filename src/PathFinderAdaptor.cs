/*
 * Connects callers working with grid Points and world vectors to the PathFinder singleton. It
 * looks up the begin and end nodes, runs the search, can trim the result, and turns the nodes into
 * tile-centre positions. It also gives each new node its first mask from the scenario tile.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PathFinderAdaptor
{
	/// <summary>
	/// This changes the list passed in. Centres are (x + 0.5) * TILE_SIZE; if TILE_SIZE were 2, x =
	/// 3 would give 7.
	/// </summary>
	private static List<Vector2> PathToVectorList(List<PathFinderNode> path, bool removeFirstNode)
	{
		if (removeFirstNode && path.Count > 0)
		{
			path.RemoveAt(0);
		}
		return path.ConvertAll<Vector2>((PathFinderNode node) =>
		{
			float x = ((float)node.point.x + 0.5f) * (float)Grid.TILE_SIZE;
			return new Vector2(x, ((float)node.point.z + 0.5f) * (float)Grid.TILE_SIZE);
		});
	}

	public static List<Vector2> GetPath(Point begin, Point end, bool _allowDiagonalMovement, bool stopBeforeWalls, bool removeFirstNode, int mask)
	{
		List<PathFinderNode> path = DisposableSingleton<PathFinder>.instance.GetPath(DisposableSingleton<PathFinder>.instance.GetNode(begin.x, begin.z), DisposableSingleton<PathFinder>.instance.GetNode(end.x, end.z), mask);
		if (stopBeforeWalls)
		{
			// Cuts the path at its first node that is not walkable for mask, removing that node
			// and every one after it. This runs before removeFirstNode, so an unwalkable start
			// leaves an empty list.
			int index = path.IndexOf(path.Find((PathFinderNode node) => !node.isWalkable(mask)));
			if (index >= 0)
			{
				path.RemoveRange(index, path.Count - index);
			}
		}
		return PathFinderAdaptor.PathToVectorList(path, removeFirstNode);
	}

	public static int GetNodeMask(PathFinderNode node)
	{
		return DisposableSingleton<Scenario>.instance.GetTile(node.point).mask;
	}
}
