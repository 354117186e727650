/*
 * Wraps one particle id string and reads and writes it as Thrift field 1. The setter raises
 * __isset.particleId, and Read assigns through the property. Write emits the field only when it is
 * both flagged and non-null, so a reference built without an id serializes as an empty struct.
 */
using System;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

/// <summary>
/// Struct containing a particle reference.
/// </summary>
[Serializable]
public class ParticleReference : Thrift.Protocol.TAbstractBase, Thrift.Protocol.TBase
{
  private string _particleId;

  public Isset __isset;
  [Serializable]
  public struct Isset {
    public bool particleId;
  }

  public ParticleReference() {
  }

  public string ParticleId {
    get {
      return _particleId;
    }
    set {
      __isset.particleId = true;
      this._particleId = value;
    }
  }


  public void Read (Thrift.Protocol.TProtocol iprot)
  {
      // Reading stops at the Stop marker. Unknown ids and a non-string field 1 are skipped, so
      // ParticleId stays null if no string field 1 arrives.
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
              ParticleId = iprot.ReadString();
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
    Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("ParticleReference");
    oprot.WriteStructBegin(struc);
    Thrift.Protocol.TField field = new Thrift.Protocol.TField();
    // An id assigned as null is flagged but still omitted, so a reader sees the field as absent.
    if (ParticleId != null && __isset.particleId) {
      field.Name = "particleId";
      field.Type = Thrift.Protocol.TType.String;
      field.ID = 1;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(ParticleId);
      oprot.WriteFieldEnd();
    }
    oprot.WriteFieldStop();
    oprot.WriteStructEnd();
  }

  public override string ToString() {
    StringBuilder __sb = new StringBuilder("ParticleReference(");
    __sb.Append("ParticleId: ");
    // A null id appends nothing, giving ParticleReference(ParticleId: ).
    __sb.Append(ParticleId);
    __sb.Append(")");
    return __sb.ToString();
  }

}
