namespace TiledImporter
{
	/// <summary>
	/// Base of everything placed on the map that refers to a tile of a tileset.
	/// </summary>
	public class TileItem
	{
		public int x;
		public int y;
		public long globalID;
		public TileMapData tileMapData;

		private Tileset _tileSet;
		public long _globalIDNoFlags = -1;
		public int _localID = -1;

		public long globalIDNoFlags
		{
			get
			{
				// -1 marks "not computed". The value is cached after the first read, so a later
				// change to globalID is not reflected.
				if (_globalIDNoFlags < 0)
				{
					_globalIDNoFlags = Tile.CleanFlags(globalID);
				}
				return _globalIDNoFlags;
			}
		}

		public int localID
		{
			get
			{
				if (_localID < 0)
				{
					// Example: firstgid 33 and gid 35 give localID 3 (1-based). Without a tileset,
					// the id without flags is used.
					_localID = (int)globalIDNoFlags - (tileSet != null ? tileSet.firstgid - 1 : 0);
				}
				return _localID;
			}
		}

		// The tileset is the last one whose first id is not above the item's id
		public Tileset tileSet
		{
			get
			{
				if (_tileSet == null)
				{
					Tileset found = null;
					foreach (Tileset tileset in tileMapData.tilesetList)
					{
						// Expects tilesetList in ascending firstgid order, since the loop stops at
						// the first larger firstgid.
						if (globalIDNoFlags >= tileset.firstgid)
						{
							found = tileset;
						}
						else
						{
							break;
						}
					}
					_tileSet = found;
				}
				return _tileSet;
			}
		}
	}
}
