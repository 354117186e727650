namespace TiledImporter
{
	/// <summary>
	/// Contains the image/s used to create tiles within a tilemap. Stores width and height data to later generate the tileList.
	/// </summary>
	public class Tileset
	{
		public int firstgid;
		public string name;
		public int imageWidth;
		public int imageHeight;
		public int tileWidth;
		public int tileHeight;
		
		/// <summary>
		/// Tiles per row, e.g. 256 px / 32 px = 8. Leftover pixels are ignored.
		/// </summary>
		public int width 
		{ 
			get { return imageWidth / tileWidth; } 
		}
	}
}
