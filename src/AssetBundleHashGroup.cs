/*
 * Holds a map from string to string and moves it through a Thrift protocol as field 1. The setter
 * flags the field, and Read rebuilds the dictionary from the count in the map header. Write emits
 * the map only when it is flagged and non-null.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

/// <summary>
/// Struct containing a group of asset bundle hashes.
/// </summary>
[Serializable]
public class AssetBundleHashGroup : Thrift.Protocol.TAbstractBase, Thrift.Protocol.TBase
{
  /// <summary>
  /// Keys and values are both plain strings. This class does not compute or check any hash.
  /// </summary>
  private Dictionary<string, string> _assetBundleHashes;

  public Isset __isset;
  [Serializable]
  public struct Isset {
    public bool assetBundleHashes;
  }

  public AssetBundleHashGroup() {
  }

  public Dictionary<string, string> AssetBundleHashes {
    get {
      return _assetBundleHashes;
    }
    set {
      __isset.assetBundleHashes = true;
      this._assetBundleHashes = value;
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
            if (field.Type == Thrift.Protocol.TType.Map) {
              {
                // A new dictionary replaces any earlier one, and each entry reads its key and then
                // its value as strings. A repeated key overwrites the earlier entry, so the
                // dictionary can end with fewer entries than the header count.
                AssetBundleHashes = new Dictionary<string, string>();
                Thrift.Protocol.TMap _map1 = iprot.ReadMapBegin();
                for( int _i2 = 0; _i2 < _map1.Count; ++_i2)
                {
                  string _key3;
                  string _val4;
                  _key3 = iprot.ReadString();
                  _val4 = iprot.ReadString();
                  AssetBundleHashes[_key3] = _val4;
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
    Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("AssetBundleHashGroup");
    oprot.WriteStructBegin(struc);
    Thrift.Protocol.TField field = new Thrift.Protocol.TField();
    if (AssetBundleHashes != null && __isset.assetBundleHashes) {
      field.Name = "assetBundleHashes";
      field.Type = Thrift.Protocol.TType.Map;
      field.ID = 1;
      oprot.WriteFieldBegin(field);
      {
        // The header carries String as both key and value type, plus the current count. Pairs
        // follow in enumeration order, key before value.
        oprot.WriteMapBegin(new Thrift.Protocol.TMap(Thrift.Protocol.TType.String, Thrift.Protocol.TType.String, AssetBundleHashes.Count));
        foreach (string _iter5 in AssetBundleHashes.Keys)
        {
          oprot.WriteString(_iter5);
          oprot.WriteString(AssetBundleHashes[_iter5]);
        }
        oprot.WriteMapEnd();
      }
      oprot.WriteFieldEnd();
    }
    // Stop ends the field list so a reader's loop terminates.
    oprot.WriteFieldStop();
    oprot.WriteStructEnd();
  }

  /// <summary>
  /// Appends the dictionary's own ToString, not its entries.
  /// </summary>
  public override string ToString() {
    StringBuilder __sb = new StringBuilder("AssetBundleHashGroup(");
    __sb.Append("AssetBundleHashes: ");
    __sb.Append(AssetBundleHashes);
    __sb.Append(")");
    return __sb.ToString();
  }

}
