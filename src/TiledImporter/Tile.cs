namespace TiledImporter
{
	/// <summary>
	/// A single tile of a tile layer, with its grid position and flip flags.
	/// </summary>
	public class Tile : TileItem
	{
		/// <summary>
		/// The top three bits of a global id carry the flip flags.
		/// </summary>
		private const uint FLIPPED_HORIZONTALLY_FLAG = 0x80000000;
		private const uint FLIPPED_VERTICALLY_FLAG = 0x40000000;
		private const uint FLIPPED_DIAGONALLY_FLAG = 0x20000000;

		public bool flipped_horizontally;
		public bool flipped_vertically;
		public bool flipped_diagonally;
		public bool visible = true;

		public Tile(int positionIndex, TileMapData _tileMapData, long _globalID)
		{
			// data is row-major from the top row, so y is flipped to make the top row height-1.
			// For width 10 and height 5, index 12 gives x 2, row 1, y 3.
			y = positionIndex / _tileMapData.width;
			x = positionIndex % _tileMapData.width;
			y = _tileMapData.height - 1 - y;
			tileMapData = _tileMapData;
			globalID = _globalID;

			flipped_horizontally = (_globalID & FLIPPED_HORIZONTALLY_FLAG) == FLIPPED_HORIZONTALLY_FLAG;
			flipped_vertically = (_globalID & FLIPPED_VERTICALLY_FLAG) == FLIPPED_VERTICALLY_FLAG;
			flipped_diagonally = (_globalID & FLIPPED_DIAGONALLY_FLAG) == FLIPPED_DIAGONALLY_FLAG;
		}

		public override string ToString()
		{
			return string.Format("({0},{1})", x, y);
		}

		// Removes the flip flags from a global id
		public static long CleanFlags(long value)
		{
			// Keeps the low 29 bits, dropping the three flag bits.
			value &= 0x1FFFFFFF;
			return value;
		}
	}
}
