/*
 * Holds one description of a common dialog: a quest-or-region id string, two numbers (numOfWave
 * and delayToAppear) and an ordered list of CommonDialogSequence structs, as Thrift fields 1 to 4.
 * The numbers travel as doubles but are stored as floats, so Read narrows them and Write widens
 * them again. Setters raise __isset flags, and Write omits null or unflagged reference fields. The
 * number fields are written whenever flagged, since they cannot be null. Nested sequences are read
 * and written by their own Read and Write in list order.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

/// <summary>
/// Struct containing a common dialog description.
/// </summary>
[Serializable]
public class CommonDialogDescription : Thrift.Protocol.TAbstractBase, Thrift.Protocol.TBase
{
  private string _questOrRegionId;
  /// <summary>
  /// Float in memory and double on the wire; it reads as 0 when never set.
  /// </summary>
  private float _numOfWave;
  private float _delayToAppear;
  private List<CommonDialogSequence> _sequences;

  /// <summary>
  /// For the two number fields, the flag is the only way to tell an unset 0 from an explicitly
  /// assigned 0.
  /// </summary>
  public Isset __isset;
  [Serializable]
  public struct Isset {
    public bool questOrRegionId;
    public bool numOfWave;
    public bool delayToAppear;
    public bool sequences;
  }

  public CommonDialogDescription() {
  }

  public string QuestOrRegionId {
    get {
      return _questOrRegionId;
    }
    set {
      __isset.questOrRegionId = true;
      this._questOrRegionId = value;
    }
  }

  public float NumOfWave {
    get {
      return _numOfWave;
    }
    set {
      __isset.numOfWave = true;
      this._numOfWave = value;
    }
  }

  public float DelayToAppear {
    get {
      return _delayToAppear;
    }
    set {
      __isset.delayToAppear = true;
      this._delayToAppear = value;
    }
  }

  public List<CommonDialogSequence> Sequences {
    get {
      return _sequences;
    }
    set {
      __isset.sequences = true;
      this._sequences = value;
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
              QuestOrRegionId = iprot.ReadString();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == Thrift.Protocol.TType.Double) {
              // The cast narrows the double, so precision beyond a float's is lost here.
              NumOfWave = (float)iprot.ReadDouble();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == Thrift.Protocol.TType.Double) {
              // Narrowed to float the same way as field 2.
              DelayToAppear = (float)iprot.ReadDouble();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == Thrift.Protocol.TType.List) {
              {
                // A new list replaces any earlier one, so only the last field 4 read is kept.
                Sequences = new List<CommonDialogSequence>();
                Thrift.Protocol.TList _list1 = iprot.ReadListBegin();
                for( int _i2 = 0; _i2 < _list1.Count; ++_i2)
                {
                  CommonDialogSequence _elem3 = new CommonDialogSequence();
                  _elem3 = new CommonDialogSequence();
                  // Each nested sequence consumes its own fields up to its Stop marker.
                  _elem3.Read(iprot);
                  Sequences.Add(_elem3);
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
    Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("CommonDialogDescription");
    oprot.WriteStructBegin(struc);
    Thrift.Protocol.TField field = new Thrift.Protocol.TField();
    if (QuestOrRegionId != null && __isset.questOrRegionId) {
      field.Name = "questOrRegionId";
      field.Type = Thrift.Protocol.TType.String;
      field.ID = 1;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(QuestOrRegionId);
      oprot.WriteFieldEnd();
    }
    // Only the flag is checked, since a float cannot be null; an explicitly assigned 0 is still
    // written.
    if (__isset.numOfWave) {
      field.Name = "numOfWave";
      field.Type = Thrift.Protocol.TType.Double;
      field.ID = 2;
      oprot.WriteFieldBegin(field);
      // The float widens to double implicitly, so a value read earlier goes back out in its
      // float-rounded form.
      oprot.WriteDouble(NumOfWave);
      oprot.WriteFieldEnd();
    }
    if (__isset.delayToAppear) {
      field.Name = "delayToAppear";
      field.Type = Thrift.Protocol.TType.Double;
      field.ID = 3;
      oprot.WriteFieldBegin(field);
      oprot.WriteDouble(DelayToAppear);
      oprot.WriteFieldEnd();
    }
    if (Sequences != null && __isset.sequences) {
      field.Name = "sequences";
      field.Type = Thrift.Protocol.TType.List;
      field.ID = 4;
      oprot.WriteFieldBegin(field);
      {
        // Declares struct elements and their count; an empty list writes a header with count 0.
        oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, Sequences.Count));
        foreach (CommonDialogSequence _iter4 in Sequences)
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
    StringBuilder __sb = new StringBuilder("CommonDialogDescription(");
    __sb.Append("QuestOrRegionId: ");
    __sb.Append(QuestOrRegionId);
    __sb.Append(",NumOfWave: ");
    // The numbers are appended using the current culture's number formatting.
    __sb.Append(NumOfWave);
    __sb.Append(",DelayToAppear: ");
    __sb.Append(DelayToAppear);
    __sb.Append(",Sequences: ");
    __sb.Append(Sequences);
    __sb.Append(")");
    return __sb.ToString();
  }

}
