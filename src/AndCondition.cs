/*
 * Holds one achievement condition: an id string, an int DistinctiveElementAmount, and a list of
 * OrConditions entries. These move through a Thrift protocol as field IDs 1, 2 and 3.
 * Achievement's Read and Write reach this class for each element of their andConditions list. This
 * class in turn hands each OrConditions element its own Read or Write on the same protocol.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

/// <summary>
/// Struct containing an achievement condition.
/// </summary>
[Serializable]
public class AndCondition : Thrift.Protocol.TAbstractBase, Thrift.Protocol.TBase
{
  private string _id;
  private int _distinctiveElementAmount;
  private List<OrConditions> _orConditions;

  /// <summary>
  /// The flags record assignment, not content. For the int field, the flag is the only way to tell
  /// an unset value from an explicit 0.
  /// </summary>
  public Isset __isset;
  [Serializable]
  public struct Isset {
    public bool id;
    public bool distinctiveElementAmount;
    public bool orConditions;
  }

  public AndCondition() {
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

  public int DistinctiveElementAmount {
    get {
      return _distinctiveElementAmount;
    }
    set {
      __isset.distinctiveElementAmount = true;
      this._distinctiveElementAmount = value;
    }
  }

  public List<OrConditions> OrConditions {
    get {
      return _orConditions;
    }
    set {
      __isset.orConditions = true;
      this._orConditions = value;
    }
  }


  /// <summary>
  /// Reads until Stop, matching fields by ID. Wrong wire types and unknown IDs are skipped, and
  /// fields absent from the stream keep their prior state.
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
            if (field.Type == Thrift.Protocol.TType.I32) {
              DistinctiveElementAmount = iprot.ReadI32();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == Thrift.Protocol.TType.List) {
              {
                // Replaces any earlier list. The header count sets how many OrConditions are read.
                // Each one consumes its own nested struct, so the next read starts at the
                // following element.
                OrConditions = new List<OrConditions>();
                Thrift.Protocol.TList _list1 = iprot.ReadListBegin();
                for( int _i2 = 0; _i2 < _list1.Count; ++_i2)
                {
                  OrConditions _elem3 = new OrConditions();
                  _elem3 = new OrConditions();
                  _elem3.Read(iprot);
                  OrConditions.Add(_elem3);
                }
                iprot.ReadListEnd();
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
    Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("AndCondition");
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
    // Written whenever flagged, including the value 0, because an int has no null case.
    if (__isset.distinctiveElementAmount) {
      field.Name = "distinctiveElementAmount";
      field.Type = Thrift.Protocol.TType.I32;
      field.ID = 2;
      oprot.WriteFieldBegin(field);
      oprot.WriteI32(DistinctiveElementAmount);
      oprot.WriteFieldEnd();
    }
    if (OrConditions != null && __isset.orConditions) {
      field.Name = "orConditions";
      field.Type = Thrift.Protocol.TType.List;
      field.ID = 3;
      oprot.WriteFieldBegin(field);
      {
        // The header records element type Struct and the list's current count. Elements follow in
        // list order.
        oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, OrConditions.Count));
        foreach (OrConditions _iter4 in OrConditions)
        {
          _iter4.Write(oprot);
        }
        oprot.WriteListEnd();
      }
      oprot.WriteFieldEnd();
    }
    oprot.WriteFieldStop();
    oprot.WriteStructEnd();
  }

  /// <summary>
  /// Prints all three properties regardless of __isset. The list is shown through its own ToString,
  /// not element by element.
  /// </summary>
  public override string ToString() {
    StringBuilder __sb = new StringBuilder("AndCondition(");
    __sb.Append("Id: ");
    __sb.Append(Id);
    __sb.Append(",DistinctiveElementAmount: ");
    __sb.Append(DistinctiveElementAmount);
    __sb.Append(",OrConditions: ");
    __sb.Append(OrConditions);
    __sb.Append(")");
    return __sb.ToString();
  }

}
