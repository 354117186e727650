/*
 * Holds a skill scope (an enum kind, a numeric value, a jump count and a target string) and reads
 * and writes it through a Thrift protocol. Setters raise __isset flags that decide which fields
 * Write emits, and Read assigns through the same setters, so a read followed by a write keeps the
 * same fields. Value is a float in memory but a double on the wire, so it widens on write and
 * narrows on read.
 */
using System;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

/// <summary>
/// Struct containing the scope of a skill.
/// </summary>
[Serializable]
public class SkillScopeDataModel : Thrift.Protocol.TAbstractBase, Thrift.Protocol.TBase
{
  private SkillScopeDataModelType _type;
  private float _value;
  private int _jumps;
  private string _target;

  /// <summary>
  /// Flags start false. Setting a property raises its flag, even when the value is 0 or null.
  /// </summary>
  public Isset __isset;
  [Serializable]
  public struct Isset {
    public bool type;
    public bool value;
    public bool jumps;
    public bool target;
  }

  public SkillScopeDataModel() {
  }

  public SkillScopeDataModelType Type {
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

  public int Jumps {
    get {
      return _jumps;
    }
    set {
      __isset.jumps = true;
      this._jumps = value;
    }
  }

  public string Target {
    get {
      return _target;
    }
    set {
      __isset.target = true;
      this._target = value;
    }
  }


  /// <summary>
  /// Loops until the Stop marker, mapping IDs 1 to 4 onto the properties. Other IDs, or a known ID
  /// with the wrong wire type, are skipped and the loop continues. Fields already set and missing
  /// from the stream keep their values.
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
              Type = (SkillScopeDataModelType)iprot.ReadI32();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == Thrift.Protocol.TType.Double) {
              // The double is narrowed to float. A value this class wrote round-trips exactly: for
              // example, 0.1f widens to 0.100000001490116 and narrows back to 0.1f. Other doubles
              // round to the nearest float.
              Value = (float)iprot.ReadDouble();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == Thrift.Protocol.TType.I32) {
              Jumps = iprot.ReadI32();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == Thrift.Protocol.TType.String) {
              Target = iprot.ReadString();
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

  /// <summary>
  /// Fields go out in ID order, reusing one TField. Numeric fields depend only on their flag, so
  /// Jumps set to 0 is still written, while a Jumps never set is omitted.
  /// </summary>
  public void Write(Thrift.Protocol.TProtocol oprot) {
    Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("SkillScopeDataModel");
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
      oprot.WriteDouble(Value);
      oprot.WriteFieldEnd();
    }
    if (__isset.jumps) {
      field.Name = "jumps";
      field.Type = Thrift.Protocol.TType.I32;
      field.ID = 3;
      oprot.WriteFieldBegin(field);
      oprot.WriteI32(Jumps);
      oprot.WriteFieldEnd();
    }
    // Target must also be non-null, so assigning null raises the flag but writes nothing.
    if (Target != null && __isset.target) {
      field.Name = "target";
      field.Type = Thrift.Protocol.TType.String;
      field.ID = 4;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(Target);
      oprot.WriteFieldEnd();
    }
    oprot.WriteFieldStop();
    oprot.WriteStructEnd();
  }

  /// <summary>
  /// Prints every field regardless of flags, so unset numbers show as 0 and a null Target shows
  /// nothing after its label.
  /// </summary>
  public override string ToString() {
    StringBuilder __sb = new StringBuilder("SkillScopeDataModel(");
    __sb.Append("Type: ");
    __sb.Append(Type);
    __sb.Append(",Value: ");
    __sb.Append(Value);
    __sb.Append(",Jumps: ");
    __sb.Append(Jumps);
    __sb.Append(",Target: ");
    __sb.Append(Target);
    __sb.Append(")");
    return __sb.ToString();
  }

}
