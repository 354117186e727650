/*
 * Carries a single 32-bit maxInstances value and reads and writes it as Thrift field 1. Because an
 * int cannot be null, the __isset flag alone decides whether Write emits it. An explicitly
 * assigned 0 is therefore sent, while a never-assigned value is omitted.
 */
using System;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

/// <summary>
/// Struct containing a particle asset definition.
/// </summary>
[Serializable]
public class ParticleAsset : Thrift.Protocol.TAbstractBase, Thrift.Protocol.TBase
{
  private int _maxInstances;

  public Isset __isset;
  [Serializable]
  public struct Isset {
    public bool maxInstances;
  }

  public ParticleAsset() {
  }

  public int MaxInstances {
    get {
      return _maxInstances;
    }
    set {
      __isset.maxInstances = true;
      this._maxInstances = value;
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
            // Only an I32 wire type is accepted. Any other type under id 1 is skipped, and
            // MaxInstances keeps its current value with its flag unchanged.
            if (field.Type == Thrift.Protocol.TType.I32) {
              MaxInstances = iprot.ReadI32();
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
    Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("ParticleAsset");
    oprot.WriteStructBegin(struc);
    Thrift.Protocol.TField field = new Thrift.Protocol.TField();
    // There is no null check for a value type, so the field is written whenever its flag is set.
    if (__isset.maxInstances) {
      field.Name = "maxInstances";
      field.Type = Thrift.Protocol.TType.I32;
      field.ID = 1;
      oprot.WriteFieldBegin(field);
      oprot.WriteI32(MaxInstances);
      oprot.WriteFieldEnd();
    }
    oprot.WriteFieldStop();
    oprot.WriteStructEnd();
  }

  public override string ToString() {
    StringBuilder __sb = new StringBuilder("ParticleAsset(");
    __sb.Append("MaxInstances: ");
    // A never-assigned value prints as 0, the same as an assigned zero; only __isset tells the two
    // apart.
    __sb.Append(MaxInstances);
    __sb.Append(")");
    return __sb.ToString();
  }

}
