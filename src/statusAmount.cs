/*
 * Describes how much a status applies: a type enum, a value, a duration and a tick count, carried
 * through a Thrift protocol as skillStatus field 3. All four are value types, so Write checks only
 * the __isset flags. A field never assigned is left out, while one assigned zero is written. Value
 * and Duration are floats in memory but travel as doubles, widened on Write and narrowed on Read.
 */
using System;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

/// <summary>
/// Struct containing a status amount.
/// </summary>
[Serializable]
public class statusAmount : Thrift.Protocol.TAbstractBase, Thrift.Protocol.TBase
{
  private statusAmountType _type;
  private float _value;
  private float _duration;
  private int _ticks;

  /// <summary>
  /// Needed because value types cannot be null: an unset Ticks and a Ticks of 0 both read 0 through
  /// the property, and only this flag tells them apart.
  /// </summary>
  public Isset __isset;
  [Serializable]
  public struct Isset {
    public bool type;
    public bool value;
    public bool duration;
    public bool ticks;
  }

  public statusAmount() {
  }

  public statusAmountType Type {
    get {
      return _type;
    }
    set {
      __isset.type = true;
      this._type = value;
    }
  }

  public float Value {
    get {
      return _value;
    }
    set {
      __isset.value = true;
      this._value = value;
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

  public int Ticks {
    get {
      return _ticks;
    }
    set {
      __isset.ticks = true;
      this._ticks = value;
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
            if (field.Type == Thrift.Protocol.TType.I32) {
              // The cast accepts any 32-bit number, including one that names no statusAmountType
              // member, without an error.
              Type = (statusAmountType)iprot.ReadI32();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == Thrift.Protocol.TType.Double) {
              // Narrowing keeps float values intact but not wider ones: 0.1f written as the double
              // 0.100000001490116 comes back as 0.1f, while a double of 1e40 from another writer
              // turns into float infinity.
              Value = (float)iprot.ReadDouble();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == Thrift.Protocol.TType.Double) {
              Duration = (float)iprot.ReadDouble();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == Thrift.Protocol.TType.I32) {
              Ticks = iprot.ReadI32();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          // Unknown ids are skipped whole, so the properties keep their defaults and their flags
          // stay false.
          default: 
            Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
  }

  public void Write(Thrift.Protocol.TProtocol oprot) {
    Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("statusAmount");
    oprot.WriteStructBegin(struc);
    Thrift.Protocol.TField field = new Thrift.Protocol.TField();
    if (__isset.type) {
      field.Name = "type";
      field.Type = Thrift.Protocol.TType.I32;
      field.ID = 1;
      oprot.WriteFieldBegin(field);
      oprot.WriteI32((int)Type);
      oprot.WriteFieldEnd();
    }
    if (__isset.value) {
      field.Name = "value";
      field.Type = Thrift.Protocol.TType.Double;
      field.ID = 2;
      oprot.WriteFieldBegin(field);
      // The float widens to double exactly, so the cast in Read gives back the same float.
      oprot.WriteDouble(Value);
      oprot.WriteFieldEnd();
    }
    if (__isset.duration) {
      field.Name = "duration";
      field.Type = Thrift.Protocol.TType.Double;
      field.ID = 3;
      oprot.WriteFieldBegin(field);
      oprot.WriteDouble(Duration);
      oprot.WriteFieldEnd();
    }
    if (__isset.ticks) {
      field.Name = "ticks";
      field.Type = Thrift.Protocol.TType.I32;
      field.ID = 4;
      oprot.WriteFieldBegin(field);
      oprot.WriteI32(Ticks);
      oprot.WriteFieldEnd();
    }
    oprot.WriteFieldStop();
    oprot.WriteStructEnd();
  }

  public override string ToString() {
    StringBuilder __sb = new StringBuilder("statusAmount(");
    __sb.Append("Type: ");
    // Unset fields print their defaults, the enum's zero value and 0, exactly like assigned zeros.
    __sb.Append(Type);
    __sb.Append(",Value: ");
    __sb.Append(Value);
    __sb.Append(",Duration: ");
    __sb.Append(Duration);
    __sb.Append(",Ticks: ");
    __sb.Append(Ticks);
    __sb.Append(")");
    return __sb.ToString();
  }

}
