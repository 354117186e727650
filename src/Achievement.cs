/*
 * Holds one achievement record and moves it to and from a Thrift protocol stream. Each property
 * setter raises its flag in __isset. Read assigns through those setters, so every field found on
 * the wire is marked present. Write emits only fields whose flag is set and, for reference types,
 * whose value is non-null. The andConditions field nests AndCondition structs, and each one reads
 * and writes itself on the same protocol, so the whole condition tree moves in a single Read or
 * Write call.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

/// <summary>
/// Struct containing an achievement definition.
/// </summary>
[Serializable]
public class Achievement : Thrift.Protocol.TAbstractBase, Thrift.Protocol.TBase
{
  private string _id;
  private string _name;
  private string _description;
  private string _icon;
  private string _trophyAsset;
  private string _type;
  /// <summary>
  /// Defaults to 0 and can never be null, so only __isset.assetBundleId tells an unset id apart
  /// from an explicit 0.
  /// </summary>
  private int _assetBundleId;
  private List<AndCondition> _andConditions;

  /// <summary>
  /// Tracks which fields have been assigned, not which hold meaningful values. Assigning null still
  /// sets the flag, and Write then drops that field through its null check. All flags start false,
  /// so a fresh instance writes only the Stop marker.
  /// </summary>
  public Isset __isset;
  [Serializable]
  public struct Isset {
    public bool id;
    public bool name;
    public bool description;
    public bool icon;
    public bool trophyAsset;
    public bool type;
    public bool assetBundleId;
    public bool andConditions;
  }

  public Achievement() {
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

  public string Name {
    get {
      return _name;
    }
    set {
      __isset.name = true;
      this._name = value;
    }
  }

  public string Description {
    get {
      return _description;
    }
    set {
      __isset.description = true;
      this._description = value;
    }
  }

  public string Icon {
    get {
      return _icon;
    }
    set {
      __isset.icon = true;
      this._icon = value;
    }
  }

  public string TrophyAsset {
    get {
      return _trophyAsset;
    }
    set {
      __isset.trophyAsset = true;
      this._trophyAsset = value;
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

  public int AssetBundleId {
    get {
      return _assetBundleId;
    }
    set {
      __isset.assetBundleId = true;
      this._assetBundleId = value;
    }
  }

  public List<AndCondition> AndConditions {
    get {
      return _andConditions;
    }
    set {
      __isset.andConditions = true;
      this._andConditions = value;
    }
  }


  /// <summary>
  /// Consumes fields until the Stop marker that Write always emits last. Fields are matched by
  /// numeric ID, not by name, so their order on the wire does not matter. A known ID with an
  /// unexpected wire type, or an unknown ID, is skipped whole so the stream stays aligned. Fields
  /// absent from the stream keep whatever values and flags the instance had before the call.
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
              Name = iprot.ReadString();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == Thrift.Protocol.TType.String) {
              Description = iprot.ReadString();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == Thrift.Protocol.TType.String) {
              Icon = iprot.ReadString();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == Thrift.Protocol.TType.String) {
              TrophyAsset = iprot.ReadString();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 6:
            if (field.Type == Thrift.Protocol.TType.String) {
              Type = iprot.ReadString();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 7:
            if (field.Type == Thrift.Protocol.TType.I32) {
              AssetBundleId = iprot.ReadI32();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 8:
            if (field.Type == Thrift.Protocol.TType.List) {
              {
                // Any earlier list is replaced, not appended to. The count in the list header
                // drives the loop. Each AndCondition reads its own struct up to its own Stop,
                // which leaves the stream at the next element. For example, a header count of 2
                // reads two elements in wire order and yields a list of length 2.
                AndConditions = new List<AndCondition>();
                Thrift.Protocol.TList _list1 = iprot.ReadListBegin();
                for( int _i2 = 0; _i2 < _list1.Count; ++_i2)
                {
                  AndCondition _elem3 = new AndCondition();
                  _elem3 = new AndCondition();
                  _elem3.Read(iprot);
                  AndConditions.Add(_elem3);
                }
                iprot.ReadListEnd();
              }
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          default: 
            Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        // Runs for every field, skipped ones included, so each ReadFieldBegin gets its matching
        // end.
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
  }

  public void Write(Thrift.Protocol.TProtocol oprot) {
    Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("Achievement");
    oprot.WriteStructBegin(struc);
    // One TField is reused for every field. Each block overwrites Name, Type and ID before
    // WriteFieldBegin, so any new block must set all three.
    Thrift.Protocol.TField field = new Thrift.Protocol.TField();
    if (Id != null && __isset.id) {
      field.Name = "id";
      field.Type = Thrift.Protocol.TType.String;
      field.ID = 1;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(Id);
      oprot.WriteFieldEnd();
    }
    if (Name != null && __isset.name) {
      field.Name = "name";
      field.Type = Thrift.Protocol.TType.String;
      field.ID = 2;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(Name);
      oprot.WriteFieldEnd();
    }
    if (Description != null && __isset.description) {
      field.Name = "description";
      field.Type = Thrift.Protocol.TType.String;
      field.ID = 3;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(Description);
      oprot.WriteFieldEnd();
    }
    if (Icon != null && __isset.icon) {
      field.Name = "icon";
      field.Type = Thrift.Protocol.TType.String;
      field.ID = 4;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(Icon);
      oprot.WriteFieldEnd();
    }
    if (TrophyAsset != null && __isset.trophyAsset) {
      field.Name = "trophyAsset";
      field.Type = Thrift.Protocol.TType.String;
      field.ID = 5;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(TrophyAsset);
      oprot.WriteFieldEnd();
    }
    if (Type != null && __isset.type) {
      field.Name = "type";
      field.Type = Thrift.Protocol.TType.String;
      field.ID = 6;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(Type);
      oprot.WriteFieldEnd();
    }
    // There is no null check because an int cannot be null. An AssetBundleId that was never set is
    // omitted, even though its getter returns 0.
    if (__isset.assetBundleId) {
      field.Name = "assetBundleId";
      field.Type = Thrift.Protocol.TType.I32;
      field.ID = 7;
      oprot.WriteFieldBegin(field);
      oprot.WriteI32(AssetBundleId);
      oprot.WriteFieldEnd();
    }
    if (AndConditions != null && __isset.andConditions) {
      field.Name = "andConditions";
      field.Type = Thrift.Protocol.TType.List;
      field.ID = 8;
      oprot.WriteFieldBegin(field);
      {
        // The header records element type Struct and the list's current count. Elements go out in
        // list order, each through its own Write.
        oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, AndConditions.Count));
        foreach (AndCondition _iter4 in AndConditions)
        {
          _iter4.Write(oprot);
        }
        oprot.WriteListEnd();
      }
      oprot.WriteFieldEnd();
    }
    // The Stop marker ends the field sequence. Read's loop exits only on it, so it must come after
    // every field.
    oprot.WriteFieldStop();
    oprot.WriteStructEnd();
  }

  /// <summary>
  /// Prints every property regardless of __isset. Null strings append nothing after their label,
  /// and AssetBundleId shows 0 when unset. AndConditions is appended through the list's own
  /// ToString, so its elements are not listed one by one.
  /// </summary>
  public override string ToString() {
    StringBuilder __sb = new StringBuilder("Achievement(");
    __sb.Append("Id: ");
    __sb.Append(Id);
    __sb.Append(",Name: ");
    __sb.Append(Name);
    __sb.Append(",Description: ");
    __sb.Append(Description);
    __sb.Append(",Icon: ");
    __sb.Append(Icon);
    __sb.Append(",TrophyAsset: ");
    __sb.Append(TrophyAsset);
    __sb.Append(",Type: ");
    __sb.Append(Type);
    __sb.Append(",AssetBundleId: ");
    __sb.Append(AssetBundleId);
    __sb.Append(",AndConditions: ");
    __sb.Append(AndConditions);
    __sb.Append(")");
    return __sb.ToString();
  }

}
