/*
 * Carries one optional string and converts it to and from a Thrift protocol. Read fills Value from
 * field 1 when that field has string type. Write emits the string only when the setter has run and
 * the value is non-null. Any other field ID in the stream is skipped, so streams carrying extra
 * fields still read without error.
 */
using System;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

/// <summary>
/// Struct containing a game parameter; Value is kept as the raw string.
/// </summary>
[Serializable]
public class GameParameter : Thrift.Protocol.TAbstractBase, Thrift.Protocol.TBase
{
  private string _value;

  public Isset __isset;
  [Serializable]
  public struct Isset {
    public bool value;
  }

  public GameParameter() {
  }

  public string Value {
    get {
      return _value;
    }
    set {
      // Assigning null still raises the flag, and the null check in Write is what keeps a null
      // from being written.
      __isset.value = true;
      this._value = value;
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
            if (field.Type == Thrift.Protocol.TType.String) {
              Value = iprot.ReadString();
            } else { 
              // A field 1 of another wire type is skipped, leaving Value as it was before Read.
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
    Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("GameParameter");
    oprot.WriteStructBegin(struc);
    Thrift.Protocol.TField field = new Thrift.Protocol.TField();
    // When nothing is set, only the stop marker is written, so the reading side sees an empty
    // struct and leaves Value null.
    if (Value != null && __isset.value) {
      field.Name = "value";
      field.Type = Thrift.Protocol.TType.String;
      field.ID = 1;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(Value);
      oprot.WriteFieldEnd();
    }
    oprot.WriteFieldStop();
    oprot.WriteStructEnd();
  }

  public override string ToString() {
    StringBuilder __sb = new StringBuilder("GameParameter(");
    __sb.Append("Value: ");
    __sb.Append(Value);
    __sb.Append(")");
    return __sb.ToString();
  }

}
