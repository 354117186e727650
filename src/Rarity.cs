/*
 * Holds one optional sprite name and serializes it as string field 1 of a Thrift struct. The
 * setter raises the presence flag, Read assigns through that setter, and Write sends the name only
 * when it is flagged and non-null.
 */
using System;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

/// <summary>
/// Struct containing a rarity definition.
/// </summary>
[Serializable]
public class Rarity : Thrift.Protocol.TAbstractBase, Thrift.Protocol.TBase
{
  private string _spriteName;

  public Isset __isset;
  [Serializable]
  public struct Isset {
    public bool spriteName;
  }

  public Rarity() {
  }

  public string SpriteName {
    get {
      return _spriteName;
    }
    set {
      __isset.spriteName = true;
      this._spriteName = value;
    }
  }


  public void Read (Thrift.Protocol.TProtocol iprot)
  {
      iprot.ReadStructBegin();
      // Reads field headers until the stop marker. Any field other than a string with ID 1 is
      // skipped, so the stream stays aligned.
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
              SpriteName = iprot.ReadString();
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
    Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("Rarity");
    oprot.WriteStructBegin(struc);
    Thrift.Protocol.TField field = new Thrift.Protocol.TField();
    // A SpriteName assigned null is flagged but still left out of the output.
    if (SpriteName != null && __isset.spriteName) {
      field.Name = "spriteName";
      field.Type = Thrift.Protocol.TType.String;
      field.ID = 1;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(SpriteName);
      oprot.WriteFieldEnd();
    }
    oprot.WriteFieldStop();
    oprot.WriteStructEnd();
  }

  public override string ToString() {
    StringBuilder __sb = new StringBuilder("Rarity(");
    __sb.Append("SpriteName: ");
    __sb.Append(SpriteName);
    __sb.Append(")");
    return __sb.ToString();
  }

}
