/*
 * Links a spawned obstacle object to the scenario tile it occupies and to its tile-map tile, and
 * hides that map tile when the obstacle is shoveled.
 */
using UnityEngine;

public class Obstacle : MonoBehaviour
{
	#region Fields
	
	private Tile _tile;
	private TiledImporter.Tile _tileMapTile;
	
	#endregion
	
	#region Properties
	
	public Tile tile
	{
		set
		{
			this._tile = value;
			// Setting the tile marks it as occupied by this obstacle.
			this._tile.Occupy(this);
		}
	}
	
	public TiledImporter.Tile tileMapTile
	{
		set
		{
			this._tileMapTile = value;
		}
	}
	
	#endregion
	
	#region Public Methods
	
	public void OnTap()
	{
	}
	
	/// <summary>
	/// tileMapTile must be set first; the whole tile map is re-rendered so the hidden tile
	/// disappears.
	/// </summary>
	public void OnShoveled()
	{
		this._tileMapTile.visible = false;
		Scenario.instance.tileMap.Render ();
	}
	
	#endregion
}
