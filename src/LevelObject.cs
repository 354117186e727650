/*
 * Carries one tile map object (X, Y and Gid) over a Thrift protocol. Read accepts X and Y as
 * doubles narrowed to float and Gid as a 64-bit integer, and skips any field whose ID or wire type
 * does not match. Write sends each value back only when its __isset flag is raised. LevelLayer
 * reads and writes these objects as elements of its Objects list.
 */
using System;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

/// <summary>
/// Struct containing a tile map object.
/// </summary>
[Serializable]
public class LevelObject : Thrift.Protocol.TAbstractBase, Thrift.Protocol.TBase
{
  private float _x;
  private float _y;
  private long _gid;

  /// <summary>
  /// All three fields are value types, so these flags are the only record of whether a field was
  /// assigned. An assigned 0 is written; an unassigned 0 is not.
  /// </summary>
  public Isset __isset;
  [Serializable]
  public struct Isset {
    public bool x;
    public bool y;
    public bool gid;
  }

  public LevelObject() {
  }

  public float X {
    get {
      return _x;
    }
    set {
      __isset.x = true;
      this._x = value;
    }
  }

  public float Y {
    get {
      return _y;
    }
    set {
      __isset.y = true;
      this._y = value;
    }
  }

  public long Gid {
    get {
      return _gid;
    }
    set {
      __isset.gid = true;
      this._gid = value;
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
        switch (field.ID)
        {
          case 1:
            if (field.Type == Thrift.Protocol.TType.Double) {
              // Narrowed from double here; WriteDouble widens X back on the way out.
              X = (float)iprot.ReadDouble();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == Thrift.Protocol.TType.Double) {
              Y = (float)iprot.ReadDouble();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            // Gid must arrive as I64; an I32 value under ID 3 is skipped and leaves Gid unset.
            if (field.Type == Thrift.Protocol.TType.I64) {
              Gid = iprot.ReadI64();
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
    Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("LevelObject");
    oprot.WriteStructBegin(struc);
    Thrift.Protocol.TField field = new Thrift.Protocol.TField();
    // Unlike reference fields, no null check is needed here; the flag alone decides.
    if (__isset.x) {
      field.Name = "x";
      field.Type = Thrift.Protocol.TType.Double;
      field.ID = 1;
      oprot.WriteFieldBegin(field);
      oprot.WriteDouble(X);
      oprot.WriteFieldEnd();
    }
    if (__isset.y) {
      field.Name = "y";
      field.Type = Thrift.Protocol.TType.Double;
      field.ID = 2;
      oprot.WriteFieldBegin(field);
      oprot.WriteDouble(Y);
      oprot.WriteFieldEnd();
    }
    if (__isset.gid) {
      field.Name = "gid";
      field.Type = Thrift.Protocol.TType.I64;
      field.ID = 3;
      oprot.WriteFieldBegin(field);
      oprot.WriteI64(Gid);
      oprot.WriteFieldEnd();
    }
    // Stop is written even when no flag is set, so an empty object still writes a valid struct.
    oprot.WriteFieldStop();
    oprot.WriteStructEnd();
  }

  public override string ToString() {
    StringBuilder __sb = new StringBuilder("LevelObject(");
    __sb.Append("X: ");
    __sb.Append(X);
    __sb.Append(",Y: ");
    __sb.Append(Y);
    __sb.Append(",Gid: ");
    __sb.Append(Gid);
    __sb.Append(")");
    return __sb.ToString();
  }

}
