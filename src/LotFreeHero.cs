/*
 * Carries a single string Id over a Thrift protocol. Read takes field 1 when it arrives as a
 * string and skips everything else. Write sends Id only when its setter has run and the value is
 * not null, and always ends with the Stop marker.
 */
using System;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

/// <summary>
/// Struct containing a lot free hero definition.
/// </summary>
[Serializable]
public class LotFreeHero : Thrift.Protocol.TAbstractBase, Thrift.Protocol.TBase
{
  private string _id;

  public Isset __isset;
  [Serializable]
  public struct Isset {
    public bool id;
  }

  public LotFreeHero() {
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


  public void Read (Thrift.Protocol.TProtocol iprot)
  {
      iprot.ReadStructBegin();
      while (true)
      {
        Thrift.Protocol.TField field = iprot.ReadFieldBegin();
        // Stop ends the struct. Any field other than a string under ID 1 is skipped so the stream
        // stays aligned.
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
          default: 
            Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
  }

  public void Write(Thrift.Protocol.TProtocol oprot) {
    Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("LotFreeHero");
    oprot.WriteStructBegin(struc);
    Thrift.Protocol.TField field = new Thrift.Protocol.TField();
    // Both conditions are needed: the flag says Id was assigned, and the null check keeps an
    // assigned null off the wire.
    if (Id != null && __isset.id) {
      field.Name = "id";
      field.Type = Thrift.Protocol.TType.String;
      field.ID = 1;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(Id);
      oprot.WriteFieldEnd();
    }
    oprot.WriteFieldStop();
    oprot.WriteStructEnd();
  }

  public override string ToString() {
    StringBuilder __sb = new StringBuilder("LotFreeHero(");
    __sb.Append("Id: ");
    // A null Id appends nothing, giving LotFreeHero(Id: ).
    __sb.Append(Id);
    __sb.Append(")");
    return __sb.ToString();
  }

}
