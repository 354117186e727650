/*
 * Carries the kind of a status as a statusEffectType, sent through a Thrift protocol as an i32 in
 * field 1, for skillStatus field 2.
 */
using System;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

/// <summary>
/// Struct containing a status effect.
/// </summary>
[Serializable]
public class statusEffect : Thrift.Protocol.TAbstractBase, Thrift.Protocol.TBase
{
  private statusEffectType _type;

  /// <summary>
  /// Without this flag an unset Type and the enum's zero value would look the same; Write uses it
  /// to leave an unset type off the wire.
  /// </summary>
  public Isset __isset;
  [Serializable]
  public struct Isset {
    public bool type;
  }

  public statusEffect() {
  }

  public statusEffectType Type {
    get {
      return _type;
    }
    set {
      __isset.type = true;
      this._type = value;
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
              // Any 32-bit number passes the cast, even one with no matching enum member, and the
              // flag is set.
              Type = (statusEffectType)iprot.ReadI32();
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
    Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("statusEffect");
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
    oprot.WriteFieldStop();
    oprot.WriteStructEnd();
  }

  public override string ToString() {
    StringBuilder __sb = new StringBuilder("statusEffect(");
    __sb.Append("Type: ");
    // An unset Type prints as the enum's zero value.
    __sb.Append(Type);
    __sb.Append(")");
    return __sb.ToString();
  }

}
