/*
 * Builds an enemy's definition either from an Enemy data model record or from JSON, and reports it
 * as an EnemyEntity that is never a hero, with a fixed ability proc chance of 0.1. The JSON path
 * also runs the base class's JSON constructor, while the record path copies only a handful of
 * fields.
 */
using UnityEngine;
using LitJson;

public class EnemyEntityDefinition : CharacterEntityDefinition
{
	public int coinDrop;
	public float speed;
	public float scale;
	public int xp; 
	public int damageToPrincess;
	public int pathfinderMask;
    public float attackPriority;

	private int _assetBundleId;

	/// <summary>
	/// Copies only id, asset name, bundle id, affinity and skill; stats such as speed, xp and
	/// chances keep their defaults, and an empty id logs an error and leaves every field unset.
	/// </summary>
	public EnemyEntityDefinition(Enemy enemy)
	{
		if (string.IsNullOrEmpty(enemy.Id))
		{
			Log.Error("EnemyEntityDefinition: couldn't find id in <Enemy>DataModel.");
			return;
		}
		
		id = enemy.Id;
		assetName = enemy.AssetName;
		_assetBundleId = enemy.AssetBundleId;
		affinityId = enemy.AffinityId;
		_skillId = enemy.SkillId;
	}
	/// <summary>
	/// The keys coinDrop, speed, scale, xp, assetBundleId, affinityId and damageToPrincess are read
	/// without a Contains check, while skillId, pathfinderMask and attackDuration are read only
	/// when present.
	/// </summary>
	public EnemyEntityDefinition(JsonData definition) : base(definition)
	{
		coinDrop = definition["coinDrop"].GetInt();
		speed = definition["speed"].GetFloat();
		scale = definition["scale"].GetFloat();
		xp = definition["xp"].GetInt();
		_assetBundleId = definition["assetBundleId"].GetInt();
        affinityId = definition["affinityId"].GetString();
		damageToPrincess =  definition["damageToPrincess"].GetInt();
		if (definition.Contains("skillId")){
				_skillId = definition["skillId"].GetString();
		}
		if (definition.Contains("pathfinderMask"))
		{
			pathfinderMask =  definition["pathfinderMask"].GetInt();
		}
		if (definition.Contains("attackDuration"))
		{
			attackDuration =  definition["attackDuration"].GetFloat();
		}
		
		// A new chances object is made on every load, and a missing dodge or block key gives 0.
		chances = new ChancesDefinition();
		chances.dodge = definition.Contains("dodge") ? definition["dodge"].GetFloat() : 0;
		chances.block = definition.Contains("block") ? definition["block"].GetFloat() : 0;
	}
	
	public override System.Type entityType
	{
		get { return typeof(EnemyEntity); }
	}
	public override string templateId
	{
		// For enemies the template id is the definition's own id.
		get { return id; }
	}
	public override string skillId
	{
		get { return _skillId; }
	}
	
	public override int assetBundleId
	{
		get { return _assetBundleId; }
	}
	
	public override bool isHero()
	{
		return false;
	}
	
	public override float abilityProcChance
	{
		get { return 0.1f; }
	}
}
