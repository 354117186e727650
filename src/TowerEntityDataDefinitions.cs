/*
 * Builds hero definitions from JSON and from the data model's hero records. TowerEntityDefinition
 * reads instance values and per-stat upgrade ids from JSON and turns those ids into factorList
 * multipliers. It forwards most fixed properties to a TowerEntityTemplate, built lazily from
 * DataModel.current.Heroes by towerTemplateId. TowerEntityTemplate copies one Hero record into
 * plain fields. TowerEntity reads factorList and these properties to compute its in-match stats.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

// Entity definition for towers, holds info that is common to all towers, but not to specific players
public class TowerEntityDefinition : CharacterEntityDefinition {

	/// <summary>
	/// Multiplier per stat id, with one entry for every key in DataModel.current.Stats; stats
	/// without an upgrade get 1.
	/// </summary>
	public Dictionary<String, float> factorList;
	public int xp, level, salePrice;
	/// <summary>
	/// Maps a stat id to an upgrade id; it is filled only for stats known to the data model.
	/// </summary>
	public Dictionary<string, string> baseStatsLevel = new Dictionary<string, string> ();

	public string towerTemplateId;

	private TowerEntityTemplate _towerTemplate;

	private static Dictionary<string, int> abs;

	/// <summary>
	/// The template id must be set first, because template-backed properties resolve through it.
	/// Factors are computed after _setValues because they read baseStatsLevel.
	/// </summary>
	public TowerEntityDefinition(LitJson.JsonData definition) : base(definition) {
		towerTemplateId = (string)definition["templateId"];


		_setValues (definition);
		CalculateFactors();

	}

	public override Type entityType { get { return typeof(TowerEntity); } }

	public override float entityRadius { get { return towerTemplate.entityRadius; } }
	public override string assetName { get { return towerTemplate.assetName; } }
	public override int assetBundleId { get { return towerTemplate.assetBundleId; } }

	public override string localizedName { get { return towerTemplate.localizedName; } }
	public override string localizedDescription { get { return towerTemplate.localizedDescription; } }

	// Attack types
	public override AttackAction.AttackType attackType { get { return towerTemplate.attackType; } }
	public string spriteName { get { return towerTemplate.spriteName; } }

	public int basePrice { get { return towerTemplate.basePrice; } }
	public int deckCost { get { return towerTemplate.deckCost; } }
	public float stunTime { get { return towerTemplate.stunTime; } }
	public float hpRegen { get { return towerTemplate.hpRegen; } }
	public string rarityId { get { return towerTemplate.rarityId; } }
	public float characterCooldown { get { return towerTemplate.characterCooldown; } }
	public float blockAmount { get { return towerTemplate.blockAmount; } }
	public float blockChance { get { return towerTemplate.blockChance; } }
	public float dodgeChance { get { return towerTemplate.dodgeChance; } }
	public float skillTimer { get { return towerTemplate.skillTimer; } }
	public float skillPower { get { return towerTemplate.skillPower; } }
	public override float criticalHitChance { get { return towerTemplate.criticalChance; } }

	public int roleId { get { return towerTemplate.HeroDataModel.RoleId; } }

	/// <summary>
	/// Uses the same format as TowerEntity.StatDescription but is computed from definition values.
	/// AD and HP are unscaled, HR is the raw regen fraction, and CR is basePrice instead of a sell
	/// value.
	/// </summary>
	public String StatDescription() {

		int i = 0;
		foreach (string id in Singleton<UserProfileManager>.instance.userProfile.currentDeck.heroCardIds) {
			if (id == this.id) { break; }
			i++;
		}
		
		float auxAttackSpeed = attackSpeed * factorList["AttackSpeed"];
		float auxDodgeChance = dodgeChance * factorList["DodgeChance"];
		float auxCriticalDamage = criticalDamage * factorList["CriticalDamage"];
		float auxRange = range * factorList["Range"];
		float auxCriticalChance = criticalHitChance * factorList["CriticalChance"];
		float auxBlockAmount = blockAmount * factorList["BlockAmount"];
		float auxBlockChance = blockChance * factorList["BlockChance"];
		float auxCharacterCoolDown = characterCooldown * factorList["CharacterCoolDown"];
		float auxSkillTimer = skillTimer * factorList["SkillTimer"];
		float auxSkillPower = skillPower * factorList["SkillPower"];
		float auxStunTime = stunTime * factorList["StunTime"];
		
		String retVal = String.Empty;
		retVal = "ID_" + i.ToString() + ":" + templateId.ToString();
		retVal += ", AD:" + attackDamage.ToString() ;
		retVal += ", AS:" + auxAttackSpeed.ToString() ;
		retVal += ", CC:" + auxCriticalChance.ToString()  ;
		retVal += ", CD:" + auxCriticalDamage.ToString();
		retVal += ", HP:" + hp.ToString() ;
		retVal += ", HR:" + hpRegen.ToString();
		retVal += ", BK:" + auxBlockAmount.ToString();
		retVal += ", BC:" + auxBlockChance.ToString();
		retVal += ", DG:" + auxDodgeChance.ToString() ;
		retVal += ", SP:" + auxSkillPower.ToString();
		retVal += ", SC:" + auxSkillTimer.ToString() ;
		retVal += ", CR:" + basePrice.ToString();
		retVal += ", ST:" + auxStunTime.ToString();
		retVal += ", HC:" + auxCharacterCoolDown.ToString();
		
		return retVal as String;
	}

	// The maximum upgrade level amongst all upgrade variations
	public int maxPossibleHeroLevel {
		// Counts stages upward from '1' while the cost is positive, stopping at the first zero or
		// negative cost. Example: evoCosts '1'=50, '2'=80, '3'=0 gives 2. Keys must run from '1'
		// to Count without gaps, or the lookup throws.
		get {
			int maxLevel = 0;
			for (int i = 1; i <= towerTemplate.evoCosts.Count; i++) {
				if (towerTemplate.evoCosts[i.ToString()] <= 0) break;
				maxLevel = i;
			}
			return maxLevel;
		}
	}

	/// <summary>
	/// Reads come from the template. The setter writes the base field, which this getter does not
	/// read.
	/// </summary>
	public override string affinityId { 
		get{ return towerTemplate.affinityId; } 
		set{ base.affinityId = value; }
	}

	public TowerEntityTemplate towerTemplate { 
		
		// Built on first access from the hero record keyed by towerTemplateId; that record must
		// exist.
		get {
			if(_towerTemplate == null)
				_towerTemplate = new TowerEntityTemplate(DataModel.current.Heroes[towerTemplateId]); 
			
			return _towerTemplate;
		} 
		
	}

	public int price{ get {	return basePrice; } }

	/// <summary>
	/// Offsets placement by half a tile downward on the grid's y axis.
	/// </summary>
	public override Vector2 gridOffset { get { return new Vector2(0, -0.5f * Grid.TILE_SIZE); } }

	public override string skillId { 
		get { 
			// Cached in _skillId after the first read.
			if (_skillId == null) {
				_skillId = towerTemplate.skillId;
			}
			return _skillId;
		} 
	} 

	/// <summary>
	/// Read from the hero record on each access rather than from the template.
	/// </summary>
	public override float attackDuration { get { return DataModel.current.Heroes[towerTemplateId].AttackDuration; } }
	public override string templateId { get { return this.towerTemplateId; } }

	public override bool isHero () {
		return true;
	}

	/// <summary>
	/// Fixed 10% proc chance for every hero.
	/// </summary>
	public override float abilityProcChance {
		get {
			return 0.1f;
		}
	}

	/// <summary>
	/// Only keys present in the JSON overwrite values; absent ones keep whatever the base
	/// constructor set. baseStatsLevel keeps only the stats listed in DataModel.current.Stats, so
	/// unknown stat keys in the JSON are dropped.
	/// </summary>
	private void _setValues(LitJson.JsonData definition) {

		if (definition.Contains("attackDamage")) {
			attackDamage = definition["attackDamage"].GetFloat();
		}
		if (definition.Contains("damageType")) {
			damageType = definition["damageType"].GetInt();
		}
		if (definition.Contains("hp")) {
			hp = definition["hp"].GetInt();
		}
		if (definition.Contains("attackSpeed")) {
			attackSpeed = definition["attackSpeed"].GetFloat();
		}
		if (definition.Contains("range")) {
			range = definition["range"].GetFloat();
		}

		if (definition.Contains("xp")) {
			xp = definition["xp"].GetInt();
		}
		if (definition.Contains("level")) {
			level = definition["level"].GetInt();
		}
		if (definition.Contains("salePrice")) {
			salePrice = definition["salePrice"].GetInt();
		}
		if (definition.Contains("baseStatsLevel")){
			LitJson.JsonData baseStatsLevelCompositeJson = definition["baseStatsLevel"].GetJsonData();

			foreach(string stat in DataModel.current.Stats.Keys){
				if(baseStatsLevelCompositeJson.Contains(stat)){
					this.baseStatsLevel.Add(stat, baseStatsLevelCompositeJson[stat].GetString());
				}
			}
		}
	}

	public override String ToString() {
		return towerTemplateId;
	}

	void CalculateFactors () {

		if (baseStatsLevel == null) {
			return;
		}

		factorList = new System.Collections.Generic.Dictionary<String, float>();
		
		foreach (String id in DataModel.current.Stats.Keys) {

			Stat stat = DataModel.current.Stats[id];

			// Example: if baseStatsLevel maps Range to an upgrade whose AmountMult is 1.2,
			// factorList['Range'] becomes 1.2. Stats with a missing or empty upgrade id get 1. An
			// upgrade id that is missing from HeroesStatsUpgrades throws.
			if(baseStatsLevel.ContainsKey(id) && baseStatsLevel[id] != string.Empty){
				string upgradeId = baseStatsLevel[id];
				factorList.Add(id, DataModel.current.HeroesStatsUpgrades[upgradeId].AmountMult);
			} else {
				factorList.Add(id, 1);
			}

		}

	}

	/// <summary>
	/// Returns the unscaled definition value for a stat id, without its factor. EvolutionCosts has
	/// no base value here and returns 1; unknown ids return -1.
	/// </summary>
	public float GetStatValue(String statId) {

		switch (statId) {
		case "AttackDamage":
			return attackDamage;
		case "AttackSpeed":
			return attackSpeed;
		case "CriticalDamage":
			return criticalDamage;
		case "CriticalChance":
			return criticalHitChance;
		case "Range":
			return range;
		case "HP":
			return hp;
		case "BlockAmount":
			return blockAmount;
		case "HPRegen":
			return hpRegen;
		case "BlockChance":
			return blockChance;
		case "DodgeChance":
			return dodgeChance;
		case "SkillPower":
			return skillPower;
		case "EvolutionCosts":
			return 1;
		case "StunTime":
			return this.stunTime;
		case "CharacterCoolDown":
			return this.characterCooldown;
		case "SkillTimer":
			return this.skillTimer;
		default:
			return -1f;
		}

	}
}

// A class containing all template data for towers
public class TowerEntityTemplate : EntityTemplate {
	
	public AttackAction.AttackType attackType;
	public int basePrice;
	public float entityRadius;
	public string description;
	public float stunTime;
	public string name;
	public string spriteName;
	public Dictionary<String, int> evoCosts;
	public float hpRegen;
	public string rarityId;
	public float characterCooldown;
	public float blockAmount;
	public float blockChance;
	public float dodgeChance;
	public float skillTimer;
	public float skillPower;
	public float criticalChance;
	public int assetBundleId;
	public int deckCost;
	public float attackDuration;
	public string skillId;
	public Hero HeroDataModel;

	/// <summary>
	/// HeroDataModel is stored before the id check, so a record with an empty Id leaves every other
	/// field at its default after the error is logged.
	/// </summary>
	public TowerEntityTemplate(Hero heroDefinition) {

		HeroDataModel = heroDefinition;
		Hero hdm = heroDefinition;

        if (string.IsNullOrEmpty(hdm.Id)) {
			Log.Error("TowerEntityTemplate: couldn't find id in <Hero>DataModel.");
			return;
		}

		this.assetName = hdm.AssetName;

		// An empty attack type is parsed as NONE, which is also the fallback value passed in.
		string attackTypeName = !string.IsNullOrEmpty(hdm.AttackType) ? hdm.AttackType.ToString() : "NONE";
		this.attackType = ParseUtils.ParseEnum<AttackAction.AttackType>(attackTypeName, AttackAction.AttackType.NONE, true);

		this.basePrice = hdm.BasePrice;
		this.entityRadius = hdm.EntityRadius;
		this.description = hdm.Description;
		this.id = hdm.Id;
		this.stunTime = hdm.StunTime;
		this.name = hdm.Name;
		this.spriteName = hdm.SpriteName;
		this.affinityId = hdm.AffinityId;
		// Keeps a reference to the record's evolution cost dictionary, so the dictionary is shared
		// with the Hero.
		this.evoCosts = hdm.EvoCost;
		this.hpRegen = hdm.HpRegen;
		this.rarityId = hdm.RarityId;
		this.characterCooldown = hdm.CharacterCooldown;
		this.criticalChance = hdm.CriticalChance;
		this.blockAmount = hdm.BlockAmount;
		this.blockChance = hdm.BlockChance;
		this.dodgeChance = hdm.DodgeChance;
		this.skillTimer  = hdm.SkillTimer;
		this.skillPower = hdm.SkillPower;
		this.deckCost = hdm.DeckCost;
		this.attackDuration = hdm.AttackDuration;
		this.skillId = hdm.SkillId;
		this.assetBundleId = hdm.AssetBundleId;
		this.particlesId = hdm.ParticlesId;
	}
}
