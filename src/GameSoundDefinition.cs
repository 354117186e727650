/*
 * Holds a sound configuration entry as an id string and a value string, and reads and writes it on
 * a Thrift protocol. The setters raise __isset flags. Read fills a property only when the field id
 * and String wire type match. Write emits a field only if it is flagged and non-null, then ends
 * with a Stop marker.
 */
using System;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

/// <summary>
/// Sound configuration.
/// </summary>
[Serializable]
public class GameSoundDefinition : Thrift.Protocol.TAbstractBase, Thrift.Protocol.TBase
{
  private string _id;
  private string _value;

  /// <summary>
  /// Presence flags raised by the setters and never cleared here.
  /// </summary>
  public Isset __isset;
  [Serializable]
  public struct Isset {
    public bool id;
    public bool value;
  }

  public GameSoundDefinition() {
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

  public string Value {
    get {
      return _value;
    }
    set {
      __isset.value = true;
      this._value = value;
    }
  }


  /// <summary>
  /// An unknown field id or a non-String type is skipped, leaving the property and its flag as they
  /// were before the call.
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
              Value = iprot.ReadString();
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
    Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("GameSoundDefinition");
    oprot.WriteStructBegin(struc);
    // One TField is reused for both fields, so each block resets name, type and id.
    Thrift.Protocol.TField field = new Thrift.Protocol.TField();
    if (Id != null && __isset.id) {
      field.Name = "id";
      field.Type = Thrift.Protocol.TType.String;
      field.ID = 1;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(Id);
      oprot.WriteFieldEnd();
    }
    // Value is sent only when it has been assigned and is not null; an assigned null is left out.
    if (Value != null && __isset.value) {
      field.Name = "value";
      field.Type = Thrift.Protocol.TType.String;
      field.ID = 2;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(Value);
      oprot.WriteFieldEnd();
    }
    oprot.WriteFieldStop();
    oprot.WriteStructEnd();
  }

  public override string ToString() {
    StringBuilder __sb = new StringBuilder("GameSoundDefinition(");
    __sb.Append("Id: ");
    __sb.Append(Id);
    __sb.Append(",Value: ");
    // A null string appends nothing, so an unset Value prints as an empty slot after the label.
    __sb.Append(Value);
    __sb.Append(")");
    return __sb.ToString();
  }

}
