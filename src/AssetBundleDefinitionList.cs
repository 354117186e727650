/*
 * Holds a map from int bundle id to AssetBundleDataModel and moves it through a Thrift protocol as
 * field 1. Reading and writing alternate an I32 key with a nested struct. Each value is handled by
 * AssetBundleDataModel's own Read or Write on the same protocol.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

/// <summary>
/// Struct containing the asset bundles of a group, by bundle id.
/// </summary>
[Serializable]
public class AssetBundleDefinitionList : Thrift.Protocol.TAbstractBase, Thrift.Protocol.TBase
{
  private Dictionary<int, AssetBundleDataModel> _assetBundles;

  public Isset __isset;
  [Serializable]
  public struct Isset {
    public bool assetBundles;
  }

  public AssetBundleDefinitionList() {
  }

  public Dictionary<int, AssetBundleDataModel> AssetBundles {
    get {
      return _assetBundles;
    }
    set {
      __isset.assetBundles = true;
      this._assetBundles = value;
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
                // A new dictionary replaces any earlier one. For each of the header's count
                // entries, the key is read first, then a fresh AssetBundleDataModel consumes its
                // struct. A repeated key overwrites the earlier entry, so the last struct read for
                // that id wins.
                AssetBundles = new Dictionary<int, AssetBundleDataModel>();
                Thrift.Protocol.TMap _map1 = iprot.ReadMapBegin();
                for( int _i2 = 0; _i2 < _map1.Count; ++_i2)
                {
                  int _key3;
                  AssetBundleDataModel _val4;
                  _key3 = iprot.ReadI32();
                  _val4 = new AssetBundleDataModel();
                  _val4.Read(iprot);
                  AssetBundles[_key3] = _val4;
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
    Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("AssetBundleDefinitionList");
    oprot.WriteStructBegin(struc);
    Thrift.Protocol.TField field = new Thrift.Protocol.TField();
    if (AssetBundles != null && __isset.assetBundles) {
      field.Name = "assetBundles";
      field.Type = Thrift.Protocol.TType.Map;
      field.ID = 1;
      oprot.WriteFieldBegin(field);
      {
        // The header records key type I32, value type Struct and the current count. Each key is
        // followed at once by its value's struct, in the dictionary's enumeration order.
        oprot.WriteMapBegin(new Thrift.Protocol.TMap(Thrift.Protocol.TType.I32, Thrift.Protocol.TType.Struct, AssetBundles.Count));
        foreach (int _iter5 in AssetBundles.Keys)
        {
          oprot.WriteI32(_iter5);
          // Every value must be non-null, because Write is called on each one directly.
          AssetBundles[_iter5].Write(oprot);
        }
        oprot.WriteMapEnd();
      }
      oprot.WriteFieldEnd();
    }
    oprot.WriteFieldStop();
    oprot.WriteStructEnd();
  }

  /// <summary>
  /// Appends the dictionary's own ToString, not its entries.
  /// </summary>
  public override string ToString() {
    StringBuilder __sb = new StringBuilder("AssetBundleDefinitionList(");
    __sb.Append("AssetBundles: ");
    __sb.Append(AssetBundles);
    __sb.Append(")");
    return __sb.ToString();
  }

}
