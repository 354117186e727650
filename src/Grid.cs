/*
 * Converts between integer tile coordinates and world positions on the x/z plane, each tile being
 * TILE_SIZE wide.
 */
using UnityEngine;

public class Grid : DisposableSingleton<Grid>
{
	public static float TILE_SIZE = 1f;

	public static Vector3 TileCoordToWorldPos(int x, int z)
	{
		return TileCoordToWorldPos (new Point (x, z));
	}

	public static Vector3 TileCoordToWorldPos(Point tileCoord)
	{
		// Returns the tile's centre: with TILE_SIZE 1, tile (2, 3) maps to (2.5, 0, 3.5), which
		// converts back to (2, 3).
		return new Vector3((tileCoord.x + 0.5f) * TILE_SIZE, 0, (tileCoord.z + 0.5f) * TILE_SIZE);
	}

	public static Point WorldPosToTileCoord(Vector3 worldPos)
	{
		return new Point
			((int)((worldPos.x + TILE_SIZE/2 - 0.5f) / TILE_SIZE),
			 (int)((worldPos.z + TILE_SIZE/2 - 0.5f) / TILE_SIZE));
	}

	public static Point WorldPosToTileCoord (Vector3 position, float renderOffset)
	{
		return WorldPosToTileCoord(position + renderOffset * Vector3.one + TILE_SIZE/4 * Vector3.forward);
	}
}
