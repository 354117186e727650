/*
 * Builds a grid of search nodes matching the scenario tiles and runs an A* search over it.
 * CreatePathFinderGrid must run first, since GetNode, GetPath and UpdateObstacles all read the
 * node list and resolution it fills. GetPath keeps its open and closed lists in fields and writes
 * g, h, f and parent straight onto the shared nodes, so each search overwrites the scores of the
 * one before. Nodes whose mask does not match the search mask are not skipped but cost a hundred
 * times more to enter, so a route can pass through them. UpdateObstacles rereads masks from the
 * scenario tiles and raises NodeUpdateEvent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class PathFinder : DisposableSingleton<PathFinder>
{
	public const float NODE_OFFSET = 0.5f;

	public Transform origin;

	private List<PathFinderNode> closedList;

	private List<PathFinderNode> openList;

	private List<PathFinderNode> nodes;

	private int resX;

	private int resY;

	private bool allowDiagonalMovement;

	private List<PathFinderNode> finalPath;

	public event PathFinder.NodeUpdateHandler NodeUpdateEvent;

	/// <summary>
	/// Fills nodes row by row, so node (x, z) sits at index x + z * resX, the layout GetNode
	/// depends on; with resX 4, node (1, 2) lands at index 9.
	/// </summary>
	public void CreatePathFinderGrid(int resolutionX, int resolutionY)
	{
		this.resX = resolutionX;
		this.resY = resolutionY;
		this.nodes = new List<PathFinderNode>();
		for (int i = 0; i < resolutionY; i++)
		{
			for (int j = 0; j < resolutionX; j++)
			{
				PathFinderNode pathFinderNode = new PathFinderNode(j, i);
				// The mask is copied from the tile once here, so later tile changes reach the node
				// only through UpdateObstacles.
				pathFinderNode.mask = PathFinderAdaptor.GetNodeMask(pathFinderNode);
				DisposableSingleton<Scenario>.instance.GetTile(new Point(j, i)).node = pathFinderNode;
				this.nodes.Add(pathFinderNode);
			}
		}
	}

	/// <summary>
	/// Rereads every node's mask from its tile and raises NodeUpdateEvent once after the whole
	/// loop.
	/// </summary>
	public void UpdateObstacles()
	{
		foreach (PathFinderNode node in this.nodes)
		{
			node.UpdateObstacle();
		}
		if (this.NodeUpdateEvent != null)
		{
			this.NodeUpdateEvent();
		}
	}

	public void UpdateObstacles(PathFinderNode node)
	{
		node.UpdateObstacle();
		if (this.NodeUpdateEvent != null)
		{
			this.NodeUpdateEvent();
		}
	}

	/// <summary>
	/// The start goes straight into the closed list, and the loop ends when the cheapest open node
	/// taken out is end. The result runs from begin to end, both included.
	/// </summary>
	public List<PathFinderNode> GetPath(PathFinderNode begin, PathFinderNode end, int mask)
	{
		this.openList = new List<PathFinderNode>();
		this.closedList = new List<PathFinderNode>();
		// Nodes keep their scores between searches, so the start is reset here, and its null
		// parent is what stops the walk back in CreatePathFromNode.
		begin.g = 0;
		begin.h = this.CalculateH(begin, end);
		begin.f = begin.g + begin.h;
		begin.parent = null;
		PathFinderNode pathFinderNode = begin;
		this.closedList.Add(pathFinderNode);
		while (pathFinderNode != end)
		{
			List<PathFinderNode> nodeNeighbours = this.GetNodeNeighbours(pathFinderNode);
			foreach (PathFinderNode neighbour in nodeNeighbours)
			{
				// Closed nodes are never revisited, and a node already open only takes the current
				// node as parent when that gives it a lower g.
				if (!this.closedList.Contains(neighbour))
				{
					if (this.openList.Contains(neighbour))
					{
						int newG = this.CalculateG(neighbour, pathFinderNode, mask);
						if (newG < neighbour.g)
						{
							neighbour.parent = pathFinderNode;
							neighbour.g = newG;
							neighbour.f = neighbour.g + neighbour.h;
						}
					}
					else
					{
						// On the first visit in this search, parent, g and h are all overwritten,
						// which clears values left over from earlier searches.
						this.openList.Add(neighbour);
						neighbour.parent = pathFinderNode;
						neighbour.g = this.CalculateG(neighbour, pathFinderNode, mask);
						neighbour.h = this.CalculateH(neighbour, end);
						neighbour.f = neighbour.g + neighbour.h;
					}
				}
			}
			// The node with the lowest f is taken next; on a tie the one added to the open list
			// first wins.
			pathFinderNode = this.GetBestInOpenList();
			this.openList.Remove(pathFinderNode);
			this.closedList.Add(pathFinderNode);
		}
		return this.CreatePathFromNode(pathFinderNode);
	}

	/// <summary>
	/// Follows parent links back from the end node, reverses the list and keeps it in finalPath for
	/// the gizmo drawing.
	/// </summary>
	private List<PathFinderNode> CreatePathFromNode(PathFinderNode node)
	{
		PathFinderNode pathFinderNode = node;
		List<PathFinderNode> list = new List<PathFinderNode>();
		list.Add(pathFinderNode);
		while (pathFinderNode.parent != null)
		{
			pathFinderNode = pathFinderNode.parent;
			list.Add(pathFinderNode);
		}
		list.Reverse();
		this.finalPath = list;
		return list;
	}

	private PathFinderNode GetBestInOpenList()
	{
		int bestF = 2147483647;
		PathFinderNode result = null;
		foreach (PathFinderNode node in this.openList)
		{
			if (node.f < bestF)
			{
				bestF = node.f;
				result = node;
			}
		}
		return result;
	}

	/// <summary>
	/// The cost depends on the node being entered. For example, with actual.g at 20, a walkable
	/// straight neighbour gets 30 and an unwalkable diagonal one gets 1420.
	/// </summary>
	private int CalculateG(PathFinderNode node, PathFinderNode actual, int mask)
	{
		if (node.isWalkable(mask))
		{
			return actual.g + ((!this.IsDiagonal(node, actual)) ? 10 : 14);
		}
		return actual.g + ((!this.IsDiagonal(node, actual)) ? 1000 : 1400);
	}

	/// <summary>
	/// Manhattan distance scaled by 10 to match the straight-step cost; from (2, 3) to (5, 1) it
	/// gives (3 + 2) * 10 = 50.
	/// </summary>
	private int CalculateH(PathFinderNode node, PathFinderNode end)
	{
		return (Mathf.Abs(end.point.x - node.point.x) + Mathf.Abs(end.point.z - node.point.z)) * 10;
	}

	/// <summary>
	/// A step counts as diagonal only when both coordinates change.
	/// </summary>
	private bool IsDiagonal(PathFinderNode node1, PathFinderNode node2)
	{
		return node1.point.x != node2.point.x && node1.point.z != node2.point.z;
	}

	/// <summary>
	/// The straight neighbours come first in the order top, left, right, bottom, and this order
	/// decides ties in the open list.
	/// </summary>
	private List<PathFinderNode> GetNodeNeighbours(PathFinderNode node)
	{
		List<PathFinderNode> list = new List<PathFinderNode>();
		this.AddNodeToList(this.GetTop(node), list);
		this.AddNodeToList(this.GetLeft(node), list);
		this.AddNodeToList(this.GetRight(node), list);
		this.AddNodeToList(this.GetBottom(node), list);
		if (this.allowDiagonalMovement)
		{
			this.AddNodeToList(this.GetTopLeft(node), list);
			this.AddNodeToList(this.GetTopRight(node), list);
			this.AddNodeToList(this.GetBottomLeft(node), list);
			this.AddNodeToList(this.GetBottomRight(node), list);
		}
		return list;
	}

	private void AddNodeToList(PathFinderNode node, List<PathFinderNode> list)
	{
		if (node != null)
		{
			list.Add(node);
		}
	}

	private PathFinderNode GetTopLeft(PathFinderNode node)
	{
		return this.GetNodeRelative(node, -1, -1);
	}

	private PathFinderNode GetTop(PathFinderNode node)
	{
		return this.GetNodeRelative(node, 0, -1);
	}

	private PathFinderNode GetTopRight(PathFinderNode node)
	{
		return this.GetNodeRelative(node, 1, -1);
	}

	private PathFinderNode GetLeft(PathFinderNode node)
	{
		return this.GetNodeRelative(node, -1, 0);
	}

	private PathFinderNode GetRight(PathFinderNode node)
	{
		return this.GetNodeRelative(node, 1, 0);
	}

	private PathFinderNode GetBottomLeft(PathFinderNode node)
	{
		return this.GetNodeRelative(node, -1, 1);
	}

	private PathFinderNode GetBottom(PathFinderNode node)
	{
		return this.GetNodeRelative(node, 0, 1);
	}

	private PathFinderNode GetBottomRight(PathFinderNode node)
	{
		return this.GetNodeRelative(node, 1, 1);
	}

	/// <summary>
	/// The y offset is applied to point.z. It returns null for a node not in the grid list (a
	/// linear scan) and for neighbours past the edge.
	/// </summary>
	private PathFinderNode GetNodeRelative(PathFinderNode node, int posX, int posY)
	{
		if (!this.nodes.Contains(node))
		{
			return null;
		}
		int x = node.point.x + posX;
		int y = node.point.z + posY;
		return this.GetNode(x, y);
	}

	public PathFinderNode GetNode(int i, int j)
	{
		if (i < 0 || i >= this.resX)
		{
			return null;
		}
		if (j < 0 || j >= this.resY)
		{
			return null;
		}
		return this.nodes[i + j * this.resX];
	}

	/// <summary>
	/// Clears from the node's mask the bits it shares with mask; for example, 7 with mask 2 becomes
	/// 5. The tile is left unchanged and no event is raised, so a later UpdateObstacles restores
	/// the tile's mask.
	/// </summary>
	public void AddObstacle(int i, int j, int mask)
	{
		PathFinderNode node = this.GetNode(i, j);
		if (node == null)
		{
			return;
		}
		node.mask -= (node.mask & mask);
	}

	private void OnDrawGizmos()
	{
		if (this.nodes == null)
		{
			return;
		}
		foreach (PathFinderNode node in this.nodes)
		{
			Vector3 center = Grid.TileCoordToWorldPos(node.point);
			// Nodes are drawn white when walkable for the fixed mask 6 and red otherwise.
			if (node.isWalkable(6))
			{
				Gizmos.color = Color.white;
			}
			else
			{
				Gizmos.color = Color.red;
			}
			Gizmos.DrawWireSphere(center, 0.1f);
		}
		if (this.finalPath != null)
		{
			foreach (PathFinderNode pathNode in this.finalPath)
			{
				// The red channel rises with the position along the path, from 0 at the first node
				// to (n - 1) / n at the last, so the path fades from cyan towards white.
				Gizmos.color = new Color((float)this.finalPath.IndexOf(pathNode) / (float)this.finalPath.Count, 1f, 1f);
				Vector3 pathCenter = Grid.TileCoordToWorldPos(pathNode.point);
				Gizmos.DrawSphere(pathCenter, 0.4f);
			}
		}
	}

	public delegate void NodeUpdateHandler();
}
