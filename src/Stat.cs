/*
 * Describes a stat through three strings and a boolean, and moves it to and from a Thrift protocol
 * under field IDs 1 to 4. Each property setter raises an __isset flag. Read restores fields
 * through those setters, and Write sends only fields whose flag is raised, dropping null strings,
 * so the set of fields written matches the set assigned or read.
 */
using System;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

/// <summary>
/// Struct containing a stat definition.
/// </summary>
[Serializable]
public class Stat : Thrift.Protocol.TAbstractBase, Thrift.Protocol.TBase
{
  private string _id;
  private string _type;
  private string _spriteName;
  private bool _fixedOnRandom;

  /// <summary>
  /// Flags begin false and are only raised, never cleared, so once a property is assigned it stays
  /// marked for writing.
  /// </summary>
  public Isset __isset;
  [Serializable]
  public struct Isset {
    public bool id;
    public bool type;
    public bool spriteName;
    public bool fixedOnRandom;
  }

  public Stat() {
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

  public bool FixedOnRandom {
    get {
      return _fixedOnRandom;
    }
    set {
      __isset.fixedOnRandom = true;
      this._fixedOnRandom = value;
    }
  }


  /// <summary>
  /// Reads fields until the Stop marker. Unknown IDs and fields with an unexpected wire type are
  /// skipped without raising any flag, and fields absent from the stream keep their current values.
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
              Id = iprot.ReadString();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == Thrift.Protocol.TType.String) {
              Type = iprot.ReadString();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == Thrift.Protocol.TType.String) {
              SpriteName = iprot.ReadString();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            // A bool field raises FixedOnRandom's flag even when the value read is false.
            if (field.Type == Thrift.Protocol.TType.Bool) {
              FixedOnRandom = iprot.ReadBool();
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

  /// <summary>
  /// Writes fields in ID order, reusing one TField and closing with the Stop marker. Strings are
  /// written only when flagged and non-null, and FixedOnRandom whenever flagged.
  /// </summary>
  public void Write(Thrift.Protocol.TProtocol oprot) {
    Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("Stat");
    oprot.WriteStructBegin(struc);
    Thrift.Protocol.TField field = new Thrift.Protocol.TField();
    // A flagged but null Id is omitted, so reading the output back leaves Id unset.
    if (Id != null && __isset.id) {
      field.Name = "id";
      field.Type = Thrift.Protocol.TType.String;
      field.ID = 1;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(Id);
      oprot.WriteFieldEnd();
    }
    if (Type != null && __isset.type) {
      field.Name = "type";
      field.Type = Thrift.Protocol.TType.String;
      field.ID = 2;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(Type);
      oprot.WriteFieldEnd();
    }
    if (SpriteName != null && __isset.spriteName) {
      field.Name = "spriteName";
      field.Type = Thrift.Protocol.TType.String;
      field.ID = 3;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(SpriteName);
      oprot.WriteFieldEnd();
    }
    // No null case exists for a bool, so a set false is written and read back as set.
    if (__isset.fixedOnRandom) {
      field.Name = "fixedOnRandom";
      field.Type = Thrift.Protocol.TType.Bool;
      field.ID = 4;
      oprot.WriteFieldBegin(field);
      oprot.WriteBool(FixedOnRandom);
      oprot.WriteFieldEnd();
    }
    oprot.WriteFieldStop();
    oprot.WriteStructEnd();
  }

  /// <summary>
  /// Prints all four fields whether or not they are set. Null strings append nothing, and
  /// FixedOnRandom appears as True or False.
  /// </summary>
  public override string ToString() {
    StringBuilder __sb = new StringBuilder("Stat(");
    __sb.Append("Id: ");
    __sb.Append(Id);
    __sb.Append(",Type: ");
    __sb.Append(Type);
    __sb.Append(",SpriteName: ");
    __sb.Append(SpriteName);
    __sb.Append(",FixedOnRandom: ");
    __sb.Append(FixedOnRandom);
    __sb.Append(")");
    return __sb.ToString();
  }

}
