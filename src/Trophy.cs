/*
 * Holds one trophy record of four strings and copies it to and from a Thrift protocol stream. Each
 * setter marks its field in __isset, and Read decodes fields 1 to 4 through those setters. Write
 * emits a field only when it is both flagged and non-null. Priority is carried as a string, not a
 * number, on both sides.
 */
using System;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

/// <summary>
/// Struct containing a trophy definition.
/// </summary>
[Serializable]
public class Trophy : Thrift.Protocol.TAbstractBase, Thrift.Protocol.TBase
{
  private string _id;
  private string _priority;
  private string _spriteAsset;
  private string _imageUrl;

  /// <summary>
  /// All flags start false, and setting a property to null still sets its flag.
  /// </summary>
  public Isset __isset;
  [Serializable]
  public struct Isset {
    public bool id;
    public bool priority;
    public bool spriteAsset;
    public bool imageUrl;
  }

  public Trophy() {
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

  /// <summary>
  /// Priority is kept and sent as a string. Read skips it if the stream carries it under any other
  /// type, such as I32.
  /// </summary>
  public string Priority {
    get {
      return _priority;
    }
    set {
      __isset.priority = true;
      this._priority = value;
    }
  }

  public string SpriteAsset {
    get {
      return _spriteAsset;
    }
    set {
      __isset.spriteAsset = true;
      this._spriteAsset = value;
    }
  }

  public string ImageUrl {
    get {
      return _imageUrl;
    }
    set {
      __isset.imageUrl = true;
      this._imageUrl = value;
    }
  }


  public void Read (Thrift.Protocol.TProtocol iprot)
  {
      iprot.ReadStructBegin();
      // Fields are read until Stop, and fields absent from the stream keep their current values.
      while (true)
      {
        Thrift.Protocol.TField field = iprot.ReadFieldBegin();
        if (field.Type == Thrift.Protocol.TType.Stop) { 
          break;
        }
        // The ID and the type must both match before a value is taken. Mismatches and unknown IDs
        // are skipped so that later fields are still found. A repeated ID overwrites the earlier
        // value.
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
              Priority = iprot.ReadString();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == Thrift.Protocol.TType.String) {
              SpriteAsset = iprot.ReadString();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == Thrift.Protocol.TType.String) {
              ImageUrl = iprot.ReadString();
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
    Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("Trophy");
    oprot.WriteStructBegin(struc);
    // One TField is reused, and each block sets all three of name, type and ID before writing.
    Thrift.Protocol.TField field = new Thrift.Protocol.TField();
    // All four fields are strings, so each one needs both a value and its flag. A fresh Trophy
    // writes only the Stop marker.
    if (Id != null && __isset.id) {
      field.Name = "id";
      field.Type = Thrift.Protocol.TType.String;
      field.ID = 1;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(Id);
      oprot.WriteFieldEnd();
    }
    if (Priority != null && __isset.priority) {
      field.Name = "priority";
      field.Type = Thrift.Protocol.TType.String;
      field.ID = 2;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(Priority);
      oprot.WriteFieldEnd();
    }
    if (SpriteAsset != null && __isset.spriteAsset) {
      field.Name = "spriteAsset";
      field.Type = Thrift.Protocol.TType.String;
      field.ID = 3;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(SpriteAsset);
      oprot.WriteFieldEnd();
    }
    if (ImageUrl != null && __isset.imageUrl) {
      field.Name = "imageUrl";
      field.Type = Thrift.Protocol.TType.String;
      field.ID = 4;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(ImageUrl);
      oprot.WriteFieldEnd();
    }
    oprot.WriteFieldStop();
    oprot.WriteStructEnd();
  }

  public override string ToString() {
    // Null fields append nothing, so an empty Trophy prints its labels with blank values.
    StringBuilder __sb = new StringBuilder("Trophy(");
    __sb.Append("Id: ");
    __sb.Append(Id);
    __sb.Append(",Priority: ");
    __sb.Append(Priority);
    __sb.Append(",SpriteAsset: ");
    __sb.Append(SpriteAsset);
    __sb.Append(",ImageUrl: ");
    __sb.Append(ImageUrl);
    __sb.Append(")");
    return __sb.ToString();
  }

}
