/*
 * Moves a map from integer keys to ParticleReference structs to and from a Thrift protocol. Read
 * rebuilds the map from field 1 of the stream. Write emits the map only when the setter has raised
 * its flag and the value is non-null. Each value is passed to ParticleReference's own Read and
 * Write, so the nested struct is encoded inline inside the map.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

/// <summary>
/// Struct containing the particles of an entity, by particle type.
/// </summary>
[Serializable]
public class EntityParticles : Thrift.Protocol.TAbstractBase, Thrift.Protocol.TBase
{
  private Dictionary<int, ParticleReference> _particles;

  /// <summary>
  /// The setter raises this flag even when it assigns null, and no shown code lowers it, so the
  /// null check in Write is what keeps a null map off the wire.
  /// </summary>
  public Isset __isset;
  [Serializable]
  public struct Isset {
    public bool particles;
  }

  public EntityParticles() {
  }

  public Dictionary<int, ParticleReference> Particles {
    get {
      return _particles;
    }
    set {
      __isset.particles = true;
      this._particles = value;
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
            if (field.Type == Thrift.Protocol.TType.Map) {
              {
                // A fresh dictionary replaces any earlier one, so a repeated field 1 keeps only
                // the last map. A key repeated within one map keeps its last value through the
                // indexer.
                Particles = new Dictionary<int, ParticleReference>();
                Thrift.Protocol.TMap _map1 = iprot.ReadMapBegin();
                for( int _i2 = 0; _i2 < _map1.Count; ++_i2)
                {
                  int _key3;
                  ParticleReference _val4;
                  _key3 = iprot.ReadI32();
                  _val4 = new ParticleReference();
                  _val4.Read(iprot);
                  Particles[_key3] = _val4;
                }
                iprot.ReadMapEnd();
              }
            } else { 
              // A field 1 of any other wire type is consumed and dropped, leaving Particles
              // unchanged.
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
    Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("EntityParticles");
    oprot.WriteStructBegin(struc);
    Thrift.Protocol.TField field = new Thrift.Protocol.TField();
    if (Particles != null && __isset.particles) {
      field.Name = "particles";
      field.Type = Thrift.Protocol.TType.Map;
      field.ID = 1;
      oprot.WriteFieldBegin(field);
      {
        // The header records the entry count, which the reader uses as its loop bound, so the map
        // must not change while it is being written.
        oprot.WriteMapBegin(new Thrift.Protocol.TMap(Thrift.Protocol.TType.I32, Thrift.Protocol.TType.Struct, Particles.Count));
        foreach (int _iter5 in Particles.Keys)
        {
          oprot.WriteI32(_iter5);
          Particles[_iter5].Write(oprot);
        }
        oprot.WriteMapEnd();
      }
      oprot.WriteFieldEnd();
    }
    oprot.WriteFieldStop();
    oprot.WriteStructEnd();
  }

  public override string ToString() {
    StringBuilder __sb = new StringBuilder("EntityParticles(");
    __sb.Append("Particles: ");
    // A dictionary appends its type name, not its entries.
    __sb.Append(Particles);
    __sb.Append(")");
    return __sb.ToString();
  }

}
