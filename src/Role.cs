/*
 * Carries a role's id and sprite name through a Thrift protocol. Read matches field IDs 1 and 2,
 * Write emits each string in that ID order, and the Isset flags record which properties were ever
 * assigned.
 */
using System;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

/// <summary>
/// Struct containing a role definition.
/// </summary>
[Serializable]
public class Role : Thrift.Protocol.TAbstractBase, Thrift.Protocol.TBase
{
  private string _id;
  private string _spriteName;

  /// <summary>
  /// The setters raise these flags on any assignment, null included; a fresh Role has both flags
  /// false and writes an empty struct.
  /// </summary>
  public Isset __isset;
  [Serializable]
  public struct Isset {
    public bool id;
    public bool spriteName;
  }

  public Role() {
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

  public string SpriteName {
    get {
      return _spriteName;
    }
    set {
      __isset.spriteName = true;
      this._spriteName = value;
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
        // IDs 1 and 2 are read only when tagged String; a mismatched type or any other ID is
        // skipped, so the rest of the struct still parses.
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
              SpriteName = iprot.ReadString();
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
    Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("Role");
    oprot.WriteStructBegin(struc);
    Thrift.Protocol.TField field = new Thrift.Protocol.TField();
    // A field is written only if it is both flagged and non-null, so setting SpriteName = null
    // leaves field 2 out.
    if (Id != null && __isset.id) {
      field.Name = "id";
      field.Type = Thrift.Protocol.TType.String;
      field.ID = 1;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(Id);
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
    // The Stop marker closes the field list; Read relies on it to leave its loop.
    oprot.WriteFieldStop();
    oprot.WriteStructEnd();
  }

  public override string ToString() {
    StringBuilder __sb = new StringBuilder("Role(");
    __sb.Append("Id: ");
    __sb.Append(Id);
    // Null values append nothing, e.g. "Role(Id: a,SpriteName: )".
    __sb.Append(",SpriteName: ");
    __sb.Append(SpriteName);
    __sb.Append(")");
    return __sb.ToString();
  }

}
