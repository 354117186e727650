/*
 * Holds one entry of a pack's contents, an integer rate paired with a template id string, and
 * reads and writes it on a Thrift protocol. FreeGachaPack.Read and Write call this type's Read and
 * Write once per list element. The setters raise __isset flags, and Write sends only flagged
 * fields, so an unassigned field is absent on the wire rather than sent as a default.
 */
using System;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

/// <summary>
/// Struct containing the free gacha pack definition.
/// </summary>
[Serializable]
public class FreeGachaPackContent : Thrift.Protocol.TAbstractBase, Thrift.Protocol.TBase
{
  private int _rate;
  private string _templateId;

  /// <summary>
  /// Presence flags raised by the setters, including when Read assigns values; nothing here lowers
  /// them.
  /// </summary>
  public Isset __isset;
  [Serializable]
  public struct Isset {
    public bool rate;
    public bool templateId;
  }

  public FreeGachaPackContent() {
  }

  public int Rate {
    get {
      return _rate;
    }
    set {
      __isset.rate = true;
      this._rate = value;
    }
  }

  public string TemplateId {
    get {
      return _templateId;
    }
    set {
      __isset.templateId = true;
      this._templateId = value;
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
            // Rate is accepted only with wire type I32; any other type is skipped and Rate keeps
            // its previous value.
            if (field.Type == Thrift.Protocol.TType.I32) {
              Rate = iprot.ReadI32();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == Thrift.Protocol.TType.String) {
              TemplateId = iprot.ReadString();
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
    Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("FreeGachaPackContent");
    oprot.WriteStructBegin(struc);
    Thrift.Protocol.TField field = new Thrift.Protocol.TField();
    // An int cannot be null, so only the flag decides: a Rate never assigned is omitted, while one
    // explicitly set to 0 is written as 0.
    if (__isset.rate) {
      field.Name = "rate";
      field.Type = Thrift.Protocol.TType.I32;
      field.ID = 1;
      oprot.WriteFieldBegin(field);
      oprot.WriteI32(Rate);
      oprot.WriteFieldEnd();
    }
    // The string is written only when it is both flagged and non-null.
    if (TemplateId != null && __isset.templateId) {
      field.Name = "templateId";
      field.Type = Thrift.Protocol.TType.String;
      field.ID = 2;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(TemplateId);
      oprot.WriteFieldEnd();
    }
    oprot.WriteFieldStop();
    oprot.WriteStructEnd();
  }

  public override string ToString() {
    StringBuilder __sb = new StringBuilder("FreeGachaPackContent(");
    __sb.Append("Rate: ");
    // Prints 0 both when Rate was never set and when it was set to 0; only __isset tells the two
    // apart.
    __sb.Append(Rate);
    __sb.Append(",TemplateId: ");
    __sb.Append(TemplateId);
    __sb.Append(")");
    return __sb.ToString();
  }

}
