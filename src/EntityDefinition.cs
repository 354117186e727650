/*
 * Holds the shared data of an entity definition: id, asset name and radius read from JSON, plus
 * derived localization keys and defaults that subclasses override. The JSON constructor leaves the
 * asset data unset when the id is null or empty.
 */
using UnityEngine;
using LitJson;

public class EntityDefinition {
	public string id;
	public string type;

	string _assetName;
	int _assetBundleId;
	float _entityRadius;

	public EntityDefinition()
	{
		
	}
	public EntityDefinition (JsonData definition)
	{
		id = (string) definition["id"];
		
		if (string.IsNullOrEmpty(id))
		{
			Log.Error("EntityDefinition: couldn't find id in json.");
			return;
		}

		_assetName = (string) definition["assetName"];
		// A missing entityRadius key gives 0.
		_entityRadius = definition.Contains("entityRadius") ? definition["entityRadius"].GetFloat() : 0.0f;
	}

	public virtual float entityRadius{
		get {
			return _entityRadius;
		}
	}
		
	public virtual string assetName{
		get {
			return _assetName;
		}
		set {
			_assetName = value;
		}
	}
	
	/// <summary>
	/// The JSON constructor never sets this, so it stays 0 unless the setter or an override
	/// supplies it.
	/// </summary>
	public virtual int assetBundleId{
		get {
			return _assetBundleId;
		}
		set {
			_assetBundleId = value;
		}
	}

	public virtual string localizedName
	{
		get {
			// An id of x gives the key x_name; the description key below follows the same rule
			// with _description.
			return id + "_name";
		}
	}
	
	public virtual string localizedDescription
	{
		get {
			return id + "_description";
		}
	}

	public virtual Vector2 gridOffset{
		get	{ return new Vector2(0,0);	}
	}

	public virtual System.Type entityType
	{
		get { return typeof(Entity); }
	}

	public override string ToString ()
	{
		return id;
	}
}
