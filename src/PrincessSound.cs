/*
 * Holds three optional sound names and moves them to and from a Thrift protocol stream. Each
 * property setter records presence in __isset. Read fills the properties through those setters, so
 * every decoded field is marked present. Write emits only fields that are both marked and
 * non-null, under IDs 1 to 3, and closes with a field stop. Fields absent from the input keep
 * whatever value and flag the instance already had.
 */
using System;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

/// <summary>
/// Struct containing all the sounds of a princess.
/// </summary>
[Serializable]
public class PrincessSound : Thrift.Protocol.TAbstractBase, Thrift.Protocol.TBase
{
  private string _continueSfx;
  private string _receiveHit;
  private string _death;

  /// <summary>
  /// Presence flags, one per field, all false on a new instance, so Write sends an empty struct
  /// until some property is assigned.
  /// </summary>
  public Isset __isset;
  [Serializable]
  public struct Isset {
    public bool continueSfx;
    public bool receiveHit;
    public bool death;
  }

  public PrincessSound() {
  }

  public string ContinueSfx {
    get {
      return _continueSfx;
    }
    set {
      // The flag is raised even when the value is null; Write still skips such a field because it
      // checks for null as well.
      __isset.continueSfx = true;
      this._continueSfx = value;
    }
  }

  public string ReceiveHit {
    get {
      return _receiveHit;
    }
    set {
      __isset.receiveHit = true;
      this._receiveHit = value;
    }
  }

  public string Death {
    get {
      return _death;
    }
    set {
      __isset.death = true;
      this._death = value;
    }
  }


  public void Read (Thrift.Protocol.TProtocol iprot)
  {
      iprot.ReadStructBegin();
      // Reads field headers until the stop marker. Fields are matched by numeric ID, so a known ID
      // that arrives with a non-string type is skipped rather than read, which keeps the stream
      // aligned.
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
              ContinueSfx = iprot.ReadString();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == Thrift.Protocol.TType.String) {
              ReceiveHit = iprot.ReadString();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == Thrift.Protocol.TType.String) {
              Death = iprot.ReadString();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          // Unknown IDs are skipped whole, so extra fields from another writer do not break this
          // reader.
          default: 
            Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
  }

  public void Write(Thrift.Protocol.TProtocol oprot) {
    Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("PrincessSound");
    oprot.WriteStructBegin(struc);
    Thrift.Protocol.TField field = new Thrift.Protocol.TField();
    // A field is written only when it is non-null and flagged, so an unassigned property and one
    // assigned null look the same on the wire.
    if (ContinueSfx != null && __isset.continueSfx) {
      field.Name = "continueSfx";
      field.Type = Thrift.Protocol.TType.String;
      field.ID = 1;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(ContinueSfx);
      oprot.WriteFieldEnd();
    }
    if (ReceiveHit != null && __isset.receiveHit) {
      field.Name = "receiveHit";
      field.Type = Thrift.Protocol.TType.String;
      field.ID = 2;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(ReceiveHit);
      oprot.WriteFieldEnd();
    }
    if (Death != null && __isset.death) {
      field.Name = "death";
      field.Type = Thrift.Protocol.TType.String;
      field.ID = 3;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(Death);
      oprot.WriteFieldEnd();
    }
    oprot.WriteFieldStop();
    oprot.WriteStructEnd();
  }

  public override string ToString() {
    StringBuilder __sb = new StringBuilder("PrincessSound(");
    __sb.Append("ContinueSfx: ");
    __sb.Append(ContinueSfx);
    __sb.Append(",ReceiveHit: ");
    __sb.Append(ReceiveHit);
    __sb.Append(",Death: ");
    __sb.Append(Death);
    __sb.Append(")");
    return __sb.ToString();
  }

}
