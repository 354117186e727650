/*
 * Loads a Tiled map into game state and serves tiles by grid coordinate. LoadMap reads type-ID
 * lists for selected tilesets, builds the row-major Tile array from the TERRAIN layer, then walks
 * the layers again to record spawn points, create obstacles, interactive objects and enemies, tag
 * environment powers and place the entity containers, removing several layers from the map data as
 * it goes. RenderScenario must follow LoadMap, since it sizes the floor collider and builds the
 * pathfinder grid, which reads tile masks through GetTile.
 */
using LitJson;
using System;
using System.Collections.Generic;
using TiledImporter;
using UnityEngine;

public class Scenario : DisposableSingleton<Scenario>
{
	public TileMap tileMap;

	public TileGrid tileGrid;

	private Tile[] tileList;

	public int gridWidth;

	public int gridHeight;

	public Transform EntitiesContainer;

	public Point princessSpawnPoint;

	public Dictionary<string, Point> spawnPoints;

	public int layerCount
	{
		get
		{
			return this.tileMap.tileMapData.layerList.Count;
		}
	}

	public float mapWidth
	{
		get
		{
			return (float)this.gridWidth * (float)Grid.TILE_SIZE;
		}
	}

	public float mapHeight
	{
		get
		{
			return (float)this.gridHeight * (float)Grid.TILE_SIZE;
		}
	}

	public Vector2 mapSize
	{
		get
		{
			return new Vector2(this.mapWidth, this.mapHeight);
		}
	}

	public Vector2 mapCenter
	{
		get
		{
			return new Vector2(this.mapWidth / 2f, this.mapHeight / 2f);
		}
	}

	public void LoadMap(string mapId)
	{
		this.tileMap.tileMapId = mapId;
		this.gridWidth = this.tileMap.tileMapData.width;
		this.gridHeight = this.tileMap.tileMapData.height;
		// SpecialPowerFactory is raised by the layer count, capped at 10.
		DisposableSingleton<SpecialPowerFactory>.instance.transform.localPosition = ((DisposableSingleton<Scenario>.instance.layerCount >= 10) ? (Vector3.up * 10f) : (Vector3.up * (float)DisposableSingleton<Scenario>.instance.layerCount));
		Dictionary<string, List<string>> dictionary = new Dictionary<string, List<string>>();
		foreach (Tileset tileset in this.tileMap.tileMapData.tilesetList)
		{
			// Only these tilesets get type-ID lists, and later lookups by tileset name throw when
			// a tile's tileset has no entry here.
			if (tileset.name.ToUpper().Equals("ENVIRONMENTPOWERS") || tileset.name.ToUpper().Equals("LOGICTILESET") || tileset.name.ToUpper().Equals("INTERACTIVETILESET") || tileset.name.ToUpper().Equals("NPC_TILESET") || tileset.name.ToUpper().Equals("NPCENEMY_TILESET"))
			{
				// If a tileset's JSON is missing, the error is logged and that tileset gets no
				// entry.
				TextAsset textAsset = Resources.Load<TextAsset>("Definitions/TileSetInfo/" + tileset.name);
				if (textAsset == null)
				{
					Log.Error("ERROR: TilesetInfo not found: 'Definitions/TileSetInfo/{0}.json'", new object[]
					{
						tileset.name
					});
				}
				else
				{
					JsonData jsonData = JsonMapper.ToObject(textAsset.text);
					List<string> list = new List<string>();
					for (int i = 0; i < jsonData["tileTypeIDs"].Count; i++)
					{
						list.Add((string)jsonData["tileTypeIDs"][i]);
					}
					dictionary.Add(tileset.name, list);
				}
			}
		}
		this.tileList = new Tile[this.gridWidth * this.gridHeight];
		this.spawnPoints = new Dictionary<string, Point>();
		// Walks from the last layer down and stops at the first TERRAIN layer found, so only one
		// terrain layer is ever read.
		for (int j = this.tileMap.tileMapData.layerList.Count - 1; j >= 0; j--)
		{
			Layer layer = this.tileMap.tileMapData.layerList[j];
			if (layer is TileLayer && layer.name.ToUpper().Equals("TERRAIN"))
			{
				TileLayer terrainLayer = (TileLayer)((object)layer);
				foreach (TiledImporter.Tile terrainTile in terrainLayer.tileList)
				{
					if (terrainTile.tileSet == null)
					{
						Log.Error("ERROR: TILESET NULL IN A TILE({0},{1}) IN LAYER TERRAIN", new object[]
						{
							terrainTile.x,
							terrainTile.y
						});
					}
					else
					{
						// localID starts at 1, so localID 3 reads entry 2 of the tileset's list.
						string tileTypeID = dictionary[terrainTile.tileSet.name][terrainTile.localID - 1];
						this.tileList[terrainTile.x + terrainTile.y * this.gridWidth] = DisposableSingleton<ScenarioFactory>.instance.CreateTile(terrainTile, tileTypeID);
					}
				}
				break;
			}
		}
		// Walking backwards keeps removals safe, because taking out the layer at k only moves
		// layers that have already been visited.
		for (int k = this.tileMap.tileMapData.layerList.Count - 1; k >= 0; k--)
		{
			Layer mapLayer = this.tileMap.tileMapData.layerList[k];
			if (mapLayer is TileLayer && mapLayer.name.ToUpper().Contains("SPAWNPOINT"))
			{
				TileLayer spawnLayer = (TileLayer)((object)mapLayer);
				foreach (TiledImporter.Tile spawnTile in spawnLayer.tileList)
				{
					// Each spawn layer gives only its first non-empty tile. The SPAWNPOINTKING
					// layer sets princessSpawnPoint, and other layers are keyed by their
					// upper-case name, so two layers with the same name make Add throw.
					if (spawnTile != null && spawnTile.globalID != 0L)
					{
						if (spawnLayer.name.ToUpper() == "SPAWNPOINTKING")
						{
							this.princessSpawnPoint = new Point(spawnTile.x, spawnTile.y);
						}
						else
						{
							this.spawnPoints.Add(spawnLayer.name.ToUpper(), new Point(spawnTile.x, spawnTile.y));
						}
						break;
					}
				}
				// The spawn layer is removed even if it held no tile.
				this.tileMap.tileMapData.layerList.Remove(spawnLayer);
			}
			else if (mapLayer is TileLayer && mapLayer.name.ToUpper().Equals("REMOVABLE"))
			{
				// Unlike most of the handled layers, REMOVABLE and ENVIRONMENTPOWERS stay in the
				// layer list.
				TileLayer removableLayer = (TileLayer)((object)mapLayer);
				foreach (TiledImporter.Tile removableTile in removableLayer.tileList)
				{
					if (removableTile != null && removableTile.globalID != 0L)
					{
						DisposableSingleton<ObstacleFactory>.instance.CreateObstacle(removableTile);
					}
				}
			}
			else if (mapLayer is TileLayer && mapLayer.name.ToUpper().Equals("INTERACTIVE"))
			{
				TileLayer interactiveLayer = (TileLayer)((object)mapLayer);
				foreach (TiledImporter.Tile interactiveTile in interactiveLayer.tileList)
				{
					if (interactiveTile != null && interactiveTile.globalID != 0L)
					{
						DisposableSingleton<InteractiveEntityFactory>.instance.CreateInteractiveObject(interactiveTile, dictionary[interactiveTile.tileSet.name][interactiveTile.localID - 1]);
					}
				}
				this.tileMap.tileMapData.layerList.Remove(mapLayer);
			}
			else if (mapLayer is TileLayer && mapLayer.name.ToUpper().Equals("NPC"))
			{
				TileLayer npcLayer = (TileLayer)((object)mapLayer);
				foreach (TiledImporter.Tile npcTile in npcLayer.tileList)
				{
					if (npcTile != null && npcTile.globalID != 0L)
					{
						string npcID = dictionary[npcTile.tileSet.name][npcTile.localID - 1];
					}
				}
				this.tileMap.tileMapData.layerList.Remove(mapLayer);
			}
			else if (mapLayer is TileLayer && mapLayer.name.ToUpper().Equals("NPCENEMY"))
			{
				TileLayer npcEnemyLayer = (TileLayer)((object)mapLayer);
				foreach (TiledImporter.Tile npcEnemyTile in npcEnemyLayer.tileList)
				{
					if (npcEnemyTile != null && npcEnemyTile.globalID != 0L)
					{
						string npcEnemyID = dictionary[npcEnemyTile.tileSet.name][npcEnemyTile.localID - 1];
						// The enemy ID leads to a base monster definition in DataModel. The entity
						// is then created on the tile, configured and started, and turned to face
						// one tile along positive x.
						string baseMonsterId = DataModel.current.NPCEnemies[npcEnemyID].BaseMonsterId;
						EntityDefinition npcenemyEntityDefinition = Singleton<EntityDefinitionFactory>.instance.getNPCEnemyEntityDefinition(baseMonsterId);
						NPCEnemyEntity nPCEnemyEntity = DisposableSingleton<EntityFactory>.instance.CreateEntity(npcenemyEntityDefinition, DisposableSingleton<Level>.instance.characterContainer, new Point(npcEnemyTile.x, npcEnemyTile.y), null) as NPCEnemyEntity;
						nPCEnemyEntity.Configure(npcEnemyID);
						nPCEnemyEntity.init();
						nPCEnemyEntity.deadFlag = false;
						nPCEnemyEntity.playDefaultAnimation();
						nPCEnemyEntity.FaceTowards(new Vector2((float)(npcEnemyTile.x + 1), (float)npcEnemyTile.y));
						nPCEnemyEntity.speedFactor = 1f;
					}
				}
				this.tileMap.tileMapData.layerList.Remove(mapLayer);
			}
			else if (mapLayer is TileLayer && mapLayer.name.ToUpper().Equals("ENVIRONMENTPOWERS"))
			{
				TileLayer powersLayer = (TileLayer)((object)mapLayer);
				foreach (TiledImporter.Tile powerTile in powersLayer.tileList)
				{
					if (powerTile != null && powerTile.globalID != 0L)
					{
						// Tags the terrain tile at the same coordinates with the power ID.
						this.GetTile(powerTile.x, powerTile.y).environmentPowerID = dictionary[powerTile.tileSet.name][powerTile.localID - 1];
					}
				}
			}
			else if (mapLayer is TileLayer && mapLayer.name.ToUpper().Equals("CHARACTERS"))
			{
				TileLayer charactersLayer = (TileLayer)((object)mapLayer);
				// Entities sit at the height of the characters layer's number, with the tile grid
				// 0.1 below it.
				this.EntitiesContainer.localPosition = Vector3.up * (float)charactersLayer.layerNumber;
				this.tileGrid.transform.localPosition = Vector3.up * (float)charactersLayer.layerNumber - Vector3.up * 0.1f;
				this.tileMap.tileMapData.layerList.Remove(charactersLayer);
			}
		}
	}

	public void RenderScenario()
	{
		this.tileMap.Render();
		DisposableSingleton<ScenarioFactory>.instance.ConfigureFloorCollider();
		DisposableSingleton<PathFinder>.instance.CreatePathFinderGrid(this.gridWidth, this.gridHeight);
	}

	public Tile GetTile(Point coordinates)
	{
		return this.GetTile(coordinates.x, coordinates.z);
	}

	/// <summary>
	/// Coordinates outside the grid return null without logging; an empty cell inside the grid logs
	/// an error and also returns null.
	/// </summary>
	public Tile GetTile(int x, int y)
	{
		if (x >= this.gridWidth || x < 0 || y >= this.gridHeight || y < 0)
		{
			return null;
		}
		Tile tile = this.tileList[x + y * this.gridWidth];
		if (tile == null)
		{
			Log.Error("ERROR: ACCESS TO A NULL TILE ({0},{1})", new object[]
			{
				x,
				y
			});
		}
		return tile;
	}
}
