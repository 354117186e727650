/*
 * Describes a region through twelve optional fields: identifying strings, three 32-bit integers,
 * an always-active flag and four date fields kept as plain strings. It converts them to and from a
 * Thrift protocol stream. Setters raise the matching __isset flags, and Read assigns through those
 * setters, so decoded fields count as present. Write sends each field only when it is flagged, and
 * for strings only when it is also non-null. The dates are carried as text, with no parsing or
 * checking in this class.
 */
using System;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

/// <summary>
/// Struct containing a region definition.
/// </summary>
[Serializable]
public class Region : Thrift.Protocol.TAbstractBase, Thrift.Protocol.TBase
{
  private string _id;
  private string _name;
  private string _assetName;
  private string _prerequisite;
  private int _seq;
  private int _assetBundleId;
  private int _assetBundlePrefabId;
  private bool _alwaysActive;
  private string _dateToShow;
  private string _dateToActivate;
  private string _dateToDeactivate;
  private string _dateToHide;

  /// <summary>
  /// Per-field presence flags. For Seq, the asset bundle IDs and AlwaysActive they separate "never
  /// set" from a real 0 or false.
  /// </summary>
  public Isset __isset;
  [Serializable]
  public struct Isset {
    public bool id;
    public bool name;
    public bool assetName;
    public bool prerequisite;
    public bool seq;
    public bool assetBundleId;
    public bool assetBundlePrefabId;
    public bool alwaysActive;
    public bool dateToShow;
    public bool dateToActivate;
    public bool dateToDeactivate;
    public bool dateToHide;
  }

  public Region() {
  }

  public string Id {
    get {
      return _id;
    }
    set {
      // Raising the flag before storing means an assigned null string still counts as set, though
      // Write will not send it.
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

  public string AssetName {
    get {
      return _assetName;
    }
    set {
      __isset.assetName = true;
      this._assetName = value;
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

  public int Seq {
    get {
      return _seq;
    }
    set {
      __isset.seq = true;
      this._seq = value;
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

  public int AssetBundlePrefabId {
    get {
      return _assetBundlePrefabId;
    }
    set {
      __isset.assetBundlePrefabId = true;
      this._assetBundlePrefabId = value;
    }
  }

  public bool AlwaysActive {
    get {
      return _alwaysActive;
    }
    set {
      __isset.alwaysActive = true;
      this._alwaysActive = value;
    }
  }

  /// <summary>
  /// Kept as a raw string. Any date format is up to the writer and the consumers, since nothing
  /// here parses it.
  /// </summary>
  public string DateToShow {
    get {
      return _dateToShow;
    }
    set {
      __isset.dateToShow = true;
      this._dateToShow = value;
    }
  }

  public string DateToActivate {
    get {
      return _dateToActivate;
    }
    set {
      __isset.dateToActivate = true;
      this._dateToActivate = value;
    }
  }

  public string DateToDeactivate {
    get {
      return _dateToDeactivate;
    }
    set {
      __isset.dateToDeactivate = true;
      this._dateToDeactivate = value;
    }
  }

  public string DateToHide {
    get {
      return _dateToHide;
    }
    set {
      __isset.dateToHide = true;
      this._dateToHide = value;
    }
  }


  public void Read (Thrift.Protocol.TProtocol iprot)
  {
      iprot.ReadStructBegin();
      // Loops over field headers until the stop marker. Each ID is read only when its wire type
      // matches, otherwise the field is skipped and its property keeps its earlier value and flag.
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
              AssetName = iprot.ReadString();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == Thrift.Protocol.TType.String) {
              Prerequisite = iprot.ReadString();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          // IDs 5 to 7 expect I32 and ID 8 expects Bool. For example, a field 5 sent as I64 is
          // skipped, so Seq stays unflagged.
          case 5:
            if (field.Type == Thrift.Protocol.TType.I32) {
              Seq = iprot.ReadI32();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 6:
            if (field.Type == Thrift.Protocol.TType.I32) {
              AssetBundleId = iprot.ReadI32();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 7:
            if (field.Type == Thrift.Protocol.TType.I32) {
              AssetBundlePrefabId = iprot.ReadI32();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 8:
            if (field.Type == Thrift.Protocol.TType.Bool) {
              AlwaysActive = iprot.ReadBool();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          // IDs 9 to 12 are the four date strings, read as text.
          case 9:
            if (field.Type == Thrift.Protocol.TType.String) {
              DateToShow = iprot.ReadString();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 10:
            if (field.Type == Thrift.Protocol.TType.String) {
              DateToActivate = iprot.ReadString();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 11:
            if (field.Type == Thrift.Protocol.TType.String) {
              DateToDeactivate = iprot.ReadString();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 12:
            if (field.Type == Thrift.Protocol.TType.String) {
              DateToHide = iprot.ReadString();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          // Unknown IDs are skipped whole, so extra fields from another writer do not break this
          // reader.
          default: 
            Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
  }

  public void Write(Thrift.Protocol.TProtocol oprot) {
    Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("Region");
    oprot.WriteStructBegin(struc);
    // One TField instance is reused for every header, with its name, type and ID overwritten
    // before each write.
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
    if (AssetName != null && __isset.assetName) {
      field.Name = "assetName";
      field.Type = Thrift.Protocol.TType.String;
      field.ID = 3;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(AssetName);
      oprot.WriteFieldEnd();
    }
    if (Prerequisite != null && __isset.prerequisite) {
      field.Name = "prerequisite";
      field.Type = Thrift.Protocol.TType.String;
      field.ID = 4;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(Prerequisite);
      oprot.WriteFieldEnd();
    }
    // Integer and bool fields are gated only on their flag. Seq explicitly set to 0 is written as
    // field 5 with 0, while one never set is left out.
    if (__isset.seq) {
      field.Name = "seq";
      field.Type = Thrift.Protocol.TType.I32;
      field.ID = 5;
      oprot.WriteFieldBegin(field);
      oprot.WriteI32(Seq);
      oprot.WriteFieldEnd();
    }
    if (__isset.assetBundleId) {
      field.Name = "assetBundleId";
      field.Type = Thrift.Protocol.TType.I32;
      field.ID = 6;
      oprot.WriteFieldBegin(field);
      oprot.WriteI32(AssetBundleId);
      oprot.WriteFieldEnd();
    }
    if (__isset.assetBundlePrefabId) {
      field.Name = "assetBundlePrefabId";
      field.Type = Thrift.Protocol.TType.I32;
      field.ID = 7;
      oprot.WriteFieldBegin(field);
      oprot.WriteI32(AssetBundlePrefabId);
      oprot.WriteFieldEnd();
    }
    // AlwaysActive assigned false is still sent as field 8, so a reader can tell an explicit false
    // from an absent field by its flag.
    if (__isset.alwaysActive) {
      field.Name = "alwaysActive";
      field.Type = Thrift.Protocol.TType.Bool;
      field.ID = 8;
      oprot.WriteFieldBegin(field);
      oprot.WriteBool(AlwaysActive);
      oprot.WriteFieldEnd();
    }
    // Each date string is sent only when it is flagged and non-null, under IDs 9 through 12 in
    // that order.
    if (DateToShow != null && __isset.dateToShow) {
      field.Name = "dateToShow";
      field.Type = Thrift.Protocol.TType.String;
      field.ID = 9;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(DateToShow);
      oprot.WriteFieldEnd();
    }
    if (DateToActivate != null && __isset.dateToActivate) {
      field.Name = "dateToActivate";
      field.Type = Thrift.Protocol.TType.String;
      field.ID = 10;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(DateToActivate);
      oprot.WriteFieldEnd();
    }
    if (DateToDeactivate != null && __isset.dateToDeactivate) {
      field.Name = "dateToDeactivate";
      field.Type = Thrift.Protocol.TType.String;
      field.ID = 11;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(DateToDeactivate);
      oprot.WriteFieldEnd();
    }
    if (DateToHide != null && __isset.dateToHide) {
      field.Name = "dateToHide";
      field.Type = Thrift.Protocol.TType.String;
      field.ID = 12;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(DateToHide);
      oprot.WriteFieldEnd();
    }
    oprot.WriteFieldStop();
    oprot.WriteStructEnd();
  }

  /// <summary>
  /// Null strings append nothing, so an unset Id shows as "Id: " followed directly by the next
  /// label.
  /// </summary>
  public override string ToString() {
    StringBuilder __sb = new StringBuilder("Region(");
    __sb.Append("Id: ");
    __sb.Append(Id);
    __sb.Append(",Name: ");
    __sb.Append(Name);
    __sb.Append(",AssetName: ");
    __sb.Append(AssetName);
    __sb.Append(",Prerequisite: ");
    __sb.Append(Prerequisite);
    __sb.Append(",Seq: ");
    __sb.Append(Seq);
    __sb.Append(",AssetBundleId: ");
    __sb.Append(AssetBundleId);
    __sb.Append(",AssetBundlePrefabId: ");
    __sb.Append(AssetBundlePrefabId);
    __sb.Append(",AlwaysActive: ");
    __sb.Append(AlwaysActive);
    __sb.Append(",DateToShow: ");
    __sb.Append(DateToShow);
    __sb.Append(",DateToActivate: ");
    __sb.Append(DateToActivate);
    __sb.Append(",DateToDeactivate: ");
    __sb.Append(DateToDeactivate);
    __sb.Append(",DateToHide: ");
    __sb.Append(DateToHide);
    __sb.Append(")");
    return __sb.ToString();
  }

}
