/*
 * Holds one asset name string and moves it through a Thrift protocol as field 1.
 * AssetBundleDefinitionList stores these as map values and drives their Read and Write.
 */
using System;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

/// <summary>
/// Struct containing an asset bundle definition.
/// </summary>
[Serializable]
public class AssetBundleDataModel : Thrift.Protocol.TAbstractBase, Thrift.Protocol.TBase
{
  private string _assetName;

  public Isset __isset;
  [Serializable]
  public struct Isset {
    public bool assetName;
  }

  public AssetBundleDataModel() {
  }

  public string AssetName {
    get {
      return _assetName;
    }
    set {
      __isset.assetName = true;
      this._assetName = value;
    }
  }


  /// <summary>
  /// Reads until Stop. A field 1 of another type, or any other field ID, is skipped. If field 1 is
  /// missing, AssetName and its flag stay as they were.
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
              AssetName = iprot.ReadString();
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
    Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("AssetBundleDataModel");
    oprot.WriteStructBegin(struc);
    Thrift.Protocol.TField field = new Thrift.Protocol.TField();
    // Written only when the setter has run and the value is non-null. Otherwise the struct carries
    // just the Stop marker.
    if (AssetName != null && __isset.assetName) {
      field.Name = "assetName";
      field.Type = Thrift.Protocol.TType.String;
      field.ID = 1;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(AssetName);
      oprot.WriteFieldEnd();
    }
    oprot.WriteFieldStop();
    oprot.WriteStructEnd();
  }

  /// <summary>
  /// Prints AssetName regardless of __isset; null appends nothing after the label.
  /// </summary>
  public override string ToString() {
    StringBuilder __sb = new StringBuilder("AssetBundleDataModel(");
    __sb.Append("AssetName: ");
    __sb.Append(AssetName);
    __sb.Append(")");
    return __sb.ToString();
  }

}
