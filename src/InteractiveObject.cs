/*
 * Defines an interactive object's ids, sprite and asset names, an integer cost, and two
 * floating-point values for cooldown and radius, and reads and writes them as Thrift fields 1 to
 * 7. Setters record presence in __isset. Write checks that flag for every field, also requires a
 * non-null value for the four strings, then emits the fields in id order and ends with a Stop
 * marker. Read accepts fields in any order and assigns through the setters, so the same flags
 * become set. It skips unknown ids and mismatched types.
 */
using System;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

/// <summary>
/// Struct containing an interactive object definition.
/// </summary>
[Serializable]
public class InteractiveObject : Thrift.Protocol.TAbstractBase, Thrift.Protocol.TBase
{
  private string _id;
  private string _iconSpriteName;
  private string _assetName;
  private string _skillId;
  private int _cost;
  private float _cooldown;
  private float _radius;

  /// <summary>
  /// Value-type fields have no null to mark absence, so these flags alone tell Write whether Cost,
  /// Cooldown or Radius was given. A Cost left at its default of 0 is not written unless it was set
  /// explicitly.
  /// </summary>
  public Isset __isset;
  [Serializable]
  public struct Isset {
    public bool id;
    public bool iconSpriteName;
    public bool assetName;
    public bool skillId;
    public bool cost;
    public bool cooldown;
    public bool radius;
  }

  public InteractiveObject() {
  }

  public string Id {
    get {
      return _id;
    }
    set {
      __isset.id = true;
      this._id = value;
    }
  }

  public string IconSpriteName {
    get {
      return _iconSpriteName;
    }
    set {
      __isset.iconSpriteName = true;
      this._iconSpriteName = value;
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

  public int Cost {
    get {
      return _cost;
    }
    set {
      __isset.cost = true;
      this._cost = value;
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

  public float Radius {
    get {
      return _radius;
    }
    set {
      __isset.radius = true;
      this._radius = value;
    }
  }


  /// <summary>
  /// Read does not reset fields or flags first, so a reused instance keeps its old value for any
  /// field the new input lacks.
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
            if (field.Type == Thrift.Protocol.TType.String) {
              Id = iprot.ReadString();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == Thrift.Protocol.TType.String) {
              IconSpriteName = iprot.ReadString();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == Thrift.Protocol.TType.String) {
              AssetName = iprot.ReadString();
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
            // An i32 maps directly onto int. A cost sent with any other wire type, a double for
            // example, is skipped, and Cost keeps its prior value.
            if (field.Type == Thrift.Protocol.TType.I32) {
              Cost = iprot.ReadI32();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 6:
            // Cooldown and radius travel as doubles but are held as float, so the value read is
            // narrowed. A sent 0.1 becomes the nearest float, about 0.100000001.
            if (field.Type == Thrift.Protocol.TType.Double) {
              Cooldown = (float)iprot.ReadDouble();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 7:
            if (field.Type == Thrift.Protocol.TType.Double) {
              Radius = (float)iprot.ReadDouble();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          default: 
            Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
  }

  public void Write(Thrift.Protocol.TProtocol oprot) {
    Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("InteractiveObject");
    oprot.WriteStructBegin(struc);
    // One TField is reused for every field. Each block sets Name, Type and ID before
    // WriteFieldBegin, so nothing carries over from the previous field.
    Thrift.Protocol.TField field = new Thrift.Protocol.TField();
    if (Id != null && __isset.id) {
      field.Name = "id";
      field.Type = Thrift.Protocol.TType.String;
      field.ID = 1;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(Id);
      oprot.WriteFieldEnd();
    }
    if (IconSpriteName != null && __isset.iconSpriteName) {
      field.Name = "iconSpriteName";
      field.Type = Thrift.Protocol.TType.String;
      field.ID = 2;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(IconSpriteName);
      oprot.WriteFieldEnd();
    }
    if (AssetName != null && __isset.assetName) {
      field.Name = "assetName";
      field.Type = Thrift.Protocol.TType.String;
      field.ID = 3;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(AssetName);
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
    // There is no null check here because int and float cannot be null, so only the presence flag
    // decides.
    if (__isset.cost) {
      field.Name = "cost";
      field.Type = Thrift.Protocol.TType.I32;
      field.ID = 5;
      oprot.WriteFieldBegin(field);
      oprot.WriteI32(Cost);
      oprot.WriteFieldEnd();
    }
    if (__isset.cooldown) {
      field.Name = "cooldown";
      field.Type = Thrift.Protocol.TType.Double;
      field.ID = 6;
      oprot.WriteFieldBegin(field);
      // The float widens to double for the wire. The widening is exact, so writing and then
      // reading back returns the same float.
      oprot.WriteDouble(Cooldown);
      oprot.WriteFieldEnd();
    }
    if (__isset.radius) {
      field.Name = "radius";
      field.Type = Thrift.Protocol.TType.Double;
      field.ID = 7;
      oprot.WriteFieldBegin(field);
      oprot.WriteDouble(Radius);
      oprot.WriteFieldEnd();
    }
    oprot.WriteFieldStop();
    oprot.WriteStructEnd();
  }

  public override string ToString() {
    StringBuilder __sb = new StringBuilder("InteractiveObject(");
    __sb.Append("Id: ");
    __sb.Append(Id);
    __sb.Append(",IconSpriteName: ");
    __sb.Append(IconSpriteName);
    __sb.Append(",AssetName: ");
    __sb.Append(AssetName);
    __sb.Append(",SkillId: ");
    __sb.Append(SkillId);
    __sb.Append(",Cost: ");
    __sb.Append(Cost);
    __sb.Append(",Cooldown: ");
    // Float values go through StringBuilder's float overload, which formats them using the current
    // culture.
    __sb.Append(Cooldown);
    __sb.Append(",Radius: ");
    __sb.Append(Radius);
    __sb.Append(")");
    return __sb.ToString();
  }

}
