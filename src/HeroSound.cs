/*
 * Holds one hero's sounds and reads and writes them on a Thrift protocol. It has six string fields
 * with ids 1 to 6: Id, Attack1, Attack2, Death, Extra1 and ReceiveHit. Each setter raises its
 * __isset flag. Read assigns a property only when the incoming field has the right id and String
 * wire type. Write emits flagged, non-null strings in ascending id order and ends with a Stop
 * marker.
 */
using System;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

/// <summary>
/// Struct containing all the sounds of an specific hero.
/// </summary>
[Serializable]
public class HeroSound : Thrift.Protocol.TAbstractBase, Thrift.Protocol.TBase
{
  private string _id;
  private string _attack1;
  private string _attack2;
  private string _death;
  private string _extra1;
  private string _receiveHit;

  /// <summary>
  /// One presence flag per string. They are raised by the setters, including when Read assigns
  /// values, and none are cleared here.
  /// </summary>
  public Isset __isset;
  [Serializable]
  public struct Isset {
    public bool id;
    public bool attack1;
    public bool attack2;
    public bool death;
    public bool extra1;
    public bool receiveHit;
  }

  public HeroSound() {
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

  public string Attack1 {
    get {
      return _attack1;
    }
    set {
      __isset.attack1 = true;
      this._attack1 = value;
    }
  }

  public string Attack2 {
    get {
      return _attack2;
    }
    set {
      __isset.attack2 = true;
      this._attack2 = value;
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

  public string Extra1 {
    get {
      return _extra1;
    }
    set {
      __isset.extra1 = true;
      this._extra1 = value;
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


  /// <summary>
  /// Reads field headers until Stop. Every id from 1 to 6 expects a String, and a field of any
  /// other type is skipped without touching its property. Ids outside 1 to 6 are skipped too, so a
  /// stream carrying extra fields still reads.
  /// </summary>
  public void Read (Thrift.Protocol.TProtocol iprot)
  {
      iprot.ReadStructBegin();
      while (true)
      {
        // Field order on the wire is free; each header is dispatched by id, not by position.
        Thrift.Protocol.TField field = iprot.ReadFieldBegin();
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
          case 2:
            if (field.Type == Thrift.Protocol.TType.String) {
              Attack1 = iprot.ReadString();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == Thrift.Protocol.TType.String) {
              Attack2 = iprot.ReadString();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == Thrift.Protocol.TType.String) {
              Death = iprot.ReadString();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == Thrift.Protocol.TType.String) {
              Extra1 = iprot.ReadString();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 6:
            if (field.Type == Thrift.Protocol.TType.String) {
              ReceiveHit = iprot.ReadString();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          default: 
            Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        // Runs after every field, including skipped ones, keeping the protocol aligned for the
        // next header.
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
  }

  public void Write(Thrift.Protocol.TProtocol oprot) {
    Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("HeroSound");
    oprot.WriteStructBegin(struc);
    // This single TField is reused for all six blocks, so each one reassigns name, type and id
    // before WriteFieldBegin.
    Thrift.Protocol.TField field = new Thrift.Protocol.TField();
    // Each block needs both a raised flag and a non-null value. A property assigned null keeps its
    // flag, but this check still leaves it out.
    if (Id != null && __isset.id) {
      field.Name = "id";
      field.Type = Thrift.Protocol.TType.String;
      field.ID = 1;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(Id);
      oprot.WriteFieldEnd();
    }
    if (Attack1 != null && __isset.attack1) {
      field.Name = "attack1";
      field.Type = Thrift.Protocol.TType.String;
      field.ID = 2;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(Attack1);
      oprot.WriteFieldEnd();
    }
    if (Attack2 != null && __isset.attack2) {
      field.Name = "attack2";
      field.Type = Thrift.Protocol.TType.String;
      field.ID = 3;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(Attack2);
      oprot.WriteFieldEnd();
    }
    // Id 4 here must stay in step with case 4 in Read, or Death would be skipped on reading.
    if (Death != null && __isset.death) {
      field.Name = "death";
      field.Type = Thrift.Protocol.TType.String;
      field.ID = 4;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(Death);
      oprot.WriteFieldEnd();
    }
    if (Extra1 != null && __isset.extra1) {
      field.Name = "extra1";
      field.Type = Thrift.Protocol.TType.String;
      field.ID = 5;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(Extra1);
      oprot.WriteFieldEnd();
    }
    if (ReceiveHit != null && __isset.receiveHit) {
      field.Name = "receiveHit";
      field.Type = Thrift.Protocol.TType.String;
      field.ID = 6;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(ReceiveHit);
      oprot.WriteFieldEnd();
    }
    // The Stop marker is what ends Read's loop on the receiving side.
    oprot.WriteFieldStop();
    oprot.WriteStructEnd();
  }

  /// <summary>
  /// Builds a one-line text form with every field in id order. Null properties append nothing, so
  /// unset sounds show as empty values after their labels.
  /// </summary>
  public override string ToString() {
    StringBuilder __sb = new StringBuilder("HeroSound(");
    __sb.Append("Id: ");
    __sb.Append(Id);
    __sb.Append(",Attack1: ");
    __sb.Append(Attack1);
    __sb.Append(",Attack2: ");
    __sb.Append(Attack2);
    __sb.Append(",Death: ");
    __sb.Append(Death);
    __sb.Append(",Extra1: ");
    __sb.Append(Extra1);
    __sb.Append(",ReceiveHit: ");
    __sb.Append(ReceiveHit);
    __sb.Append(")");
    return __sb.ToString();
  }

}
