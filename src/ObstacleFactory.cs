/*
 * Spawns an obstacle object for a tile-map tile, places it on the tile's grid position under the
 * container, and links it to both the scenario tile and the map tile.
 */
using UnityEngine;

public class ObstacleFactory : DisposableSingleton<ObstacleFactory>
{
	#region Fields
	
	public GameObject ObstaclePrefab;
	public Transform ObstaclesContainer;
	#endregion
	
	#region Public Methods
	
	public void CreateObstacle(TiledImporter.Tile tile)
	{
		GameObject go = (GameObject) GameObject.Instantiate(this.ObstaclePrefab);
		go.transform.parent = this.ObstaclesContainer;
		// The position is set in world space after parenting, so the container's offset does not
		// shift it; rotation and scale are reset locally.
		go.transform.position = Grid.TileCoordToWorldPos(tile.x, tile.y);
		go.transform.localRotation = Quaternion.identity;
		go.transform.localScale = Vector3.one;
		Obstacle obstacle = go.AddComponent<Obstacle>();
		obstacle.tile = Scenario.instance.GetTile(tile.x, tile.y);
		obstacle.tileMapTile = tile;
	}
	
	#endregion
}
