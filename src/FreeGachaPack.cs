/*
 * Holds one pack record and moves it to and from a Thrift protocol: an id string, a list of
 * FreeGachaPackContent entries and a list of highlight strings. Each property setter raises the
 * matching flag in __isset. Write emits only fields whose flag is raised and whose value is
 * non-null, so fields never assigned are left off the wire. Read walks the incoming fields until a
 * Stop marker and fills properties by field id. It hands each nested entry to
 * FreeGachaPackContent.Read on the same protocol.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

[Serializable]
public class FreeGachaPack : Thrift.Protocol.TAbstractBase, Thrift.Protocol.TBase
{
  private string _id;
  private List<FreeGachaPackContent> _contents;
  private List<string> _highlights;

  /// <summary>
  /// Presence flags, one per field. The property setters raise them, including when Read assigns a
  /// value. No code here clears them, so a property later set to null keeps its flag true and is
  /// dropped by Write only through the null check.
  /// </summary>
  public Isset __isset;
  [Serializable]
  public struct Isset {
    public bool id;
    public bool contents;
    public bool highlights;
  }

  public FreeGachaPack() {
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

  public List<FreeGachaPackContent> Contents {
    get {
      return _contents;
    }
    set {
      __isset.contents = true;
      this._contents = value;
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


  /// <summary>
  /// Fields may arrive in any order. A field with an unknown id, or with a wire type other than the
  /// one expected for its id, is skipped. Its property is then left as it was, so reading into a
  /// reused instance keeps old values for fields absent from the stream.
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
            if (field.Type == Thrift.Protocol.TType.List) {
              {
                // A fresh list replaces any earlier one, so a second Read does not append to the
                // previous contents.
                Contents = new List<FreeGachaPackContent>();
                Thrift.Protocol.TList _list28 = iprot.ReadListBegin();
                // The loop runs for the count from the list header. A count of 0 still leaves
                // Contents as an empty list with its flag set.
                for( int _i29 = 0; _i29 < _list28.Count; ++_i29)
                {
                  FreeGachaPackContent _elem30 = new FreeGachaPackContent();
                  _elem30 = new FreeGachaPackContent();
                  // Each element reads its own nested struct up to that struct's Stop marker,
                  // which leaves the stream at the start of the next element.
                  _elem30.Read(iprot);
                  Contents.Add(_elem30);
                }
                iprot.ReadListEnd();
              }
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == Thrift.Protocol.TType.List) {
              {
                Highlights = new List<string>();
                Thrift.Protocol.TList _list31 = iprot.ReadListBegin();
                for( int _i32 = 0; _i32 < _list31.Count; ++_i32)
                {
                  string _elem33 = null;
                  _elem33 = iprot.ReadString();
                  Highlights.Add(_elem33);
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
    Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("FreeGachaPack");
    oprot.WriteStructBegin(struc);
    // One TField instance is reused for every field, so name, type and id are all reassigned
    // before each WriteFieldBegin.
    Thrift.Protocol.TField field = new Thrift.Protocol.TField();
    if (Id != null && __isset.id) {
      field.Name = "id";
      field.Type = Thrift.Protocol.TType.String;
      field.ID = 1;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(Id);
      oprot.WriteFieldEnd();
    }
    if (Contents != null && __isset.contents) {
      field.Name = "contents";
      field.Type = Thrift.Protocol.TType.List;
      field.ID = 2;
      oprot.WriteFieldBegin(field);
      {
        // The header carries the element type and the count, which Read uses as its loop bound.
        // For example, two contents give a header of Struct with count 2, followed by two nested
        // structs.
        oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, Contents.Count));
        foreach (FreeGachaPackContent _iter34 in Contents)
        {
          _iter34.Write(oprot);
        }
        oprot.WriteListEnd();
      }
      oprot.WriteFieldEnd();
    }
    if (Highlights != null && __isset.highlights) {
      field.Name = "highlights";
      field.Type = Thrift.Protocol.TType.List;
      field.ID = 3;
      oprot.WriteFieldBegin(field);
      {
        oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.String, Highlights.Count));
        foreach (string _iter35 in Highlights)
        {
          oprot.WriteString(_iter35);
        }
        oprot.WriteListEnd();
      }
      oprot.WriteFieldEnd();
    }
    // The Stop marker closes the field sequence; Read's loop exits only when it meets it.
    oprot.WriteFieldStop();
    oprot.WriteStructEnd();
  }

  public override string ToString() {
    StringBuilder __sb = new StringBuilder("FreeGachaPack(");
    __sb.Append("Id: ");
    __sb.Append(Id);
    __sb.Append(",Contents: ");
    // Appending a list adds the list's own ToString text rather than its elements; a null property
    // appends nothing.
    __sb.Append(Contents);
    __sb.Append(",Highlights: ");
    __sb.Append(Highlights);
    __sb.Append(")");
    return __sb.ToString();
  }

}
