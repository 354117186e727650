/*
 * Holds a skill effect as an enum kind plus a string value, and moves it to and from a Thrift
 * protocol. Property setters raise the matching __isset flags. Read fills the object through those
 * setters, and Write emits only fields whose flag is raised, so a field never assigned is left out
 * of the output rather than written as a default.
 */
using System;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

/// <summary>
/// Struct containing the effect of a skill.
/// </summary>
[Serializable]
public class SkillEffectDataModel : Thrift.Protocol.TAbstractBase, Thrift.Protocol.TBase
{
  private SkillEffectDataModelType _type;
  private string _value;

  /// <summary>
  /// One flag per field, all false on construction. Only the property setters raise them, and
  /// nothing here clears them.
  /// </summary>
  public Isset __isset;
  [Serializable]
  public struct Isset {
    public bool type;
    public bool value;
  }

  public SkillEffectDataModel() {
  }

  public SkillEffectDataModelType Type {
    get {
      return _type;
    }
    set {
      __isset.type = true;
      this._type = value;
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
  /// Reads fields until the Stop marker. Unknown IDs and fields whose wire type does not match are
  /// skipped. Flags are not reset first, so reading into a used object keeps earlier values for
  /// fields absent from the stream.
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
            if (field.Type == Thrift.Protocol.TType.I32) {
              // Any 32-bit number is cast to the enum unchecked, so a number with no named member
              // is kept as that number.
              Type = (SkillEffectDataModelType)iprot.ReadI32();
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
    Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("SkillEffectDataModel");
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
    // A null Value is left out even when its flag is set, for example after Value = null.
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
    StringBuilder __sb = new StringBuilder("SkillEffectDataModel(");
    __sb.Append("Type: ");
    __sb.Append(Type);
    __sb.Append(",Value: ");
    __sb.Append(Value);
    __sb.Append(")");
    return __sb.ToString();
  }

}
