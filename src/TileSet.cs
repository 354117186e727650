/*
 * Holds one tileset record of five integers and a name, and copies it to and from a Thrift
 * protocol stream. Setters raise per-field flags in __isset, Read fills the struct through those
 * setters, and Write emits only flagged fields. Field IDs 1 to 6 pair the two methods. Integer
 * fields are written whenever they are flagged, even if zero, while Name also needs a non-null
 * value.
 */
using System;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

/// <summary>
/// Struct containing a tile map tileset.
/// </summary>
[Serializable]
public class TileSet : Thrift.Protocol.TAbstractBase, Thrift.Protocol.TBase
{
  private int _firstgid;
  private int _imagewidth;
  private int _imageheight;
  private int _tilewidth;
  private int _tileheight;
  private string _name;

  /// <summary>
  /// This tracks which fields were assigned. All flags start false, so a fresh TileSet writes an
  /// empty struct with only the Stop marker.
  /// </summary>
  public Isset __isset;
  [Serializable]
  public struct Isset {
    public bool firstgid;
    public bool imagewidth;
    public bool imageheight;
    public bool tilewidth;
    public bool tileheight;
    public bool name;
  }

  public TileSet() {
  }

  /// <summary>
  /// Any assignment, including 0, marks the field as set and makes Write emit it.
  /// </summary>
  public int Firstgid {
    get {
      return _firstgid;
    }
    set {
      __isset.firstgid = true;
      this._firstgid = value;
    }
  }

  public int Imagewidth {
    get {
      return _imagewidth;
    }
    set {
      __isset.imagewidth = true;
      this._imagewidth = value;
    }
  }

  public int Imageheight {
    get {
      return _imageheight;
    }
    set {
      __isset.imageheight = true;
      this._imageheight = value;
    }
  }

  public int Tilewidth {
    get {
      return _tilewidth;
    }
    set {
      __isset.tilewidth = true;
      this._tilewidth = value;
    }
  }

  public int Tileheight {
    get {
      return _tileheight;
    }
    set {
      __isset.tileheight = true;
      this._tileheight = value;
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


  public void Read (Thrift.Protocol.TProtocol iprot)
  {
      iprot.ReadStructBegin();
      // The loop ends at the Stop field. Fields not present in the stream keep whatever values the
      // instance already held.
      while (true)
      {
        Thrift.Protocol.TField field = iprot.ReadFieldBegin();
        if (field.Type == Thrift.Protocol.TType.Stop) { 
          break;
        }
        // Each case requires the I32 or String wire type it expects. A field sent under another
        // type is skipped rather than converted, leaving the property and its flag unchanged.
        switch (field.ID)
        {
          case 1:
            if (field.Type == Thrift.Protocol.TType.I32) {
              Firstgid = iprot.ReadI32();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == Thrift.Protocol.TType.I32) {
              Imagewidth = iprot.ReadI32();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == Thrift.Protocol.TType.I32) {
              Imageheight = iprot.ReadI32();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == Thrift.Protocol.TType.I32) {
              Tilewidth = iprot.ReadI32();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == Thrift.Protocol.TType.I32) {
              Tileheight = iprot.ReadI32();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 6:
            if (field.Type == Thrift.Protocol.TType.String) {
              Name = iprot.ReadString();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          // Unknown IDs are skipped so the stream stays aligned for the following fields.
          default: 
            Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
  }

  public void Write(Thrift.Protocol.TProtocol oprot) {
    Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("TileSet");
    oprot.WriteStructBegin(struc);
    // This one TField is reused for each field, and every block sets its name, type and ID before
    // writing.
    Thrift.Protocol.TField field = new Thrift.Protocol.TField();
    // The field is written whenever its flag is set. An assigned Firstgid of 0 goes out as 0,
    // while a never-assigned one is not written at all.
    if (__isset.firstgid) {
      field.Name = "firstgid";
      field.Type = Thrift.Protocol.TType.I32;
      field.ID = 1;
      oprot.WriteFieldBegin(field);
      oprot.WriteI32(Firstgid);
      oprot.WriteFieldEnd();
    }
    if (__isset.imagewidth) {
      field.Name = "imagewidth";
      field.Type = Thrift.Protocol.TType.I32;
      field.ID = 2;
      oprot.WriteFieldBegin(field);
      oprot.WriteI32(Imagewidth);
      oprot.WriteFieldEnd();
    }
    if (__isset.imageheight) {
      field.Name = "imageheight";
      field.Type = Thrift.Protocol.TType.I32;
      field.ID = 3;
      oprot.WriteFieldBegin(field);
      oprot.WriteI32(Imageheight);
      oprot.WriteFieldEnd();
    }
    if (__isset.tilewidth) {
      field.Name = "tilewidth";
      field.Type = Thrift.Protocol.TType.I32;
      field.ID = 4;
      oprot.WriteFieldBegin(field);
      oprot.WriteI32(Tilewidth);
      oprot.WriteFieldEnd();
    }
    if (__isset.tileheight) {
      field.Name = "tileheight";
      field.Type = Thrift.Protocol.TType.I32;
      field.ID = 5;
      oprot.WriteFieldBegin(field);
      oprot.WriteI32(Tileheight);
      oprot.WriteFieldEnd();
    }
    // Name is the only reference field here, so it alone also needs a non-null value.
    if (Name != null && __isset.name) {
      field.Name = "name";
      field.Type = Thrift.Protocol.TType.String;
      field.ID = 6;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(Name);
      oprot.WriteFieldEnd();
    }
    // This ends the field list that Read loops over.
    oprot.WriteFieldStop();
    oprot.WriteStructEnd();
  }

  public override string ToString() {
    // Unset integers print as 0 and a null Name prints as nothing.
    StringBuilder __sb = new StringBuilder("TileSet(");
    __sb.Append("Firstgid: ");
    __sb.Append(Firstgid);
    __sb.Append(",Imagewidth: ");
    __sb.Append(Imagewidth);
    __sb.Append(",Imageheight: ");
    __sb.Append(Imageheight);
    __sb.Append(",Tilewidth: ");
    __sb.Append(Tilewidth);
    __sb.Append(",Tileheight: ");
    __sb.Append(Tileheight);
    __sb.Append(",Name: ");
    __sb.Append(Name);
    __sb.Append(")");
    return __sb.ToString();
  }

}
