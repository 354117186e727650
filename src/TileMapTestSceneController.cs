/*
 * Pressing Z hides one visible tile in each layer whose upper-cased name is REMOVABLE, then
 * re-renders the map. Layers and tiles are scanned from the end, so the last visible tile of each
 * such layer is hidden first. Null tiles and tiles with globalID 0 are skipped.
 */
using UnityEngine;

public class TileMapTestSceneController : MonoBehaviour
{
	public TiledImporter.TileMap tileMap;

	private void Update ()
	{
		if(Input.GetKeyDown(KeyCode.Z))
		{
			this.RemoveSingleRock();
			tileMap.Render();
		}
	}

	private void RemoveSingleRock()
	{
		var layers = tileMap.tileMapData.layerList;

		for(int i = layers.Count - 1; i >= 0; i--)
		{
			var layer = layers[i];

			if(layer is TiledImporter.TileLayer && layer.name.ToUpper().Equals("REMOVABLE"))
			{
				var removable = layer as TiledImporter.TileLayer;
				var tiles = removable.tileList;

				for(int j = tiles.Count - 1; j >= 0; j--)
				{
					var tile = tiles[j];

					if(tile == null || tile.globalID == 0)
					{
						continue;
					}

					if(tile.visible)
					{
						tile.visible = false;
					}
					else
					{
						continue;
					}

					break;
				}
			}
		}
	}
}
