/*
 * Holds one upgrade row and converts it to and from a Thrift protocol: a stat name, an integer
 * step, a multiplier and an integer cost. Read walks the stream's fields until the stop marker and
 * assigns through the setters, which records each field in __isset. Write then emits only the
 * fields recorded there, and the string must also be non-null. Read only touches fields it finds,
 * so a reused instance keeps earlier values for fields the new stream lacks.
 */
using System;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

/// <summary>
/// Struct containing one level of a hero stat upgrade.
/// </summary>
[Serializable]
public class HeroStatUpgrade : Thrift.Protocol.TAbstractBase, Thrift.Protocol.TBase
{
  private string _stat;
  private int _upgradeNum;
  private float _amountMult;
  private int _cost;

  /// <summary>
  /// Holds one flag per field, raised by the setter. A default instance has all four flags false,
  /// so Write emits an empty struct.
  /// </summary>
  public Isset __isset;
  [Serializable]
  public struct Isset {
    public bool stat;
    public bool upgradeNum;
    public bool amountMult;
    public bool cost;
  }

  public HeroStatUpgrade() {
  }

  public string Stat {
    get {
      return _stat;
    }
    set {
      __isset.stat = true;
      this._stat = value;
    }
  }

  public int UpgradeNum {
    get {
      return _upgradeNum;
    }
    set {
      __isset.upgradeNum = true;
      this._upgradeNum = value;
    }
  }

  public float AmountMult {
    get {
      return _amountMult;
    }
    set {
      __isset.amountMult = true;
      this._amountMult = value;
    }
  }

  public int Cost {
    get {
      return _cost;
    }
    set {
      __isset.cost = true;
      this._cost = value;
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
              Stat = iprot.ReadString();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == Thrift.Protocol.TType.I32) {
              UpgradeNum = iprot.ReadI32();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == Thrift.Protocol.TType.Double) {
              // The wire type is a double narrowed to float, so precision is lost: a stored 1.05
              // comes back as the nearest float, about 1.0499999523.
              AmountMult = (float)iprot.ReadDouble();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == Thrift.Protocol.TType.I32) {
              Cost = iprot.ReadI32();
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
    Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("HeroStatUpgrade");
    oprot.WriteStructBegin(struc);
    Thrift.Protocol.TField field = new Thrift.Protocol.TField();
    if (Stat != null && __isset.stat) {
      field.Name = "stat";
      field.Type = Thrift.Protocol.TType.String;
      field.ID = 1;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(Stat);
      oprot.WriteFieldEnd();
    }
    // Value fields are written whenever flagged, so an explicit 0 is sent while an unset field is
    // omitted. A reader can tell the two apart through its own flags.
    if (__isset.upgradeNum) {
      field.Name = "upgradeNum";
      field.Type = Thrift.Protocol.TType.I32;
      field.ID = 2;
      oprot.WriteFieldBegin(field);
      oprot.WriteI32(UpgradeNum);
      oprot.WriteFieldEnd();
    }
    if (__isset.amountMult) {
      field.Name = "amountMult";
      field.Type = Thrift.Protocol.TType.Double;
      field.ID = 3;
      oprot.WriteFieldBegin(field);
      // The float widens to double, so 1.1f goes out as about 1.100000024 rather than 1.1.
      oprot.WriteDouble(AmountMult);
      oprot.WriteFieldEnd();
    }
    if (__isset.cost) {
      field.Name = "cost";
      field.Type = Thrift.Protocol.TType.I32;
      field.ID = 4;
      oprot.WriteFieldBegin(field);
      oprot.WriteI32(Cost);
      oprot.WriteFieldEnd();
    }
    oprot.WriteFieldStop();
    oprot.WriteStructEnd();
  }

  public override string ToString() {
    StringBuilder __sb = new StringBuilder("HeroStatUpgrade(");
    __sb.Append("Stat: ");
    __sb.Append(Stat);
    __sb.Append(",UpgradeNum: ");
    __sb.Append(UpgradeNum);
    __sb.Append(",AmountMult: ");
    // Float text uses the current culture, so 1.5 may print as 1,5.
    __sb.Append(AmountMult);
    __sb.Append(",Cost: ");
    __sb.Append(Cost);
    __sb.Append(")");
    return __sb.ToString();
  }

}
