/*
 * Describes a pack of items with five string fields, an integer price, a list of highlight strings
 * and a list of ItemPackContent entries, and maps it onto Thrift fields 1 to 8. Setters mark
 * presence in __isset. Write sends a field only when it is marked and, for strings and lists,
 * non-null. The contents list is nested: Read creates one ItemPackContent per element and lets it
 * read its own struct from the same protocol. Write hands the protocol to each element in turn, so
 * element order in the stream matches list order.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

/// <summary>
/// Struct containing an item pack definition.
/// </summary>
[Serializable]
public class ItemPack : Thrift.Protocol.TAbstractBase, Thrift.Protocol.TBase
{
  private string _id;
  private string _name;
  private string _description;
  private string _bankId;
  private string _type;
  private int _accPrice;
  /// <summary>
  /// Both list fields hold the reference the caller assigned or the one Read built, and no copy is
  /// made. Edits made through another reference therefore change what Write sends.
  /// </summary>
  private List<string> _highlights;
  private List<ItemPackContent> _contents;

  /// <summary>
  /// A flag can be set while the matching value is null, because the setters mark presence for any
  /// assignment, null included.
  /// </summary>
  public Isset __isset;
  [Serializable]
  public struct Isset {
    public bool id;
    public bool name;
    public bool description;
    public bool bankId;
    public bool type;
    public bool accPrice;
    public bool highlights;
    public bool contents;
  }

  public ItemPack() {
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

  public string BankId {
    get {
      return _bankId;
    }
    set {
      __isset.bankId = true;
      this._bankId = value;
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

  /// <summary>
  /// AccPrice is an int with no null state, so its flag alone separates a price never given from a
  /// price of 0.
  /// </summary>
  public int AccPrice {
    get {
      return _accPrice;
    }
    set {
      __isset.accPrice = true;
      this._accPrice = value;
    }
  }

  public List<string> Highlights {
    get {
      return _highlights;
    }
    set {
      __isset.highlights = true;
      this._highlights = value;
    }
  }

  public List<ItemPackContent> Contents {
    get {
      return _contents;
    }
    set {
      __isset.contents = true;
      this._contents = value;
    }
  }


  /// <summary>
  /// Fields may arrive in any order, and each known id replaces the current value, so for a
  /// repeated id the last occurrence wins.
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
              Name = iprot.ReadString();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == Thrift.Protocol.TType.String) {
              Description = iprot.ReadString();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == Thrift.Protocol.TType.String) {
              BankId = iprot.ReadString();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == Thrift.Protocol.TType.String) {
              Type = iprot.ReadString();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 6:
            if (field.Type == Thrift.Protocol.TType.I32) {
              AccPrice = iprot.ReadI32();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 7:
            if (field.Type == Thrift.Protocol.TType.List) {
              {
                // The list is rebuilt from scratch with as many strings as the header count gives.
                // A count of 0 leaves an empty list with its flag set.
                Highlights = new List<string>();
                Thrift.Protocol.TList _list1 = iprot.ReadListBegin();
                for( int _i2 = 0; _i2 < _list1.Count; ++_i2)
                {
                  string _elem3 = null;
                  _elem3 = iprot.ReadString();
                  Highlights.Add(_elem3);
                }
                iprot.ReadListEnd();
              }
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 8:
            if (field.Type == Thrift.Protocol.TType.List) {
              {
                Contents = new List<ItemPackContent>();
                Thrift.Protocol.TList _list4 = iprot.ReadListBegin();
                for( int _i5 = 0; _i5 < _list4.Count; ++_i5)
                {
                  // Each element reads a complete nested struct, including its own Stop marker,
                  // before the next element starts. Afterwards the outer loop continues with the
                  // next pack field.
                  ItemPackContent _elem6 = new ItemPackContent();
                  _elem6 = new ItemPackContent();
                  _elem6.Read(iprot);
                  Contents.Add(_elem6);
                }
                // ReadListEnd closes the list only after the number of elements given in the
                // header has been read.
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
    Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("ItemPack");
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
    if (Name != null && __isset.name) {
      field.Name = "name";
      field.Type = Thrift.Protocol.TType.String;
      field.ID = 2;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(Name);
      oprot.WriteFieldEnd();
    }
    if (Description != null && __isset.description) {
      field.Name = "description";
      field.Type = Thrift.Protocol.TType.String;
      field.ID = 3;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(Description);
      oprot.WriteFieldEnd();
    }
    if (BankId != null && __isset.bankId) {
      field.Name = "bankId";
      field.Type = Thrift.Protocol.TType.String;
      field.ID = 4;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(BankId);
      oprot.WriteFieldEnd();
    }
    if (Type != null && __isset.type) {
      field.Name = "type";
      field.Type = Thrift.Protocol.TType.String;
      field.ID = 5;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(Type);
      oprot.WriteFieldEnd();
    }
    // Only the flag is checked for AccPrice, so a price set to 0 is still written.
    if (__isset.accPrice) {
      field.Name = "accPrice";
      field.Type = Thrift.Protocol.TType.I32;
      field.ID = 6;
      oprot.WriteFieldBegin(field);
      oprot.WriteI32(AccPrice);
      oprot.WriteFieldEnd();
    }
    if (Highlights != null && __isset.highlights) {
      field.Name = "highlights";
      field.Type = Thrift.Protocol.TType.List;
      field.ID = 7;
      oprot.WriteFieldBegin(field);
      {
        // The header carries String and the highlight count, and Read relies on that count to know
        // when the list ends.
        oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.String, Highlights.Count));
        foreach (string _iter7 in Highlights)
        {
          oprot.WriteString(_iter7);
        }
        oprot.WriteListEnd();
      }
      oprot.WriteFieldEnd();
    }
    if (Contents != null && __isset.contents) {
      field.Name = "contents";
      field.Type = Thrift.Protocol.TType.List;
      field.ID = 8;
      oprot.WriteFieldBegin(field);
      {
        // Elements are declared as Struct with the list's count, for example Struct and 2 for two
        // contents. Each element then writes its own fields and Stop marker.
        oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, Contents.Count));
        foreach (ItemPackContent _iter8 in Contents)
        {
          // Every entry must be non-null. Only the list as a whole is null-checked, and calling
          // Write on a null entry throws.
          _iter8.Write(oprot);
        }
        oprot.WriteListEnd();
      }
      oprot.WriteFieldEnd();
    }
    oprot.WriteFieldStop();
    oprot.WriteStructEnd();
  }

  public override string ToString() {
    StringBuilder __sb = new StringBuilder("ItemPack(");
    __sb.Append("Id: ");
    __sb.Append(Id);
    __sb.Append(",Name: ");
    __sb.Append(Name);
    __sb.Append(",Description: ");
    __sb.Append(Description);
    __sb.Append(",BankId: ");
    __sb.Append(BankId);
    __sb.Append(",Type: ");
    __sb.Append(Type);
    __sb.Append(",AccPrice: ");
    __sb.Append(AccPrice);
    __sb.Append(",Highlights: ");
    // Highlights and Contents are appended through their ToString, so the text shows the list type
    // name, not the entries.
    __sb.Append(Highlights);
    __sb.Append(",Contents: ");
    __sb.Append(Contents);
    __sb.Append(")");
    return __sb.ToString();
  }

}
