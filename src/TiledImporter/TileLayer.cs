/*
 * Raw global ids in data; built Tile objects in tileList.
 */
using System.Collections.Generic;

namespace TiledImporter
{
	public class TileLayer : Layer
	{
		public List<Tile> tileList;
		public List<long> data;
	}
}
