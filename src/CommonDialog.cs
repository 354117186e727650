/*
 * Holds a dialog type string and an ordered list of CommonDialogDescription structs, serialised as
 * Thrift fields 1 and 2. Reading the list hands the protocol to each element's own Read in turn,
 * and writing calls each element's Write. The nested structs must therefore consume and emit
 * exactly their own fields for the stream to stay aligned. Setters raise __isset flags, and Write
 * skips unflagged or null fields.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

/// <summary>
/// Struct containing a common dialog and its descriptions.
/// </summary>
[Serializable]
public class CommonDialog : Thrift.Protocol.TAbstractBase, Thrift.Protocol.TBase
{
  private string _type;
  /// <summary>
  /// Element order is kept from the wire and written back in the same order.
  /// </summary>
  private List<CommonDialogDescription> _descriptions;

  public Isset __isset;
  [Serializable]
  public struct Isset {
    public bool type;
    public bool descriptions;
  }

  public CommonDialog() {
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

  public List<CommonDialogDescription> Descriptions {
    get {
      return _descriptions;
    }
    set {
      __isset.descriptions = true;
      this._descriptions = value;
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
            if (field.Type == Thrift.Protocol.TType.String) {
              Type = iprot.ReadString();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == Thrift.Protocol.TType.List) {
              {
                // A new list replaces any earlier value before the elements are read.
                Descriptions = new List<CommonDialogDescription>();
                Thrift.Protocol.TList _list1 = iprot.ReadListBegin();
                // The element count comes from the list header; for example, a count of 3 means
                // three nested structs are read back to back.
                for( int _i2 = 0; _i2 < _list1.Count; ++_i2)
                {
                  CommonDialogDescription _elem3 = new CommonDialogDescription();
                  _elem3 = new CommonDialogDescription();
                  // Each element reads its own fields up to its Stop marker, leaving the protocol
                  // at the start of the next element.
                  _elem3.Read(iprot);
                  Descriptions.Add(_elem3);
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
    Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("CommonDialog");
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
    // An empty but non-null list is still written, as a list header with count 0.
    if (Descriptions != null && __isset.descriptions) {
      field.Name = "descriptions";
      field.Type = Thrift.Protocol.TType.List;
      field.ID = 2;
      oprot.WriteFieldBegin(field);
      {
        // Declares struct elements and their count before the nested writes.
        oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, Descriptions.Count));
        foreach (CommonDialogDescription _iter4 in Descriptions)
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

  public override string ToString() {
    StringBuilder __sb = new StringBuilder("CommonDialog(");
    __sb.Append("Type: ");
    __sb.Append(Type);
    __sb.Append(",Descriptions: ");
    // List's ToString prints its type name, not the descriptions.
    __sb.Append(Descriptions);
    __sb.Append(")");
    return __sb.ToString();
  }

}
