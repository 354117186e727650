/*
 * Carries the four asset names of a skill (prefabs for self, target and damage, plus an icon)
 * through a Thrift protocol. Each setter raises its Isset flag, and Read assigns through the
 * setters, so every field it finds becomes flagged. Write emits only flagged, non-null strings, in
 * ID order 1 to 4.
 */
using System;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

/// <summary>
/// Struct containing the assets of a skill.
/// </summary>
[Serializable]
public class SkillAssetDataModel : Thrift.Protocol.TAbstractBase, Thrift.Protocol.TBase
{
  private string _selfPrefab;
  private string _targetPrefab;
  private string _damagePrefab;
  private string _icon;

  /// <summary>
  /// One flag per string; a flag says whether the property was assigned, not whether it holds a
  /// value, since null can be assigned too.
  /// </summary>
  public Isset __isset;
  [Serializable]
  public struct Isset {
    public bool selfPrefab;
    public bool targetPrefab;
    public bool damagePrefab;
    public bool icon;
  }

  public SkillAssetDataModel() {
  }

  public string SelfPrefab {
    get {
      return _selfPrefab;
    }
    set {
      __isset.selfPrefab = true;
      this._selfPrefab = value;
    }
  }

  public string TargetPrefab {
    get {
      return _targetPrefab;
    }
    set {
      __isset.targetPrefab = true;
      this._targetPrefab = value;
    }
  }

  public string DamagePrefab {
    get {
      return _damagePrefab;
    }
    set {
      __isset.damagePrefab = true;
      this._damagePrefab = value;
    }
  }

  public string Icon {
    get {
      return _icon;
    }
    set {
      __isset.icon = true;
      this._icon = value;
    }
  }


  /// <summary>
  /// Fills this instance in place; properties absent from the input keep their current values and
  /// flags.
  /// </summary>
  public void Read (Thrift.Protocol.TProtocol iprot)
  {
      iprot.ReadStructBegin();
      while (true)
      {
        // Each iteration consumes one field header; the Stop type ends the loop before
        // ReadFieldEnd is called.
        Thrift.Protocol.TField field = iprot.ReadFieldBegin();
        if (field.Type == Thrift.Protocol.TType.Stop) { 
          break;
        }
        // IDs 1 to 4 map to SelfPrefab, TargetPrefab, DamagePrefab and Icon, each accepted only as
        // String; anything else is skipped.
        switch (field.ID)
        {
          case 1:
            if (field.Type == Thrift.Protocol.TType.String) {
              SelfPrefab = iprot.ReadString();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == Thrift.Protocol.TType.String) {
              TargetPrefab = iprot.ReadString();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == Thrift.Protocol.TType.String) {
              DamagePrefab = iprot.ReadString();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == Thrift.Protocol.TType.String) {
              Icon = iprot.ReadString();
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
    Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("SkillAssetDataModel");
    oprot.WriteStructBegin(struc);
    // One TField is reused for all four fields; each block sets Name, Type and ID afresh before
    // writing.
    Thrift.Protocol.TField field = new Thrift.Protocol.TField();
    // Example: with only Icon set to "x", just field 4 is written, followed by Stop.
    if (SelfPrefab != null && __isset.selfPrefab) {
      field.Name = "selfPrefab";
      field.Type = Thrift.Protocol.TType.String;
      field.ID = 1;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(SelfPrefab);
      oprot.WriteFieldEnd();
    }
    if (TargetPrefab != null && __isset.targetPrefab) {
      field.Name = "targetPrefab";
      field.Type = Thrift.Protocol.TType.String;
      field.ID = 2;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(TargetPrefab);
      oprot.WriteFieldEnd();
    }
    if (DamagePrefab != null && __isset.damagePrefab) {
      field.Name = "damagePrefab";
      field.Type = Thrift.Protocol.TType.String;
      field.ID = 3;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(DamagePrefab);
      oprot.WriteFieldEnd();
    }
    if (Icon != null && __isset.icon) {
      field.Name = "icon";
      field.Type = Thrift.Protocol.TType.String;
      field.ID = 4;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(Icon);
      oprot.WriteFieldEnd();
    }
    // Read's loop ends only on this Stop marker.
    oprot.WriteFieldStop();
    oprot.WriteStructEnd();
  }

  public override string ToString() {
    StringBuilder __sb = new StringBuilder("SkillAssetDataModel(");
    // Null strings append nothing, so unset assets show an empty value after their label.
    __sb.Append("SelfPrefab: ");
    __sb.Append(SelfPrefab);
    __sb.Append(",TargetPrefab: ");
    __sb.Append(TargetPrefab);
    __sb.Append(",DamagePrefab: ");
    __sb.Append(DamagePrefab);
    __sb.Append(",Icon: ");
    __sb.Append(Icon);
    __sb.Append(")");
    return __sb.ToString();
  }

}
