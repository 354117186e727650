/*
 * Holds a princess definition of seven strings, a float radius and two ints, and serializes them
 * as Thrift fields 1 to 10. Every setter raises its own __isset flag, and Read decodes each field
 * by id and expected wire type through those setters. Write emits flagged fields in id order and
 * also checks strings for null. The radius is stored as a float but travels as a Thrift double, so
 * it is widened on write and narrowed on read. ToString prints all ten values regardless of their
 * flags.
 */
using System;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

/// <summary>
/// Struct containing a princess definition.
/// </summary>
[Serializable]
public class Princess : Thrift.Protocol.TAbstractBase, Thrift.Protocol.TBase
{
  private string _id;
  private string _assetName;
  private string _affinityId;
  private string _type;
  private string _iconName;
  private string _revengeParticleName;
  private string _revengeAngryFaceName;
  /// <summary>
  /// Stored in single precision, while the wire form is a double; Read narrows it and Write widens
  /// it.
  /// </summary>
  private float _entityRadius;
  private int _hp;
  private int _assetBundleId;

  /// <summary>
  /// One flag per field. The numeric fields rely on these flags alone, because an unassigned hp or
  /// assetBundleId reads as 0, just like an assigned zero.
  /// </summary>
  public Isset __isset;
  [Serializable]
  public struct Isset {
    public bool id;
    public bool assetName;
    public bool affinityId;
    public bool type;
    public bool iconName;
    public bool revengeParticleName;
    public bool revengeAngryFaceName;
    public bool entityRadius;
    public bool hp;
    public bool assetBundleId;
  }

  public Princess() {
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

  public string Type {
    get {
      return _type;
    }
    set {
      __isset.type = true;
      this._type = value;
    }
  }

  public string IconName {
    get {
      return _iconName;
    }
    set {
      __isset.iconName = true;
      this._iconName = value;
    }
  }

  public string RevengeParticleName {
    get {
      return _revengeParticleName;
    }
    set {
      __isset.revengeParticleName = true;
      this._revengeParticleName = value;
    }
  }

  public string RevengeAngryFaceName {
    get {
      return _revengeAngryFaceName;
    }
    set {
      __isset.revengeAngryFaceName = true;
      this._revengeAngryFaceName = value;
    }
  }

  public float EntityRadius {
    get {
      return _entityRadius;
    }
    set {
      __isset.entityRadius = true;
      this._entityRadius = value;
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

  public int AssetBundleId {
    get {
      return _assetBundleId;
    }
    set {
      __isset.assetBundleId = true;
      this._assetBundleId = value;
    }
  }


  public void Read (Thrift.Protocol.TProtocol iprot)
  {
      iprot.ReadStructBegin();
      // Fields may arrive in any order and are matched by id; when the same id appears twice, the
      // later value wins.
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
              // Each string case accepts only the String wire type; a mismatched type is skipped
              // and leaves the property and its flag as they were.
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
              Type = iprot.ReadString();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == Thrift.Protocol.TType.String) {
              IconName = iprot.ReadString();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 6:
            if (field.Type == Thrift.Protocol.TType.String) {
              RevengeParticleName = iprot.ReadString();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 7:
            if (field.Type == Thrift.Protocol.TType.String) {
              RevengeAngryFaceName = iprot.ReadString();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 8:
            // The double from the wire is narrowed to float, so precision beyond float is lost;
            // for example, 0.1 comes back as the nearest float, about 0.100000001.
            if (field.Type == Thrift.Protocol.TType.Double) {
              EntityRadius = (float)iprot.ReadDouble();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 9:
            // Hp here and AssetBundleId under id 10 require I32; an I64 or any other type is
            // skipped rather than converted.
            if (field.Type == Thrift.Protocol.TType.I32) {
              Hp = iprot.ReadI32();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 10:
            if (field.Type == Thrift.Protocol.TType.I32) {
              AssetBundleId = iprot.ReadI32();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          // Unknown ids, such as an eleventh field, are skipped so the rest of the struct still
          // reads.
          default: 
            Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
  }

  public void Write(Thrift.Protocol.TProtocol oprot) {
    Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("Princess");
    oprot.WriteStructBegin(struc);
    Thrift.Protocol.TField field = new Thrift.Protocol.TField();
    // Strings are emitted only when flagged and non-null; assigning null through a setter flags
    // the field but still keeps it off the wire.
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
    if (Type != null && __isset.type) {
      field.Name = "type";
      field.Type = Thrift.Protocol.TType.String;
      field.ID = 4;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(Type);
      oprot.WriteFieldEnd();
    }
    if (IconName != null && __isset.iconName) {
      field.Name = "iconName";
      field.Type = Thrift.Protocol.TType.String;
      field.ID = 5;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(IconName);
      oprot.WriteFieldEnd();
    }
    if (RevengeParticleName != null && __isset.revengeParticleName) {
      field.Name = "revengeParticleName";
      field.Type = Thrift.Protocol.TType.String;
      field.ID = 6;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(RevengeParticleName);
      oprot.WriteFieldEnd();
    }
    if (RevengeAngryFaceName != null && __isset.revengeAngryFaceName) {
      field.Name = "revengeAngryFaceName";
      field.Type = Thrift.Protocol.TType.String;
      field.ID = 7;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(RevengeAngryFaceName);
      oprot.WriteFieldEnd();
    }
    // There is no null check for value types, so the flag alone decides. A radius explicitly set
    // to 0 is written, while an unassigned one is not.
    if (__isset.entityRadius) {
      field.Name = "entityRadius";
      field.Type = Thrift.Protocol.TType.Double;
      field.ID = 8;
      oprot.WriteFieldBegin(field);
      // The float widens to double implicitly, and a value such as 1.5 round-trips exactly through
      // this write and Read's narrowing.
      oprot.WriteDouble(EntityRadius);
      oprot.WriteFieldEnd();
    }
    if (__isset.hp) {
      field.Name = "hp";
      field.Type = Thrift.Protocol.TType.I32;
      field.ID = 9;
      oprot.WriteFieldBegin(field);
      oprot.WriteI32(Hp);
      oprot.WriteFieldEnd();
    }
    // Like hp, this int is sent whenever its flag is set, zero included.
    if (__isset.assetBundleId) {
      field.Name = "assetBundleId";
      field.Type = Thrift.Protocol.TType.I32;
      field.ID = 10;
      oprot.WriteFieldBegin(field);
      oprot.WriteI32(AssetBundleId);
      oprot.WriteFieldEnd();
    }
    // The Stop marker lets Read's loop end after the last field present, whichever fields were
    // left out.
    oprot.WriteFieldStop();
    oprot.WriteStructEnd();
  }

  public override string ToString() {
    StringBuilder __sb = new StringBuilder("Princess(");
    __sb.Append("Id: ");
    __sb.Append(Id);
    __sb.Append(",AssetName: ");
    __sb.Append(AssetName);
    __sb.Append(",AffinityId: ");
    __sb.Append(AffinityId);
    __sb.Append(",Type: ");
    __sb.Append(Type);
    __sb.Append(",IconName: ");
    __sb.Append(IconName);
    __sb.Append(",RevengeParticleName: ");
    __sb.Append(RevengeParticleName);
    __sb.Append(",RevengeAngryFaceName: ");
    __sb.Append(RevengeAngryFaceName);
    __sb.Append(",EntityRadius: ");
    // Numeric fields print their current value even when unflagged, so a 0 here may mean either
    // unset or set to zero.
    __sb.Append(EntityRadius);
    __sb.Append(",Hp: ");
    __sb.Append(Hp);
    __sb.Append(",AssetBundleId: ");
    __sb.Append(AssetBundleId);
    __sb.Append(")");
    return __sb.ToString();
  }

}
