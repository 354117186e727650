/*
 * Holds an NPC enemy's team string and its list of action triggers, and moves both to and from a
 * Thrift protocol. Each property setter raises a matching flag in __isset. Write emits only fields
 * whose flag is raised and whose value is non-null, so a freshly constructed instance serializes
 * as an empty struct. Read fills the same properties through their setters, so every field it
 * decodes is flagged and survives a later Write. List elements are decoded and encoded through
 * NPCEnemyActionTriggers' own Read and Write.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

/// <summary>
/// Struct containing the behaviour of an NPC enemy.
/// </summary>
[Serializable]
public class NPCEnemyBehaviour : Thrift.Protocol.TAbstractBase, Thrift.Protocol.TBase
{
  private string _team;
  private List<NPCEnemyActionTriggers> _actionTriggers;

  /// <summary>
  /// Presence flags, one per field, raised only by the property setters; no member of this class
  /// clears them. Assigning null still raises the flag, but Write leaves that field out because of
  /// its null check.
  /// </summary>
  public Isset __isset;
  [Serializable]
  public struct Isset {
    public bool team;
    public bool actionTriggers;
  }

  public NPCEnemyBehaviour() {
  }

  public string Team {
    get {
      return _team;
    }
    set {
      __isset.team = true;
      this._team = value;
    }
  }

  public List<NPCEnemyActionTriggers> ActionTriggers {
    get {
      return _actionTriggers;
    }
    set {
      __isset.actionTriggers = true;
      this._actionTriggers = value;
    }
  }


  public void Read (Thrift.Protocol.TProtocol iprot)
  {
      iprot.ReadStructBegin();
      // Loops field by field until the Stop marker. The field id selects the property, and an id
      // that is unknown or arrives with an unexpected wire type is skipped so the stream stays
      // aligned.
      while (true)
      {
        Thrift.Protocol.TField field = iprot.ReadFieldBegin();
        if (field.Type == Thrift.Protocol.TType.Stop) { 
          break;
        }
        switch (field.ID)
        {
          case 1:
            // Only a String wire type fills Team; any other type under id 1 is skipped, and Team
            // and its flag stay as they were.
            if (field.Type == Thrift.Protocol.TType.String) {
              Team = iprot.ReadString();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == Thrift.Protocol.TType.List) {
              {
                // A new list replaces any earlier one, so a second id-2 field in the stream
                // overwrites the first instead of appending to it.
                ActionTriggers = new List<NPCEnemyActionTriggers>();
                Thrift.Protocol.TList _list1 = iprot.ReadListBegin();
                for( int _i2 = 0; _i2 < _list1.Count; ++_i2)
                {
                  NPCEnemyActionTriggers _elem3 = new NPCEnemyActionTriggers();
                  _elem3 = new NPCEnemyActionTriggers();
                  _elem3.Read(iprot);
                  ActionTriggers.Add(_elem3);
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
    Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("NPCEnemyBehaviour");
    oprot.WriteStructBegin(struc);
    Thrift.Protocol.TField field = new Thrift.Protocol.TField();
    if (Team != null && __isset.team) {
      field.Name = "team";
      field.Type = Thrift.Protocol.TType.String;
      field.ID = 1;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(Team);
      oprot.WriteFieldEnd();
    }
    if (ActionTriggers != null && __isset.actionTriggers) {
      field.Name = "actionTriggers";
      field.Type = Thrift.Protocol.TType.List;
      field.ID = 2;
      oprot.WriteFieldBegin(field);
      {
        // The list header declares element type Struct and the element count; for example, three
        // triggers give a header of (Struct, 3) followed by three nested structs.
        oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, ActionTriggers.Count));
        foreach (NPCEnemyActionTriggers _iter4 in ActionTriggers)
        {
          _iter4.Write(oprot);
        }
        oprot.WriteListEnd();
      }
      oprot.WriteFieldEnd();
    }
    // The Stop marker is what ends Read's loop on the receiving side, whichever fields were left
    // out.
    oprot.WriteFieldStop();
    oprot.WriteStructEnd();
  }

  public override string ToString() {
    StringBuilder __sb = new StringBuilder("NPCEnemyBehaviour(");
    __sb.Append("Team: ");
    __sb.Append(Team);
    __sb.Append(",ActionTriggers: ");
    __sb.Append(ActionTriggers);
    __sb.Append(")");
    return __sb.ToString();
  }

}
