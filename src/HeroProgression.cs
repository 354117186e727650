/*
 * Holds an id string and a map from string keys to int values, and reads and writes them on a
 * Thrift protocol. Setters raise __isset flags. Read fills the map entry by entry from a map
 * header that gives the key type, value type and count. Write emits each field only when it is
 * flagged and non-null, writing the map as a header followed by key and value pairs.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

[Serializable]
public class HeroProgression : Thrift.Protocol.TAbstractBase, Thrift.Protocol.TBase
{
  private string _id;
  private Dictionary<string, int> _level;

  /// <summary>
  /// Presence flags raised by the setters, including when Read assigns values; nothing here clears
  /// them.
  /// </summary>
  public Isset __isset;
  [Serializable]
  public struct Isset {
    public bool id;
    public bool level;
  }

  public HeroProgression() {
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

  public Dictionary<string, int> Level {
    get {
      return _level;
    }
    set {
      __isset.level = true;
      this._level = value;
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
              Id = iprot.ReadString();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == Thrift.Protocol.TType.Map) {
              {
                // A fresh dictionary replaces any earlier one, so old entries do not survive a
                // Read.
                Level = new Dictionary<string, int>();
                Thrift.Protocol.TMap _map20 = iprot.ReadMapBegin();
                // Each pass reads one string key and then one I32 value, in that order, for the
                // count given by the header.
                for( int _i21 = 0; _i21 < _map20.Count; ++_i21)
                {
                  string _key22;
                  int _val23;
                  _key22 = iprot.ReadString();
                  _val23 = iprot.ReadI32();
                  // Indexer assignment lets a repeated key overwrite rather than throw. For
                  // example, pairs ("a", 1) then ("a", 3) leave one entry, "a" mapped to 3, so the
                  // dictionary can hold fewer entries than the header count.
                  Level[_key22] = _val23;
                }
                iprot.ReadMapEnd();
              }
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
    Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("HeroProgression");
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
    if (Level != null && __isset.level) {
      field.Name = "level";
      field.Type = Thrift.Protocol.TType.Map;
      field.ID = 2;
      oprot.WriteFieldBegin(field);
      {
        // The count written is the number of distinct keys, which matches the pairs emitted below.
        oprot.WriteMapBegin(new Thrift.Protocol.TMap(Thrift.Protocol.TType.String, Thrift.Protocol.TType.I32, Level.Count));
        // Pairs go out in the dictionary's enumeration order, which is not sorted.
        foreach (string _iter24 in Level.Keys)
        {
          oprot.WriteString(_iter24);
          oprot.WriteI32(Level[_iter24]);
        }
        oprot.WriteMapEnd();
      }
      oprot.WriteFieldEnd();
    }
    oprot.WriteFieldStop();
    oprot.WriteStructEnd();
  }

  public override string ToString() {
    StringBuilder __sb = new StringBuilder("HeroProgression(");
    __sb.Append("Id: ");
    __sb.Append(Id);
    __sb.Append(",Level: ");
    // The dictionary appends its own ToString text rather than its entries; null appends nothing.
    __sb.Append(Level);
    __sb.Append(")");
    return __sb.ToString();
  }

}
