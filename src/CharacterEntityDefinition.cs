/*
 * Reads a character's combat stats from JSON. Each numeric key that is missing defaults to 0, and
 * a missing attackType defaults to NONE. Dodge and block are read from top-level keys into a
 * ChancesDefinition. The skill, affinity, template and proc values are virtual hooks; the skill
 * data itself is looked up lazily in DataModel.current.
 */
using System;
using LitJson;
using MiniJSON;

public class CharacterEntityDefinition : EntityDefinition {

	public float attackDamage;
	public virtual float attackDuration { get; set; }
    public float attackSpeed;
    public float criticalDamage;
    public virtual float criticalHitChance { get; set; }

    public int damageType;
    public int hp;
    public float range;
    private AttackAction.AttackType _attackType;
    public virtual AttackAction.AttackType attackType {
        get {
            return _attackType;
        }
    }
    public ChancesDefinition chances;
    
    public CharacterEntityDefinition () : base () {
    }

    public CharacterEntityDefinition(JsonData definition) : base (definition) {
        // Each Contains check keeps absent keys from throwing and stores 0 instead.
        // CharacterEntity then derives stats such as attackDamage and hp from these zeros.
        this.damageType = definition.Contains("damageType") ? definition["damageType"].GetInt() : 0;
        
        this.attackDamage = definition.Contains("attackDamage") ? definition["attackDamage"].GetFloat() : 0;
        this.attackSpeed = definition.Contains("attackSpeed") ? definition["attackSpeed"].GetFloat() : 0;
        this.criticalDamage = definition.Contains("criticalDamage") ? definition["criticalDamage"].GetFloat() : 0;
        this.criticalHitChance = definition.Contains("criticalHitChance") ? definition["criticalHitChance"].GetFloat() : 0;
        this.hp = definition.Contains("hp") ? definition["hp"].GetInt() : 0;
        
        this.range = definition.Contains("range") ? definition["range"].GetFloat() : 0;
        if (definition.Contains("attackType"))
        {
            string attackType = definition["attackType"].GetString();
            // ParseUtils.ParseEnum is called with NONE as the fallback value.
            this._attackType = ParseUtils.ParseEnum<AttackAction.AttackType>(attackType, AttackAction.AttackType.NONE, true);
        }
        else
        {
            this._attackType = AttackAction.AttackType.NONE;
        }

        this.chances = new ChancesDefinition();
        this.chances.dodge = definition.Contains("dodge") ? definition["dodge"].GetFloat() : 0;
        this.chances.block = definition.Contains("block") ? definition["block"].GetFloat() : 0;

    }

    protected string _affinityId;

    public virtual bool isHero () {
		return false;
	}
    
    public virtual string affinityId {
        get {
            return _affinityId;
        }
        set {
            _affinityId = value;
        }
    }
    
    protected string _skillId;
    public virtual string skillId {
        get {
            // The base returns null, so the base skillDataModel is always null.
            return null;
        }
    }
    private SkillDataModel _skillDataModel = null;

    public SkillDataModel skillDataModel {
        get {
            if(this.skillId == null) return null;
            // A skill id that is not in DataModel.current.Skills leaves the cache empty; it is
            // looked up again on the next access.
            if(_skillDataModel == null && DataModel.current.Skills.ContainsKey(this.skillId)) {
                _skillDataModel = DataModel.current.Skills[this.skillId];
            }
            return _skillDataModel;
        }
    }

    public virtual string templateId {
        // Defaults to the definition's own id.
        get { return id; }
    }

    public virtual string getPrimaryStat
    {
        get
        {
            return null;
        }
    }

    public virtual float abilityProcChance
    {
        get
        {
            return 0;
        }
    }
}
