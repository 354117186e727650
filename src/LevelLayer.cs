/*
 * Carries one tile map layer over a Thrift protocol: Type, Name, a list of 64-bit Data values and
 * a list of LevelObject entries. Read walks the incoming fields until Stop and assigns each
 * recognised one through its property, which raises the matching __isset flag. It hands each
 * Objects element to LevelObject.Read on the same protocol. Write emits only fields that are both
 * flagged and non-null, in ID order 1 to 4, and frames each list with a header carrying its
 * element type and count. Map holds these layers and serializes them in turn.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

/// <summary>
/// Struct containing a tile map layer.
/// </summary>
[Serializable]
public class LevelLayer : Thrift.Protocol.TAbstractBase, Thrift.Protocol.TBase
{
  private string _type;
  private string _name;
  private List<long> _data;
  private List<LevelObject> _objects;

  /// <summary>
  /// Setters raise these flags. Assigning null still raises a flag, but Write also checks for null,
  /// so such a field is left out.
  /// </summary>
  public Isset __isset;
  [Serializable]
  public struct Isset {
    public bool type;
    public bool name;
    public bool data;
    public bool objects;
  }

  public LevelLayer() {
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

  public string Name {
    get {
      return _name;
    }
    set {
      __isset.name = true;
      this._name = value;
    }
  }

  public List<long> Data {
    get {
      return _data;
    }
    set {
      __isset.data = true;
      this._data = value;
    }
  }

  public List<LevelObject> Objects {
    get {
      return _objects;
    }
    set {
      __isset.objects = true;
      this._objects = value;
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
            if (field.Type == Thrift.Protocol.TType.String) {
              Name = iprot.ReadString();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == Thrift.Protocol.TType.List) {
              {
                // A fresh list replaces any earlier Data rather than appending to it, so a
                // repeated field 3 keeps only its last contents.
                Data = new List<long>();
                Thrift.Protocol.TList _list1 = iprot.ReadListBegin();
                // The count comes from the list header; for example, a header of I64 × 3 means
                // exactly three ReadI64 calls before ReadListEnd.
                for( int _i2 = 0; _i2 < _list1.Count; ++_i2)
                {
                  long _elem3 = 0;
                  _elem3 = iprot.ReadI64();
                  Data.Add(_elem3);
                }
                iprot.ReadListEnd();
              }
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == Thrift.Protocol.TType.List) {
              {
                Objects = new List<LevelObject>();
                Thrift.Protocol.TList _list4 = iprot.ReadListBegin();
                for( int _i5 = 0; _i5 < _list4.Count; ++_i5)
                {
                  LevelObject _elem6 = new LevelObject();
                  _elem6 = new LevelObject();
                  // Each element is read in place from the same protocol, so the nested struct
                  // must consume exactly its own fields up to its Stop marker.
                  _elem6.Read(iprot);
                  Objects.Add(_elem6);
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
    Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("LevelLayer");
    oprot.WriteStructBegin(struc);
    // One TField is reused for every field, so each block must set Name, Type and ID before
    // WriteFieldBegin.
    Thrift.Protocol.TField field = new Thrift.Protocol.TField();
    if (Type != null && __isset.type) {
      field.Name = "type";
      field.Type = Thrift.Protocol.TType.String;
      field.ID = 1;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(Type);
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
    if (Data != null && __isset.data) {
      field.Name = "data";
      field.Type = Thrift.Protocol.TType.List;
      field.ID = 3;
      oprot.WriteFieldBegin(field);
      {
        // The header's count is Data.Count at this moment; Read relies on it to know how many I64
        // values follow.
        oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.I64, Data.Count));
        foreach (long _iter7 in Data)
        {
          oprot.WriteI64(_iter7);
        }
        oprot.WriteListEnd();
      }
      oprot.WriteFieldEnd();
    }
    if (Objects != null && __isset.objects) {
      field.Name = "objects";
      field.Type = Thrift.Protocol.TType.List;
      field.ID = 4;
      oprot.WriteFieldBegin(field);
      {
        // Elements are tagged as Struct, and each one writes its own begin, fields, stop and end.
        oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, Objects.Count));
        foreach (LevelObject _iter8 in Objects)
        {
          _iter8.Write(oprot);
        }
        oprot.WriteListEnd();
      }
      oprot.WriteFieldEnd();
    }
    // This Stop marker is what ends Read's loop on the other side.
    oprot.WriteFieldStop();
    oprot.WriteStructEnd();
  }

  public override string ToString() {
    StringBuilder __sb = new StringBuilder("LevelLayer(");
    __sb.Append("Type: ");
    __sb.Append(Type);
    __sb.Append(",Name: ");
    __sb.Append(Name);
    __sb.Append(",Data: ");
    __sb.Append(Data);
    __sb.Append(",Objects: ");
    __sb.Append(Objects);
    __sb.Append(")");
    return __sb.ToString();
  }

}
