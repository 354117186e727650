/*
 * Integer grid coordinate on the x–z plane with a Euclidean distance; for example, (0,0) to (3,4)
 * is 5.
 */
using System;
using UnityEngine;



[Serializable]
public class Point
{
	public int x;

	public int z;

	public Point(int px, int pz)
	{
		x = px;
		z = pz;
	}

	/// <summary>
	/// Only the first two entries of the array are used.
	/// </summary>
	public Point(int[] p)
	{
		x = p[0];
		z = p[1];
	}

	/**
	 * ToString
	 */
	public override string ToString()
	{
		return string.Format("({0},{1})", x, z);
	}

	/**
	 * Distance between points
	 */
	public float distance(Point p)
	{
		return (float)System.Math.Sqrt((x - p.x) * (x - p.x) + (z - p.z) * (z - p.z));
	}
}
