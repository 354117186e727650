/*
 * Holds one user level record, a string Id and two integers, and copies it to and from a Thrift
 * protocol stream. Setters mark fields in __isset, and Read decodes IDs 1 to 3 through them. Write
 * emits the flagged fields, and Id must also be non-null. Xp and HeroCapacity are written whenever
 * flagged, including when they are 0.
 */
using System;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

/// <summary>
/// Struct containing a user level definition.
/// </summary>
[Serializable]
public class UserLevel : Thrift.Protocol.TAbstractBase, Thrift.Protocol.TBase
{
  private string _id;
  private int _xp;
  private int _heroCapacity;

  /// <summary>
  /// The flags are needed because an int cannot show absence. An Xp of 0 that was assigned is
  /// written, while an Xp of 0 that was never assigned is not.
  /// </summary>
  public Isset __isset;
  [Serializable]
  public struct Isset {
    public bool id;
    public bool xp;
    public bool heroCapacity;
  }

  public UserLevel() {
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

  /// <summary>
  /// Any value, negative included, is stored and marks the field as set, with no range check here.
  /// </summary>
  public int Xp {
    get {
      return _xp;
    }
    set {
      __isset.xp = true;
      this._xp = value;
    }
  }

  public int HeroCapacity {
    get {
      return _heroCapacity;
    }
    set {
      __isset.heroCapacity = true;
      this._heroCapacity = value;
    }
  }


  public void Read (Thrift.Protocol.TProtocol iprot)
  {
      iprot.ReadStructBegin();
      while (true)
      {
        Thrift.Protocol.TField field = iprot.ReadFieldBegin();
        if (field.Type == Thrift.Protocol.TType.Stop) { 
          break;
        }
        // Each ID needs its exact wire type. On a mismatch the value is skipped and the property
        // stays as it was.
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
            if (field.Type == Thrift.Protocol.TType.I32) {
              Xp = iprot.ReadI32();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == Thrift.Protocol.TType.I32) {
              HeroCapacity = iprot.ReadI32();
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
    Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("UserLevel");
    oprot.WriteStructBegin(struc);
    Thrift.Protocol.TField field = new Thrift.Protocol.TField();
    if (Id != null && __isset.id) {
      field.Name = "id";
      field.Type = Thrift.Protocol.TType.String;
      field.ID = 1;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(Id);
      oprot.WriteFieldEnd();
    }
    // Only the flag is checked for the integers, unlike the null check that Id gets above.
    if (__isset.xp) {
      field.Name = "xp";
      field.Type = Thrift.Protocol.TType.I32;
      field.ID = 2;
      oprot.WriteFieldBegin(field);
      oprot.WriteI32(Xp);
      oprot.WriteFieldEnd();
    }
    if (__isset.heroCapacity) {
      field.Name = "heroCapacity";
      field.Type = Thrift.Protocol.TType.I32;
      field.ID = 3;
      oprot.WriteFieldBegin(field);
      oprot.WriteI32(HeroCapacity);
      oprot.WriteFieldEnd();
    }
    oprot.WriteFieldStop();
    oprot.WriteStructEnd();
  }

  public override string ToString() {
    // Unset integers print as 0, so this text does not show which fields were assigned.
    StringBuilder __sb = new StringBuilder("UserLevel(");
    __sb.Append("Id: ");
    __sb.Append(Id);
    __sb.Append(",Xp: ");
    __sb.Append(Xp);
    __sb.Append(",HeroCapacity: ");
    __sb.Append(HeroCapacity);
    __sb.Append(")");
    return __sb.ToString();
  }

}
