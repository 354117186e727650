/*
 * Builds a 3-by-2 map in the data model, makes that model current, parses it by key and checks the
 * layers, an object's grid position and tiles decoded from raw terrain values. The tile checks
 * cover grid position, the flip flag, tileset lookup and local ID.
 */
namespace GameTests;

using System.Collections.Generic;
using TiledImporter;
using Xunit;

// The map job: the data model's map read by the game's own parser, and tiles placed from it.
public class TileMapParserTests
{
	[Fact]
	public void ParsesLayersTilesetsAndPlacesTilesWithFlags()
	{
		DataModel model = new DataModel(new ConfigDataModel());
		model.Maps = new Dictionary<string, Map> { { "m1", new Map { Width = 3, Height = 2, Tilewidth = 32, Tileheight = 32,
			Layers = new List<LevelLayer> { new LevelLayer { Type = "tilelayer", Name = "TERRAIN", Data = new List<long> { 1, 2, 3, 4, 2147483653L, 6 } },
				new LevelLayer { Type = "imagelayer", Name = "skip" },
				new LevelLayer { Type = "objectgroup", Name = "CHARACTERS", Objects = new List<LevelObject> { new LevelObject { X = 64, Y = 32, Gid = 9 } } } },
			Tilesets = new List<TileSet> { new TileSet { Firstgid = 1, Name = "ground", Tilewidth = 32, Tileheight = 32 },
				new TileSet { Firstgid = 5, Name = "road", Tilewidth = 32, Tileheight = 32 } } } } };
		DataModel.SetCurrent(model);

		TileMapData map = new TileMapParserAdaptor().ParseDataModel("m1");
		Assert.Equal(3, map.width);
		// Three layers go in but only two come out, because the image layer is dropped.
		Assert.Equal(2, map.layerList.Count);
		TileLayer terrain = (TileLayer)map.layerList[0];
		Assert.Equal("TERRAIN", terrain.name);
		ObjectItem item = ((ObjectLayer)map.layerList[1]).objects[0];
		item.tileMapData = map;
		// 64 and 32 pixels over 32-pixel tiles give 2 and 1.
		Assert.Equal(2f, item.x);
		Assert.Equal(1f, item.y);

		// index 4: the lower row of a 2-row map is y 0; the high bit flips it horizontally.
		Tile flipped = new Tile(4, map, terrain.data[4]);
		Assert.Equal(1, flipped.x);
		Assert.Equal(0, flipped.y);
		Assert.True(flipped.flipped_horizontally);
		// 2147483653 is 2^31 plus 5, so stripping the flag leaves gid 5, the road tileset's first
		// gid, which gives local ID 1.
		Assert.Equal(5, flipped.globalIDNoFlags);
		Assert.Equal("road", flipped.tileSet.name);
		Assert.Equal(1, flipped.localID);

		Tile plain = new Tile(1, map, terrain.data[1]);
		Assert.Equal(1, plain.y);
		Assert.False(plain.flipped_horizontally);
		Assert.Equal("ground", plain.tileSet.name);
		// Gid 2 is below road's first gid of 5, so it falls in ground with local ID 2 - 1 + 1 = 2.
		Assert.Equal(2, plain.localID);
	}
}
