/*
 * Carries one optional integer version and moves it to and from a Thrift protocol. The Version
 * setter sets __isset.version. Read assigns through that setter when field 1 arrives as I32, and
 * Write sends the field only when the flag is set.
 */
using System;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

/// <summary>
/// Struct containing the data model configuration: its version.
/// </summary>
[Serializable]
public class ConfigDataModel : Thrift.Protocol.TAbstractBase, Thrift.Protocol.TBase
{
  private int _version;

  public Isset __isset;
  [Serializable]
  public struct Isset {
    public bool version;
  }

  public ConfigDataModel() {
  }

  public int Version {
    get {
      return _version;
    }
    set {
      __isset.version = true;
      this._version = value;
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
              Version = iprot.ReadI32();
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
    Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("ConfigDataModel");
    oprot.WriteStructBegin(struc);
    Thrift.Protocol.TField field = new Thrift.Protocol.TField();
    // Only the flag is tested, because an int cannot be null. A Version explicitly set to 0 is
    // written. An instance that was never assigned sends just the stop marker, and a reader then
    // sees Version 0 with its flag false.
    if (__isset.version) {
      field.Name = "version";
      field.Type = Thrift.Protocol.TType.I32;
      field.ID = 1;
      oprot.WriteFieldBegin(field);
      oprot.WriteI32(Version);
      oprot.WriteFieldEnd();
    }
    oprot.WriteFieldStop();
    oprot.WriteStructEnd();
  }

  public override string ToString() {
    StringBuilder __sb = new StringBuilder("ConfigDataModel(");
    __sb.Append("Version: ");
    // Prints 0 for an unset version, so the text alone cannot tell an unset value from zero.
    __sb.Append(Version);
    __sb.Append(")");
    return __sb.ToString();
  }

}
