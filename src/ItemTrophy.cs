/*
 * Holds a quest trophy's Id and Condition and moves them over a Thrift protocol. Read fills the
 * properties from the stream, Write emits them back, and ToString gives a one-line dump. Every
 * property setter also raises the matching flag in __isset, and Write checks those flags. As a
 * result, only fields that were assigned, either by code or by an earlier Read, are serialized.
 * Read skips unknown field IDs and mismatched wire types instead of failing.
 */
using System;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

/// <summary>
/// Struct containing a quest trophy and its condition.
/// </summary>
[Serializable]
public class ItemTrophy : Thrift.Protocol.TAbstractBase, Thrift.Protocol.TBase
{
  private string _id;
  private float _condition;

  /// <summary>
  /// All flags start false for a new instance; a field reaches the wire only after its setter has
  /// run.
  /// </summary>
  public Isset __isset;
  [Serializable]
  public struct Isset {
    public bool id;
    public bool condition;
  }

  public ItemTrophy() {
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

  public float Condition {
    get {
      return _condition;
    }
    set {
      __isset.condition = true;
      this._condition = value;
    }
  }


  public void Read (Thrift.Protocol.TProtocol iprot)
  {
      iprot.ReadStructBegin();
      while (true)
      {
        // The loop ends on the Stop marker that Write puts after the last field. Unknown IDs and
        // wrong wire types fall through to Skip, which keeps the rest of the stream aligned.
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
            if (field.Type == Thrift.Protocol.TType.Double) {
              // Condition travels as a Thrift double and is narrowed to float here; Write widens
              // it back with WriteDouble.
              Condition = (float)iprot.ReadDouble();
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
    Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("ItemTrophy");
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
    if (__isset.condition) {
      field.Name = "condition";
      field.Type = Thrift.Protocol.TType.Double;
      field.ID = 2;
      oprot.WriteFieldBegin(field);
      oprot.WriteDouble(Condition);
      oprot.WriteFieldEnd();
    }
    oprot.WriteFieldStop();
    oprot.WriteStructEnd();
  }

  public override string ToString() {
    StringBuilder __sb = new StringBuilder("ItemTrophy(");
    __sb.Append("Id: ");
    __sb.Append(Id);
    __sb.Append(",Condition: ");
    __sb.Append(Condition);
    __sb.Append(")");
    return __sb.ToString();
  }

}
