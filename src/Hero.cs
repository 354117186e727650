/*
 * Holds one hero template and converts it to and from a Thrift protocol: ten strings, twelve float
 * stats, five integers and a map from strings to integers. Read loops over the stream's fields
 * until the stop marker, dispatches on the field ID and assigns through the property setters,
 * which raise the matching __isset flag. Write walks IDs 1 to 28 in order and emits only flagged
 * fields; strings and the map must also be non-null. Floats travel as doubles on the wire. Fields
 * absent from a stream keep whatever value the instance already held.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

/// <summary>
/// Struct containing a hero template definition.
/// </summary>
[Serializable]
public class Hero : Thrift.Protocol.TAbstractBase, Thrift.Protocol.TBase
{
  /// <summary>
  /// These string fields are IDs 1 to 10. They stay null until assigned, and a null one is never
  /// written even when flagged.
  /// </summary>
  private string _id;
  private string _assetName;
  private string _skillId;
  private string _rarityId;
  private string _attackType;
  private string _affinityId;
  private string _description;
  private string _name;
  private string _spriteName;
  private string _particlesId;
  /// <summary>
  /// These float stats are IDs 11 to 22. They default to 0 and are written whenever flagged, so an
  /// unset value and a sent 0 differ only in __isset.
  /// </summary>
  private float _entityRadius;
  private float _scale;
  private float _attackDuration;
  private float _stunTime;
  private float _hpRegen;
  private float _characterCooldown;
  private float _criticalChance;
  private float _blockAmount;
  private float _blockChance;
  private float _dodgeChance;
  private float _skillTimer;
  private float _skillPower;
  /// <summary>
  /// These integer fields are IDs 23 to 27 and follow the same rule as the floats: they are 0 by
  /// default and written only when flagged.
  /// </summary>
  private int _hp;
  private int _roleId;
  private int _basePrice;
  private int _deckCost;
  private int _assetBundleId;
  /// <summary>
  /// This is field 28. Read builds a new dictionary each time the field appears in a stream.
  /// </summary>
  private Dictionary<string, int> _evoCost;

  /// <summary>
  /// Holds one presence flag per field, named after its backing field. Every setter raises its
  /// flag, including when it assigns null or 0. No shown code lowers a flag, so once set it stays
  /// set for the life of the instance.
  /// </summary>
  public Isset __isset;
  [Serializable]
  public struct Isset {
    public bool id;
    public bool assetName;
    public bool skillId;
    public bool rarityId;
    public bool attackType;
    public bool affinityId;
    public bool description;
    public bool name;
    public bool spriteName;
    public bool particlesId;
    public bool entityRadius;
    public bool scale;
    public bool attackDuration;
    public bool stunTime;
    public bool hpRegen;
    public bool characterCooldown;
    public bool criticalChance;
    public bool blockAmount;
    public bool blockChance;
    public bool dodgeChance;
    public bool skillTimer;
    public bool skillPower;
    public bool hp;
    public bool roleId;
    public bool basePrice;
    public bool deckCost;
    public bool assetBundleId;
    public bool evoCost;
  }

  /// <summary>
  /// All fields start unset, so writing a new Hero produces a struct holding only the stop marker.
  /// </summary>
  public Hero() {
  }

  public string Id {
    get {
      return _id;
    }
    set {
      // Assigning null here leaves the flag raised, but Id is still left out of Write because of
      // its null check.
      __isset.id = true;
      this._id = value;
    }
  }

  public string AssetName {
    get {
      return _assetName;
    }
    set {
      __isset.assetName = true;
      this._assetName = value;
    }
  }

  public string SkillId {
    get {
      return _skillId;
    }
    set {
      __isset.skillId = true;
      this._skillId = value;
    }
  }

  public string RarityId {
    get {
      return _rarityId;
    }
    set {
      __isset.rarityId = true;
      this._rarityId = value;
    }
  }

  public string AttackType {
    get {
      return _attackType;
    }
    set {
      __isset.attackType = true;
      this._attackType = value;
    }
  }

  public string AffinityId {
    get {
      return _affinityId;
    }
    set {
      __isset.affinityId = true;
      this._affinityId = value;
    }
  }

  public string Description {
    get {
      return _description;
    }
    set {
      __isset.description = true;
      this._description = value;
    }
  }

  public string Name {
    get {
      return _name;
    }
    set {
      __isset.name = true;
      this._name = value;
    }
  }

  public string SpriteName {
    get {
      return _spriteName;
    }
    set {
      __isset.spriteName = true;
      this._spriteName = value;
    }
  }

  public string ParticlesId {
    get {
      return _particlesId;
    }
    set {
      __isset.particlesId = true;
      this._particlesId = value;
    }
  }

  public float EntityRadius {
    get {
      return _entityRadius;
    }
    set {
      // Once set, even to 0, a float stat is emitted by Write as a double from then on.
      __isset.entityRadius = true;
      this._entityRadius = value;
    }
  }

  public float Scale {
    get {
      return _scale;
    }
    set {
      __isset.scale = true;
      this._scale = value;
    }
  }

  public float AttackDuration {
    get {
      return _attackDuration;
    }
    set {
      __isset.attackDuration = true;
      this._attackDuration = value;
    }
  }

  public float StunTime {
    get {
      return _stunTime;
    }
    set {
      __isset.stunTime = true;
      this._stunTime = value;
    }
  }

  public float HpRegen {
    get {
      return _hpRegen;
    }
    set {
      __isset.hpRegen = true;
      this._hpRegen = value;
    }
  }

  public float CharacterCooldown {
    get {
      return _characterCooldown;
    }
    set {
      __isset.characterCooldown = true;
      this._characterCooldown = value;
    }
  }

  public float CriticalChance {
    get {
      return _criticalChance;
    }
    set {
      // The chance and amount setters accept any float; no range is enforced when storing.
      __isset.criticalChance = true;
      this._criticalChance = value;
    }
  }

  public float BlockAmount {
    get {
      return _blockAmount;
    }
    set {
      __isset.blockAmount = true;
      this._blockAmount = value;
    }
  }

  public float BlockChance {
    get {
      return _blockChance;
    }
    set {
      __isset.blockChance = true;
      this._blockChance = value;
    }
  }

  public float DodgeChance {
    get {
      return _dodgeChance;
    }
    set {
      __isset.dodgeChance = true;
      this._dodgeChance = value;
    }
  }

  public float SkillTimer {
    get {
      return _skillTimer;
    }
    set {
      __isset.skillTimer = true;
      this._skillTimer = value;
    }
  }

  public float SkillPower {
    get {
      return _skillPower;
    }
    set {
      __isset.skillPower = true;
      this._skillPower = value;
    }
  }

  public int Hp {
    get {
      return _hp;
    }
    set {
      // Once Hp is flagged, Write sends it even when it is 0.
      __isset.hp = true;
      this._hp = value;
    }
  }

  public int RoleId {
    get {
      return _roleId;
    }
    set {
      __isset.roleId = true;
      this._roleId = value;
    }
  }

  public int BasePrice {
    get {
      return _basePrice;
    }
    set {
      __isset.basePrice = true;
      this._basePrice = value;
    }
  }

  public int DeckCost {
    get {
      return _deckCost;
    }
    set {
      __isset.deckCost = true;
      this._deckCost = value;
    }
  }

  public int AssetBundleId {
    get {
      return _assetBundleId;
    }
    set {
      __isset.assetBundleId = true;
      this._assetBundleId = value;
    }
  }

  /// <summary>
  /// The getter returns the stored reference, which is null until assigned or read.
  /// </summary>
  public Dictionary<string, int> EvoCost {
    get {
      return _evoCost;
    }
    set {
      // The dictionary is kept by reference, so later changes made by the caller show up in the
      // next Write.
      __isset.evoCost = true;
      this._evoCost = value;
    }
  }


  public void Read (Thrift.Protocol.TProtocol iprot)
  {
      // Struct framing opens before the loop and closes after it, and each field read is bracketed
      // by ReadFieldBegin and ReadFieldEnd. These calls must stay paired in this order, or the
      // protocol loses its place in the stream.
      iprot.ReadStructBegin();
      while (true)
      {
        Thrift.Protocol.TField field = iprot.ReadFieldBegin();
        // The stop marker is the only way out of the loop.
        if (field.Type == Thrift.Protocol.TType.Stop) { 
          break;
        }
        // Each case checks the wire type before reading. On a mismatch, TProtocolUtil.Skip
        // consumes the value so the stream stays aligned, and the property keeps its old value.
        switch (field.ID)
        {
          case 1:
            if (field.Type == Thrift.Protocol.TType.String) {
              // If an ID appears more than once, the later value overwrites the earlier one.
              Id = iprot.ReadString();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == Thrift.Protocol.TType.String) {
              AssetName = iprot.ReadString();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == Thrift.Protocol.TType.String) {
              SkillId = iprot.ReadString();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == Thrift.Protocol.TType.String) {
              RarityId = iprot.ReadString();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == Thrift.Protocol.TType.String) {
              AttackType = iprot.ReadString();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 6:
            if (field.Type == Thrift.Protocol.TType.String) {
              AffinityId = iprot.ReadString();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 7:
            if (field.Type == Thrift.Protocol.TType.String) {
              // Description is read like any other string field, with no length or content check
              // here.
              Description = iprot.ReadString();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 8:
            if (field.Type == Thrift.Protocol.TType.String) {
              Name = iprot.ReadString();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 9:
            if (field.Type == Thrift.Protocol.TType.String) {
              SpriteName = iprot.ReadString();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 10:
            if (field.Type == Thrift.Protocol.TType.String) {
              ParticlesId = iprot.ReadString();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 11:
            // Fields 11 to 22 arrive as 8-byte doubles and are narrowed to float. Most values
            // round to the nearest float, so 0.3 becomes about 0.300000012, and a double beyond
            // float range becomes infinity.
            if (field.Type == Thrift.Protocol.TType.Double) {
              EntityRadius = (float)iprot.ReadDouble();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 12:
            if (field.Type == Thrift.Protocol.TType.Double) {
              Scale = (float)iprot.ReadDouble();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 13:
            if (field.Type == Thrift.Protocol.TType.Double) {
              AttackDuration = (float)iprot.ReadDouble();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 14:
            if (field.Type == Thrift.Protocol.TType.Double) {
              StunTime = (float)iprot.ReadDouble();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 15:
            if (field.Type == Thrift.Protocol.TType.Double) {
              HpRegen = (float)iprot.ReadDouble();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 16:
            if (field.Type == Thrift.Protocol.TType.Double) {
              CharacterCooldown = (float)iprot.ReadDouble();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 17:
            if (field.Type == Thrift.Protocol.TType.Double) {
              CriticalChance = (float)iprot.ReadDouble();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 18:
            if (field.Type == Thrift.Protocol.TType.Double) {
              BlockAmount = (float)iprot.ReadDouble();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 19:
            if (field.Type == Thrift.Protocol.TType.Double) {
              BlockChance = (float)iprot.ReadDouble();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 20:
            if (field.Type == Thrift.Protocol.TType.Double) {
              DodgeChance = (float)iprot.ReadDouble();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 21:
            if (field.Type == Thrift.Protocol.TType.Double) {
              SkillTimer = (float)iprot.ReadDouble();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 22:
            if (field.Type == Thrift.Protocol.TType.Double) {
              SkillPower = (float)iprot.ReadDouble();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 23:
            // Fields 23 to 27 must arrive as I32. An I64 with the same ID is skipped, not
            // converted.
            if (field.Type == Thrift.Protocol.TType.I32) {
              Hp = iprot.ReadI32();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 24:
            if (field.Type == Thrift.Protocol.TType.I32) {
              // RoleId is stored as the raw integer, with no range check on read.
              RoleId = iprot.ReadI32();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 25:
            if (field.Type == Thrift.Protocol.TType.I32) {
              BasePrice = iprot.ReadI32();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 26:
            if (field.Type == Thrift.Protocol.TType.I32) {
              DeckCost = iprot.ReadI32();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 27:
            if (field.Type == Thrift.Protocol.TType.I32) {
              AssetBundleId = iprot.ReadI32();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 28:
            if (field.Type == Thrift.Protocol.TType.Map) {
              {
                // A fresh dictionary replaces any existing EvoCost even when the incoming map has
                // zero entries. An empty map on the wire therefore yields an empty, flagged
                // dictionary rather than null.
                EvoCost = new Dictionary<string, int>();
                Thrift.Protocol.TMap _map1 = iprot.ReadMapBegin();
                // The loop count comes from the map header. Each entry is a string key followed by
                // an I32 value, read in that order.
                for( int _i2 = 0; _i2 < _map1.Count; ++_i2)
                {
                  string _key3;
                  int _val4;
                  _key3 = iprot.ReadString();
                  _val4 = iprot.ReadI32();
                  // The indexer lets a duplicate key overwrite, so a map sending key a with 1 and
                  // then a with 2 ends as one entry, a = 2.
                  EvoCost[_key3] = _val4;
                }
                iprot.ReadMapEnd();
              }
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          default: 
            // Unknown IDs are skipped whatever their type, so extra fields do not fail the read.
            Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      // This line is reached only after the stop marker. If a read call throws earlier, the
      // instance keeps the fields already assigned before the failure.
      iprot.ReadStructEnd();
  }

  public void Write(Thrift.Protocol.TProtocol oprot) {
    // The struct name is passed to the protocol, but the reading side dispatches only on field IDs
    // and types.
    Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("Hero");
    oprot.WriteStructBegin(struc);
    // One TField object is reused for every field. Each block below overwrites its name, type and
    // ID before WriteFieldBegin, so any new block must set all three.
    Thrift.Protocol.TField field = new Thrift.Protocol.TField();
    // A string needs both a raised flag and a non-null value; either one alone leaves the field
    // out.
    if (Id != null && __isset.id) {
      field.Name = "id";
      field.Type = Thrift.Protocol.TType.String;
      field.ID = 1;
      oprot.WriteFieldBegin(field);
      // Blocks run in ID order, but Read accepts fields in any order, so this order is not
      // required by the reader.
      oprot.WriteString(Id);
      oprot.WriteFieldEnd();
    }
    if (AssetName != null && __isset.assetName) {
      field.Name = "assetName";
      field.Type = Thrift.Protocol.TType.String;
      field.ID = 2;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(AssetName);
      oprot.WriteFieldEnd();
    }
    if (SkillId != null && __isset.skillId) {
      field.Name = "skillId";
      field.Type = Thrift.Protocol.TType.String;
      field.ID = 3;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(SkillId);
      oprot.WriteFieldEnd();
    }
    if (RarityId != null && __isset.rarityId) {
      field.Name = "rarityId";
      field.Type = Thrift.Protocol.TType.String;
      field.ID = 4;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(RarityId);
      oprot.WriteFieldEnd();
    }
    if (AttackType != null && __isset.attackType) {
      field.Name = "attackType";
      field.Type = Thrift.Protocol.TType.String;
      field.ID = 5;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(AttackType);
      oprot.WriteFieldEnd();
    }
    if (AffinityId != null && __isset.affinityId) {
      field.Name = "affinityId";
      field.Type = Thrift.Protocol.TType.String;
      field.ID = 6;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(AffinityId);
      oprot.WriteFieldEnd();
    }
    if (Description != null && __isset.description) {
      field.Name = "description";
      field.Type = Thrift.Protocol.TType.String;
      field.ID = 7;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(Description);
      oprot.WriteFieldEnd();
    }
    if (Name != null && __isset.name) {
      field.Name = "name";
      field.Type = Thrift.Protocol.TType.String;
      field.ID = 8;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(Name);
      oprot.WriteFieldEnd();
    }
    if (SpriteName != null && __isset.spriteName) {
      field.Name = "spriteName";
      field.Type = Thrift.Protocol.TType.String;
      field.ID = 9;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(SpriteName);
      oprot.WriteFieldEnd();
    }
    if (ParticlesId != null && __isset.particlesId) {
      field.Name = "particlesId";
      field.Type = Thrift.Protocol.TType.String;
      field.ID = 10;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(ParticlesId);
      oprot.WriteFieldEnd();
    }
    // Floats have no null state, so only the flag decides. The float widens to double, so a float
    // of 0.1 goes out as roughly 0.1000000015.
    if (__isset.entityRadius) {
      field.Name = "entityRadius";
      field.Type = Thrift.Protocol.TType.Double;
      field.ID = 11;
      oprot.WriteFieldBegin(field);
      oprot.WriteDouble(EntityRadius);
      oprot.WriteFieldEnd();
    }
    if (__isset.scale) {
      field.Name = "scale";
      field.Type = Thrift.Protocol.TType.Double;
      field.ID = 12;
      oprot.WriteFieldBegin(field);
      oprot.WriteDouble(Scale);
      oprot.WriteFieldEnd();
    }
    if (__isset.attackDuration) {
      field.Name = "attackDuration";
      field.Type = Thrift.Protocol.TType.Double;
      field.ID = 13;
      oprot.WriteFieldBegin(field);
      oprot.WriteDouble(AttackDuration);
      oprot.WriteFieldEnd();
    }
    if (__isset.stunTime) {
      field.Name = "stunTime";
      field.Type = Thrift.Protocol.TType.Double;
      field.ID = 14;
      oprot.WriteFieldBegin(field);
      oprot.WriteDouble(StunTime);
      oprot.WriteFieldEnd();
    }
    if (__isset.hpRegen) {
      field.Name = "hpRegen";
      field.Type = Thrift.Protocol.TType.Double;
      field.ID = 15;
      oprot.WriteFieldBegin(field);
      oprot.WriteDouble(HpRegen);
      oprot.WriteFieldEnd();
    }
    if (__isset.characterCooldown) {
      field.Name = "characterCooldown";
      field.Type = Thrift.Protocol.TType.Double;
      field.ID = 16;
      oprot.WriteFieldBegin(field);
      oprot.WriteDouble(CharacterCooldown);
      oprot.WriteFieldEnd();
    }
    if (__isset.criticalChance) {
      field.Name = "criticalChance";
      field.Type = Thrift.Protocol.TType.Double;
      field.ID = 17;
      oprot.WriteFieldBegin(field);
      oprot.WriteDouble(CriticalChance);
      oprot.WriteFieldEnd();
    }
    if (__isset.blockAmount) {
      field.Name = "blockAmount";
      field.Type = Thrift.Protocol.TType.Double;
      field.ID = 18;
      oprot.WriteFieldBegin(field);
      oprot.WriteDouble(BlockAmount);
      oprot.WriteFieldEnd();
    }
    if (__isset.blockChance) {
      field.Name = "blockChance";
      field.Type = Thrift.Protocol.TType.Double;
      field.ID = 19;
      oprot.WriteFieldBegin(field);
      oprot.WriteDouble(BlockChance);
      oprot.WriteFieldEnd();
    }
    if (__isset.dodgeChance) {
      field.Name = "dodgeChance";
      field.Type = Thrift.Protocol.TType.Double;
      field.ID = 20;
      oprot.WriteFieldBegin(field);
      oprot.WriteDouble(DodgeChance);
      oprot.WriteFieldEnd();
    }
    if (__isset.skillTimer) {
      field.Name = "skillTimer";
      field.Type = Thrift.Protocol.TType.Double;
      field.ID = 21;
      oprot.WriteFieldBegin(field);
      oprot.WriteDouble(SkillTimer);
      oprot.WriteFieldEnd();
    }
    if (__isset.skillPower) {
      field.Name = "skillPower";
      field.Type = Thrift.Protocol.TType.Double;
      field.ID = 22;
      oprot.WriteFieldBegin(field);
      oprot.WriteDouble(SkillPower);
      oprot.WriteFieldEnd();
    }
    // Integers are written as I32 whenever flagged, including 0 and negative values.
    if (__isset.hp) {
      field.Name = "hp";
      field.Type = Thrift.Protocol.TType.I32;
      field.ID = 23;
      oprot.WriteFieldBegin(field);
      oprot.WriteI32(Hp);
      oprot.WriteFieldEnd();
    }
    if (__isset.roleId) {
      field.Name = "roleId";
      field.Type = Thrift.Protocol.TType.I32;
      field.ID = 24;
      oprot.WriteFieldBegin(field);
      oprot.WriteI32(RoleId);
      oprot.WriteFieldEnd();
    }
    if (__isset.basePrice) {
      field.Name = "basePrice";
      field.Type = Thrift.Protocol.TType.I32;
      field.ID = 25;
      oprot.WriteFieldBegin(field);
      oprot.WriteI32(BasePrice);
      oprot.WriteFieldEnd();
    }
    if (__isset.deckCost) {
      field.Name = "deckCost";
      field.Type = Thrift.Protocol.TType.I32;
      field.ID = 26;
      oprot.WriteFieldBegin(field);
      oprot.WriteI32(DeckCost);
      oprot.WriteFieldEnd();
    }
    if (__isset.assetBundleId) {
      field.Name = "assetBundleId";
      field.Type = Thrift.Protocol.TType.I32;
      field.ID = 27;
      oprot.WriteFieldBegin(field);
      oprot.WriteI32(AssetBundleId);
      oprot.WriteFieldEnd();
    }
    // The map is written only when flagged and non-null. An empty dictionary still writes a header
    // with count 0.
    if (EvoCost != null && __isset.evoCost) {
      field.Name = "evoCost";
      field.Type = Thrift.Protocol.TType.Map;
      field.ID = 28;
      oprot.WriteFieldBegin(field);
      {
        // The header fixes the entry count before the loop, so the dictionary must not change
        // during writing; a change mid-loop makes the enumerator throw.
        oprot.WriteMapBegin(new Thrift.Protocol.TMap(Thrift.Protocol.TType.String, Thrift.Protocol.TType.I32, EvoCost.Count));
        // Entries go out in the dictionary's enumeration order, which means nothing on the wire
        // because Read rebuilds the map by key.
        foreach (string _iter5 in EvoCost.Keys)
        {
          oprot.WriteString(_iter5);
          // Each value is fetched again by key rather than taken from the enumeration.
          oprot.WriteI32(EvoCost[_iter5]);
        }
        oprot.WriteMapEnd();
      }
      oprot.WriteFieldEnd();
    }
    // The stop marker is always written, even when no fields are, and it is what ends the reader's
    // loop.
    oprot.WriteFieldStop();
    oprot.WriteStructEnd();
  }

  public override string ToString() {
    // Every field is listed whether flagged or not. Unset strings append nothing, unset numbers
    // print 0, and EvoCost prints its type name rather than its entries.
    StringBuilder __sb = new StringBuilder("Hero(");
    __sb.Append("Id: ");
    __sb.Append(Id);
    __sb.Append(",AssetName: ");
    __sb.Append(AssetName);
    __sb.Append(",SkillId: ");
    __sb.Append(SkillId);
    __sb.Append(",RarityId: ");
    __sb.Append(RarityId);
    __sb.Append(",AttackType: ");
    __sb.Append(AttackType);
    __sb.Append(",AffinityId: ");
    __sb.Append(AffinityId);
    __sb.Append(",Description: ");
    __sb.Append(Description);
    __sb.Append(",Name: ");
    __sb.Append(Name);
    __sb.Append(",SpriteName: ");
    __sb.Append(SpriteName);
    __sb.Append(",ParticlesId: ");
    __sb.Append(ParticlesId);
    __sb.Append(",EntityRadius: ");
    // Floats are formatted with the current culture, so 1.5 may appear as 1,5.
    __sb.Append(EntityRadius);
    __sb.Append(",Scale: ");
    __sb.Append(Scale);
    __sb.Append(",AttackDuration: ");
    __sb.Append(AttackDuration);
    __sb.Append(",StunTime: ");
    __sb.Append(StunTime);
    __sb.Append(",HpRegen: ");
    __sb.Append(HpRegen);
    __sb.Append(",CharacterCooldown: ");
    __sb.Append(CharacterCooldown);
    __sb.Append(",CriticalChance: ");
    __sb.Append(CriticalChance);
    __sb.Append(",BlockAmount: ");
    __sb.Append(BlockAmount);
    __sb.Append(",BlockChance: ");
    __sb.Append(BlockChance);
    __sb.Append(",DodgeChance: ");
    __sb.Append(DodgeChance);
    __sb.Append(",SkillTimer: ");
    __sb.Append(SkillTimer);
    __sb.Append(",SkillPower: ");
    __sb.Append(SkillPower);
    __sb.Append(",Hp: ");
    __sb.Append(Hp);
    __sb.Append(",RoleId: ");
    __sb.Append(RoleId);
    __sb.Append(",BasePrice: ");
    __sb.Append(BasePrice);
    __sb.Append(",DeckCost: ");
    __sb.Append(DeckCost);
    __sb.Append(",AssetBundleId: ");
    __sb.Append(AssetBundleId);
    __sb.Append(",EvoCost: ");
    __sb.Append(EvoCost);
    __sb.Append(")");
    return __sb.ToString();
  }

}
