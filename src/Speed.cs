/*
 * Pairs a name with a float value and moves them to and from a Thrift protocol. Setters raise
 * __isset flags, Read fills the object through the setters, and Write emits only flagged fields,
 * with Name also needing to be non-null. Value is held as a float but sent as a double.
 */
using System;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

/// <summary>
/// Struct containing a named speed value.
/// </summary>
[Serializable]
public class Speed : Thrift.Protocol.TAbstractBase, Thrift.Protocol.TBase
{
  private string _name;
  private float _value;

  public Isset __isset;
  [Serializable]
  public struct Isset {
    public bool name;
    public bool value;
  }

  public Speed() {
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

  public float Value {
    get {
      return _value;
    }
    set {
      __isset.value = true;
      this._value = value;
    }
  }


  /// <summary>
  /// Stops at the Stop marker. Field 1 must arrive as a string and field 2 as a double; anything
  /// else is skipped.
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
              Name = iprot.ReadString();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == Thrift.Protocol.TType.Double) {
              // Narrowing to float loses precision beyond about seven digits; for example, 1.3 is
              // read back as 1.29999995f.
              Value = (float)iprot.ReadDouble();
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
    Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("Speed");
    oprot.WriteStructBegin(struc);
    Thrift.Protocol.TField field = new Thrift.Protocol.TField();
    // A Name assigned null keeps its flag raised but is not written.
    if (Name != null && __isset.name) {
      field.Name = "name";
      field.Type = Thrift.Protocol.TType.String;
      field.ID = 1;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(Name);
      oprot.WriteFieldEnd();
    }
    if (__isset.value) {
      field.Name = "value";
      field.Type = Thrift.Protocol.TType.Double;
      field.ID = 2;
      oprot.WriteFieldBegin(field);
      oprot.WriteDouble(Value);
      oprot.WriteFieldEnd();
    }
    oprot.WriteFieldStop();
    oprot.WriteStructEnd();
  }

  /// <summary>
  /// Shows both fields whether or not they were set, so an unset Value prints as 0.
  /// </summary>
  public override string ToString() {
    StringBuilder __sb = new StringBuilder("Speed(");
    __sb.Append("Name: ");
    __sb.Append(Name);
    __sb.Append(",Value: ");
    __sb.Append(Value);
    __sb.Append(")");
    return __sb.ToString();
  }

}
