/*
 * Describes a spell through five strings, seven float amounts, a draggable flag and an enum damage
 * type, and moves it to and from a Thrift protocol. Every property setter raises its own __isset
 * flag. Read decodes fields 1 to 14 through those setters, and Write walks the same IDs in order.
 * Write emits a field only when its flag is raised and, for strings, only when the value is
 * non-null. Floats are stored as float but carried as doubles, so each read narrows and each write
 * widens.
 */
using System;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

/// <summary>
/// Struct containing a spell definition.
/// </summary>
[Serializable]
public class Spell : Thrift.Protocol.TAbstractBase, Thrift.Protocol.TBase
{
  private string _type;
  private string _asset2d;
  private string _prefabName;
  private string _audioClipName;
  private string _itemPackId;
  /// <summary>
  /// The float fields from here through _frenzyHealingPercentage travel as Thrift doubles under IDs
  /// 6 to 12.
  /// </summary>
  private float _cooldown;
  private float _duration;
  private float _radius;
  private float _damageAmount;
  private float _detectionRadius;
  private float _activationTime;
  private float _frenzyHealingPercentage;
  /// <summary>
  /// Until set, these hold false and the enum's zero value, and their flags stay false, so Write
  /// omits them.
  /// </summary>
  private bool _isDraggable;
  private SpellAmountDataModelType _damageType;

  /// <summary>
  /// Write consults these flags, not the values. A field set to 0 or false is still written, while
  /// one never assigned is omitted.
  /// </summary>
  public Isset __isset;
  [Serializable]
  public struct Isset {
    public bool type;
    public bool asset2d;
    public bool prefabName;
    public bool audioClipName;
    public bool itemPackId;
    public bool cooldown;
    public bool duration;
    public bool radius;
    public bool damageAmount;
    public bool detectionRadius;
    public bool activationTime;
    public bool frenzyHealingPercentage;
    public bool isDraggable;
    public bool damageType;
  }

  /// <summary>
  /// All flags start false, so a new Spell with nothing assigned writes only the struct's Stop
  /// marker.
  /// </summary>
  public Spell() {
  }

  /// <summary>
  /// Each setter raises its flag before storing. Assigning null still counts as set, though Write
  /// skips null strings.
  /// </summary>
  public string Type {
    get {
      return _type;
    }
    set {
      __isset.type = true;
      this._type = value;
    }
  }

  public string Asset2d {
    get {
      return _asset2d;
    }
    set {
      __isset.asset2d = true;
      this._asset2d = value;
    }
  }

  public string PrefabName {
    get {
      return _prefabName;
    }
    set {
      __isset.prefabName = true;
      this._prefabName = value;
    }
  }

  public string AudioClipName {
    get {
      return _audioClipName;
    }
    set {
      __isset.audioClipName = true;
      this._audioClipName = value;
    }
  }

  public string ItemPackId {
    get {
      return _itemPackId;
    }
    set {
      __isset.itemPackId = true;
      this._itemPackId = value;
    }
  }

  public float Cooldown {
    get {
      return _cooldown;
    }
    set {
      __isset.cooldown = true;
      this._cooldown = value;
    }
  }

  public float Duration {
    get {
      return _duration;
    }
    set {
      __isset.duration = true;
      this._duration = value;
    }
  }

  public float Radius {
    get {
      return _radius;
    }
    set {
      __isset.radius = true;
      this._radius = value;
    }
  }

  public float DamageAmount {
    get {
      return _damageAmount;
    }
    set {
      __isset.damageAmount = true;
      this._damageAmount = value;
    }
  }

  public float DetectionRadius {
    get {
      return _detectionRadius;
    }
    set {
      __isset.detectionRadius = true;
      this._detectionRadius = value;
    }
  }

  public float ActivationTime {
    get {
      return _activationTime;
    }
    set {
      __isset.activationTime = true;
      this._activationTime = value;
    }
  }

  public float FrenzyHealingPercentage {
    get {
      return _frenzyHealingPercentage;
    }
    set {
      __isset.frenzyHealingPercentage = true;
      this._frenzyHealingPercentage = value;
    }
  }

  public bool IsDraggable {
    get {
      return _isDraggable;
    }
    set {
      __isset.isDraggable = true;
      this._isDraggable = value;
    }
  }

  public SpellAmountDataModelType DamageType {
    get {
      return _damageType;
    }
    set {
      __isset.damageType = true;
      this._damageType = value;
    }
  }


  /// <summary>
  /// Reads fields until the Stop marker, dispatching on field ID. Flags are not cleared first, so
  /// values set before the call survive when their field is absent from the stream.
  /// </summary>
  public void Read (Thrift.Protocol.TProtocol iprot)
  {
      iprot.ReadStructBegin();
      while (true)
      {
        Thrift.Protocol.TField field = iprot.ReadFieldBegin();
        if (field.Type == Thrift.Protocol.TType.Stop) { 
          break;
        }
        switch (field.ID)
        {
          case 1:
            // Each case checks the wire type before reading. A mismatch, such as ID 1 arriving as
            // I32, is skipped and leaves Type and its flag untouched.
            if (field.Type == Thrift.Protocol.TType.String) {
              Type = iprot.ReadString();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == Thrift.Protocol.TType.String) {
              Asset2d = iprot.ReadString();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == Thrift.Protocol.TType.String) {
              PrefabName = iprot.ReadString();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == Thrift.Protocol.TType.String) {
              AudioClipName = iprot.ReadString();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == Thrift.Protocol.TType.String) {
              ItemPackId = iprot.ReadString();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 6:
            if (field.Type == Thrift.Protocol.TType.Double) {
              // Narrowing rounds to the nearest float; for example, a cooldown of 1.3 is stored as
              // 1.29999995f.
              Cooldown = (float)iprot.ReadDouble();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 7:
            if (field.Type == Thrift.Protocol.TType.Double) {
              Duration = (float)iprot.ReadDouble();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 8:
            if (field.Type == Thrift.Protocol.TType.Double) {
              Radius = (float)iprot.ReadDouble();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 9:
            if (field.Type == Thrift.Protocol.TType.Double) {
              DamageAmount = (float)iprot.ReadDouble();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 10:
            if (field.Type == Thrift.Protocol.TType.Double) {
              DetectionRadius = (float)iprot.ReadDouble();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 11:
            if (field.Type == Thrift.Protocol.TType.Double) {
              ActivationTime = (float)iprot.ReadDouble();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 12:
            if (field.Type == Thrift.Protocol.TType.Double) {
              FrenzyHealingPercentage = (float)iprot.ReadDouble();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 13:
            if (field.Type == Thrift.Protocol.TType.Bool) {
              // A bool arriving here raises the flag even when false, so it will be written back.
              IsDraggable = iprot.ReadBool();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 14:
            if (field.Type == Thrift.Protocol.TType.I32) {
              // The int is cast to SpellAmountDataModelType unchecked, so numbers with no named
              // member are kept as numbers.
              DamageType = (SpellAmountDataModelType)iprot.ReadI32();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          // IDs above 14 or below 1 are skipped so the rest of the struct can still be read.
          default: 
            Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        // Closes the field just read or skipped before the next ReadFieldBegin.
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
  }

  /// <summary>
  /// Writes fields in ID order with one reused TField, then the Stop marker. The output holds
  /// exactly the flagged fields, minus null strings.
  /// </summary>
  public void Write(Thrift.Protocol.TProtocol oprot) {
    Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("Spell");
    oprot.WriteStructBegin(struc);
    Thrift.Protocol.TField field = new Thrift.Protocol.TField();
    // Strings need both a raised flag and a non-null value; for example, Type = null is skipped.
    if (Type != null && __isset.type) {
      field.Name = "type";
      field.Type = Thrift.Protocol.TType.String;
      field.ID = 1;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(Type);
      oprot.WriteFieldEnd();
    }
    if (Asset2d != null && __isset.asset2d) {
      field.Name = "asset2d";
      field.Type = Thrift.Protocol.TType.String;
      field.ID = 2;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(Asset2d);
      oprot.WriteFieldEnd();
    }
    if (PrefabName != null && __isset.prefabName) {
      field.Name = "prefabName";
      field.Type = Thrift.Protocol.TType.String;
      field.ID = 3;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(PrefabName);
      oprot.WriteFieldEnd();
    }
    if (AudioClipName != null && __isset.audioClipName) {
      field.Name = "audioClipName";
      field.Type = Thrift.Protocol.TType.String;
      field.ID = 4;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(AudioClipName);
      oprot.WriteFieldEnd();
    }
    if (ItemPackId != null && __isset.itemPackId) {
      field.Name = "itemPackId";
      field.Type = Thrift.Protocol.TType.String;
      field.ID = 5;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(ItemPackId);
      oprot.WriteFieldEnd();
    }
    // The float widens to double exactly, so 1.29999995f is written as 1.2999999523162842 and
    // reads back to the same float.
    if (__isset.cooldown) {
      field.Name = "cooldown";
      field.Type = Thrift.Protocol.TType.Double;
      field.ID = 6;
      oprot.WriteFieldBegin(field);
      oprot.WriteDouble(Cooldown);
      oprot.WriteFieldEnd();
    }
    if (__isset.duration) {
      field.Name = "duration";
      field.Type = Thrift.Protocol.TType.Double;
      field.ID = 7;
      oprot.WriteFieldBegin(field);
      oprot.WriteDouble(Duration);
      oprot.WriteFieldEnd();
    }
    if (__isset.radius) {
      field.Name = "radius";
      field.Type = Thrift.Protocol.TType.Double;
      field.ID = 8;
      oprot.WriteFieldBegin(field);
      oprot.WriteDouble(Radius);
      oprot.WriteFieldEnd();
    }
    if (__isset.damageAmount) {
      field.Name = "damageAmount";
      field.Type = Thrift.Protocol.TType.Double;
      field.ID = 9;
      oprot.WriteFieldBegin(field);
      oprot.WriteDouble(DamageAmount);
      oprot.WriteFieldEnd();
    }
    if (__isset.detectionRadius) {
      field.Name = "detectionRadius";
      field.Type = Thrift.Protocol.TType.Double;
      field.ID = 10;
      oprot.WriteFieldBegin(field);
      oprot.WriteDouble(DetectionRadius);
      oprot.WriteFieldEnd();
    }
    if (__isset.activationTime) {
      field.Name = "activationTime";
      field.Type = Thrift.Protocol.TType.Double;
      field.ID = 11;
      oprot.WriteFieldBegin(field);
      oprot.WriteDouble(ActivationTime);
      oprot.WriteFieldEnd();
    }
    if (__isset.frenzyHealingPercentage) {
      field.Name = "frenzyHealingPercentage";
      field.Type = Thrift.Protocol.TType.Double;
      field.ID = 12;
      oprot.WriteFieldBegin(field);
      oprot.WriteDouble(FrenzyHealingPercentage);
      oprot.WriteFieldEnd();
    }
    // A false IsDraggable is written once set, which lets a reader tell it apart from an unset
    // field.
    if (__isset.isDraggable) {
      field.Name = "isDraggable";
      field.Type = Thrift.Protocol.TType.Bool;
      field.ID = 13;
      oprot.WriteFieldBegin(field);
      oprot.WriteBool(IsDraggable);
      oprot.WriteFieldEnd();
    }
    if (__isset.damageType) {
      field.Name = "damageType";
      field.Type = Thrift.Protocol.TType.I32;
      field.ID = 14;
      oprot.WriteFieldBegin(field);
      oprot.WriteI32((int)DamageType);
      oprot.WriteFieldEnd();
    }
    // The Stop marker ends the reader's field loop.
    oprot.WriteFieldStop();
    oprot.WriteStructEnd();
  }

  /// <summary>
  /// Lists all fourteen fields regardless of flags. Null strings add nothing after their labels,
  /// and the enum prints its member name, or its number if it has none.
  /// </summary>
  public override string ToString() {
    StringBuilder __sb = new StringBuilder("Spell(");
    __sb.Append("Type: ");
    __sb.Append(Type);
    __sb.Append(",Asset2d: ");
    __sb.Append(Asset2d);
    __sb.Append(",PrefabName: ");
    __sb.Append(PrefabName);
    __sb.Append(",AudioClipName: ");
    __sb.Append(AudioClipName);
    __sb.Append(",ItemPackId: ");
    __sb.Append(ItemPackId);
    __sb.Append(",Cooldown: ");
    __sb.Append(Cooldown);
    __sb.Append(",Duration: ");
    __sb.Append(Duration);
    __sb.Append(",Radius: ");
    __sb.Append(Radius);
    __sb.Append(",DamageAmount: ");
    __sb.Append(DamageAmount);
    __sb.Append(",DetectionRadius: ");
    __sb.Append(DetectionRadius);
    __sb.Append(",ActivationTime: ");
    __sb.Append(ActivationTime);
    __sb.Append(",FrenzyHealingPercentage: ");
    __sb.Append(FrenzyHealingPercentage);
    __sb.Append(",IsDraggable: ");
    __sb.Append(IsDraggable);
    __sb.Append(",DamageType: ");
    __sb.Append(DamageType);
    __sb.Append(")");
    return __sb.ToString();
  }

}
