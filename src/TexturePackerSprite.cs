/*
 * Renders one frame of a sprite atlas as a single quad mesh. Init takes the parsed DataObject for
 * the metadata asset from a static cache, parsing and caching it on first use, then adds a
 * MeshFilter and a MeshRenderer with atlasMaterial. RenderFrame rebuilds the quad for a frame
 * index, so Init must run first. The nested classes mirror the parsed JSON, and DataObject derives
 * the quad geometry and UVs from them.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class TexturePackerSprite : MonoBehaviour {
	
	public Material atlasMaterial;
	public TextAsset metadata;
	public int frame = 0;
	
	protected DataObject dataObject = null;
	private Mesh mesh = null;
	
	/// <summary>
	/// Shared by every instance and keyed by asset, so each metadata asset is parsed once until
	/// clearCache swaps in an empty dictionary.
	/// </summary>
	public static Dictionary<TextAsset, DataObject> cacheTextAssetDict = new Dictionary<TextAsset, DataObject>();

    protected void Configure(TextAsset jsondatastring)
    {
        dataObject = TexturePackerParserAdaptor.Parse(jsondatastring.ToString());
        // Add throws on a key that is already present; Init calls this only after ContainsKey
        // returns false.
        TexturePackerSprite.cacheTextAssetDict.Add(jsondatastring, dataObject);
        if (dataObject.framesList.Count <= 0)
        {
            Log.Error("ERROR: Parsed an empty frames animation in {0}", this);
        }
    }

	protected void CreateMesh () {

		// This only logs; the mesh is still created.
		if(dataObject == null){
			Log.Error("DataObject in {0}, is not set", this);
		}
		mesh = new Mesh();
		gameObject.AddComponent<MeshFilter>();
		GetComponent<MeshFilter>().mesh = mesh;
		gameObject.AddComponent<MeshRenderer>();
		GetComponent<MeshRenderer>().useLightProbes = false;
		GetComponent<MeshRenderer>().castShadows = false;
		GetComponent<MeshRenderer>().receiveShadows = false;
		GetComponent<MeshRenderer>().material = atlasMaterial;
	}

	protected void Init(){
        if(cacheTextAssetDict.ContainsKey(metadata)){
			dataObject = cacheTextAssetDict[metadata];
		}else{
			Configure (metadata);
		}
		CreateMesh();
	}

	public void RenderFrame(int index){
		mesh.Clear();
		mesh.vertices = dataObject.GetVertices (index).ToArray();
		mesh.uv = dataObject.GetUVS (index).ToArray();
		// Two triangles over vertices 0 to 3, in the order GetVertices emits them.
		mesh.triangles = new int[] {0,2,1,0,3,2};
	}

	protected virtual void Start(){
		Init();
		RenderFrame(frame);
	}

	
	public class FrameObject{
		/// <summary>
		/// Cache of the four UVs, filled on the first GetUVS call.
		/// </summary>
		public List<Vector2> uvs; 
		public Frame frame;
		public bool rotated;
		public bool trimmed;
		public SpriteSourceSize spriteSourceSize;
		public SourceSize sourceSize;
		public class Frame{
			public int x;
			public int y;
			public int w;
			public int h;
		}
		public class SpriteSourceSize{
			public int x;
			public int y;
			public int w;
			public int h;
		}
		public class SourceSize{
			public int w;
			public int h;
		}
	}
	
	public class Meta{
		public string image;
		public string format;
		public Size size;
		public float scale;
		public class Size{
			public int w;
			public int h;
		}
	}
	
	public class DataObject{
		
		public List<FrameObject> framesList;
		public Meta meta;
		
		
		/// <summary>
		/// Callers index framesList in [0, frameCount).
		/// </summary>
		public int frameCount{
			get{ return framesList.Count; }
		}
		public List<Vector2> GetUVS(int index){
			return GetUVS(framesList[index]);
		}
		public List<Vector2> GetUVS(FrameObject fo){
			// UVs are computed once per frame and reused, while vertices are rebuilt on every
			// call.
			if(fo.uvs != null){
				return fo.uvs;
			}
			List<Vector2> tempUVS = new List<Vector2>();
	
			if(fo.rotated){
				// A rotated frame's width runs along v and its height along u. V is 1 minus y over
				// the atlas height: with a height of 256 and y 0, v starts at 1.
				tempUVS.Add(new Vector2 (fo.frame.x/(float)meta.size.w, 1-fo.frame.y/(float)meta.size.h));
				tempUVS.Add(new Vector2 (fo.frame.x/(float)meta.size.w, 1-(fo.frame.y+fo.frame.w)/(float)meta.size.h));
				tempUVS.Add(new Vector2 ((fo.frame.x+fo.frame.h)/(float)meta.size.w, 1-(fo.frame.y+fo.frame.w)/(float)meta.size.h));
				tempUVS.Add(new Vector2 ((fo.frame.x+fo.frame.h)/(float)meta.size.w, 1-fo.frame.y/(float)meta.size.h));
			}else{
				// Order is bottom-left, bottom-right, top-right, top-left, matching the vertex
				// order.
				tempUVS.Add(new Vector2 (fo.frame.x/(float)meta.size.w, 1-(fo.frame.y+fo.frame.h)/(float)meta.size.h));
				tempUVS.Add(new Vector2 ((fo.frame.x+fo.frame.w)/(float)meta.size.w, 1-(fo.frame.y+fo.frame.h)/(float)meta.size.h));
				tempUVS.Add(new Vector2 ((fo.frame.x+fo.frame.w)/(float)meta.size.w, 1-fo.frame.y/(float)meta.size.h));
				tempUVS.Add(new Vector2 (fo.frame.x/(float)meta.size.w, 1-fo.frame.y/(float)meta.size.h));
			}
			fo.uvs = tempUVS;
			return fo.uvs;
		}
		public List<Vector3> GetVertices(int index){
			return GetVertices(framesList[index]);
		}
		public List<Vector3> GetVertices(FrameObject fo){
		
			List<Vector3> tempVertices = new List<Vector3>();
			// Trimmed size as a fraction of the original: 32 / 64 gives 0.5.
			Vector2 size = new Vector2(
					(float)fo.spriteSourceSize.w/(float)fo.sourceSize.w,
					(float)fo.spriteSourceSize.h/(float)fo.sourceSize.h);
			
			// Places the trimmed quad inside a unit square on the XZ plane, with z counting up
			// from the bottom. With y 8, h 32 and source height 64, z = 1 - 0.125 - 0.5 = 0.375.
			Vector2 position = new Vector2((float)fo.spriteSourceSize.x/(float)fo.sourceSize.w,
											1f -(float)fo.spriteSourceSize.y/(float)fo.sourceSize.h - size.y);
			
			tempVertices.Add(new Vector3(position.x , 0 ,position.y));
			tempVertices.Add(new Vector3(position.x+size.x , 0 ,position.y));
			tempVertices.Add(new Vector3(position.x+size.x , 0 ,position.y+size.y));
			tempVertices.Add(new Vector3(position.x , 0 ,position.y+size.y));
			return tempVertices;
		}
	}
	
	#region Editor Stuff
	private void OnDrawGizmos () {
		// Outlines the same 0 to 1 XZ square that the quad occupies, scaled by localScale.
		Gizmos.DrawWireCube (transform.position + Vector3.Scale(transform.localScale, new Vector3(0.5f, 0f, 0.5f)), Vector3.Scale(transform.localScale, new Vector3(1f, 0f, 1f)));
	}
	#endregion
   
	public static void clearCache() {
		// The dictionary is replaced, not cleared, so DataObjects already held by instances stay
		// usable.
		TexturePackerSprite.cacheTextAssetDict = new Dictionary<TextAsset, DataObject>();
	}
}
