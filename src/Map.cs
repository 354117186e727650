/*
 * Describes a whole tile map for Thrift transport: four 32-bit integers (Width, Height, Tilewidth
 * and Tileheight) plus lists of LevelLayer and TileSet structs. Read walks the fields until Stop
 * and sets each recognised one through its property. It hands every list element to that element
 * type's own Read on the same protocol, so reading a Map pulls in every nested layer and object.
 * Write mirrors this in ID order 1 to 6, calling each element's Write in turn. Fields whose ID or
 * wire type does not match are skipped, so they neither fail the read nor misalign the stream.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

/// <summary>
/// Struct containing a tile map: size, layers and tilesets.
/// </summary>
[Serializable]
public class Map : Thrift.Protocol.TAbstractBase, Thrift.Protocol.TBase
{
  private int _width;
  private int _height;
  private int _tilewidth;
  private int _tileheight;
  private List<LevelLayer> _layers;
  private List<TileSet> _tilesets;

  /// <summary>
  /// Raised by the setters. For the four integers, this flag alone decides whether Write sends
  /// them, since 0 is both a valid value and the default.
  /// </summary>
  public Isset __isset;
  [Serializable]
  public struct Isset {
    public bool width;
    public bool height;
    public bool tilewidth;
    public bool tileheight;
    public bool layers;
    public bool tilesets;
  }

  public Map() {
  }

  public int Width {
    get {
      return _width;
    }
    set {
      __isset.width = true;
      this._width = value;
    }
  }

  public int Height {
    get {
      return _height;
    }
    set {
      __isset.height = true;
      this._height = value;
    }
  }

  public int Tilewidth {
    get {
      return _tilewidth;
    }
    set {
      __isset.tilewidth = true;
      this._tilewidth = value;
    }
  }

  public int Tileheight {
    get {
      return _tileheight;
    }
    set {
      __isset.tileheight = true;
      this._tileheight = value;
    }
  }

  public List<LevelLayer> Layers {
    get {
      return _layers;
    }
    set {
      __isset.layers = true;
      this._layers = value;
    }
  }

  public List<TileSet> Tilesets {
    get {
      return _tilesets;
    }
    set {
      __isset.tilesets = true;
      this._tilesets = value;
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
            if (field.Type == Thrift.Protocol.TType.I32) {
              // Only an I32 is accepted here; the same ID with another wire type is skipped and
              // Width stays unset.
              Width = iprot.ReadI32();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == Thrift.Protocol.TType.I32) {
              Height = iprot.ReadI32();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == Thrift.Protocol.TType.I32) {
              Tilewidth = iprot.ReadI32();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == Thrift.Protocol.TType.I32) {
              Tileheight = iprot.ReadI32();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == Thrift.Protocol.TType.List) {
              {
                // Assigning the new list through Layers raises __isset.layers before any element
                // is read, so even an empty list is written back as an empty list.
                Layers = new List<LevelLayer>();
                Thrift.Protocol.TList _list1 = iprot.ReadListBegin();
                // The loop bound is the header count; for example, a header of Struct × 2 reads
                // two LevelLayer structs, each through its own fields and Stop.
                for( int _i2 = 0; _i2 < _list1.Count; ++_i2)
                {
                  LevelLayer _elem3 = new LevelLayer();
                  _elem3 = new LevelLayer();
                  _elem3.Read(iprot);
                  Layers.Add(_elem3);
                }
                iprot.ReadListEnd();
              }
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 6:
            if (field.Type == Thrift.Protocol.TType.List) {
              {
                // Tilesets is rebuilt from scratch, so contents from an earlier Read of this
                // instance are dropped.
                Tilesets = new List<TileSet>();
                Thrift.Protocol.TList _list4 = iprot.ReadListBegin();
                for( int _i5 = 0; _i5 < _list4.Count; ++_i5)
                {
                  TileSet _elem6 = new TileSet();
                  _elem6 = new TileSet();
                  _elem6.Read(iprot);
                  Tilesets.Add(_elem6);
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
        // Each field is closed before the next ReadFieldBegin, matching Write's
        // WriteFieldBegin/WriteFieldEnd pairs.
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
  }

  public void Write(Thrift.Protocol.TProtocol oprot) {
    Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("Map");
    oprot.WriteStructBegin(struc);
    // A single TField is refilled for each field, so Name, Type and ID are all set anew in every
    // block.
    Thrift.Protocol.TField field = new Thrift.Protocol.TField();
    // Integers are written whenever they are flagged, including 0; the list fields further down
    // must also be non-null.
    if (__isset.width) {
      field.Name = "width";
      field.Type = Thrift.Protocol.TType.I32;
      field.ID = 1;
      oprot.WriteFieldBegin(field);
      oprot.WriteI32(Width);
      oprot.WriteFieldEnd();
    }
    if (__isset.height) {
      field.Name = "height";
      field.Type = Thrift.Protocol.TType.I32;
      field.ID = 2;
      oprot.WriteFieldBegin(field);
      oprot.WriteI32(Height);
      oprot.WriteFieldEnd();
    }
    if (__isset.tilewidth) {
      field.Name = "tilewidth";
      field.Type = Thrift.Protocol.TType.I32;
      field.ID = 3;
      oprot.WriteFieldBegin(field);
      oprot.WriteI32(Tilewidth);
      oprot.WriteFieldEnd();
    }
    if (__isset.tileheight) {
      field.Name = "tileheight";
      field.Type = Thrift.Protocol.TType.I32;
      field.ID = 4;
      oprot.WriteFieldBegin(field);
      oprot.WriteI32(Tileheight);
      oprot.WriteFieldEnd();
    }
    if (Layers != null && __isset.layers) {
      field.Name = "layers";
      field.Type = Thrift.Protocol.TType.List;
      field.ID = 5;
      oprot.WriteFieldBegin(field);
      {
        // The count is written before the elements because Read sizes its loop from it.
        oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, Layers.Count));
        foreach (LevelLayer _iter7 in Layers)
        {
          // Each layer writes its own nested fields, including its Objects list, inside this list.
          _iter7.Write(oprot);
        }
        oprot.WriteListEnd();
      }
      oprot.WriteFieldEnd();
    }
    // A null Tilesets is left out even when flagged, so Read on the other side leaves Tilesets
    // null.
    if (Tilesets != null && __isset.tilesets) {
      field.Name = "tilesets";
      field.Type = Thrift.Protocol.TType.List;
      field.ID = 6;
      oprot.WriteFieldBegin(field);
      {
        oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, Tilesets.Count));
        foreach (TileSet _iter8 in Tilesets)
        {
          _iter8.Write(oprot);
        }
        oprot.WriteListEnd();
      }
      oprot.WriteFieldEnd();
    }
    // Stop is written even when no field is set, which ends the reader's field loop.
    oprot.WriteFieldStop();
    oprot.WriteStructEnd();
  }

  public override string ToString() {
    StringBuilder __sb = new StringBuilder("Map(");
    __sb.Append("Width: ");
    __sb.Append(Width);
    __sb.Append(",Height: ");
    __sb.Append(Height);
    __sb.Append(",Tilewidth: ");
    __sb.Append(Tilewidth);
    __sb.Append(",Tileheight: ");
    __sb.Append(Tileheight);
    __sb.Append(",Layers: ");
    __sb.Append(Layers);
    __sb.Append(",Tilesets: ");
    __sb.Append(Tilesets);
    __sb.Append(")");
    return __sb.ToString();
  }

}
