// Stand-in for the Unity engine (UnityEngine): headless; a text asset is a file under the output folder's
// Resources/ (<path>.json, .txt or .bytes); a GameObject is the prefab a host registered for the path
// (StandIn.RegisterPrefab) or else a blank placeholder named after it, the stand-in for missing art.
// Other assets (textures, sounds) are not here: their loads answer null. A material load (typed, or
// untyped from a Materials/ folder) answers a blank material, the stand-in for its art.
using System;
using System.IO;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly string[] textExtensions = { ".json", ".txt", ".bytes" };

		public static Object Load(string path)
		{
			return Load(path, typeof(Object));
		}

		public static T Load<T>(string path) where T : Object
		{
			return Load(path, typeof(T)) as T;
		}

		public static Object Load(string path, Type systemTypeInstance)
		{
			GameObject prefab;
			bool gameObject = systemTypeInstance.IsAssignableFrom(typeof(GameObject));
			if (gameObject && StandIn.prefabs.TryGetValue(path, out prefab))
			{
				return prefab;
			}
			if (systemTypeInstance.IsAssignableFrom(typeof(TextAsset)))
			{
				foreach (string extension in textExtensions)
				{
					string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + extension);
					if (File.Exists(file))
					{
						return new TextAsset(Path.GetFileName(path), File.ReadAllBytes(file));
					}
				}
			}
			if (systemTypeInstance == typeof(Material) || (systemTypeInstance == typeof(Object) && path.StartsWith("Materials/")))
			{
				return new Material((Shader)null) { name = Path.GetFileName(path) };
			}
			if (!gameObject)
			{
				return null;
			}
			prefab = new GameObject(Path.GetFileName(path));
			StandIn.RegisterPrefab(path, prefab);
			return prefab;
		}

		public static AsyncOperation UnloadUnusedAssets()
		{
			var op = new AsyncOperation();
			StandIn.operations.Add(op);
			return op;
		}
	}
}
