/*
 * Holds a single map from string to int and moves it through a Thrift protocol as field 1. The
 * setter flags the field, and Read rebuilds the dictionary from the count in the map header. Write
 * emits the map only when the flag is set and the dictionary is non-null.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

/// <summary>
/// Struct containing the AP costs of a rarity.
/// </summary>
[Serializable]
public class ApCost : Thrift.Protocol.TAbstractBase, Thrift.Protocol.TBase
{
  private Dictionary<string, int> _definition;

  public Isset __isset;
  [Serializable]
  public struct Isset {
    public bool definition;
  }

  public ApCost() {
  }

  public Dictionary<string, int> Definition {
    get {
      return _definition;
    }
    set {
      __isset.definition = true;
      this._definition = value;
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
            if (field.Type == Thrift.Protocol.TType.Map) {
              {
                // A new dictionary replaces any earlier one. Keys and values alternate on the
                // wire, key first. A repeated key overwrites through the indexer, so the last
                // value wins. For example, the pairs (a,3) and (a,5) leave a single entry a=5, one
                // fewer than the header count.
                Definition = new Dictionary<string, int>();
                Thrift.Protocol.TMap _map1 = iprot.ReadMapBegin();
                for( int _i2 = 0; _i2 < _map1.Count; ++_i2)
                {
                  string _key3;
                  int _val4;
                  _key3 = iprot.ReadString();
                  _val4 = iprot.ReadI32();
                  Definition[_key3] = _val4;
                }
                iprot.ReadMapEnd();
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
    Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("ApCost");
    oprot.WriteStructBegin(struc);
    Thrift.Protocol.TField field = new Thrift.Protocol.TField();
    if (Definition != null && __isset.definition) {
      field.Name = "definition";
      field.Type = Thrift.Protocol.TType.Map;
      field.ID = 1;
      oprot.WriteFieldBegin(field);
      {
        // The header carries key type String, value type I32 and the current count. Pairs go out
        // in the dictionary's enumeration order, each key followed by its value.
        oprot.WriteMapBegin(new Thrift.Protocol.TMap(Thrift.Protocol.TType.String, Thrift.Protocol.TType.I32, Definition.Count));
        foreach (string _iter5 in Definition.Keys)
        {
          oprot.WriteString(_iter5);
          oprot.WriteI32(Definition[_iter5]);
        }
        oprot.WriteMapEnd();
      }
      oprot.WriteFieldEnd();
    }
    oprot.WriteFieldStop();
    oprot.WriteStructEnd();
  }

  /// <summary>
  /// Definition is appended through the dictionary's own ToString, not entry by entry.
  /// </summary>
  public override string ToString() {
    StringBuilder __sb = new StringBuilder("ApCost(");
    __sb.Append("Definition: ");
    __sb.Append(Definition);
    __sb.Append(")");
    return __sb.ToString();
  }

}
