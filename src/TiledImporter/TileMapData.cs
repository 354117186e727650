/*
 * Parsed map: layers, tilesets, size in tiles, base tile size.
 */
using System.Collections.Generic;

namespace TiledImporter
{
	public class TileMapData
	{
		public List<Layer> layerList;
		public List<Tileset> tilesetList;
		public int width;
		public int height;
		public int tileWidth;
		public int tileHeight;
	}
}
