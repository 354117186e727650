/*
 * Carries a whole skill through a Thrift protocol: five nested structs for effect, amount, scope,
 * trigger and assets, plus a sound-effect name. Read creates each nested struct and lets it read
 * its own fields from the same protocol, Write calls each nested struct's Write between the field
 * markers, and ToString nests their strings. The Isset flags record which of the six properties
 * were assigned.
 */
using System;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

/// <summary>
/// Struct containing a skill definition: effect, amount, scope, trigger and assets.
/// </summary>
[Serializable]
public class SkillDataModel : Thrift.Protocol.TAbstractBase, Thrift.Protocol.TBase
{
  private SkillEffectDataModel _effect;
  private SkillAmountDataModel _amount;
  private SkillScopeDataModel _scope;
  private SkillTriggerDataModel _trigger;
  private SkillAssetDataModel _asset;
  private string _soundEffect;

  /// <summary>
  /// The setters raise these flags on any assignment, so Read flags a nested struct as soon as it
  /// creates it, before its content is read.
  /// </summary>
  public Isset __isset;
  [Serializable]
  public struct Isset {
    public bool effect;
    public bool amount;
    public bool scope;
    public bool trigger;
    public bool asset;
    public bool soundEffect;
  }

  public SkillDataModel() {
  }

  public SkillEffectDataModel Effect {
    get {
      return _effect;
    }
    set {
      __isset.effect = true;
      this._effect = value;
    }
  }

  public SkillAmountDataModel Amount {
    get {
      return _amount;
    }
    set {
      __isset.amount = true;
      this._amount = value;
    }
  }

  public SkillScopeDataModel Scope {
    get {
      return _scope;
    }
    set {
      __isset.scope = true;
      this._scope = value;
    }
  }

  public SkillTriggerDataModel Trigger {
    get {
      return _trigger;
    }
    set {
      __isset.trigger = true;
      this._trigger = value;
    }
  }

  public SkillAssetDataModel Asset {
    get {
      return _asset;
    }
    set {
      __isset.asset = true;
      this._asset = value;
    }
  }

  public string SoundEffect {
    get {
      return _soundEffect;
    }
    set {
      __isset.soundEffect = true;
      this._soundEffect = value;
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
        // IDs 1 to 5 must be tagged Struct and ID 6 String; a mismatch or an unknown ID is
        // skipped, so the remaining fields still parse.
        switch (field.ID)
        {
          case 1:
            if (field.Type == Thrift.Protocol.TType.Struct) {
              // A new instance replaces any previous Effect, so values from an earlier one are
              // never carried into the result.
              Effect = new SkillEffectDataModel();
              Effect.Read(iprot);
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == Thrift.Protocol.TType.Struct) {
              Amount = new SkillAmountDataModel();
              // Amount reads its own three flagged fields up to its own Stop marker, narrowing
              // Value to float on the way.
              Amount.Read(iprot);
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == Thrift.Protocol.TType.Struct) {
              Scope = new SkillScopeDataModel();
              Scope.Read(iprot);
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == Thrift.Protocol.TType.Struct) {
              Trigger = new SkillTriggerDataModel();
              Trigger.Read(iprot);
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == Thrift.Protocol.TType.Struct) {
              Asset = new SkillAssetDataModel();
              Asset.Read(iprot);
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 6:
            if (field.Type == Thrift.Protocol.TType.String) {
              SoundEffect = iprot.ReadString();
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
    Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("SkillDataModel");
    oprot.WriteStructBegin(struc);
    Thrift.Protocol.TField field = new Thrift.Protocol.TField();
    // Nested structs are written only when assigned and non-null; the struct's own Write supplies
    // the content between the field markers.
    if (Effect != null && __isset.effect) {
      field.Name = "effect";
      field.Type = Thrift.Protocol.TType.Struct;
      field.ID = 1;
      oprot.WriteFieldBegin(field);
      Effect.Write(oprot);
      oprot.WriteFieldEnd();
    }
    if (Amount != null && __isset.amount) {
      field.Name = "amount";
      field.Type = Thrift.Protocol.TType.Struct;
      field.ID = 2;
      oprot.WriteFieldBegin(field);
      Amount.Write(oprot);
      oprot.WriteFieldEnd();
    }
    if (Scope != null && __isset.scope) {
      field.Name = "scope";
      field.Type = Thrift.Protocol.TType.Struct;
      field.ID = 3;
      oprot.WriteFieldBegin(field);
      Scope.Write(oprot);
      oprot.WriteFieldEnd();
    }
    if (Trigger != null && __isset.trigger) {
      field.Name = "trigger";
      field.Type = Thrift.Protocol.TType.Struct;
      field.ID = 4;
      oprot.WriteFieldBegin(field);
      Trigger.Write(oprot);
      oprot.WriteFieldEnd();
    }
    if (Asset != null && __isset.asset) {
      field.Name = "asset";
      field.Type = Thrift.Protocol.TType.Struct;
      field.ID = 5;
      oprot.WriteFieldBegin(field);
      Asset.Write(oprot);
      oprot.WriteFieldEnd();
    }
    // The only plain field; it is written last, under ID 6, after the nested structs.
    if (SoundEffect != null && __isset.soundEffect) {
      field.Name = "soundEffect";
      field.Type = Thrift.Protocol.TType.String;
      field.ID = 6;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(SoundEffect);
      oprot.WriteFieldEnd();
    }
    // This Stop closes the outer struct; each nested Write closes its own.
    oprot.WriteFieldStop();
    oprot.WriteStructEnd();
  }

  public override string ToString() {
    StringBuilder __sb = new StringBuilder("SkillDataModel(");
    __sb.Append("Effect: ");
    // Nested structs print "<null>" when absent, while a null SoundEffect prints nothing, e.g.
    // "SkillDataModel(Effect: <null>,...,SoundEffect: )".
    __sb.Append(Effect== null ? "<null>" : Effect.ToString());
    __sb.Append(",Amount: ");
    __sb.Append(Amount== null ? "<null>" : Amount.ToString());
    __sb.Append(",Scope: ");
    __sb.Append(Scope== null ? "<null>" : Scope.ToString());
    __sb.Append(",Trigger: ");
    __sb.Append(Trigger== null ? "<null>" : Trigger.ToString());
    __sb.Append(",Asset: ");
    __sb.Append(Asset== null ? "<null>" : Asset.ToString());
    __sb.Append(",SoundEffect: ");
    __sb.Append(SoundEffect);
    __sb.Append(")");
    return __sb.ToString();
  }

}
