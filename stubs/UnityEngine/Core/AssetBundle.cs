// Stand-in for the Unity engine (UnityEngine): headless; no asset bundles exist here, so opening one
// answers null and there is never a bundle to load from.
using System;

namespace UnityEngine
{
	public class AssetBundle : Object
	{
		AssetBundle()
		{
		}

		public static AssetBundle CreateFromFile(string path)
		{
			return null;
		}

		public Object Load(string name, Type type)
		{
			return null;
		}

		public void Unload(bool unloadAllLoadedObjects)
		{
			DestroyImmediate(this);
		}
	}
}
