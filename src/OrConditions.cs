/*
 * Holds four optional string ids (quest, region, target and a distinctive element) and converts
 * them to and from a Thrift protocol. Setters raise the matching __isset flag, and Read decodes
 * fields 1 to 4 by id and wire type through those setters. Write emits only fields that are
 * flagged and non-null, in id order, followed by a Stop marker. The class keeps no rule about how
 * many of the four are filled, so any combination, including none, round-trips.
 */
using System;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

/// <summary>
/// Struct containing the alternatives of an achievement condition.
/// </summary>
[Serializable]
public class OrConditions : Thrift.Protocol.TAbstractBase, Thrift.Protocol.TBase
{
  private string _questId;
  private string _regionId;
  private string _targetId;
  private string _distinctiveElement;

  /// <summary>
  /// Flags record which properties were ever assigned. Assigning null raises the flag, yet Write
  /// still leaves that field out.
  /// </summary>
  public Isset __isset;
  [Serializable]
  public struct Isset {
    public bool questId;
    public bool regionId;
    public bool targetId;
    public bool distinctiveElement;
  }

  public OrConditions() {
  }

  public string QuestId {
    get {
      return _questId;
    }
    set {
      __isset.questId = true;
      this._questId = value;
    }
  }

  public string RegionId {
    get {
      return _regionId;
    }
    set {
      __isset.regionId = true;
      this._regionId = value;
    }
  }

  public string TargetId {
    get {
      return _targetId;
    }
    set {
      __isset.targetId = true;
      this._targetId = value;
    }
  }

  public string DistinctiveElement {
    get {
      return _distinctiveElement;
    }
    set {
      __isset.distinctiveElement = true;
      this._distinctiveElement = value;
    }
  }


  public void Read (Thrift.Protocol.TProtocol iprot)
  {
      iprot.ReadStructBegin();
      // Reads until the Stop field. The order of fields on the wire does not matter, because each
      // field is matched by its id.
      while (true)
      {
        Thrift.Protocol.TField field = iprot.ReadFieldBegin();
        if (field.Type == Thrift.Protocol.TType.Stop) { 
          break;
        }
        switch (field.ID)
        {
          case 1:
            // A field with the right id but a non-string wire type is skipped rather than read,
            // leaving QuestId and its flag unchanged; cases 2 to 4 behave the same way.
            if (field.Type == Thrift.Protocol.TType.String) {
              QuestId = iprot.ReadString();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == Thrift.Protocol.TType.String) {
              RegionId = iprot.ReadString();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == Thrift.Protocol.TType.String) {
              TargetId = iprot.ReadString();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == Thrift.Protocol.TType.String) {
              DistinctiveElement = iprot.ReadString();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          // Ids beyond 4 are skipped, so data carrying extra fields still reads.
          default: 
            Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
  }

  public void Write(Thrift.Protocol.TProtocol oprot) {
    Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("OrConditions");
    oprot.WriteStructBegin(struc);
    // A single TField is reused; each block overwrites its name, type and id before calling
    // WriteFieldBegin.
    Thrift.Protocol.TField field = new Thrift.Protocol.TField();
    // For example, with QuestId set to q1 and RegionId set to null, the output is field 1 and then
    // Stop. Field 2 is flagged but null, so it is left out.
    if (QuestId != null && __isset.questId) {
      field.Name = "questId";
      field.Type = Thrift.Protocol.TType.String;
      field.ID = 1;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(QuestId);
      oprot.WriteFieldEnd();
    }
    if (RegionId != null && __isset.regionId) {
      field.Name = "regionId";
      field.Type = Thrift.Protocol.TType.String;
      field.ID = 2;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(RegionId);
      oprot.WriteFieldEnd();
    }
    if (TargetId != null && __isset.targetId) {
      field.Name = "targetId";
      field.Type = Thrift.Protocol.TType.String;
      field.ID = 3;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(TargetId);
      oprot.WriteFieldEnd();
    }
    if (DistinctiveElement != null && __isset.distinctiveElement) {
      field.Name = "distinctiveElement";
      field.Type = Thrift.Protocol.TType.String;
      field.ID = 4;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(DistinctiveElement);
      oprot.WriteFieldEnd();
    }
    oprot.WriteFieldStop();
    oprot.WriteStructEnd();
  }

  /// <summary>
  /// Prints every property whether or not it is flagged. A null value appends nothing, giving
  /// output such as OrConditions(QuestId: q1,RegionId: ,TargetId: ,DistinctiveElement: ).
  /// </summary>
  public override string ToString() {
    StringBuilder __sb = new StringBuilder("OrConditions(");
    __sb.Append("QuestId: ");
    __sb.Append(QuestId);
    __sb.Append(",RegionId: ");
    __sb.Append(RegionId);
    __sb.Append(",TargetId: ");
    __sb.Append(TargetId);
    __sb.Append(",DistinctiveElement: ");
    __sb.Append(DistinctiveElement);
    __sb.Append(")");
    return __sb.ToString();
  }

}
