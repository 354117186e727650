/*
 * Describes an item through four strings (type, sprite name, name and description), a boolean and
 * an integer, and converts it to and from a Thrift struct with fields 1 to 6. The property setters
 * are the only place that marks fields present in __isset, and both Read and callers go through
 * them. Write emits only present fields, and a string must also be non-null. As a result, an unset
 * ComicValue and a ComicValue explicitly set to false produce different output.
 */
using System;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

/// <summary>
/// Struct containing an item definition.
/// </summary>
[Serializable]
public class Item : Thrift.Protocol.TAbstractBase, Thrift.Protocol.TBase
{
  private string _type;
  private string _spriteName;
  private string _name;
  private string _description;
  private bool _comicValue;
  private int _regionValueOnList;

  /// <summary>
  /// Read marks only the fields it actually finds, so after a read these flags show which of the
  /// six values came from the stream or were set earlier. A cleared flag means the value is still
  /// the default.
  /// </summary>
  public Isset __isset;
  [Serializable]
  public struct Isset {
    public bool type;
    public bool spriteName;
    public bool name;
    public bool description;
    public bool comicValue;
    public bool regionValueOnList;
  }

  public Item() {
  }

  /// <summary>
  /// Type names both this property and the wire-type member of TField. Inside Read and Write,
  /// field.Type refers to the TField, while a bare Type refers to this property.
  /// </summary>
  public string Type {
    get {
      return _type;
    }
    set {
      __isset.type = true;
      this._type = value;
    }
  }

  public string SpriteName {
    get {
      return _spriteName;
    }
    set {
      __isset.spriteName = true;
      this._spriteName = value;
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

  public bool ComicValue {
    get {
      return _comicValue;
    }
    set {
      __isset.comicValue = true;
      this._comicValue = value;
    }
  }

  public int RegionValueOnList {
    get {
      return _regionValueOnList;
    }
    set {
      __isset.regionValueOnList = true;
      this._regionValueOnList = value;
    }
  }


  public void Read (Thrift.Protocol.TProtocol iprot)
  {
      iprot.ReadStructBegin();
      while (true)
      {
        Thrift.Protocol.TField field = iprot.ReadFieldBegin();
        // The Stop marker ends the struct. Without this break the loop would read past the struct
        // into whatever follows in the stream.
        if (field.Type == Thrift.Protocol.TType.Stop) { 
          break;
        }
        switch (field.ID)
        {
          case 1:
            if (field.Type == Thrift.Protocol.TType.String) {
              Type = iprot.ReadString();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == Thrift.Protocol.TType.String) {
              SpriteName = iprot.ReadString();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == Thrift.Protocol.TType.String) {
              Name = iprot.ReadString();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == Thrift.Protocol.TType.String) {
              Description = iprot.ReadString();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            // Only the Bool wire type is accepted. An int sent for field 5 is skipped rather than
            // converted, so on a fresh instance ComicValue stays false and its flag stays clear.
            if (field.Type == Thrift.Protocol.TType.Bool) {
              ComicValue = iprot.ReadBool();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 6:
            if (field.Type == Thrift.Protocol.TType.I32) {
              RegionValueOnList = iprot.ReadI32();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          default: 
            Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        // ReadFieldEnd runs for every field, skipped ones included, so protocols that need a
        // closing step per field stay in step.
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
  }

  public void Write(Thrift.Protocol.TProtocol oprot) {
    Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("Item");
    oprot.WriteStructBegin(struc);
    Thrift.Protocol.TField field = new Thrift.Protocol.TField();
    if (Type != null && __isset.type) {
      field.Name = "type";
      field.Type = Thrift.Protocol.TType.String;
      field.ID = 1;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(Type);
      oprot.WriteFieldEnd();
    }
    if (SpriteName != null && __isset.spriteName) {
      field.Name = "spriteName";
      field.Type = Thrift.Protocol.TType.String;
      field.ID = 2;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(SpriteName);
      oprot.WriteFieldEnd();
    }
    if (Name != null && __isset.name) {
      field.Name = "name";
      field.Type = Thrift.Protocol.TType.String;
      field.ID = 3;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(Name);
      oprot.WriteFieldEnd();
    }
    if (Description != null && __isset.description) {
      field.Name = "description";
      field.Type = Thrift.Protocol.TType.String;
      field.ID = 4;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(Description);
      oprot.WriteFieldEnd();
    }
    // Because false is a real value here, the flag decides rather than the value. Setting
    // ComicValue = false still writes field 5.
    if (__isset.comicValue) {
      field.Name = "comicValue";
      field.Type = Thrift.Protocol.TType.Bool;
      field.ID = 5;
      oprot.WriteFieldBegin(field);
      oprot.WriteBool(ComicValue);
      oprot.WriteFieldEnd();
    }
    if (__isset.regionValueOnList) {
      field.Name = "regionValueOnList";
      field.Type = Thrift.Protocol.TType.I32;
      field.ID = 6;
      oprot.WriteFieldBegin(field);
      oprot.WriteI32(RegionValueOnList);
      oprot.WriteFieldEnd();
    }
    oprot.WriteFieldStop();
    oprot.WriteStructEnd();
  }

  public override string ToString() {
    StringBuilder __sb = new StringBuilder("Item(");
    __sb.Append("Type: ");
    __sb.Append(Type);
    __sb.Append(",SpriteName: ");
    __sb.Append(SpriteName);
    __sb.Append(",Name: ");
    __sb.Append(Name);
    __sb.Append(",Description: ");
    __sb.Append(Description);
    __sb.Append(",ComicValue: ");
    // Bool and int values are appended with their own formatting. ToString therefore shows False
    // and 0 for fields never set, exactly as it does for fields set to those values.
    __sb.Append(ComicValue);
    __sb.Append(",RegionValueOnList: ");
    __sb.Append(RegionValueOnList);
    __sb.Append(")");
    return __sb.ToString();
  }

}
