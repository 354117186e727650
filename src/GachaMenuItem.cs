/*
 * Holds one menu entry and reads and writes it on a Thrift protocol. The entry has eight fields
 * with ids 1 to 8: five strings, two ints (Cost and PinatasAmount) and a list of ints
 * (AssetBundleIds). Every property setter raises its __isset flag. Read assigns a property only
 * when the incoming field id and wire type both match. Write emits flagged fields in ascending id
 * order; the strings and the list must also be non-null, while the ints need only their flag.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

/// <summary>
/// Struct containing all the Gacha Menu screen definition.
/// </summary>
[Serializable]
public class GachaMenuItem : Thrift.Protocol.TAbstractBase, Thrift.Protocol.TBase
{
  private string _id;
  private string _type;
  private string _costSpriteName;
  private int _cost;
  private string _dailyGachaId;
  private List<int> _assetBundleIds;
  private int _pinatasAmount;
  private string _gachaSceneTextKey;

  /// <summary>
  /// One flag per field, raised by the setters and by Read through them. Nothing here clears a
  /// flag, so assigning null to a string keeps its flag raised.
  /// </summary>
  public Isset __isset;
  [Serializable]
  public struct Isset {
    public bool id;
    public bool type;
    public bool costSpriteName;
    public bool cost;
    public bool dailyGachaId;
    public bool assetBundleIds;
    public bool pinatasAmount;
    public bool gachaSceneTextKey;
  }

  public GachaMenuItem() {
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

  public string Type {
    get {
      return _type;
    }
    set {
      __isset.type = true;
      this._type = value;
    }
  }

  public string CostSpriteName {
    get {
      return _costSpriteName;
    }
    set {
      __isset.costSpriteName = true;
      this._costSpriteName = value;
    }
  }

  public int Cost {
    get {
      return _cost;
    }
    set {
      __isset.cost = true;
      this._cost = value;
    }
  }

  public string DailyGachaId {
    get {
      return _dailyGachaId;
    }
    set {
      __isset.dailyGachaId = true;
      this._dailyGachaId = value;
    }
  }

  public List<int> AssetBundleIds {
    get {
      return _assetBundleIds;
    }
    set {
      __isset.assetBundleIds = true;
      this._assetBundleIds = value;
    }
  }

  public int PinatasAmount {
    get {
      return _pinatasAmount;
    }
    set {
      __isset.pinatasAmount = true;
      this._pinatasAmount = value;
    }
  }

  public string GachaSceneTextKey {
    get {
      return _gachaSceneTextKey;
    }
    set {
      __isset.gachaSceneTextKey = true;
      this._gachaSceneTextKey = value;
    }
  }


  /// <summary>
  /// Reading stops only at a Stop marker. A field with an unknown id or an unexpected wire type is
  /// skipped, and its property keeps its prior value and flag.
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
              Type = iprot.ReadString();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == Thrift.Protocol.TType.String) {
              CostSpriteName = iprot.ReadString();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == Thrift.Protocol.TType.I32) {
              // Cost needs wire type I32; a field 4 of any other type is skipped, leaving Cost at
              // 0 (or its earlier value) and its flag unchanged.
              Cost = iprot.ReadI32();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == Thrift.Protocol.TType.String) {
              DailyGachaId = iprot.ReadString();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 6:
            if (field.Type == Thrift.Protocol.TType.List) {
              {
                // A new list replaces any earlier one instead of extending it.
                AssetBundleIds = new List<int>();
                Thrift.Protocol.TList _list24 = iprot.ReadListBegin();
                // The loop reads exactly the count from the list header. For example, a header
                // with count 3 followed by 4, 9, 9 yields [4, 9, 9], with order and duplicates
                // kept.
                for( int _i25 = 0; _i25 < _list24.Count; ++_i25)
                {
                  int _elem26 = 0;
                  _elem26 = iprot.ReadI32();
                  AssetBundleIds.Add(_elem26);
                }
                iprot.ReadListEnd();
              }
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 7:
            if (field.Type == Thrift.Protocol.TType.I32) {
              PinatasAmount = iprot.ReadI32();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 8:
            if (field.Type == Thrift.Protocol.TType.String) {
              GachaSceneTextKey = iprot.ReadString();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          default: 
            Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        // Called after every field, including skipped ones, so that the protocol stays aligned
        // with the next field header.
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
  }

  public void Write(Thrift.Protocol.TProtocol oprot) {
    Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("GachaMenuItem");
    oprot.WriteStructBegin(struc);
    // The same TField object is mutated for each field that follows, so every block sets its name,
    // type and id before WriteFieldBegin.
    Thrift.Protocol.TField field = new Thrift.Protocol.TField();
    if (Id != null && __isset.id) {
      field.Name = "id";
      field.Type = Thrift.Protocol.TType.String;
      field.ID = 1;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(Id);
      oprot.WriteFieldEnd();
    }
    if (Type != null && __isset.type) {
      field.Name = "type";
      field.Type = Thrift.Protocol.TType.String;
      field.ID = 2;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(Type);
      oprot.WriteFieldEnd();
    }
    if (CostSpriteName != null && __isset.costSpriteName) {
      field.Name = "costSpriteName";
      field.Type = Thrift.Protocol.TType.String;
      field.ID = 3;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(CostSpriteName);
      oprot.WriteFieldEnd();
    }
    // Because an int has no null state, the flag alone decides. A Cost never assigned is omitted,
    // while one assigned 0 is written as 0.
    if (__isset.cost) {
      field.Name = "cost";
      field.Type = Thrift.Protocol.TType.I32;
      field.ID = 4;
      oprot.WriteFieldBegin(field);
      oprot.WriteI32(Cost);
      oprot.WriteFieldEnd();
    }
    if (DailyGachaId != null && __isset.dailyGachaId) {
      field.Name = "dailyGachaId";
      field.Type = Thrift.Protocol.TType.String;
      field.ID = 5;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(DailyGachaId);
      oprot.WriteFieldEnd();
    }
    if (AssetBundleIds != null && __isset.assetBundleIds) {
      field.Name = "assetBundleIds";
      field.Type = Thrift.Protocol.TType.List;
      field.ID = 6;
      oprot.WriteFieldBegin(field);
      {
        // The header declares I32 elements and the current count, which must match the number of
        // WriteI32 calls in the loop that follows, since Read trusts the count.
        oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.I32, AssetBundleIds.Count));
        foreach (int _iter27 in AssetBundleIds)
        {
          oprot.WriteI32(_iter27);
        }
        oprot.WriteListEnd();
      }
      oprot.WriteFieldEnd();
    }
    // Like Cost, PinatasAmount is written whenever its flag is raised, whatever its value.
    if (__isset.pinatasAmount) {
      field.Name = "pinatasAmount";
      field.Type = Thrift.Protocol.TType.I32;
      field.ID = 7;
      oprot.WriteFieldBegin(field);
      oprot.WriteI32(PinatasAmount);
      oprot.WriteFieldEnd();
    }
    if (GachaSceneTextKey != null && __isset.gachaSceneTextKey) {
      field.Name = "gachaSceneTextKey";
      field.Type = Thrift.Protocol.TType.String;
      field.ID = 8;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(GachaSceneTextKey);
      oprot.WriteFieldEnd();
    }
    // The Stop marker ends the struct; without it Read would keep consuming fields past this
    // struct.
    oprot.WriteFieldStop();
    oprot.WriteStructEnd();
  }

  public override string ToString() {
    StringBuilder __sb = new StringBuilder("GachaMenuItem(");
    __sb.Append("Id: ");
    __sb.Append(Id);
    __sb.Append(",Type: ");
    __sb.Append(Type);
    __sb.Append(",CostSpriteName: ");
    __sb.Append(CostSpriteName);
    __sb.Append(",Cost: ");
    // Unassigned ints print 0, so this text cannot tell a missing Cost from a zero one.
    __sb.Append(Cost);
    __sb.Append(",DailyGachaId: ");
    __sb.Append(DailyGachaId);
    __sb.Append(",AssetBundleIds: ");
    // The list contributes its own ToString text, not its elements; null strings and a null list
    // append nothing.
    __sb.Append(AssetBundleIds);
    __sb.Append(",PinatasAmount: ");
    __sb.Append(PinatasAmount);
    __sb.Append(",GachaSceneTextKey: ");
    __sb.Append(GachaSceneTextKey);
    __sb.Append(")");
    return __sb.ToString();
  }

}
