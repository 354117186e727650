/*
 * Describes one enemy's identity, asset references and combat numbers as a Thrift struct of
 * twenty-two optional fields. Every property setter sets the matching __isset flag. Read
 * dispatches on IDs 1 to 22, checking each field's type, and assigns through the setters. Write
 * sends each field in ID order only when its flag is set and, for strings, when its value is not
 * null. IDs 1 to 7 are strings, 8 to 13 are I32, and 14 to 22 travel as Double but are held as
 * float.
 */
using System;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

/// <summary>
/// Struct containing an enemy definition.
/// </summary>
[Serializable]
public class Enemy : Thrift.Protocol.TAbstractBase, Thrift.Protocol.TBase
{
  /// <summary>
  /// Backing fields start at null, 0 or 0f, and those defaults are what the getters return for any
  /// field a reader never received.
  /// </summary>
  private string _id;
  private string _assetName;
  private string _affinityId;
  private string _skillId;
  private string _particlesId;
  private string _attackType;
  private string _rangeType;
  private int _assetBundleId;
  private int _coinDrop;
  private int _hp;
  private int _xp;
  private int _damageToPrincess;
  private int _pathfinderMask;
  private float _entityRadius;
  private float _speed;
  private float _damage;
  private float _attackRate;
  private float _rangeSize;
  private float _scale;
  private float _attackDuration;
  private float _dodge;
  private float _block;

  /// <summary>
  /// There is one flag per field, and all are false on a new instance. Callers can clear a flag
  /// directly to stop Write from sending an assigned value, or read it to tell an absent hp from
  /// one explicitly set to 0.
  /// </summary>
  public Isset __isset;
  [Serializable]
  public struct Isset {
    public bool id;
    public bool assetName;
    public bool affinityId;
    public bool skillId;
    public bool particlesId;
    public bool attackType;
    public bool rangeType;
    public bool assetBundleId;
    public bool coinDrop;
    public bool hp;
    public bool xp;
    public bool damageToPrincess;
    public bool pathfinderMask;
    public bool entityRadius;
    public bool speed;
    public bool damage;
    public bool attackRate;
    public bool rangeSize;
    public bool scale;
    public bool attackDuration;
    public bool dodge;
    public bool block;
  }

  /// <summary>
  /// Leaves every flag false, so Write on a fresh Enemy sends only the stop marker.
  /// </summary>
  public Enemy() {
  }

  /// <summary>
  /// Every setter sets its flag even when the value equals the default, so Hp = 0 is still written.
  /// </summary>
  public string Id {
    get {
      return _id;
    }
    set {
      __isset.id = true;
      this._id = value;
    }
  }

  /// <summary>
  /// AssetName, like the other strings, is stored exactly as given, with no trimming or validation
  /// in this class.
  /// </summary>
  public string AssetName {
    get {
      return _assetName;
    }
    set {
      __isset.assetName = true;
      this._assetName = value;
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

  public string SkillId {
    get {
      return _skillId;
    }
    set {
      __isset.skillId = true;
      this._skillId = value;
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

  public string AttackType {
    get {
      return _attackType;
    }
    set {
      __isset.attackType = true;
      this._attackType = value;
    }
  }

  public string RangeType {
    get {
      return _rangeType;
    }
    set {
      __isset.rangeType = true;
      this._rangeType = value;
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

  public int CoinDrop {
    get {
      return _coinDrop;
    }
    set {
      __isset.coinDrop = true;
      this._coinDrop = value;
    }
  }

  public int Hp {
    get {
      return _hp;
    }
    set {
      __isset.hp = true;
      this._hp = value;
    }
  }

  public int Xp {
    get {
      return _xp;
    }
    set {
      __isset.xp = true;
      this._xp = value;
    }
  }

  public int DamageToPrincess {
    get {
      return _damageToPrincess;
    }
    set {
      __isset.damageToPrincess = true;
      this._damageToPrincess = value;
    }
  }

  public int PathfinderMask {
    get {
      return _pathfinderMask;
    }
    set {
      __isset.pathfinderMask = true;
      this._pathfinderMask = value;
    }
  }

  /// <summary>
  /// The float properties store single precision even though the wire carries Double; Read narrows
  /// the value and Write widens it.
  /// </summary>
  public float EntityRadius {
    get {
      return _entityRadius;
    }
    set {
      __isset.entityRadius = true;
      this._entityRadius = value;
    }
  }

  public float Speed {
    get {
      return _speed;
    }
    set {
      __isset.speed = true;
      this._speed = value;
    }
  }

  public float Damage {
    get {
      return _damage;
    }
    set {
      __isset.damage = true;
      this._damage = value;
    }
  }

  public float AttackRate {
    get {
      return _attackRate;
    }
    set {
      __isset.attackRate = true;
      this._attackRate = value;
    }
  }

  public float RangeSize {
    get {
      return _rangeSize;
    }
    set {
      __isset.rangeSize = true;
      this._rangeSize = value;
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

  public float Dodge {
    get {
      return _dodge;
    }
    set {
      __isset.dodge = true;
      this._dodge = value;
    }
  }

  public float Block {
    get {
      return _block;
    }
    set {
      __isset.block = true;
      this._block = value;
    }
  }


  /// <summary>
  /// Reads fields until Stop in whatever order they arrive. A repeated ID overwrites the earlier
  /// value, and IDs outside 1 to 22 are skipped by type, so a struct that carries extra fields
  /// still loads.
  /// </summary>
  public void Read (Thrift.Protocol.TProtocol iprot)
  {
      // ReadStructBegin must come before the first ReadFieldBegin. Its returned header is
      // discarded, so the struct name on the wire is never checked.
      iprot.ReadStructBegin();
      while (true)
      {
        // Each pass consumes exactly one field: its value is read or skipped before ReadFieldEnd,
        // which keeps the stream aligned for the next header.
        Thrift.Protocol.TField field = iprot.ReadFieldBegin();
        if (field.Type == Thrift.Protocol.TType.Stop) { 
          break;
        }
        // The switch uses field IDs, not names. Renaming a property leaves the wire format
        // unchanged, but renumbering a case breaks compatibility with existing data.
        switch (field.ID)
        {
          case 1:
            // A known ID with the wrong type is skipped, not converted, so the property and its
            // flag stay as they were. For example, id sent as I32 leaves Id null and __isset.id
            // false.
            if (field.Type == Thrift.Protocol.TType.String) {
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
              AffinityId = iprot.ReadString();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == Thrift.Protocol.TType.String) {
              SkillId = iprot.ReadString();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == Thrift.Protocol.TType.String) {
              ParticlesId = iprot.ReadString();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 6:
            if (field.Type == Thrift.Protocol.TType.String) {
              AttackType = iprot.ReadString();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 7:
            if (field.Type == Thrift.Protocol.TType.String) {
              RangeType = iprot.ReadString();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 8:
            // IDs 8 to 13 accept only I32, so an I64 value for hp is skipped rather than narrowed.
            if (field.Type == Thrift.Protocol.TType.I32) {
              AssetBundleId = iprot.ReadI32();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 9:
            if (field.Type == Thrift.Protocol.TType.I32) {
              CoinDrop = iprot.ReadI32();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 10:
            if (field.Type == Thrift.Protocol.TType.I32) {
              Hp = iprot.ReadI32();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 11:
            if (field.Type == Thrift.Protocol.TType.I32) {
              Xp = iprot.ReadI32();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 12:
            if (field.Type == Thrift.Protocol.TType.I32) {
              DamageToPrincess = iprot.ReadI32();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 13:
            if (field.Type == Thrift.Protocol.TType.I32) {
              PathfinderMask = iprot.ReadI32();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 14:
            // Doubles from the wire are narrowed to float. For example, 0.1 is stored as the
            // nearest float, 0.100000001490116..., and values beyond float range become infinity.
            if (field.Type == Thrift.Protocol.TType.Double) {
              EntityRadius = (float)iprot.ReadDouble();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 15:
            if (field.Type == Thrift.Protocol.TType.Double) {
              Speed = (float)iprot.ReadDouble();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 16:
            if (field.Type == Thrift.Protocol.TType.Double) {
              Damage = (float)iprot.ReadDouble();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 17:
            if (field.Type == Thrift.Protocol.TType.Double) {
              AttackRate = (float)iprot.ReadDouble();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 18:
            if (field.Type == Thrift.Protocol.TType.Double) {
              RangeSize = (float)iprot.ReadDouble();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 19:
            if (field.Type == Thrift.Protocol.TType.Double) {
              Scale = (float)iprot.ReadDouble();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 20:
            if (field.Type == Thrift.Protocol.TType.Double) {
              AttackDuration = (float)iprot.ReadDouble();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 21:
            if (field.Type == Thrift.Protocol.TType.Double) {
              Dodge = (float)iprot.ReadDouble();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 22:
            if (field.Type == Thrift.Protocol.TType.Double) {
              Block = (float)iprot.ReadDouble();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          // The default case covers ID 0, negative IDs and IDs above 22 alike. Skip walks nested
          // lists or structs fully, so the next header is read correctly.
          default: 
            Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      // ReadStructEnd follows the Stop field and closes the struct, so a caller reading an
      // enclosing struct or list resumes at the next item.
      iprot.ReadStructEnd();
  }

  /// <summary>
  /// Writes the set fields in ascending ID order with one reused TField. Its name, type and ID are
  /// all overwritten before each WriteFieldBegin, so nothing from the previous field carries over.
  /// </summary>
  public void Write(Thrift.Protocol.TProtocol oprot) {
    // The struct name is only header metadata for the protocol, and Read never checks it.
    Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("Enemy");
    oprot.WriteStructBegin(struc);
    Thrift.Protocol.TField field = new Thrift.Protocol.TField();
    // A string field needs both a set flag and a non-null value, so setting Id = null marks it set
    // but still leaves it out.
    if (Id != null && __isset.id) {
      field.Name = "id";
      field.Type = Thrift.Protocol.TType.String;
      field.ID = 1;
      oprot.WriteFieldBegin(field);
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
    if (AffinityId != null && __isset.affinityId) {
      field.Name = "affinityId";
      field.Type = Thrift.Protocol.TType.String;
      field.ID = 3;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(AffinityId);
      oprot.WriteFieldEnd();
    }
    if (SkillId != null && __isset.skillId) {
      field.Name = "skillId";
      field.Type = Thrift.Protocol.TType.String;
      field.ID = 4;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(SkillId);
      oprot.WriteFieldEnd();
    }
    if (ParticlesId != null && __isset.particlesId) {
      field.Name = "particlesId";
      field.Type = Thrift.Protocol.TType.String;
      field.ID = 5;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(ParticlesId);
      oprot.WriteFieldEnd();
    }
    if (AttackType != null && __isset.attackType) {
      field.Name = "attackType";
      field.Type = Thrift.Protocol.TType.String;
      field.ID = 6;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(AttackType);
      oprot.WriteFieldEnd();
    }
    if (RangeType != null && __isset.rangeType) {
      field.Name = "rangeType";
      field.Type = Thrift.Protocol.TType.String;
      field.ID = 7;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(RangeType);
      oprot.WriteFieldEnd();
    }
    // Numeric fields test only the flag, because int and float cannot be null. An unset hp is
    // absent on the wire, while Hp = 0 is sent as 0.
    if (__isset.assetBundleId) {
      field.Name = "assetBundleId";
      field.Type = Thrift.Protocol.TType.I32;
      field.ID = 8;
      oprot.WriteFieldBegin(field);
      oprot.WriteI32(AssetBundleId);
      oprot.WriteFieldEnd();
    }
    // The int path has no range check: any int, including a negative one, is written as it is.
    if (__isset.coinDrop) {
      field.Name = "coinDrop";
      field.Type = Thrift.Protocol.TType.I32;
      field.ID = 9;
      oprot.WriteFieldBegin(field);
      oprot.WriteI32(CoinDrop);
      oprot.WriteFieldEnd();
    }
    if (__isset.hp) {
      field.Name = "hp";
      field.Type = Thrift.Protocol.TType.I32;
      field.ID = 10;
      oprot.WriteFieldBegin(field);
      oprot.WriteI32(Hp);
      oprot.WriteFieldEnd();
    }
    if (__isset.xp) {
      field.Name = "xp";
      field.Type = Thrift.Protocol.TType.I32;
      field.ID = 11;
      oprot.WriteFieldBegin(field);
      oprot.WriteI32(Xp);
      oprot.WriteFieldEnd();
    }
    if (__isset.damageToPrincess) {
      field.Name = "damageToPrincess";
      field.Type = Thrift.Protocol.TType.I32;
      field.ID = 12;
      oprot.WriteFieldBegin(field);
      oprot.WriteI32(DamageToPrincess);
      oprot.WriteFieldEnd();
    }
    if (__isset.pathfinderMask) {
      field.Name = "pathfinderMask";
      field.Type = Thrift.Protocol.TType.I32;
      field.ID = 13;
      oprot.WriteFieldBegin(field);
      oprot.WriteI32(PathfinderMask);
      oprot.WriteFieldEnd();
    }
    // The float is widened to double for the wire. Widening is exact, so a value read back through
    // Read returns the same float.
    if (__isset.entityRadius) {
      field.Name = "entityRadius";
      field.Type = Thrift.Protocol.TType.Double;
      field.ID = 14;
      oprot.WriteFieldBegin(field);
      oprot.WriteDouble(EntityRadius);
      oprot.WriteFieldEnd();
    }
    if (__isset.speed) {
      field.Name = "speed";
      field.Type = Thrift.Protocol.TType.Double;
      field.ID = 15;
      oprot.WriteFieldBegin(field);
      oprot.WriteDouble(Speed);
      oprot.WriteFieldEnd();
    }
    if (__isset.damage) {
      field.Name = "damage";
      field.Type = Thrift.Protocol.TType.Double;
      field.ID = 16;
      oprot.WriteFieldBegin(field);
      oprot.WriteDouble(Damage);
      oprot.WriteFieldEnd();
    }
    if (__isset.attackRate) {
      field.Name = "attackRate";
      field.Type = Thrift.Protocol.TType.Double;
      field.ID = 17;
      oprot.WriteFieldBegin(field);
      oprot.WriteDouble(AttackRate);
      oprot.WriteFieldEnd();
    }
    if (__isset.rangeSize) {
      field.Name = "rangeSize";
      field.Type = Thrift.Protocol.TType.Double;
      field.ID = 18;
      oprot.WriteFieldBegin(field);
      oprot.WriteDouble(RangeSize);
      oprot.WriteFieldEnd();
    }
    // Scale, like every Double field, goes out as the widened float, so a value set to 1.1f is
    // written as 1.10000002384185791 rather than 1.1.
    if (__isset.scale) {
      field.Name = "scale";
      field.Type = Thrift.Protocol.TType.Double;
      field.ID = 19;
      oprot.WriteFieldBegin(field);
      oprot.WriteDouble(Scale);
      oprot.WriteFieldEnd();
    }
    if (__isset.attackDuration) {
      field.Name = "attackDuration";
      field.Type = Thrift.Protocol.TType.Double;
      field.ID = 20;
      oprot.WriteFieldBegin(field);
      oprot.WriteDouble(AttackDuration);
      oprot.WriteFieldEnd();
    }
    if (__isset.dodge) {
      field.Name = "dodge";
      field.Type = Thrift.Protocol.TType.Double;
      field.ID = 21;
      oprot.WriteFieldBegin(field);
      oprot.WriteDouble(Dodge);
      oprot.WriteFieldEnd();
    }
    // Block is the last field, with ID 22. A new field needs a new ID here, a matching case in
    // Read and a flag in Isset, or it will be written but not read back.
    if (__isset.block) {
      field.Name = "block";
      field.Type = Thrift.Protocol.TType.Double;
      field.ID = 22;
      oprot.WriteFieldBegin(field);
      oprot.WriteDouble(Block);
      oprot.WriteFieldEnd();
    }
    // The stop marker is written even when no field is set, so an empty Enemy is still a valid
    // struct that Read can consume.
    oprot.WriteFieldStop();
    oprot.WriteStructEnd();
  }

  /// <summary>
  /// Builds a one-line dump of all twenty-two properties in declaration order, whether set or not,
  /// so absent fields show as empty text or 0.
  /// </summary>
  public override string ToString() {
    StringBuilder __sb = new StringBuilder("Enemy(");
    __sb.Append("Id: ");
    // A null string appends nothing, leaving Id: ,AssetName: with no placeholder.
    __sb.Append(Id);
    __sb.Append(",AssetName: ");
    __sb.Append(AssetName);
    __sb.Append(",AffinityId: ");
    __sb.Append(AffinityId);
    __sb.Append(",SkillId: ");
    __sb.Append(SkillId);
    __sb.Append(",ParticlesId: ");
    __sb.Append(ParticlesId);
    __sb.Append(",AttackType: ");
    __sb.Append(AttackType);
    __sb.Append(",RangeType: ");
    __sb.Append(RangeType);
    __sb.Append(",AssetBundleId: ");
    // Ints append in plain decimal. A never-set AssetBundleId prints 0, and without checking
    // __isset it looks the same as an explicit 0.
    __sb.Append(AssetBundleId);
    __sb.Append(",CoinDrop: ");
    __sb.Append(CoinDrop);
    __sb.Append(",Hp: ");
    __sb.Append(Hp);
    __sb.Append(",Xp: ");
    __sb.Append(Xp);
    __sb.Append(",DamageToPrincess: ");
    __sb.Append(DamageToPrincess);
    __sb.Append(",PathfinderMask: ");
    __sb.Append(PathfinderMask);
    __sb.Append(",EntityRadius: ");
    // Floats are formatted with the current culture, so the decimal separator can differ between
    // machines, for example 1.5 or 1,5.
    __sb.Append(EntityRadius);
    __sb.Append(",Speed: ");
    __sb.Append(Speed);
    __sb.Append(",Damage: ");
    __sb.Append(Damage);
    __sb.Append(",AttackRate: ");
    __sb.Append(AttackRate);
    __sb.Append(",RangeSize: ");
    __sb.Append(RangeSize);
    __sb.Append(",Scale: ");
    __sb.Append(Scale);
    __sb.Append(",AttackDuration: ");
    __sb.Append(AttackDuration);
    __sb.Append(",Dodge: ");
    __sb.Append(Dodge);
    __sb.Append(",Block: ");
    // The closing parenthesis follows Block with no trailing comma. The text is meant for logs and
    // cannot be parsed back into an Enemy.
    __sb.Append(Block);
    __sb.Append(")");
    return __sb.ToString();
  }

}
