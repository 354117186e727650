// Stand-in for the spine-unity AtlasAsset: keeps the materials of a Spine atlas.
// (A ScriptableObject in Unity; the engine stand-in has none, so it derives from UnityEngine.Object.)
using UnityEngine;

public class AtlasAsset : UnityEngine.Object
{
	public Material[] materials;
}
