/*
 * Turns Tiled tiles into game Tiles and fits the floor collider to the loaded map. CreateTile
 * keeps the Tiled tile's coordinates and looks up its type from the ID.
 */
using TiledImporter;
using UnityEngine;

public class ScenarioFactory : DisposableSingleton<ScenarioFactory>
{
	public Transform tileParent;

	public Tile CreateTile(TiledImporter.Tile tile, string typeID)
	{
		TileType tileType = TileType.GetTileType(typeID);
		return new Tile(tile.x, tile.y, tileType);
	}

	/// <summary>
	/// Needs LoadMap to have set the grid size first. The box is flat (zero height), centred on the
	/// map centre and spans gridWidth by gridHeight tiles.
	/// </summary>
	public void ConfigureFloorCollider()
	{
		BoxCollider boxCollider = this.tileParent.collider as BoxCollider;
		boxCollider.center = VectorUtils.GetPosition3D(DisposableSingleton<Scenario>.instance.mapCenter);
		boxCollider.size = new Vector3((float)DisposableSingleton<Scenario>.instance.gridWidth * (float)Grid.TILE_SIZE, 0f, (float)DisposableSingleton<Scenario>.instance.gridHeight * (float)Grid.TILE_SIZE);
	}
}
