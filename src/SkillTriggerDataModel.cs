/*
 * Holds a skill trigger as an enum kind and a float value, and serializes it over a Thrift
 * protocol. Property setters raise __isset flags. Write emits a field only when its flag is
 * raised, and Read restores fields through the setters, so a read followed by a write keeps the
 * same set of fields.
 */
using System;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

/// <summary>
/// Struct containing the trigger of a skill.
/// </summary>
[Serializable]
public class SkillTriggerDataModel : Thrift.Protocol.TAbstractBase, Thrift.Protocol.TBase
{
  private SkillTriggerDataModelType _type;
  private float _value;

  public Isset __isset;
  [Serializable]
  public struct Isset {
    public bool type;
    public bool value;
  }

  public SkillTriggerDataModel() {
  }

  public SkillTriggerDataModelType Type {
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


  /// <summary>
  /// Reads until the Stop marker. IDs other than 1 and 2, or a mismatched wire type, are skipped
  /// without touching the properties or their flags.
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
              // The int is cast to the enum without a range check, so unnamed numbers pass through
              // unchanged.
              Type = (SkillTriggerDataModelType)iprot.ReadI32();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == Thrift.Protocol.TType.Double) {
              // The wire carries a double, and the cast rounds it to the nearest float; for
              // example, 1.3 becomes 1.29999995f.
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
    Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("SkillTriggerDataModel");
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
    // Value has no null case, so once assigned it is always written, even as 0.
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

  public override string ToString() {
    StringBuilder __sb = new StringBuilder("SkillTriggerDataModel(");
    __sb.Append("Type: ");
    __sb.Append(Type);
    __sb.Append(",Value: ");
    __sb.Append(Value);
    __sb.Append(")");
    return __sb.ToString();
  }

}
