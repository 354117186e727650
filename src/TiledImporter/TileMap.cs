/*
 * Turns a map from the data model into meshes. The first read of tileMapData parses the map for
 * tileMapId, builds a Tile for each entry of each tile layer, numbers the layers, sorts the
 * objects and loads one material per tileset. Later reads return the cached result. Render walks
 * the layers in order and groups quads by tileset into DrawCall batches. It makes one child
 * GameObject with a mesh per batch, after destroying the ones from the previous Render. Start
 * renders only when renderOnStart is set.
 */
using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

namespace TiledImporter
{

	/// <summary>
	/// "Tiled" Class Importer
	/// </summary>
	public class TileMap : MonoBehaviour 
	{
        public TextAsset metadata;
		public bool renderOnStart;

		/// <summary>
		/// Resources subfolder searched when CurrentGame holds no material under a tileset's name.
		/// </summary>
		private const string MATERIALS_FOLDER = "TileMapMaterials";

		/// <summary>
		/// Filled by LoadMaterials. Render indexes it for every tileset it meets, so a tileset
		/// whose material was not found makes that lookup throw KeyNotFoundException.
		/// </summary>
		public Dictionary<Tileset, Material> materialMap = new Dictionary<Tileset, Material>();

		public string tileMapId = string.Empty;
		
		private TileMapData _tileMapData;

		/// <summary>
		/// Children made by the last Render; the next Render destroys them first.
		/// </summary>
		private List<GameObject> drawCallGameObjects = new List<GameObject>();
		
		// Data Structure for the TileMap file from Tiled Map Editor with extended meta data 
		public TileMapData tileMapData
		{
			get
			{
				// Only a non-null result is cached.
				if(_tileMapData != null) return _tileMapData;
				
				_tileMapData = CreateTileMapData();
				// Tiles and materials are built before the first return.
				// GenerateTilesAndLoadMaterials reads tileMapData itself, which returns the field
				// already assigned instead of recursing.
				GenerateTilesAndLoadMaterials();
				
				return _tileMapData;
			}
		}
		public void Start() {
			// Reading tileMapData here triggers the lazy parse on first use.
			if (renderOnStart && tileMapData != null) {
				Render();
			}
		}
		
		// Creates an instance of tileMapData
		private TileMapData CreateTileMapData()
		{
			if (tileMapId.Equals(string.Empty))
			{
				Debug.LogError("ERROR: TILEMAP INIT BUT NO ID WAS SET!");
				return null;
			}
			TileMapParserAdaptor tileMapParserAdapter = new TileMapParserAdaptor ();
			TileMapData tileMapData = tileMapParserAdapter.ParseDataModel(tileMapId);
			
			return tileMapData;
		}
		
		// Generates the tiles of each tile layer, Tiles are set in "tileList"
		private void GenerateTilesAndLoadMaterials()
		{
			
			for (int i = 0; i < _tileMapData.layerList.Count; i++)
			{
				Layer layer = _tileMapData.layerList [i];
				// layerNumber becomes the height of the layer's quads in Render, so later layers
				// lie above earlier ones.
				layer.layerNumber = i;
				
				if(layer is TileLayer)
				{
					TileLayer tileLayer = layer as TileLayer;
					tileLayer.tileList = new List<Tile> ();
					
					for (int j = 0; j < tileLayer.data.Count; j++)
					{
						long item = tileLayer.data [j];
						
						Tile tile = null;
						// Index j picks the grid cell. On a map 10 wide and 8 high, j = 23 gives x
						// = 3 and y = 8-1-2 = 5, so the first data row ends up at the highest y.
						tile = new Tile(j, _tileMapData, item);
						tileLayer.tileList.Add(tile);
					}
				}
				else if (layer is ObjectLayer)
				{
					ObjectLayer objectLayer = layer as ObjectLayer;
					for(int j = 0; j< objectLayer.objects.Count; j++)
					{
						// Objects need the map data to resolve their tileset and local id.
						objectLayer.objects[j].tileMapData = tileMapData;
					}
					// Descending y, so objects with larger y come first; objects with equal y end
					// in no fixed order.
					objectLayer.objects.Sort (
						delegate(ObjectItem a, ObjectItem b) {
							return a.y > b.y ? -1 : 1;
						}
					);
				}
			}
			
			// Loads materials
			LoadMaterials();
		}

		/// <summary>
		/// A batch of quads sharing one material, turned into one mesh by createDrawCallGameObject.
		/// Because Render resets idCounter, ids count from 1 within each Render.
		/// </summary>
		public class DrawCall {
			public static int idCounter = 0;

			public Material mat;
			public int id = ++idCounter;
			
			public List<Vector3> vertices = new List<Vector3> ();
			public List<Vector2> uvs = new List<Vector2>();
			public List<int> triangles = new List<int>();
		}



		/// <summary>
		/// In a tile layer, all tiles of one tileset share one batch, and the layer's batches are
		/// queued once the layer is done. Object layers start a new batch each time the tileset
		/// changes between consecutive objects. drawCall and currentTileSet carry over from layer
		/// to layer.
		/// </summary>
		public void Render() {
			for(int i = 0; i < drawCallGameObjects.Count; i++) {
				Destroy(drawCallGameObjects[i]);
			}
			drawCallGameObjects.Clear();
			DrawCall.idCounter = 0;
			
			List<DrawCall> drawCalls = new List<DrawCall>();
			Tileset currentTileSet = null;
			DrawCall drawCall = null;
			for(int l = 0; l < tileMapData.layerList.Count; l++) {
				Layer layer = tileMapData.layerList[l];
				
				// Iterate layer
				if(layer is TileLayer) {
					TileLayer tileLayer = layer as TileLayer;
					Dictionary<Tileset, DrawCall> tileSetDrawCallMap = new Dictionary<Tileset, DrawCall>();
					List<DrawCall> drawCallsPerLayer = new List<DrawCall>(); 
					for (int j = 0; j < tileLayer.data.Count; j++)
					{
						Tile t = tileLayer.tileList[ j ];
						if(t.visible == false) continue;
						// A global id of 0 marks an empty cell in Tiled data, so only visible,
						// non-empty cells get a quad.
						if ( t.globalID == 0 ) continue;
						
						
						
						if (t.tileSet != currentTileSet) {
							// The batch being left is queued here only if it is not queued yet and
							// is not one of this layer's batches, which are added together after
							// the loop.
							if (drawCall != null && !drawCalls.Contains(drawCall) && !drawCallsPerLayer.Contains(drawCall)) {
								drawCalls.Add(drawCall);
							}
							currentTileSet = t.tileSet;
							if(!tileSetDrawCallMap.TryGetValue(currentTileSet, out drawCall)) {
								drawCall = new DrawCall();
								drawCall.mat = materialMap[currentTileSet];
								tileSetDrawCallMap.Add(currentTileSet, drawCall);
								drawCallsPerLayer.Add(drawCall);
							}
						}
						
						List<Vector3> tileVertices = drawCall.vertices;
						// One world unit per tile on the plane at height layerNumber, with corners
						// ordered (x+1,z+1), (x+1,z), (x,z), (x,z+1).
						tileVertices.Add(new Vector3(t.x+1, tileLayer.layerNumber, t.y+1));
						tileVertices.Add(new Vector3(t.x+1, tileLayer.layerNumber, t.y));
						tileVertices.Add(new Vector3(t.x, tileLayer.layerNumber, t.y));
						tileVertices.Add(new Vector3(t.x, tileLayer.layerNumber, t.y+1));
						
						List<int> tileTriangles = drawCall.triangles;
						int startingVertex = tileVertices.Count-4;
						// Two triangles, 0-1-2 and 0-2-3, over the four corners just added.
						tileTriangles.Add(startingVertex);
						tileTriangles.Add(startingVertex+1);
						tileTriangles.Add(startingVertex+2);
						tileTriangles.Add(startingVertex);
						tileTriangles.Add(startingVertex+2);
						tileTriangles.Add(startingVertex+3);
						// Size of one tile as a fraction of the tileset image; 32-pixel tiles in a
						// 256-pixel image give 0.125.
						float tileU = (float)currentTileSet.tileWidth / (float)currentTileSet.imageWidth;
						float tileV = (float)currentTileSet.tileHeight / (float)currentTileSet.imageHeight;
						
						// localID counts from 1, so it is shifted to a zero-based cell. With a
						// tileset 8 tiles wide, localID 11 becomes cell 10, which is column 2, row
						// 1.
						long tileX = (t.localID-1) % currentTileSet.width;
						long tileY = (t.localID-1) / currentTileSet.width;
						
						float startU = tileU * tileX;
						// V starts at 1 for row 0 because texture V runs upward while tileset rows
						// count down from the top of the image.
						float endV = 1f - tileV * tileY;
						
						List<Vector2> tileUvs = new List<Vector2>();
						// UVs follow the vertex order, so corner k of the quad samples corner k of
						// the tile.
						tileUvs.Add(new Vector2(startU + tileU, endV));
						tileUvs.Add(new Vector2(startU + tileU, endV - tileV));
						tileUvs.Add(new Vector2(startU, endV - tileV));
						tileUvs.Add(new Vector2(startU, endV));
						
						// Flips swap UV corners. The diagonal swap comes first, then horizontal,
						// then vertical, and each works on the result of the one before.
						if (t.flipped_diagonally) {
							Swap<Vector2>(tileUvs,0,2);
						}
						if (t.flipped_horizontally) {
							Swap<Vector2>(tileUvs,0,3);
							Swap<Vector2>(tileUvs,1,2);
						}
							if (t.flipped_vertically) {
							Swap<Vector2>(tileUvs,0,1);
							Swap<Vector2>(tileUvs,2,3);
						}
						
						drawCall.uvs.AddRange(tileUvs);
						
					}
					
					drawCalls.AddRange(drawCallsPerLayer);
				} else if(layer is ObjectLayer) {
					ObjectLayer objectLayer = layer as ObjectLayer;
					for(int i = 0; i < objectLayer.objects.Count; i++) {
						ObjectItem obj = objectLayer.objects[i];						
						// An object without a tileset is skipped and keeps the current draw call. A new
						// draw call is started when the tileset changes, and the replaced one is queued.
						if (obj.tileSet == null) continue;
						if (obj.tileSet != currentTileSet) {
							if (drawCall != null && !drawCalls.Contains(drawCall)) {
								drawCalls.Add(drawCall);
							}
							currentTileSet = obj.tileSet;
							// Unlike tile layers, a tileset that comes back later in the layer
							// gets a new batch, so the batch count depends on how the y-sorted
							// objects alternate between tilesets.
							drawCall = new DrawCall();
							drawCall.mat = materialMap[currentTileSet];
						}
						
						List<Vector3> dcVertices = drawCall.vertices;
						// The quad spans the tileset's tile size in map tiles using integer
						// division, so 64-pixel tiles on a 32-pixel map cover 2 units and 48
						// covers 1. depth raises the object above its layer.
						dcVertices.Add(new Vector3(obj.x + obj.tileSet.tileWidth/tileMapData.tileWidth, objectLayer.layerNumber + obj.depth, obj.y + obj.tileSet.tileHeight/tileMapData.tileHeight));
						dcVertices.Add(new Vector3(obj.x + obj.tileSet.tileWidth/tileMapData.tileWidth, objectLayer.layerNumber + obj.depth, obj.y));
						dcVertices.Add(new Vector3(obj.x, objectLayer.layerNumber + obj.depth, obj.y));
						dcVertices.Add(new Vector3(obj.x, objectLayer.layerNumber + obj.depth, obj.y + obj.tileSet.tileHeight/tileMapData.tileHeight));
						
						List<int> tileTriangles = drawCall.triangles;
						int startingVertex = dcVertices.Count-4;
						tileTriangles.Add(startingVertex);
						tileTriangles.Add(startingVertex+1);
						tileTriangles.Add(startingVertex+2);
						tileTriangles.Add(startingVertex);
						tileTriangles.Add(startingVertex+2);
						tileTriangles.Add(startingVertex+3);
						
						float tileU = (float)obj.tileSet.tileWidth / (float)obj.tileSet.imageWidth;
						float tileV = (float)obj.tileSet.tileHeight / (float)obj.tileSet.imageHeight;
						// Same cell mapping as for tiles; flip bits are not applied to objects.
						long tileX = (obj.localID-1) % obj.tileSet.width;
						
						long tileY = (obj.localID-1) / obj.tileSet.width;
						float startU = tileU * tileX;
						float endV = 1f - tileV * tileY;
						
						List<Vector2> tileUvs = new List<Vector2>();
						tileUvs.Add(new Vector2(startU + tileU, endV));
						tileUvs.Add(new Vector2(startU + tileU, endV - tileV));
						tileUvs.Add(new Vector2(startU, endV - tileV));
						tileUvs.Add(new Vector2(startU, endV));

						drawCall.uvs.AddRange(tileUvs);
					}
				}
			}

			// Queues the batch still open after the last layer.
			if (!drawCalls.Contains (drawCall)) {
				drawCalls.Add (drawCall);
			}
			
			for(int i = 0; i < drawCalls.Count; i++) {
				drawCall = drawCalls[i];
				drawCallGameObjects.Add(createDrawCallGameObject(drawCall));
			}
			// Warns when there are more than two batches per layer on average.
			if (drawCalls.Count > tileMapData.layerList.Count*2) {
				Log.Warning("Too many draw calls on this map!!, draws: "+drawCalls.Count);
			}
		}
		
		/// <summary>
		/// The object is parented to the map, so vertex positions are local to it and the next
		/// Render finds it in drawCallGameObjects.
		/// </summary>
		GameObject createDrawCallGameObject(DrawCall drawCall) {
			GameObject newDrawCallObject = new GameObject("DrawCall: "+drawCall.id);
			newDrawCallObject.transform.parent = this.gameObject.transform;
			
			MeshRenderer meshRenderer = newDrawCallObject.AddComponent<MeshRenderer>();
			meshRenderer.useLightProbes = false;
			meshRenderer.castShadows = false;
			meshRenderer.receiveShadows = false;
			meshRenderer.material = drawCall.mat;
			
			MeshFilter meshFilter = newDrawCallObject.AddComponent<MeshFilter>();
			
			Mesh mesh = new Mesh();
			mesh.vertices = drawCall.vertices.ToArray();
			mesh.uv = drawCall.uvs.ToArray();
			mesh.triangles = drawCall.triangles.ToArray();
			meshFilter.mesh = mesh;

			return newDrawCallObject;
		}
		
		// Load material for each tileset. If not found, an error is logged
		private void LoadMaterials()
		{
			// A material held by CurrentGame under the tileset name takes precedence over
			// Resources.
			foreach (Tileset tileset in _tileMapData.tilesetList)
			{
				Material mat = null;
				
				if(Singleton<CurrentGame>.instance.tileSetMaterials.ContainsKey(tileset.name))
				{
					mat = Singleton<CurrentGame>.instance.tileSetMaterials[tileset.name];
				}
				else
				{
					mat = Resources.Load<Material>(MATERIALS_FOLDER + "/" + tileset.name);
				}
				// A missing material is only logged and left out of materialMap.
				if (mat == null)
				{
					Debug.LogError("This Tilemap needs a material named '"+tileset.name+"', placed in folder 'Resources/TileMapMaterials'");
				}
				else
				{
					materialMap.Add(tileset, mat);
				}
				
			}
		}
		
		/// <summary>
		/// A null list, an out-of-range index or equal indices leave the list unchanged.
		/// </summary>
		public static void Swap<T>(IList<T> list, int firstIndex, int secondIndex) {
			if (list == null) return;
			if ((firstIndex < 0 || firstIndex >= list.Count)) return;
			if ((secondIndex < 0 || secondIndex >= list.Count)) return;
			if (firstIndex == secondIndex) return;
			T temp = list[firstIndex];
			list[firstIndex] = list[secondIndex];
			list[secondIndex] = temp;
		}
	}
}
