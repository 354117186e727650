/*
 * Turns game data into entity definitions. Initialize runs once and fills entityDefinitions with
 * one enemy definition per key in the data model's Enemies table, skipping and logging empty or
 * repeated ids. The getters for enemies, NPC enemies, princesses and towers copy a data model
 * record into a JsonData object and pass it to the matching JSON constructor, so the key names
 * here must match what those constructors read. GetEntityDefinition builds a definition from JSON,
 * given directly or loaded from a Resources text asset, choosing the class by its type field;
 * these results are checked against the dictionary but not added to it.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class EntityDefinitionFactory : Singleton<EntityDefinitionFactory>
{
	/// <summary>
	/// Guards Initialize so a second call does not rebuild the enemy definitions and log every id
	/// as repeated.
	/// </summary>
	private bool hasInitialized = false;
	
	public Dictionary<string, EntityDefinition> entityDefinitions = new Dictionary<string, EntityDefinition>();

    public void Initialize()
    {
        if (hasInitialized)
        {
            return;
        }
        hasInitialized = true;

        createEnemyDefinitions();
    }

    /// <summary>
    /// Registers only enemies; other kinds are built on demand by the getters below.
    /// </summary>
    private void createEnemyDefinitions()
    {
        foreach (string enemyId in DataModel.current.Enemies.Keys)
        {
            EnemyEntityDefinition def = getEnemyEntityDefinition(enemyId);
            // The dictionary key is the definition's id rather than the data model key, so two
            // records with the same Id collide here and the later one is dropped.
            if (string.IsNullOrEmpty(def.id))
            {
                Log.Error("EntityDefinitionFactory: undefined id");
            }
            else if (entityDefinitions.ContainsKey(def.id))
            {
                Log.Error("EntityDefinitionFactory: repeated id: {0}", def.id);
            }
            else
            {
				entityDefinitions.Add(def.id, def);
            }
        }
    }

    public EnemyEntityDefinition getEnemyEntityDefinition(string enemyId)
    {
        Enemy enemyDataModel = DataModel.current.Enemies[enemyId];
        // Each record field is written under the key the definition constructors read, e.g. Damage
        // becomes attackDamage and AttackRate becomes attackSpeed; renaming a key on one side
        // alone breaks the load.
        var definition = new LitJson.JsonData();

        

        definition["id"] = enemyDataModel.Id;
        definition["assetName"] = enemyDataModel.AssetName;
        definition["assetBundleId"] = enemyDataModel.AssetBundleId;
        definition["entityRadius"] = enemyDataModel.EntityRadius;
        definition["coinDrop"] = enemyDataModel.CoinDrop;
        definition["speed"] = enemyDataModel.Speed;
        definition["attackDamage"] = enemyDataModel.Damage;
        definition["hp"] = enemyDataModel.Hp;
        definition["attackSpeed"] = enemyDataModel.AttackRate;
        definition["attackType"] = enemyDataModel.AttackType;
        definition["rangeType"] = enemyDataModel.RangeType;
        definition["range"] = enemyDataModel.RangeSize;
        definition["scale"] = enemyDataModel.Scale;
        definition["xp"] = enemyDataModel.Xp;
        definition["affinityId"] = enemyDataModel.AffinityId;
        definition["damageToPrincess"] = enemyDataModel.DamageToPrincess;
        // These keys are always written, so the optional keys checked in EnemyEntityDefinition are
        // present and take the record's values.
        definition["pathfinderMask"] = enemyDataModel.PathfinderMask;
        definition["attackDuration"] = enemyDataModel.AttackDuration;
        definition["dodge"] = enemyDataModel.Dodge;
        definition["block"] = enemyDataModel.Block;
        definition["skillId"] = enemyDataModel.SkillId;

        return new EnemyEntityDefinition(definition);
    }
    
	/// <summary>
	/// Same copy as the enemy getter, but builds an NPCEnemyEntityDefinition; the result is not
	/// stored in entityDefinitions.
	/// </summary>
	public NPCEnemyEntityDefinition getNPCEnemyEntityDefinition(string enemyId) {
        Enemy enemyDataModel = DataModel.current.Enemies[enemyId];
        var definition = new LitJson.JsonData();



        definition["id"] = enemyDataModel.Id;
        definition["assetName"] = enemyDataModel.AssetName;
        definition["entityRadius"] = enemyDataModel.EntityRadius;
        definition["coinDrop"] = enemyDataModel.CoinDrop;
        definition["speed"] = enemyDataModel.Speed;
        definition["attackDamage"] = enemyDataModel.Damage;
        definition["hp"] = enemyDataModel.Hp;
        definition["attackSpeed"] = enemyDataModel.AttackRate;
        definition["attackType"] = enemyDataModel.AttackType;
        definition["rangeType"] = enemyDataModel.RangeType;
        definition["range"] = enemyDataModel.RangeSize;
        definition["scale"] = enemyDataModel.Scale;
        definition["xp"] = enemyDataModel.Xp;
        definition["affinityId"] = enemyDataModel.AffinityId;
        definition["damageToPrincess"] = enemyDataModel.DamageToPrincess;
        definition["pathfinderMask"] = enemyDataModel.PathfinderMask;
        definition["attackDuration"] = enemyDataModel.AttackDuration;
        definition["dodge"] = enemyDataModel.Dodge;
        definition["block"] = enemyDataModel.Block;
        definition["skillId"] = enemyDataModel.SkillId;
        definition["assetBundleId"] = enemyDataModel.AssetBundleId;

		return new NPCEnemyEntityDefinition(definition);
    }

    /// <summary>
    /// Copies only id, asset, radius, hp, affinity, type and bundle id; no attack data is set for a
    /// princess.
    /// </summary>
    public PrincessEntityDefinition GetPrincessEntityDefinition(string princessId)
    {
        Princess princess = DataModel.current.Princesses[princessId];
        var definition = new LitJson.JsonData();
        
        definition["id"] = princess.Id;
        definition["assetName"] = princess.AssetName;
        definition["entityRadius"] = princess.EntityRadius;
        definition["hp"] = princess.Hp;
        definition["affinityId"] = princess.AffinityId;
        definition["type"] = princess.Type;
        definition["assetBundleId"] = princess.AssetBundleId;

		return new PrincessEntityDefinition(definition);
    }

    public TowerEntityDefinition getTowerEntityDefinition(string towerId)
    {
        // Tower data comes from the Heroes table, and templateId is written with the same value as
        // id.
        Hero tower = DataModel.current.Heroes[towerId];
        var definition = new LitJson.JsonData();
        definition["id"] = tower.Id;
        definition["templateId"] = tower.Id;
        definition["assetName"] = tower.AssetName;
        definition["entityRadius"] = tower.EntityRadius;
        definition["hp"] = tower.Hp;
        definition["attackType"] = tower.AttackType;
        definition["scale"] = tower.Scale;
        definition["affinityId"] = tower.AffinityId;
        definition["attackDuration"] = tower.AttackDuration;
        definition["skillId"] = tower.SkillId;

        return new TowerEntityDefinition(definition);
    }

    /// <summary>
    /// Chooses the definition class from the type field; an empty or unknown type logs an error and
    /// returns null. Unlike the TextAsset overload, this one also accepts npc.
    /// </summary>
    public EntityDefinition GetEntityDefinition(JsonData definition)
    {
        string type = (string)definition["type"];
        if (string.IsNullOrEmpty(type))
        {
            Log.Error("EntityDefinitionFactory::GetEntityDefinition: Trying to load entityDefinition definition with invalid type field");
            return null;
        }
        EntityDefinition instance = null;

        switch (type)
        {
            case "princess":
                instance = new PrincessEntityDefinition(definition);
                break;
            case "enemy":
                instance = new EnemyEntityDefinition(definition);
                break;
            case "character":
                instance = new CharacterEntityDefinition(definition);
                break;
            case "tower":
                instance = new TowerEntityDefinition(definition);
                break;
            case "projectile":
                instance = new ProjectileEntityDefinition(definition);
                break;
            case "entity":
                instance = new EntityDefinition(definition);
                break;
			case "npc":
				instance = new NPCEntityDefinition(definition);
				break;
            default:
                Log.Error("EntityDefinitionFactory: unknown type field: {0} (fileName:)", type);
                break;
        }
        if (instance == null)
        {
            return null;
        }
        // Rejects an empty id or one already in entityDefinitions, but a valid result is returned
        // without being added, so a second call with the same id is not caught as repeated.
        if (string.IsNullOrEmpty(instance.id))
        {
            Log.Error("EntityDefinitionFactory: undefined id (fileName: )");
            return null;
        }
        if (entityDefinitions.ContainsKey(instance.id))
        {
            Log.Error("EntityDefinitionFactory: repeated id: {0} (fileName: )", instance.id);
            return null;
        }
        return instance;
    }

	/// <summary>
	/// Parses the asset text as JSON and applies the same type switch and id checks as the JsonData
	/// overload, naming the asset in each error; it has no npc case, so such files log an unknown
	/// type.
	/// </summary>
	private EntityDefinition GetEntityDefinition(TextAsset t)
	{
		JsonData o = JsonMapper.ToObject(t.text);
		
		string type = (string) o["type"];

		if (string.IsNullOrEmpty(type))
		{
			Log.Error("EntityDefinitionFactory::GetEntityDefinition: Trying to load entityDefinition definition with invalid type field: {0}", t.name);
			return null;
		}

		EntityDefinition instance = null;

		switch(type)
		{
			case "princess":
				instance = new PrincessEntityDefinition(o);
				break;
			case "enemy":
				instance = new EnemyEntityDefinition(o);
				break;
			case "character":
				instance = new CharacterEntityDefinition(o);
				break;
			case "tower":
				instance = new TowerEntityDefinition(o);
				break;
			case "projectile":
				instance = new ProjectileEntityDefinition(o);
				break;
			case "entity":
				instance = new EntityDefinition(o);
				break;
			default:
				Log.Error("EntityDefinitionFactory: unknown type field: {0} (fileName: {1})", type, t.name);
				break;
		}

		if (instance == null)
		{
			return null;
		}

		if (string.IsNullOrEmpty(instance.id))
		{
			Log.Error("EntityDefinitionFactory: undefined id (fileName: {0})", t.name);
			return null;
		}
		if (entityDefinitions.ContainsKey(instance.id))
		{
			Log.Error("EntityDefinitionFactory: repeated id: {0} (fileName: {1})", instance.id, t.name);
			return null;
		}

		return instance;
	}

	public EntityDefinition GetEntityDefinition(string id)
	{
		// Loads Definitions/Entities/ plus id from a Resources folder; the path id is not compared
		// with the id inside the JSON.
		TextAsset t = Resources.Load("Definitions/Entities/" + id, typeof(TextAsset)) as TextAsset;
		
		// A missing asset logs an error and returns null, as every failure along this chain does.
		if (t == null)
		{
			Log.Error("EntityDefinitionFactory: entityID not found");
			return null;
		}
		return GetEntityDefinition(t);
	}
}
