// Stand-in for the game backend: a quest's 10x8 tile map as the data model holds it (Tiled layers and
// tilesets), with a road from the spawn point to the princess. Rows run from the top; the tile ids
// of the special tilesets are listed in src/Resources/Definitions/TileSetInfo/<tileset>.json.
using System.Collections.Generic;

public static class ConfigMap
{
    const int Width = 10, Height = 8;
    const long Grass = 1, Road = 2, Rock = 3, Tnt = 4, RockObject = 5, CannonLeft = 6, Kraken = 7, Power = 8, Marker = 9;

    static readonly string[] Terrain =
    {
        "..........",
        "########..",
        ".......#..",
        "....o..#..",
        ".......#..",
        "..######..",
        "..........",
        "..........",
    };

    // The rock lesson's map (the tutorial's second quest) has its rock where that lesson takes it.
    public static Map Build(bool withKraken, bool rockLesson)
    {
        List<long> terrain = new List<long>();
        foreach (string row in Terrain)
        {
            foreach (char c in row) terrain.Add(c == '#' ? Road : c == 'o' ? Rock : Grass);
        }
        return new Map
        {
            Width = Width, Height = Height, Tilewidth = 32, Tileheight = 32,
            Layers = new List<LevelLayer>
            {
                new LevelLayer { Type = "tilelayer", Name = "TERRAIN", Data = terrain },
                Layer("REMOVABLE", 0, 0, Marker),
                Layer("ENVIRONMENTPOWERS", 3, 2, Power),
                Layer("INTERACTIVE", 5, 3, Tnt),
                Layer("INTERACTIVE", rockLesson ? 6 : 1, rockLesson ? 4 : 3, RockObject),
                Layer("INTERACTIVE", 9, 5, CannonLeft),
                Layer("NPCENEMY", 9, 4, withKraken ? Kraken : 0),
                Layer("SPAWNPOINT1", 0, 1, Marker),
                Layer("SPAWNPOINT2", 9, 0, Marker),
                Layer("SPAWNPOINTKING", 2, 5, Marker),
                Layer("CHARACTERS", 0, 0, 0),
            },
            Tilesets = new List<TileSet>
            {
                TileSet("LogicTileSet", Grass, 3),
                TileSet("InteractiveTileSet", Tnt, 3),
                TileSet("NPCEnemy_Tileset", Kraken, 1),
                TileSet("EnvironmentPowers", Power, 1),
                TileSet("Markers", Marker, 1),
            },
        };
    }

    // A tile layer holding one tile (gid) at column x, row y from the top; gid 0 leaves it empty.
    static LevelLayer Layer(string name, int x, int y, long gid)
    {
        List<long> data = new List<long>(new long[Width * Height]);
        data[y * Width + x] = gid;
        return new LevelLayer { Type = "tilelayer", Name = name, Data = data };
    }

    static TileSet TileSet(string name, long firstgid, int tiles)
    {
        return new TileSet { Name = name, Firstgid = (int)firstgid, Imagewidth = 32 * tiles, Imageheight = 32, Tilewidth = 32, Tileheight = 32 };
    }
}
