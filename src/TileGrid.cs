/*
 * Draws the map's tile grid as one flat mesh textured from a 2x2 atlas. Start hides the GameObject
 * and adds an empty mesh and a renderer using gridMaterial. Refresh needs that setup to have run;
 * it rebuilds one quad per map cell. A free buildable tile gets the buildable atlas cell and any
 * other tile the blocked one. During two tutorial steps only one fixed cell shows as buildable.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Renderiza la grid del juego
/// </summary>
public class TileGrid : MonoBehaviour 
{
	const int ATLAS_VERTICAL_TILES = 2;
	const int ATLAS_HORIZONTAL_TILES = 2;
	
	Point BUILDABLE_TILE_POS = new Point(0,1); 
	Point BLOCKED_TILE_POS = new Point(1,1);
	
	public Material gridMaterial;
	
	void Start () 
	{
		gameObject.SetActive (false);
		
		Create ();
	}
	
	void Create ()
	{
		Mesh m = new Mesh ();

		MeshFilter mf = gameObject.AddComponent<MeshFilter> ();
		mf.mesh = m;

		MeshRenderer mr = gameObject.AddComponent<MeshRenderer> ();
		
		mr.useLightProbes = false;
		mr.castShadows = false;
		mr.receiveShadows = false;
		
		mr.material = gridMaterial;
	}
	
	public void Refresh()
	{
							
		MeshFilter mf = gameObject.GetComponent<MeshFilter> ();
		
		Mesh m = mf.mesh;
		
		List < Vector3 > vtxs = new List < Vector3 > ();
		List < int > idxs = new List < int > ();
		List <Vector2> uvs = new List<Vector2>();

		float umgX = 1f / (ATLAS_HORIZONTAL_TILES);
		float umgZ = 1f / (ATLAS_VERTICAL_TILES);
											
		for(int x = 0 ; x < Scenario.instance.mapWidth; ++x)
		{
			for(int z = 0 ; z < Scenario.instance.mapHeight; ++z)
			{
				

				// Corners go (x+1,z+1), (x+1,z), (x,z), (x,z+1) on the y=0 plane. The two
				// triangles (0,1,2) and (0,2,3) share the first corner.
				vtxs.Add (new Vector3((float)(x + 1), 0, (float)(z + 1)));
				vtxs.Add (new Vector3((float)(x + 1), 0, (float)z));
				vtxs.Add (new Vector3((float)x, 0, (float)z));
				vtxs.Add (new Vector3((float)x, 0, (float)(z + 1)));
				
				int last = vtxs.Count - 4;
				
				idxs.AddRange (new int[]{ last, (last + 1), (last + 2) });
				idxs.AddRange (new int[]{ last, (last + 2), (last + 3) });
				
				int uvX = BLOCKED_TILE_POS.x;
				int uvZ = BLOCKED_TILE_POS.z;
				
				Tile t = Scenario.instance.GetTile(new Point(x, z));
				
				if(t != null && t.isBuildable && !t.isOccupiedByEntity)	// A buildable available tile
				{

					if(UserProfileManager.instance.userProfile.tutorialState != UserProfile.TutorialState.tutorialDone && TutorialState.CurrentStep == TutorialState.Step.Quest12)
					{

						if(x == 5 && z == 3)	// Only the above middle tower
						{
							uvX = BUILDABLE_TILE_POS.x;
							uvZ = BUILDABLE_TILE_POS.z; 
						}
					}else if(UserProfileManager.instance.userProfile.tutorialState != UserProfile.TutorialState.tutorialDone && TutorialState.CurrentStep == TutorialState.Step.Quest110)
					{
						if(x == 6 && z == 3)	// Only the inner middle tower
						{
							uvX = BUILDABLE_TILE_POS.x;
							uvZ = BUILDABLE_TILE_POS.z; 
						}
					}else
					{
						// No tutorial (or finished)
						uvX = BUILDABLE_TILE_POS.x;
						uvZ = BUILDABLE_TILE_POS.z;	
					}
				}
				
				float uvXf = umgX * uvX;
				// V counts down from the top of the atlas. Example: BLOCKED (1,1) gives uvXf 0.5
				// and uvZf 1 - 0.5 = 0.5, so its quad spans u 0.5 to 1 and v 0 to 0.5. BUILDABLE
				// (0,1) spans u 0 to 0.5 over the same rows.
				float uvZf = 1f - (umgZ * uvZ);

				List<Vector2> thisUvs = new List<Vector2>();
				// UVs follow the same corner order as the vertices, so the high-u, high-v corner
				// lines up with (x+1, z+1).
				thisUvs.Add(new Vector2(uvXf + umgX, uvZf));
				thisUvs.Add(new Vector2(uvXf + umgX, uvZf - umgZ));
				thisUvs.Add(new Vector2(uvXf, uvZf - umgZ));
				thisUvs.Add(new Vector2(uvXf, uvZf));
				
				uvs.AddRange(thisUvs);
			}
		}
		
		m.vertices = vtxs.ToArray ();
		m.triangles = idxs.ToArray ();
		m.uv = uvs.ToArray();
	}
}
