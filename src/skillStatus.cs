/*
 * Holds one status definition for a skill, a string id plus effect, amount and asset sub-structs,
 * and moves it to and from a Thrift protocol stream. Every property setter records the assignment
 * in __isset. Write uses those flags, together with a null check, to decide which fields to emit.
 * Read walks field headers until the Stop marker and matches each header by numeric id and
 * expected wire type. It hands each nested field to that struct's own Read on the same protocol,
 * so reading and writing follow the nesting of the four classes.
 */
using System;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

/// <summary>
/// Struct containing a status definition: effect, amount and assets.
/// </summary>
[Serializable]
public class skillStatus : Thrift.Protocol.TAbstractBase, Thrift.Protocol.TBase
{
  private string _id;
  private statusEffect _effect;
  private statusAmount _amount;
  private statusAsset _asset;

  /// <summary>
  /// The code here only ever sets these flags to true, through the property setters, which Read
  /// also uses; nothing here clears them, so an instance that is read into twice keeps the flags
  /// from the first read.
  /// </summary>
  public Isset __isset;
  [Serializable]
  public struct Isset {
    public bool id;
    public bool effect;
    public bool amount;
    public bool asset;
  }

  public skillStatus() {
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

  public statusEffect Effect {
    get {
      return _effect;
    }
    set {
      __isset.effect = true;
      this._effect = value;
    }
  }

  public statusAmount Amount {
    get {
      return _amount;
    }
    set {
      __isset.amount = true;
      this._amount = value;
    }
  }

  public statusAsset Asset {
    get {
      return _asset;
    }
    set {
      __isset.asset = true;
      this._asset = value;
    }
  }


  public void Read (Thrift.Protocol.TProtocol iprot)
  {
      iprot.ReadStructBegin();
      // Fields may arrive in any order; each header carries an id and a wire type, and the loop
      // ends at the Stop header that Write always puts last.
      while (true)
      {
        Thrift.Protocol.TField field = iprot.ReadFieldBegin();
        if (field.Type == Thrift.Protocol.TType.Stop) { 
          break;
        }
        switch (field.ID)
        {
          case 1:
            // A known id with an unexpected wire type is skipped rather than rejected, so the
            // property and its flag keep their earlier values.
            if (field.Type == Thrift.Protocol.TType.String) {
              Id = iprot.ReadString();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == Thrift.Protocol.TType.Struct) {
              // A new instance is made for every occurrence, and its Read consumes the whole
              // nested struct, up to its own Stop, before this loop reads the next header.
              Effect = new statusEffect();
              Effect.Read(iprot);
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == Thrift.Protocol.TType.Struct) {
              Amount = new statusAmount();
              Amount.Read(iprot);
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == Thrift.Protocol.TType.Struct) {
              Asset = new statusAsset();
              Asset.Read(iprot);
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          // Skipping unknown ids lets data that carries extra fields still be read.
          default: 
            Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
  }

  public void Write(Thrift.Protocol.TProtocol oprot) {
    Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("skillStatus");
    oprot.WriteStructBegin(struc);
    Thrift.Protocol.TField field = new Thrift.Protocol.TField();
    // Both tests must pass: assigning null through Id sets the flag, yet the field is still left
    // out, and a later Read then simply finds it absent.
    if (Id != null && __isset.id) {
      field.Name = "id";
      field.Type = Thrift.Protocol.TType.String;
      field.ID = 1;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(Id);
      oprot.WriteFieldEnd();
    }
    if (Effect != null && __isset.effect) {
      field.Name = "effect";
      field.Type = Thrift.Protocol.TType.Struct;
      field.ID = 2;
      oprot.WriteFieldBegin(field);
      Effect.Write(oprot);
      oprot.WriteFieldEnd();
    }
    if (Amount != null && __isset.amount) {
      field.Name = "amount";
      field.Type = Thrift.Protocol.TType.Struct;
      field.ID = 3;
      oprot.WriteFieldBegin(field);
      Amount.Write(oprot);
      oprot.WriteFieldEnd();
    }
    if (Asset != null && __isset.asset) {
      field.Name = "asset";
      field.Type = Thrift.Protocol.TType.Struct;
      field.ID = 4;
      oprot.WriteFieldBegin(field);
      Asset.Write(oprot);
      oprot.WriteFieldEnd();
    }
    // The Stop marker is what ends the loop in Read; without it a reader would run on into
    // whatever follows.
    oprot.WriteFieldStop();
    oprot.WriteStructEnd();
  }

  public override string ToString() {
    StringBuilder __sb = new StringBuilder("skillStatus(");
    __sb.Append("Id: ");
    __sb.Append(Id);
    __sb.Append(",Effect: ");
    // Nested structs print through their own ToString, and a null Id adds nothing after its label.
    __sb.Append(Effect== null ? "<null>" : Effect.ToString());
    __sb.Append(",Amount: ");
    __sb.Append(Amount== null ? "<null>" : Amount.ToString());
    __sb.Append(",Asset: ");
    __sb.Append(Asset== null ? "<null>" : Asset.ToString());
    __sb.Append(")");
    return __sb.ToString();
  }

}
