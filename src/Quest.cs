/*
 * Describes a quest as fourteen optional fields: strings, 32-bit integers, a flag, a string list,
 * a list of ItemTrophy structs and a string-to-string map. It converts them to and from a Thrift
 * protocol stream. Setters raise the matching __isset flag, and Read assigns through those
 * setters, so anything decoded counts as present. Write uses the flags to decide what to send, and
 * it also requires reference fields to be non-null. Nested trophies are handed to ItemTrophy's own
 * Read and Write inside the same protocol, so both sides must agree on that struct's layout.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

/// <summary>
/// Struct containing a quest definition.
/// </summary>
[Serializable]
public class Quest : Thrift.Protocol.TAbstractBase, Thrift.Protocol.TBase
{
  private string _id;
  private string _mapId;
  private string _prerequisite;
  private string _regionId;
  private string _princessId;
  private string _musicBackgroundId;
  private string _soundBackgroundId;
  private int _initialCoins;
  private int _seq;
  private bool _hasHeroCoin;
  private List<string> _spells;
  private List<ItemTrophy> _trophies;
  private Dictionary<string, string> _comics;
  private int _princessLookAt;

  /// <summary>
  /// Per-field presence flags. For the int and bool fields they are the only way to tell "never
  /// set" from a real 0 or false.
  /// </summary>
  public Isset __isset;
  [Serializable]
  public struct Isset {
    public bool id;
    public bool mapId;
    public bool prerequisite;
    public bool regionId;
    public bool princessId;
    public bool musicBackgroundId;
    public bool soundBackgroundId;
    public bool initialCoins;
    public bool seq;
    public bool hasHeroCoin;
    public bool spells;
    public bool trophies;
    public bool comics;
    public bool princessLookAt;
  }

  public Quest() {
  }

  public string Id {
    get {
      return _id;
    }
    set {
      // Raising the flag before storing means even null or default values count as set. Write then
      // filters out nulls, but it never filters out zeros.
      __isset.id = true;
      this._id = value;
    }
  }

  public string MapId {
    get {
      return _mapId;
    }
    set {
      __isset.mapId = true;
      this._mapId = value;
    }
  }

  public string Prerequisite {
    get {
      return _prerequisite;
    }
    set {
      __isset.prerequisite = true;
      this._prerequisite = value;
    }
  }

  public string RegionId {
    get {
      return _regionId;
    }
    set {
      __isset.regionId = true;
      this._regionId = value;
    }
  }

  public string PrincessId {
    get {
      return _princessId;
    }
    set {
      __isset.princessId = true;
      this._princessId = value;
    }
  }

  public string MusicBackgroundId {
    get {
      return _musicBackgroundId;
    }
    set {
      __isset.musicBackgroundId = true;
      this._musicBackgroundId = value;
    }
  }

  public string SoundBackgroundId {
    get {
      return _soundBackgroundId;
    }
    set {
      __isset.soundBackgroundId = true;
      this._soundBackgroundId = value;
    }
  }

  public int InitialCoins {
    get {
      return _initialCoins;
    }
    set {
      __isset.initialCoins = true;
      this._initialCoins = value;
    }
  }

  public int Seq {
    get {
      return _seq;
    }
    set {
      __isset.seq = true;
      this._seq = value;
    }
  }

  public bool HasHeroCoin {
    get {
      return _hasHeroCoin;
    }
    set {
      __isset.hasHeroCoin = true;
      this._hasHeroCoin = value;
    }
  }

  /// <summary>
  /// The list is stored by reference with no copy, so later changes the caller makes to it show up
  /// in the next Write.
  /// </summary>
  public List<string> Spells {
    get {
      return _spells;
    }
    set {
      __isset.spells = true;
      this._spells = value;
    }
  }

  public List<ItemTrophy> Trophies {
    get {
      return _trophies;
    }
    set {
      __isset.trophies = true;
      this._trophies = value;
    }
  }

  /// <summary>
  /// Stored by reference, like Spells; Write walks this same dictionary.
  /// </summary>
  public Dictionary<string, string> Comics {
    get {
      return _comics;
    }
    set {
      __isset.comics = true;
      this._comics = value;
    }
  }

  public int PrincessLookAt {
    get {
      return _princessLookAt;
    }
    set {
      __isset.princessLookAt = true;
      this._princessLookAt = value;
    }
  }


  public void Read (Thrift.Protocol.TProtocol iprot)
  {
      iprot.ReadStructBegin();
      // Loops over field headers until the stop marker. A field is read only when both its ID and
      // its wire type match, otherwise it is skipped, so a mistyped field leaves the property
      // untouched and unflagged.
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
              MapId = iprot.ReadString();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == Thrift.Protocol.TType.String) {
              Prerequisite = iprot.ReadString();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == Thrift.Protocol.TType.String) {
              RegionId = iprot.ReadString();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == Thrift.Protocol.TType.String) {
              PrincessId = iprot.ReadString();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 6:
            if (field.Type == Thrift.Protocol.TType.String) {
              MusicBackgroundId = iprot.ReadString();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 7:
            if (field.Type == Thrift.Protocol.TType.String) {
              SoundBackgroundId = iprot.ReadString();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          // Fields 8, 9 and 14 are 32-bit integers, and field 10 is a bool. They are read only
          // when the header carries exactly that type.
          case 8:
            if (field.Type == Thrift.Protocol.TType.I32) {
              InitialCoins = iprot.ReadI32();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 9:
            if (field.Type == Thrift.Protocol.TType.I32) {
              Seq = iprot.ReadI32();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 10:
            if (field.Type == Thrift.Protocol.TType.Bool) {
              HasHeroCoin = iprot.ReadBool();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 11:
            if (field.Type == Thrift.Protocol.TType.List) {
              {
                // A fresh list replaces any earlier one, so a repeated field 11 keeps only the
                // last occurrence's elements.
                Spells = new List<string>();
                Thrift.Protocol.TList _list1 = iprot.ReadListBegin();
                // Element types are not checked against the list header; every element is read as
                // a string, trusting the header count.
                for( int _i2 = 0; _i2 < _list1.Count; ++_i2)
                {
                  string _elem3 = null;
                  _elem3 = iprot.ReadString();
                  Spells.Add(_elem3);
                }
                iprot.ReadListEnd();
              }
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 12:
            if (field.Type == Thrift.Protocol.TType.List) {
              {
                Trophies = new List<ItemTrophy>();
                Thrift.Protocol.TList _list4 = iprot.ReadListBegin();
                // Each trophy is decoded by ItemTrophy.Read on the shared protocol, which consumes
                // exactly that struct's bytes before the next element.
                for( int _i5 = 0; _i5 < _list4.Count; ++_i5)
                {
                  ItemTrophy _elem6 = new ItemTrophy();
                  _elem6 = new ItemTrophy();
                  _elem6.Read(iprot);
                  Trophies.Add(_elem6);
                }
                iprot.ReadListEnd();
              }
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 13:
            if (field.Type == Thrift.Protocol.TType.Map) {
              {
                Comics = new Dictionary<string, string>();
                Thrift.Protocol.TMap _map7 = iprot.ReadMapBegin();
                // Keys and values are read as alternating string pairs.
                for( int _i8 = 0; _i8 < _map7.Count; ++_i8)
                {
                  string _key9;
                  string _val10;
                  _key9 = iprot.ReadString();
                  _val10 = iprot.ReadString();
                  // Assigning through the indexer lets a repeated key overwrite the earlier value
                  // instead of throwing. For example, pairs ("a","x") then ("a","y") leave one
                  // entry, "a" mapped to "y", with Count 1, while the header said 2.
                  Comics[_key9] = _val10;
                }
                iprot.ReadMapEnd();
              }
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 14:
            if (field.Type == Thrift.Protocol.TType.I32) {
              PrincessLookAt = iprot.ReadI32();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          // Unknown field IDs are skipped whole, so extra fields from another writer do not break
          // this reader.
          default: 
            Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
  }

  public void Write(Thrift.Protocol.TProtocol oprot) {
    Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("Quest");
    oprot.WriteStructBegin(struc);
    // One TField instance is reused for every header, with its name, type and ID overwritten
    // before each WriteFieldBegin.
    Thrift.Protocol.TField field = new Thrift.Protocol.TField();
    if (Id != null && __isset.id) {
      field.Name = "id";
      field.Type = Thrift.Protocol.TType.String;
      field.ID = 1;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(Id);
      oprot.WriteFieldEnd();
    }
    if (MapId != null && __isset.mapId) {
      field.Name = "mapId";
      field.Type = Thrift.Protocol.TType.String;
      field.ID = 2;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(MapId);
      oprot.WriteFieldEnd();
    }
    if (Prerequisite != null && __isset.prerequisite) {
      field.Name = "prerequisite";
      field.Type = Thrift.Protocol.TType.String;
      field.ID = 3;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(Prerequisite);
      oprot.WriteFieldEnd();
    }
    if (RegionId != null && __isset.regionId) {
      field.Name = "regionId";
      field.Type = Thrift.Protocol.TType.String;
      field.ID = 4;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(RegionId);
      oprot.WriteFieldEnd();
    }
    if (PrincessId != null && __isset.princessId) {
      field.Name = "princessId";
      field.Type = Thrift.Protocol.TType.String;
      field.ID = 5;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(PrincessId);
      oprot.WriteFieldEnd();
    }
    if (MusicBackgroundId != null && __isset.musicBackgroundId) {
      field.Name = "musicBackgroundId";
      field.Type = Thrift.Protocol.TType.String;
      field.ID = 6;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(MusicBackgroundId);
      oprot.WriteFieldEnd();
    }
    if (SoundBackgroundId != null && __isset.soundBackgroundId) {
      field.Name = "soundBackgroundId";
      field.Type = Thrift.Protocol.TType.String;
      field.ID = 7;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(SoundBackgroundId);
      oprot.WriteFieldEnd();
    }
    // Value-type fields are gated only on their flag. InitialCoins assigned 0 is sent as field 8
    // with value 0, while one never assigned is left out, and a reader then sees 0 with the flag
    // false.
    if (__isset.initialCoins) {
      field.Name = "initialCoins";
      field.Type = Thrift.Protocol.TType.I32;
      field.ID = 8;
      oprot.WriteFieldBegin(field);
      oprot.WriteI32(InitialCoins);
      oprot.WriteFieldEnd();
    }
    if (__isset.seq) {
      field.Name = "seq";
      field.Type = Thrift.Protocol.TType.I32;
      field.ID = 9;
      oprot.WriteFieldBegin(field);
      oprot.WriteI32(Seq);
      oprot.WriteFieldEnd();
    }
    if (__isset.hasHeroCoin) {
      field.Name = "hasHeroCoin";
      field.Type = Thrift.Protocol.TType.Bool;
      field.ID = 10;
      oprot.WriteFieldBegin(field);
      oprot.WriteBool(HasHeroCoin);
      oprot.WriteFieldEnd();
    }
    if (Spells != null && __isset.spells) {
      field.Name = "spells";
      field.Type = Thrift.Protocol.TType.List;
      field.ID = 11;
      oprot.WriteFieldBegin(field);
      {
        // The list header carries the element type and Count before the elements, so the reader
        // knows how many strings follow.
        oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.String, Spells.Count));
        foreach (string _iter11 in Spells)
        {
          oprot.WriteString(_iter11);
        }
        oprot.WriteListEnd();
      }
      oprot.WriteFieldEnd();
    }
    if (Trophies != null && __isset.trophies) {
      field.Name = "trophies";
      field.Type = Thrift.Protocol.TType.List;
      field.ID = 12;
      oprot.WriteFieldBegin(field);
      {
        // Elements are declared as Struct, and each trophy writes its own fields and stop marker
        // through ItemTrophy.Write.
        oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, Trophies.Count));
        foreach (ItemTrophy _iter12 in Trophies)
        {
          _iter12.Write(oprot);
        }
        oprot.WriteListEnd();
      }
      oprot.WriteFieldEnd();
    }
    if (Comics != null && __isset.comics) {
      field.Name = "comics";
      field.Type = Thrift.Protocol.TType.Map;
      field.ID = 13;
      oprot.WriteFieldBegin(field);
      {
        // Both key and value are declared String; pairs follow in the dictionary's enumeration
        // order, which the reader does not rely on.
        oprot.WriteMapBegin(new Thrift.Protocol.TMap(Thrift.Protocol.TType.String, Thrift.Protocol.TType.String, Comics.Count));
        foreach (string _iter13 in Comics.Keys)
        {
          oprot.WriteString(_iter13);
          oprot.WriteString(Comics[_iter13]);
        }
        oprot.WriteMapEnd();
      }
      oprot.WriteFieldEnd();
    }
    if (__isset.princessLookAt) {
      field.Name = "princessLookAt";
      field.Type = Thrift.Protocol.TType.I32;
      field.ID = 14;
      oprot.WriteFieldBegin(field);
      oprot.WriteI32(PrincessLookAt);
      oprot.WriteFieldEnd();
    }
    oprot.WriteFieldStop();
    oprot.WriteStructEnd();
  }

  /// <summary>
  /// Collection fields are appended through StringBuilder.Append(object), so the text shows each
  /// collection object's own ToString, not its elements.
  /// </summary>
  public override string ToString() {
    StringBuilder __sb = new StringBuilder("Quest(");
    __sb.Append("Id: ");
    __sb.Append(Id);
    __sb.Append(",MapId: ");
    __sb.Append(MapId);
    __sb.Append(",Prerequisite: ");
    __sb.Append(Prerequisite);
    __sb.Append(",RegionId: ");
    __sb.Append(RegionId);
    __sb.Append(",PrincessId: ");
    __sb.Append(PrincessId);
    __sb.Append(",MusicBackgroundId: ");
    __sb.Append(MusicBackgroundId);
    __sb.Append(",SoundBackgroundId: ");
    __sb.Append(SoundBackgroundId);
    __sb.Append(",InitialCoins: ");
    __sb.Append(InitialCoins);
    __sb.Append(",Seq: ");
    __sb.Append(Seq);
    __sb.Append(",HasHeroCoin: ");
    __sb.Append(HasHeroCoin);
    __sb.Append(",Spells: ");
    __sb.Append(Spells);
    __sb.Append(",Trophies: ");
    __sb.Append(Trophies);
    __sb.Append(",Comics: ");
    __sb.Append(Comics);
    __sb.Append(",PrincessLookAt: ");
    __sb.Append(PrincessLookAt);
    __sb.Append(")");
    return __sb.ToString();
  }

}
