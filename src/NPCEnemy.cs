/*
 * Carries an NPC enemy's BaseMonsterId and SkillId strings and a nested NPCEnemyBehaviour struct
 * over a Thrift protocol. Read assigns recognised fields through their properties, which raises
 * the __isset flags. It reads the behaviour by creating a new instance and calling its Read on the
 * same protocol. Write sends each field only when it is flagged and non-null, calling
 * Behaviour.Write for field 3. Fields with mismatched IDs or wire types are skipped.
 */
using System;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

/// <summary>
/// Struct containing an NPC enemy definition.
/// </summary>
[Serializable]
public class NPCEnemy : Thrift.Protocol.TAbstractBase, Thrift.Protocol.TBase
{
  private string _baseMonsterId;
  private string _skillId;
  private NPCEnemyBehaviour _behaviour;

  /// <summary>
  /// All three members are references, so a field is written only when its flag is raised and its
  /// value is not null.
  /// </summary>
  public Isset __isset;
  [Serializable]
  public struct Isset {
    public bool baseMonsterId;
    public bool skillId;
    public bool behaviour;
  }

  public NPCEnemy() {
  }

  public string BaseMonsterId {
    get {
      return _baseMonsterId;
    }
    set {
      __isset.baseMonsterId = true;
      this._baseMonsterId = value;
    }
  }

  public string SkillId {
    get {
      return _skillId;
    }
    set {
      __isset.skillId = true;
      this._skillId = value;
    }
  }

  public NPCEnemyBehaviour Behaviour {
    get {
      return _behaviour;
    }
    set {
      __isset.behaviour = true;
      this._behaviour = value;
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
              // Only a string under ID 1 is taken; anything else there is skipped and
              // BaseMonsterId stays unset.
              BaseMonsterId = iprot.ReadString();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == Thrift.Protocol.TType.String) {
              SkillId = iprot.ReadString();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == Thrift.Protocol.TType.Struct) {
              // A new instance is made on each read, so an existing Behaviour object is replaced
              // rather than updated in place.
              Behaviour = new NPCEnemyBehaviour();
              // The nested Read consumes fields up to the inner Stop, leaving the stream at this
              // struct's next field.
              Behaviour.Read(iprot);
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
    Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("NPCEnemy");
    oprot.WriteStructBegin(struc);
    Thrift.Protocol.TField field = new Thrift.Protocol.TField();
    if (BaseMonsterId != null && __isset.baseMonsterId) {
      field.Name = "baseMonsterId";
      field.Type = Thrift.Protocol.TType.String;
      field.ID = 1;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(BaseMonsterId);
      oprot.WriteFieldEnd();
    }
    if (SkillId != null && __isset.skillId) {
      field.Name = "skillId";
      field.Type = Thrift.Protocol.TType.String;
      field.ID = 2;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(SkillId);
      oprot.WriteFieldEnd();
    }
    if (Behaviour != null && __isset.behaviour) {
      field.Name = "behaviour";
      field.Type = Thrift.Protocol.TType.Struct;
      field.ID = 3;
      // The field header is typed Struct; the nested Write supplies the inner fields and its own
      // Stop.
      oprot.WriteFieldBegin(field);
      Behaviour.Write(oprot);
      oprot.WriteFieldEnd();
    }
    oprot.WriteFieldStop();
    oprot.WriteStructEnd();
  }

  public override string ToString() {
    StringBuilder __sb = new StringBuilder("NPCEnemy(");
    __sb.Append("BaseMonsterId: ");
    __sb.Append(BaseMonsterId);
    __sb.Append(",SkillId: ");
    __sb.Append(SkillId);
    __sb.Append(",Behaviour: ");
    // Behaviour is the only member with an explicit null guard here; a missing one prints <null>.
    __sb.Append(Behaviour== null ? "<null>" : Behaviour.ToString());
    __sb.Append(")");
    return __sb.ToString();
  }

}
