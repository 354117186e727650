/*
 * Pairs an NPCEnemyTriggers value with an NPCEnemyActions value and a list of 32-bit AuxValues for
 * Thrift transport. Both enums travel as I32: Read casts the integer to the enum type and Write
 * casts it back. AuxValues is framed as a list header, giving element type I32 and a count,
 * followed by the values. Every recognised field is assigned through its property so its __isset
 * flag is raised. Write sends only flagged fields, and AuxValues must also be non-null.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

/// <summary>
/// Struct containing an NPC enemy trigger and its action.
/// </summary>
[Serializable]
public class NPCEnemyActionTriggers : Thrift.Protocol.TAbstractBase, Thrift.Protocol.TBase
{
  private NPCEnemyTriggers _trigger;
  private NPCEnemyActions _action;
  private List<int> _auxValues;

  /// <summary>
  /// Trigger and Action are value types, so their flags alone tell an assigned value apart from the
  /// default 0.
  /// </summary>
  public Isset __isset;
  [Serializable]
  public struct Isset {
    public bool trigger;
    public bool action;
    public bool auxValues;
  }

  public NPCEnemyActionTriggers() {
  }

  public NPCEnemyTriggers Trigger {
    get {
      return _trigger;
    }
    set {
      __isset.trigger = true;
      this._trigger = value;
    }
  }

  public NPCEnemyActions Action {
    get {
      return _action;
    }
    set {
      __isset.action = true;
      this._action = value;
    }
  }

  public List<int> AuxValues {
    get {
      return _auxValues;
    }
    set {
      __isset.auxValues = true;
      this._auxValues = value;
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
              // The integer is cast without a range check, so a number with no named
              // NPCEnemyTriggers member is kept as that raw value.
              Trigger = (NPCEnemyTriggers)iprot.ReadI32();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == Thrift.Protocol.TType.I32) {
              // Action uses the same cast, and Write sends back the same integer; for example, 7
              // in gives 7 out.
              Action = (NPCEnemyActions)iprot.ReadI32();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == Thrift.Protocol.TType.List) {
              {
                // AuxValues is replaced by a new list, so a repeated field 3 keeps only the last
                // list read.
                AuxValues = new List<int>();
                Thrift.Protocol.TList _list1 = iprot.ReadListBegin();
                // Reads exactly the header count; for example, I32 × 2 means two ReadI32 calls. An
                // empty list leaves AuxValues empty but flagged.
                for( int _i2 = 0; _i2 < _list1.Count; ++_i2)
                {
                  int _elem3 = 0;
                  _elem3 = iprot.ReadI32();
                  AuxValues.Add(_elem3);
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
    Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("NPCEnemyActionTriggers");
    oprot.WriteStructBegin(struc);
    Thrift.Protocol.TField field = new Thrift.Protocol.TField();
    if (__isset.trigger) {
      field.Name = "trigger";
      field.Type = Thrift.Protocol.TType.I32;
      field.ID = 1;
      oprot.WriteFieldBegin(field);
      // The enum is cast back to int because the wire type is I32.
      oprot.WriteI32((int)Trigger);
      oprot.WriteFieldEnd();
    }
    if (__isset.action) {
      field.Name = "action";
      field.Type = Thrift.Protocol.TType.I32;
      field.ID = 2;
      oprot.WriteFieldBegin(field);
      oprot.WriteI32((int)Action);
      oprot.WriteFieldEnd();
    }
    if (AuxValues != null && __isset.auxValues) {
      field.Name = "auxValues";
      field.Type = Thrift.Protocol.TType.List;
      field.ID = 3;
      oprot.WriteFieldBegin(field);
      {
        // The header declares I32 elements and the current count so that Read on the other side
        // can size its loop.
        oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.I32, AuxValues.Count));
        foreach (int _iter4 in AuxValues)
        {
          oprot.WriteI32(_iter4);
        }
        oprot.WriteListEnd();
      }
      oprot.WriteFieldEnd();
    }
    oprot.WriteFieldStop();
    oprot.WriteStructEnd();
  }

  public override string ToString() {
    StringBuilder __sb = new StringBuilder("NPCEnemyActionTriggers(");
    __sb.Append("Trigger: ");
    __sb.Append(Trigger);
    __sb.Append(",Action: ");
    __sb.Append(Action);
    __sb.Append(",AuxValues: ");
    __sb.Append(AuxValues);
    __sb.Append(")");
    return __sb.ToString();
  }

}
