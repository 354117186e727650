/*
 * Tiled map layer types. ObjectItem turns pixel coordinates into tile units, with y flipped to
 * count from the map's bottom.
 */
using System.Collections.Generic;

namespace TiledImporter
{
	public abstract class Layer
	{
		public int layerNumber;
		public string name;
	}

	public class ObjectItem : TileItem
	{
		float _x, _y;

		public float x
		{
			set
			{
				_x = value;
			}

			get
			{
				return _x / tileMapData.tileWidth;
			}
		}

		public float y
		{
			set
			{
				_y = value;
			}

			get
			{
				// For example, map height 10, tile height 32 and raw y 64 give 10 - 2 = 8. The
				// depth for the same item is 64 / 320 = 0.2.
				return tileMapData.height - _y / tileMapData.tileHeight;
			}
		}

		public float depth
		{
			get
			{
				return _y / (tileMapData.tileHeight*tileMapData.height);
			}
		}

		public override string ToString()
		{
			return string.Format("({0},{1})", x, y);
		}
	}

	public class ObjectLayer : Layer
	{
		public List<ObjectItem> objects;
	}
}
