/*
 * Holds six string values, one per victim affinity slot, and moves them through a Thrift protocol.
 * The slots map to field IDs 1 through 6 in order, so VictimAff_3 travels as field 3. Every setter
 * raises the matching __isset flag, and Read assigns through those setters. Write emits a slot
 * only when its flag is set and its value is non-null. A partly filled instance therefore writes
 * just its filled slots.
 */
using System;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

/// <summary>
/// Struct containing the attack factors of an affinity against each victim affinity.
/// </summary>
[Serializable]
public class AffinityAttackFactor : Thrift.Protocol.TAbstractBase, Thrift.Protocol.TBase
{
  /// <summary>
  /// Values are kept as strings exactly as read. This class does no parsing or range checking on
  /// them.
  /// </summary>
  private string _victimAff_1;
  private string _victimAff_2;
  private string _victimAff_3;
  private string _victimAff_4;
  private string _victimAff_5;
  private string _victimAff_6;

  /// <summary>
  /// A flag turns true on any assignment, null included. Nothing in this class sets it back to
  /// false.
  /// </summary>
  public Isset __isset;
  [Serializable]
  public struct Isset {
    public bool victimAff_1;
    public bool victimAff_2;
    public bool victimAff_3;
    public bool victimAff_4;
    public bool victimAff_5;
    public bool victimAff_6;
  }

  public AffinityAttackFactor() {
  }

  public string VictimAff_1 {
    get {
      return _victimAff_1;
    }
    set {
      __isset.victimAff_1 = true;
      this._victimAff_1 = value;
    }
  }

  public string VictimAff_2 {
    get {
      return _victimAff_2;
    }
    set {
      __isset.victimAff_2 = true;
      this._victimAff_2 = value;
    }
  }

  public string VictimAff_3 {
    get {
      return _victimAff_3;
    }
    set {
      __isset.victimAff_3 = true;
      this._victimAff_3 = value;
    }
  }

  public string VictimAff_4 {
    get {
      return _victimAff_4;
    }
    set {
      __isset.victimAff_4 = true;
      this._victimAff_4 = value;
    }
  }

  public string VictimAff_5 {
    get {
      return _victimAff_5;
    }
    set {
      __isset.victimAff_5 = true;
      this._victimAff_5 = value;
    }
  }

  public string VictimAff_6 {
    get {
      return _victimAff_6;
    }
    set {
      __isset.victimAff_6 = true;
      this._victimAff_6 = value;
    }
  }


  /// <summary>
  /// Reads fields until Stop. For example, a stream holding a string field 2 and a field 9 yields
  /// VictimAff_2 set and flagged, skips field 9, and leaves slots 1 and 3 to 6 unchanged. A slot
  /// field carrying a non-string type is skipped rather than converted.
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
              VictimAff_1 = iprot.ReadString();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == Thrift.Protocol.TType.String) {
              VictimAff_2 = iprot.ReadString();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == Thrift.Protocol.TType.String) {
              VictimAff_3 = iprot.ReadString();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == Thrift.Protocol.TType.String) {
              VictimAff_4 = iprot.ReadString();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == Thrift.Protocol.TType.String) {
              VictimAff_5 = iprot.ReadString();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 6:
            if (field.Type == Thrift.Protocol.TType.String) {
              VictimAff_6 = iprot.ReadString();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          default: 
            Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        // Runs for every field, skipped ones included, so each ReadFieldBegin gets its matching
        // end.
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
  }

  /// <summary>
  /// Slots are written in ID order, 1 to 6. Each sets its name, String type and ID on the one
  /// reused TField before WriteFieldBegin. If only VictimAff_1 and VictimAff_6 are set, the output
  /// holds fields 1 and 6 followed by Stop.
  /// </summary>
  public void Write(Thrift.Protocol.TProtocol oprot) {
    Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("AffinityAttackFactor");
    oprot.WriteStructBegin(struc);
    Thrift.Protocol.TField field = new Thrift.Protocol.TField();
    if (VictimAff_1 != null && __isset.victimAff_1) {
      field.Name = "victimAff_1";
      field.Type = Thrift.Protocol.TType.String;
      field.ID = 1;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(VictimAff_1);
      oprot.WriteFieldEnd();
    }
    if (VictimAff_2 != null && __isset.victimAff_2) {
      field.Name = "victimAff_2";
      field.Type = Thrift.Protocol.TType.String;
      field.ID = 2;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(VictimAff_2);
      oprot.WriteFieldEnd();
    }
    if (VictimAff_3 != null && __isset.victimAff_3) {
      field.Name = "victimAff_3";
      field.Type = Thrift.Protocol.TType.String;
      field.ID = 3;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(VictimAff_3);
      oprot.WriteFieldEnd();
    }
    if (VictimAff_4 != null && __isset.victimAff_4) {
      field.Name = "victimAff_4";
      field.Type = Thrift.Protocol.TType.String;
      field.ID = 4;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(VictimAff_4);
      oprot.WriteFieldEnd();
    }
    if (VictimAff_5 != null && __isset.victimAff_5) {
      field.Name = "victimAff_5";
      field.Type = Thrift.Protocol.TType.String;
      field.ID = 5;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(VictimAff_5);
      oprot.WriteFieldEnd();
    }
    if (VictimAff_6 != null && __isset.victimAff_6) {
      field.Name = "victimAff_6";
      field.Type = Thrift.Protocol.TType.String;
      field.ID = 6;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(VictimAff_6);
      oprot.WriteFieldEnd();
    }
    // Stop closes the field list, and Read's loop depends on it to end.
    oprot.WriteFieldStop();
    oprot.WriteStructEnd();
  }

  /// <summary>
  /// Lists all six slots in order regardless of __isset. A null slot shows only its label.
  /// </summary>
  public override string ToString() {
    StringBuilder __sb = new StringBuilder("AffinityAttackFactor(");
    __sb.Append("VictimAff_1: ");
    __sb.Append(VictimAff_1);
    __sb.Append(",VictimAff_2: ");
    __sb.Append(VictimAff_2);
    __sb.Append(",VictimAff_3: ");
    __sb.Append(VictimAff_3);
    __sb.Append(",VictimAff_4: ");
    __sb.Append(VictimAff_4);
    __sb.Append(",VictimAff_5: ");
    __sb.Append(VictimAff_5);
    __sb.Append(",VictimAff_6: ");
    __sb.Append(VictimAff_6);
    __sb.Append(")");
    return __sb.ToString();
  }

}
