/*
 * Holds a comic's id, its appearWhen text and a map from string keys to integers, and converts
 * them to and from a Thrift protocol as field ids 1, 2 and 3. Each setter raises the matching
 * __isset flag, and Read assigns through those setters. Write emits only fields that are flagged
 * and non-null, so a freshly constructed Comic writes an empty struct. Fields with an unknown id
 * or a mismatched wire type are skipped on read.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

/// <summary>
/// Struct containing a comic definition.
/// </summary>
[Serializable]
public class Comic : Thrift.Protocol.TAbstractBase, Thrift.Protocol.TBase
{
  private string _id;
  private string _appearWhen;
  /// <summary>
  /// Map keys are strings and values are 32-bit integers; it stays null until assigned or read.
  /// </summary>
  private Dictionary<string, int> _comicSequence;

  /// <summary>
  /// One flag per field, set true by the property setter even when the assigned value is null.
  /// </summary>
  public Isset __isset;
  [Serializable]
  public struct Isset {
    public bool id;
    public bool appearWhen;
    public bool comicSequence;
  }

  public Comic() {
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

  public string AppearWhen {
    get {
      return _appearWhen;
    }
    set {
      __isset.appearWhen = true;
      this._appearWhen = value;
    }
  }

  public Dictionary<string, int> ComicSequence {
    get {
      return _comicSequence;
    }
    set {
      __isset.comicSequence = true;
      this._comicSequence = value;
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
            if (field.Type == Thrift.Protocol.TType.String) {
              AppearWhen = iprot.ReadString();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == Thrift.Protocol.TType.Map) {
              {
                // A fresh dictionary replaces any earlier one, so a repeated field 3 keeps only
                // the last map read.
                ComicSequence = new Dictionary<string, int>();
                Thrift.Protocol.TMap _map1 = iprot.ReadMapBegin();
                // The count comes from the map header, and each entry is a string key followed by
                // an i32 value.
                for( int _i2 = 0; _i2 < _map1.Count; ++_i2)
                {
                  string _key3;
                  int _val4;
                  _key3 = iprot.ReadString();
                  _val4 = iprot.ReadI32();
                  // Indexer assignment means a duplicate key overwrites the earlier value instead
                  // of throwing.
                  ComicSequence[_key3] = _val4;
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
    Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("Comic");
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
    if (AppearWhen != null && __isset.appearWhen) {
      field.Name = "appearWhen";
      field.Type = Thrift.Protocol.TType.String;
      field.ID = 2;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(AppearWhen);
      oprot.WriteFieldEnd();
    }
    // A flagged but null map is left out, just like one that was never assigned.
    if (ComicSequence != null && __isset.comicSequence) {
      field.Name = "comicSequence";
      field.Type = Thrift.Protocol.TType.Map;
      field.ID = 3;
      oprot.WriteFieldBegin(field);
      {
        // The header declares string keys, i32 values and the entry count before the pairs follow.
        oprot.WriteMapBegin(new Thrift.Protocol.TMap(Thrift.Protocol.TType.String, Thrift.Protocol.TType.I32, ComicSequence.Count));
        // Entries are written in the dictionary's enumeration order.
        foreach (string _iter5 in ComicSequence.Keys)
        {
          oprot.WriteString(_iter5);
          oprot.WriteI32(ComicSequence[_iter5]);
        }
        oprot.WriteMapEnd();
      }
      oprot.WriteFieldEnd();
    }
    oprot.WriteFieldStop();
    oprot.WriteStructEnd();
  }

  public override string ToString() {
    StringBuilder __sb = new StringBuilder("Comic(");
    __sb.Append("Id: ");
    __sb.Append(Id);
    __sb.Append(",AppearWhen: ");
    __sb.Append(AppearWhen);
    __sb.Append(",ComicSequence: ");
    // Dictionary's own ToString prints its type name, not the entries.
    __sb.Append(ComicSequence);
    __sb.Append(")");
    return __sb.ToString();
  }

}
