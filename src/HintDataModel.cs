/*
 * Carries two quest id strings and an ordered list of hint strings, and serializes them as a
 * Thrift struct with field ids 1, 2 and 3. Each property setter marks its entry in __isset, and
 * Write sends a field only when that flag is set and the value is non-null. Read walks the
 * incoming fields until the Stop marker. It assigns the fields whose id and wire type match and
 * skips the rest, so input carrying extra or differently typed fields still parses.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

/// <summary>
/// Struct containing the hints shown between two quests.
/// </summary>
[Serializable]
public class HintDataModel : Thrift.Protocol.TAbstractBase, Thrift.Protocol.TBase
{
  private string _startingQuestId;
  private string _endingQuestId;
  private List<string> _hintList;

  public Isset __isset;
  [Serializable]
  public struct Isset {
    public bool startingQuestId;
    public bool endingQuestId;
    public bool hintList;
  }

  public HintDataModel() {
  }

  public string StartingQuestId {
    get {
      return _startingQuestId;
    }
    set {
      __isset.startingQuestId = true;
      this._startingQuestId = value;
    }
  }

  public string EndingQuestId {
    get {
      return _endingQuestId;
    }
    set {
      __isset.endingQuestId = true;
      this._endingQuestId = value;
    }
  }

  public List<string> HintList {
    get {
      return _hintList;
    }
    // The caller's list reference is stored as is, so later changes to that list show up in the
    // next Write. Assigning null still sets the flag, but Write then omits the field.
    set {
      __isset.hintList = true;
      this._hintList = value;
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
          // A field with the expected id but another wire type is skipped, which leaves the
          // property and its flag untouched.
          case 1:
            if (field.Type == Thrift.Protocol.TType.String) {
              StartingQuestId = iprot.ReadString();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == Thrift.Protocol.TType.String) {
              EndingQuestId = iprot.ReadString();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == Thrift.Protocol.TType.List) {
              {
                // A fresh list replaces any earlier one, so if field 3 appears twice only the last
                // copy is kept. An element count of zero yields an empty, non-null list, and Write
                // sends that back as an empty list.
                HintList = new List<string>();
                Thrift.Protocol.TList _list1 = iprot.ReadListBegin();
                for( int _i2 = 0; _i2 < _list1.Count; ++_i2)
                {
                  string _elem3 = null;
                  _elem3 = iprot.ReadString();
                  HintList.Add(_elem3);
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
    Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("HintDataModel");
    oprot.WriteStructBegin(struc);
    Thrift.Protocol.TField field = new Thrift.Protocol.TField();
    if (StartingQuestId != null && __isset.startingQuestId) {
      field.Name = "startingQuestId";
      field.Type = Thrift.Protocol.TType.String;
      field.ID = 1;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(StartingQuestId);
      oprot.WriteFieldEnd();
    }
    if (EndingQuestId != null && __isset.endingQuestId) {
      field.Name = "endingQuestId";
      field.Type = Thrift.Protocol.TType.String;
      field.ID = 2;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(EndingQuestId);
      oprot.WriteFieldEnd();
    }
    if (HintList != null && __isset.hintList) {
      field.Name = "hintList";
      field.Type = Thrift.Protocol.TType.List;
      field.ID = 3;
      oprot.WriteFieldBegin(field);
      {
        // The list header records the element type and count before the elements, which tells Read
        // how many strings to take. For three hints it writes String and 3, then the three
        // strings.
        oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.String, HintList.Count));
        foreach (string _iter4 in HintList)
        {
          oprot.WriteString(_iter4);
        }
        oprot.WriteListEnd();
      }
      oprot.WriteFieldEnd();
    }
    oprot.WriteFieldStop();
    oprot.WriteStructEnd();
  }

  public override string ToString() {
    StringBuilder __sb = new StringBuilder("HintDataModel(");
    __sb.Append("StartingQuestId: ");
    __sb.Append(StartingQuestId);
    __sb.Append(",EndingQuestId: ");
    __sb.Append(EndingQuestId);
    __sb.Append(",HintList: ");
    // StringBuilder.Append on a list calls the list's ToString, which prints the list type name
    // rather than the hint strings.
    __sb.Append(HintList);
    __sb.Append(")");
    return __sb.ToString();
  }

}
