/*
 * Builds a TileMapData either from Tiled JSON text via LitJson or from the entry with the given id
 * in DataModel.current.Maps. Both paths copy the map and tile sizes. They turn "tilelayer" layers
 * into TileLayers of raw global ids and "objectgroup" layers into ObjectLayers of ObjectItems,
 * drop every other layer type, and append the tilesets with their first gid and sizes. Tile lists,
 * layer numbers and materials are not set here; TileMap fills them afterwards.
 */
using System.Collections.Generic;
using LitJson;

namespace TiledImporter
{
	public class TileMapParserAdaptor
	{
		
		public TileMapParserAdaptor (){}
		
		public virtual TileMapData Parse(string text)
		{
			TileMapData tileMapData = new TileMapData ();
			
			// Use LitJson to parse data
			JsonData data = JsonMapper.ToObject(text);
			tileMapData.width = (int) data["width"];
			tileMapData.height = (int) data["height"];
			tileMapData.tileWidth = (int) data["tilewidth"];
			tileMapData.tileHeight = (int) data["tileheight"];
			tileMapData.layerList = new List<Layer> ();
			
			// Iterate layers
			for (int i = 0; i < data["layers"].Count; i++)
			{
				JsonData layerData = data["layers"][i];
				
				// Grab layer data and add it to the mapData for the tilemap
				if((string)layerData["type"] == "tilelayer")
				{
					List<long> layer = new List<long>();
					for (int j = 0; j < layerData["data"].Count; j++)
					{
						// Ids keep their flip bits here; Tile splits them into flags and a clean
						// id later.
						layer.Add((long) layerData["data"][j]);
					}
					// Layers keep the file's order, and TileMap later uses that index as the
					// layer's render height.
					tileMapData.layerList.Add (new TileLayer () {data = layer, name = (string) layerData["name"]});
				}
				else if((string)layerData["type"] == "objectgroup")
				{
					List<ObjectItem> objects= new List<ObjectItem>();
					for(int j = 0; j < layerData["objects"].Count; j++)
					{
						// Shape objects without a gid carry no tile and are skipped.
						if(!layerData["objects"][j].Contains("gid"))
							continue;
						// Coordinates are copied as they appear in the file, with no conversion to
						// tile units.
						objects.Add(new ObjectItem() {x = (float)layerData["objects"][j]["x"], y = (float)layerData["objects"][j]["y"], globalID = (long)layerData["objects"][j]["gid"]});
					}
					
					tileMapData.layerList.Add (new ObjectLayer () {objects = objects, name = (string) layerData["name"]});
				}
			}
			
			tileMapData.tilesetList = new List<Tileset>();
			
			// Grab Tilemap Properties
			for(int i = 0; i < data["tilesets"].Count; i++)
			{
				JsonData tilesetData = data["tilesets"][i];
				// Tilesets keep file order. TileItem.tileSet takes the last tileset whose firstgid
				// is not above an id and stops at the first larger one, so this list must stay
				// sorted by firstgid.
				tileMapData.tilesetList.Add(new Tileset() {firstgid = (int)tilesetData["firstgid"], name = (string)tilesetData["name"], imageWidth = (int)tilesetData["imagewidth"], imageHeight = (int)tilesetData["imageheight"], tileWidth = (int)tilesetData["tilewidth"], tileHeight =(int)tilesetData["tileheight"]});
			}
			return tileMapData;
		}

		/// <summary>
		/// Same result as Parse, read from the data model. The id is looked up again for every
		/// field, so it must exist in Maps.
		/// </summary>
		public virtual TileMapData ParseDataModel(string id)
		{
			TileMapData tileMapData = new TileMapData ();
			
			tileMapData.width = DataModel.current.Maps[id].Width;
			tileMapData.height = DataModel.current.Maps[id].Height;
			tileMapData.tileWidth = DataModel.current.Maps[id].Tilewidth;
			tileMapData.tileHeight = DataModel.current.Maps[id].Tileheight;
			
			tileMapData.layerList = new List<Layer> ();
			
			// Iterate layers
			for (int i = 0; i < DataModel.current.Maps[id].Layers.Count; i++)
			{
				LevelLayer levelLayer = DataModel.current.Maps[id].Layers[i];
				
				// Grab layer data and add it to the mapData for the tilemap
				if(levelLayer.Type.Equals("tilelayer"))
				{
					List<long> layer = new List<long>();
					for (int j = 0; j < levelLayer.Data.Count; j++)
					{
						layer.Add((long) levelLayer.Data[j]);
					}
					tileMapData.layerList.Add (new TileLayer () {data = layer, name = levelLayer.Name});
				}
				else if(levelLayer.Type.Equals("objectgroup"))
				{
					List<ObjectItem> objects= new List<ObjectItem>();
					for(int j = 0; j < levelLayer.Objects.Count; j++)
					{
						// Unlike Parse, every object is copied, whatever its Gid.
						objects.Add(new ObjectItem() {x = levelLayer.Objects[j].X, y = levelLayer.Objects[j].Y, globalID = levelLayer.Objects[j].Gid});
					}
					
					tileMapData.layerList.Add (new ObjectLayer () {objects = objects, name = levelLayer.Name});
				}
			}
			
			tileMapData.tilesetList = new List<Tileset>();
			
			// Grab Tilemap Properties
			for(int i = 0; i < DataModel.current.Maps[id].Tilesets.Count; i++)
			{
				TileSet tilesetData = DataModel.current.Maps[id].Tilesets[i];
				tileMapData.tilesetList.Add(new Tileset() {firstgid = tilesetData.Firstgid, name = tilesetData.Name, imageWidth = tilesetData.Imagewidth, imageHeight = tilesetData.Imageheight, tileWidth = tilesetData.Tilewidth, tileHeight =tilesetData.Tileheight});
			}
			return tileMapData;
		}
	}
}
