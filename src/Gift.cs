/*
 * Holds one gift entry and reads and writes it on a Thrift protocol. The entry has an id string,
 * an item id string, a float rate carried on the wire as a double, and an integer amount. Setters
 * raise __isset flags. Read assigns only matching id and wire-type pairs. Write emits flagged
 * fields, and the two strings must also be non-null.
 */
using System;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

[Serializable]
public class Gift : Thrift.Protocol.TAbstractBase, Thrift.Protocol.TBase
{
  private string _id;
  private string _itemId;
  private float _rate;
  private int _amount;

  /// <summary>
  /// Presence flags; the setters raise them and nothing here clears them.
  /// </summary>
  public Isset __isset;
  [Serializable]
  public struct Isset {
    public bool id;
    public bool itemId;
    public bool rate;
    public bool amount;
  }

  public Gift() {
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

  public string ItemId {
    get {
      return _itemId;
    }
    set {
      __isset.itemId = true;
      this._itemId = value;
    }
  }

  public float Rate {
    get {
      return _rate;
    }
    set {
      __isset.rate = true;
      this._rate = value;
    }
  }

  public int Amount {
    get {
      return _amount;
    }
    set {
      __isset.amount = true;
      this._amount = value;
    }
  }


  /// <summary>
  /// Unknown ids and mismatched wire types are skipped, leaving the property and its flag
  /// untouched.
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
            if (field.Type == Thrift.Protocol.TType.String) {
              Id = iprot.ReadString();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == Thrift.Protocol.TType.String) {
              ItemId = iprot.ReadString();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == Thrift.Protocol.TType.Double) {
              // The double from the wire is narrowed to the nearest float. For example, 0.1
              // becomes 0.1f, and Write later widens that to 0.100000001490116, not the original
              // 0.1.
              Rate = (float)iprot.ReadDouble();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == Thrift.Protocol.TType.I32) {
              // Amount needs wire type I32; anything else for id 4 is skipped.
              Amount = iprot.ReadI32();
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
    Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("Gift");
    oprot.WriteStructBegin(struc);
    Thrift.Protocol.TField field = new Thrift.Protocol.TField();
    if (Id != null && __isset.id) {
      field.Name = "id";
      field.Type = Thrift.Protocol.TType.String;
      field.ID = 1;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(Id);
      oprot.WriteFieldEnd();
    }
    if (ItemId != null && __isset.itemId) {
      field.Name = "itemId";
      field.Type = Thrift.Protocol.TType.String;
      field.ID = 2;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(ItemId);
      oprot.WriteFieldEnd();
    }
    // Rate and Amount have no null state, so the flag alone decides. A Rate never assigned is
    // omitted, while one set to 0 is written as 0.0.
    if (__isset.rate) {
      field.Name = "rate";
      field.Type = Thrift.Protocol.TType.Double;
      field.ID = 3;
      oprot.WriteFieldBegin(field);
      // The float is widened to double implicitly; the value written holds only float precision.
      oprot.WriteDouble(Rate);
      oprot.WriteFieldEnd();
    }
    if (__isset.amount) {
      field.Name = "amount";
      field.Type = Thrift.Protocol.TType.I32;
      field.ID = 4;
      oprot.WriteFieldBegin(field);
      oprot.WriteI32(Amount);
      oprot.WriteFieldEnd();
    }
    // The Stop marker lets Read's loop end after the last field.
    oprot.WriteFieldStop();
    oprot.WriteStructEnd();
  }

  public override string ToString() {
    StringBuilder __sb = new StringBuilder("Gift(");
    __sb.Append("Id: ");
    __sb.Append(Id);
    __sb.Append(",ItemId: ");
    __sb.Append(ItemId);
    __sb.Append(",Rate: ");
    // Unassigned numeric fields print 0, the same as explicit zeros.
    __sb.Append(Rate);
    __sb.Append(",Amount: ");
    __sb.Append(Amount);
    __sb.Append(")");
    return __sb.ToString();
  }

}
