/*
 * Wraps an ordered list of DailyGachaContent entries as a Thrift struct. Read builds a new list
 * and hands each element to DailyGachaContent.Read. Write frames the list with its count and hands
 * each element to DailyGachaContent.Write, so the element format is defined entirely by that
 * class.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

/// <summary>
/// Struct containing a daily gacha pack definition.
/// </summary>
[Serializable]
public class DailyGachaPack : Thrift.Protocol.TAbstractBase, Thrift.Protocol.TBase
{
  private List<DailyGachaContent> _content;

  public Isset __isset;
  [Serializable]
  public struct Isset {
    public bool content;
  }

  public DailyGachaPack() {
  }

  public List<DailyGachaContent> Content {
    get {
      return _content;
    }
    set {
      __isset.content = true;
      this._content = value;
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
            if (field.Type == Thrift.Protocol.TType.List) {
              {
                // A fresh list replaces any earlier one, so reading into a reused instance does
                // not append to the old entries. A wire list with count 0 yields an empty list
                // with the flag set.
                Content = new List<DailyGachaContent>();
                Thrift.Protocol.TList _list1 = iprot.ReadListBegin();
                for( int _i2 = 0; _i2 < _list1.Count; ++_i2)
                {
                  DailyGachaContent _elem3 = new DailyGachaContent();
                  _elem3 = new DailyGachaContent();
                  _elem3.Read(iprot);
                  Content.Add(_elem3);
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
    Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("DailyGachaPack");
    oprot.WriteStructBegin(struc);
    Thrift.Protocol.TField field = new Thrift.Protocol.TField();
    if (Content != null && __isset.content) {
      field.Name = "content";
      field.Type = Thrift.Protocol.TType.List;
      field.ID = 1;
      oprot.WriteFieldBegin(field);
      {
        // The header records element type Struct and Content.Count, taken before the loop starts.
        // A reader loops exactly that many times, so the list must not change while it is being
        // written. A null element throws at its Write call.
        oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, Content.Count));
        foreach (DailyGachaContent _iter4 in Content)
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
    StringBuilder __sb = new StringBuilder("DailyGachaPack(");
    __sb.Append("Content: ");
    // Append(object) calls List.ToString, which returns the type name, not the entries.
    __sb.Append(Content);
    __sb.Append(")");
    return __sb.ToString();
  }

}
