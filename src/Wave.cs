/*
 * Holds one wave record and copies it to and from a Thrift protocol stream. The record has two
 * string ids, a Seq number, eight float Factor fields, three more integers and the IsInfinite
 * bool, numbered 1 to 15 on the wire. Every setter marks its field in __isset, Read decodes
 * through those setters, and Write emits only flagged fields, so a read-then-write round trip
 * sends the same field set. The Factor fields are floats in memory and doubles on the wire: Read
 * narrows them and Write widens them.
 */
using System;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

/// <summary>
/// Struct containing a wave definition.
/// </summary>
[Serializable]
public class Wave : Thrift.Protocol.TAbstractBase, Thrift.Protocol.TBase
{
  /// <summary>
  /// Only the properties touch these backing fields, which keeps each value paired with its __isset
  /// flag.
  /// </summary>
  private string _id;
  private string _questId;
  private int _seq;
  /// <summary>
  /// All eight Factor fields follow one pattern: they are stored as float, read from a Thrift
  /// double with a cast, and written back as double.
  /// </summary>
  private float _factorHP;
  private float _factorAD;
  private float _factorAS;
  private float _factorSpeed;
  private float _factorDodge;
  private float _factorBlock;
  private float _factorCoins;
  private float _factorXP;
  private int _maxGold;
  private int _waveMarkerDurationTime;
  private int _delayToAppearAfterLastEvent;
  /// <summary>
  /// A plain bool cannot show absence, so the isInfinite flag is what separates a default false
  /// from an assigned false.
  /// </summary>
  private bool _isInfinite;

  /// <summary>
  /// There are fifteen flags, one per field, all false on a new Wave. Nothing shown clears a flag
  /// once it is set.
  /// </summary>
  public Isset __isset;
  [Serializable]
  public struct Isset {
    public bool id;
    public bool questId;
    public bool seq;
    public bool factorHP;
    public bool factorAD;
    public bool factorAS;
    public bool factorSpeed;
    public bool factorDodge;
    public bool factorBlock;
    public bool factorCoins;
    public bool factorXP;
    public bool maxGold;
    public bool waveMarkerDurationTime;
    public bool delayToAppearAfterLastEvent;
    public bool isInfinite;
  }

  public Wave() {
  }

  public string Id {
    get {
      return _id;
    }
    set {
      __isset.id = true;
      this._id = value;
    }
  }

  /// <summary>
  /// Setting QuestId to null marks it as set, yet Write drops it because of its null check.
  /// </summary>
  public string QuestId {
    get {
      return _questId;
    }
    set {
      __isset.questId = true;
      this._questId = value;
    }
  }

  /// <summary>
  /// Seq is an I32 on the wire, and any int is kept without a range check.
  /// </summary>
  public int Seq {
    get {
      return _seq;
    }
    set {
      __isset.seq = true;
      this._seq = value;
    }
  }

  /// <summary>
  /// A value such as 1.1 set here is stored as the nearest float. Write widens that float to about
  /// 1.10000002 as a double, and Read narrows it back.
  /// </summary>
  public float FactorHP {
    get {
      return _factorHP;
    }
    set {
      __isset.factorHP = true;
      this._factorHP = value;
    }
  }

  public float FactorAD {
    get {
      return _factorAD;
    }
    set {
      __isset.factorAD = true;
      this._factorAD = value;
    }
  }

  public float FactorAS {
    get {
      return _factorAS;
    }
    set {
      __isset.factorAS = true;
      this._factorAS = value;
    }
  }

  public float FactorSpeed {
    get {
      return _factorSpeed;
    }
    set {
      __isset.factorSpeed = true;
      this._factorSpeed = value;
    }
  }

  public float FactorDodge {
    get {
      return _factorDodge;
    }
    set {
      __isset.factorDodge = true;
      this._factorDodge = value;
    }
  }

  public float FactorBlock {
    get {
      return _factorBlock;
    }
    set {
      __isset.factorBlock = true;
      this._factorBlock = value;
    }
  }

  public float FactorCoins {
    get {
      return _factorCoins;
    }
    set {
      __isset.factorCoins = true;
      this._factorCoins = value;
    }
  }

  public float FactorXP {
    get {
      return _factorXP;
    }
    set {
      __isset.factorXP = true;
      this._factorXP = value;
    }
  }

  public int MaxGold {
    get {
      return _maxGold;
    }
    set {
      __isset.maxGold = true;
      this._maxGold = value;
    }
  }

  public int WaveMarkerDurationTime {
    get {
      return _waveMarkerDurationTime;
    }
    set {
      __isset.waveMarkerDurationTime = true;
      this._waveMarkerDurationTime = value;
    }
  }

  public int DelayToAppearAfterLastEvent {
    get {
      return _delayToAppearAfterLastEvent;
    }
    set {
      __isset.delayToAppearAfterLastEvent = true;
      this._delayToAppearAfterLastEvent = value;
    }
  }

  public bool IsInfinite {
    get {
      return _isInfinite;
    }
    set {
      __isset.isInfinite = true;
      this._isInfinite = value;
    }
  }


  public void Read (Thrift.Protocol.TProtocol iprot)
  {
      iprot.ReadStructBegin();
      // Fields are read until the Stop field. Fields missing from the stream leave their existing
      // values and flags alone, so reading into a reused Wave keeps stale data for them.
      while (true)
      {
        Thrift.Protocol.TField field = iprot.ReadFieldBegin();
        if (field.Type == Thrift.Protocol.TType.Stop) { 
          break;
        }
        // Each case takes a value only when the wire type matches. Otherwise TProtocolUtil.Skip
        // consumes the value so the next ReadFieldBegin starts in the right place. A repeated ID
        // overwrites the earlier value.
        switch (field.ID)
        {
          case 1:
            if (field.Type == Thrift.Protocol.TType.String) {
              Id = iprot.ReadString();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == Thrift.Protocol.TType.String) {
              QuestId = iprot.ReadString();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == Thrift.Protocol.TType.I32) {
              Seq = iprot.ReadI32();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == Thrift.Protocol.TType.Double) {
              // This narrowing cast loses the extra double precision, and a double beyond float
              // range becomes infinity. The same applies to cases 5 to 11.
              FactorHP = (float)iprot.ReadDouble();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == Thrift.Protocol.TType.Double) {
              FactorAD = (float)iprot.ReadDouble();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 6:
            if (field.Type == Thrift.Protocol.TType.Double) {
              FactorAS = (float)iprot.ReadDouble();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 7:
            if (field.Type == Thrift.Protocol.TType.Double) {
              FactorSpeed = (float)iprot.ReadDouble();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 8:
            if (field.Type == Thrift.Protocol.TType.Double) {
              FactorDodge = (float)iprot.ReadDouble();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 9:
            if (field.Type == Thrift.Protocol.TType.Double) {
              FactorBlock = (float)iprot.ReadDouble();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 10:
            if (field.Type == Thrift.Protocol.TType.Double) {
              FactorCoins = (float)iprot.ReadDouble();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 11:
            if (field.Type == Thrift.Protocol.TType.Double) {
              FactorXP = (float)iprot.ReadDouble();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 12:
            if (field.Type == Thrift.Protocol.TType.I32) {
              // Fields 12 to 14 are I32, not double, so a sender that writes them as doubles has
              // them skipped.
              MaxGold = iprot.ReadI32();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 13:
            if (field.Type == Thrift.Protocol.TType.I32) {
              WaveMarkerDurationTime = iprot.ReadI32();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 14:
            if (field.Type == Thrift.Protocol.TType.I32) {
              DelayToAppearAfterLastEvent = iprot.ReadI32();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 15:
            if (field.Type == Thrift.Protocol.TType.Bool) {
              // Field 15 is the only Bool field. Any other type for ID 15 is skipped and
              // IsInfinite stays as it was.
              IsInfinite = iprot.ReadBool();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          // Unknown IDs are skipped, so streams that carry extra fields still parse.
          default: 
            Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
  }

  public void Write(Thrift.Protocol.TProtocol oprot) {
    Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("Wave");
    oprot.WriteStructBegin(struc);
    // One TField is reused, and each block sets its name, type and ID before WriteFieldBegin.
    Thrift.Protocol.TField field = new Thrift.Protocol.TField();
    // Only Id and QuestId need a non-null value. Every other field goes out whenever its flag is
    // set, even at 0 or false.
    if (Id != null && __isset.id) {
      field.Name = "id";
      field.Type = Thrift.Protocol.TType.String;
      field.ID = 1;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(Id);
      oprot.WriteFieldEnd();
    }
    if (QuestId != null && __isset.questId) {
      field.Name = "questId";
      field.Type = Thrift.Protocol.TType.String;
      field.ID = 2;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(QuestId);
      oprot.WriteFieldEnd();
    }
    // Seq is written from its flag alone, so an assigned 0 is sent while an unassigned Seq is left
    // out.
    if (__isset.seq) {
      field.Name = "seq";
      field.Type = Thrift.Protocol.TType.I32;
      field.ID = 3;
      oprot.WriteFieldBegin(field);
      oprot.WriteI32(Seq);
      oprot.WriteFieldEnd();
    }
    if (__isset.factorHP) {
      field.Name = "factorHP";
      field.Type = Thrift.Protocol.TType.Double;
      field.ID = 4;
      oprot.WriteFieldBegin(field);
      // WriteDouble receives the float widened to double, the reverse of the cast in Read.
      oprot.WriteDouble(FactorHP);
      oprot.WriteFieldEnd();
    }
    if (__isset.factorAD) {
      field.Name = "factorAD";
      field.Type = Thrift.Protocol.TType.Double;
      field.ID = 5;
      oprot.WriteFieldBegin(field);
      oprot.WriteDouble(FactorAD);
      oprot.WriteFieldEnd();
    }
    if (__isset.factorAS) {
      field.Name = "factorAS";
      field.Type = Thrift.Protocol.TType.Double;
      field.ID = 6;
      oprot.WriteFieldBegin(field);
      oprot.WriteDouble(FactorAS);
      oprot.WriteFieldEnd();
    }
    if (__isset.factorSpeed) {
      field.Name = "factorSpeed";
      field.Type = Thrift.Protocol.TType.Double;
      field.ID = 7;
      oprot.WriteFieldBegin(field);
      oprot.WriteDouble(FactorSpeed);
      oprot.WriteFieldEnd();
    }
    if (__isset.factorDodge) {
      field.Name = "factorDodge";
      field.Type = Thrift.Protocol.TType.Double;
      field.ID = 8;
      oprot.WriteFieldBegin(field);
      oprot.WriteDouble(FactorDodge);
      oprot.WriteFieldEnd();
    }
    if (__isset.factorBlock) {
      field.Name = "factorBlock";
      field.Type = Thrift.Protocol.TType.Double;
      field.ID = 9;
      oprot.WriteFieldBegin(field);
      oprot.WriteDouble(FactorBlock);
      oprot.WriteFieldEnd();
    }
    if (__isset.factorCoins) {
      field.Name = "factorCoins";
      field.Type = Thrift.Protocol.TType.Double;
      field.ID = 10;
      oprot.WriteFieldBegin(field);
      oprot.WriteDouble(FactorCoins);
      oprot.WriteFieldEnd();
    }
    if (__isset.factorXP) {
      field.Name = "factorXP";
      field.Type = Thrift.Protocol.TType.Double;
      field.ID = 11;
      oprot.WriteFieldBegin(field);
      oprot.WriteDouble(FactorXP);
      oprot.WriteFieldEnd();
    }
    if (__isset.maxGold) {
      field.Name = "maxGold";
      field.Type = Thrift.Protocol.TType.I32;
      field.ID = 12;
      oprot.WriteFieldBegin(field);
      oprot.WriteI32(MaxGold);
      oprot.WriteFieldEnd();
    }
    if (__isset.waveMarkerDurationTime) {
      field.Name = "waveMarkerDurationTime";
      field.Type = Thrift.Protocol.TType.I32;
      field.ID = 13;
      oprot.WriteFieldBegin(field);
      oprot.WriteI32(WaveMarkerDurationTime);
      oprot.WriteFieldEnd();
    }
    if (__isset.delayToAppearAfterLastEvent) {
      field.Name = "delayToAppearAfterLastEvent";
      field.Type = Thrift.Protocol.TType.I32;
      field.ID = 14;
      oprot.WriteFieldBegin(field);
      oprot.WriteI32(DelayToAppearAfterLastEvent);
      oprot.WriteFieldEnd();
    }
    // IsInfinite goes out as a Thrift Bool once flagged, whether its value is true or false.
    if (__isset.isInfinite) {
      field.Name = "isInfinite";
      field.Type = Thrift.Protocol.TType.Bool;
      field.ID = 15;
      oprot.WriteFieldBegin(field);
      oprot.WriteBool(IsInfinite);
      oprot.WriteFieldEnd();
    }
    // This Stop marker is what ends Read's loop on the receiving side.
    oprot.WriteFieldStop();
    oprot.WriteStructEnd();
  }

  public override string ToString() {
    // Unset fields print their defaults, 0 for numbers and False for IsInfinite, and null ids
    // print nothing, so this text cannot tell unset fields from default values.
    StringBuilder __sb = new StringBuilder("Wave(");
    __sb.Append("Id: ");
    __sb.Append(Id);
    __sb.Append(",QuestId: ");
    __sb.Append(QuestId);
    __sb.Append(",Seq: ");
    __sb.Append(Seq);
    __sb.Append(",FactorHP: ");
    // Floats are formatted with the current culture, so the decimal separator in this text can
    // differ between machines.
    __sb.Append(FactorHP);
    __sb.Append(",FactorAD: ");
    __sb.Append(FactorAD);
    __sb.Append(",FactorAS: ");
    __sb.Append(FactorAS);
    __sb.Append(",FactorSpeed: ");
    __sb.Append(FactorSpeed);
    __sb.Append(",FactorDodge: ");
    __sb.Append(FactorDodge);
    __sb.Append(",FactorBlock: ");
    __sb.Append(FactorBlock);
    __sb.Append(",FactorCoins: ");
    __sb.Append(FactorCoins);
    __sb.Append(",FactorXP: ");
    __sb.Append(FactorXP);
    __sb.Append(",MaxGold: ");
    __sb.Append(MaxGold);
    __sb.Append(",WaveMarkerDurationTime: ");
    __sb.Append(WaveMarkerDurationTime);
    __sb.Append(",DelayToAppearAfterLastEvent: ");
    __sb.Append(DelayToAppearAfterLastEvent);
    __sb.Append(",IsInfinite: ");
    __sb.Append(IsInfinite);
    __sb.Append(")");
    return __sb.ToString();
  }

}
