/*
 * Pairs an item identifier with an integer amount and moves both to and from a Thrift protocol.
 * Each property setter marks its own __isset flag. Read dispatches on field ID 1 or 2, so the
 * fields can arrive in either order. Write sends each field only if its flag is set, and ItemId
 * must also be non-null.
 */
using System;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

/// <summary>
/// Struct containing one content of a daily gacha pack.
/// </summary>
[Serializable]
public class DailyGachaContent : Thrift.Protocol.TAbstractBase, Thrift.Protocol.TBase
{
  private string _itemId;
  private int _amount;

  /// <summary>
  /// The two flags are independent. An instance can carry an amount with no item, and Write then
  /// sends field 2 alone.
  /// </summary>
  public Isset __isset;
  [Serializable]
  public struct Isset {
    public bool itemId;
    public bool amount;
  }

  public DailyGachaContent() {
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

  public int Amount {
    get {
      return _amount;
    }
    set {
      __isset.amount = true;
      this._amount = value;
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
            if (field.Type == Thrift.Protocol.TType.String) {
              ItemId = iprot.ReadString();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == Thrift.Protocol.TType.I32) {
              Amount = iprot.ReadI32();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          // Unlisted IDs, and listed IDs with the wrong wire type, are skipped rather than
          // failing, so a record with an extra field still reads.
          default: 
            Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
  }

  public void Write(Thrift.Protocol.TProtocol oprot) {
    Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("DailyGachaContent");
    oprot.WriteStructBegin(struc);
    Thrift.Protocol.TField field = new Thrift.Protocol.TField();
    if (ItemId != null && __isset.itemId) {
      field.Name = "itemId";
      field.Type = Thrift.Protocol.TType.String;
      field.ID = 1;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(ItemId);
      oprot.WriteFieldEnd();
    }
    if (__isset.amount) {
      field.Name = "amount";
      field.Type = Thrift.Protocol.TType.I32;
      field.ID = 2;
      oprot.WriteFieldBegin(field);
      oprot.WriteI32(Amount);
      oprot.WriteFieldEnd();
    }
    oprot.WriteFieldStop();
    oprot.WriteStructEnd();
  }

  public override string ToString() {
    StringBuilder __sb = new StringBuilder("DailyGachaContent(");
    __sb.Append("ItemId: ");
    __sb.Append(ItemId);
    __sb.Append(",Amount: ");
    // Amount prints as 0 when it was never set, and a null ItemId appends nothing, giving
    // DailyGachaContent(ItemId: ,Amount: 0).
    __sb.Append(Amount);
    __sb.Append(")");
    return __sb.ToString();
  }

}
