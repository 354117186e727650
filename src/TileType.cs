/*
 * Keeps a static registry of tile types, read once from JSON, each with an id and a FLAGS bit
 * mask. LoadTileTypes ignores every call after the first. Duplicate ids are logged and skipped,
 * and GetTileType returns null for a null id.
 */
using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using Object = UnityEngine.Object;


public class TileType
{
	/// <summary>
	/// The bits combine; a mask value of 3 means BUILD and NORMAL_ROAD.
	/// </summary>
	[Flags]
	public enum FLAGS
	{
		BUILD = 1,
		NORMAL_ROAD = 2,
		FLY_ROAD = 4,
		ONLY_FLY = 64,
	}

	public string id;
	public string asset2d;
	public FLAGS mask;
	private GameObject _prefab;

	private static bool hasInitialized = false;

	private static Dictionary<string, TileType> tileTypes = new Dictionary<string, TileType>();

	public GameObject prefab
	{
		get
		{
			// Loads the prefab from Resources under asset2d on first use and caches it.
			if (_prefab == null)
			{
				_prefab = Resources.Load(asset2d, typeof(GameObject)) as GameObject;
			}

			return _prefab;
		}
	}

	private static void AddTileType(TileType type)
	{
		if (tileTypes.ContainsKey(type.id))
		{
			Log.Error("TileType.AddTileType: trying to create a tile type with an existing id");
			return;
		}

		tileTypes.Add(type.id, type);
	}

	public static TileType GetTileType(string _id) 
	{
		if (_id == null) 
		{
			return null;
		}

		if (!tileTypes.ContainsKey(_id))
		{
			Log.Error("TILE TYPE ID NOT FOUND:{0}", _id);
		}

		return tileTypes[_id];
	}

	public static void LoadTileTypes(string text)
	{
		if (hasInitialized)
		{
			return;
		}

		hasInitialized = true;
		JsonData data = JsonMapper.ToObject(text);

		// Expects an object whose "types" array holds entries with a string "id" and an integer
		// "flag".
		for (int i = 0; i < data["types"].Count; i++)
		{
			JsonData item = data["types"][i];
			var type = new TileType { id = (string)item["id"], mask = (FLAGS)item["flag"].GetInt() };

			AddTileType(type);
		}
	}

	public override string ToString()
	{
		return "id:" + id + ", flags:" +  mask.ToString();
	}
}
