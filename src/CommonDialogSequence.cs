/*
 * Holds one step of a common dialog: a character name, character and bubble asset names, an
 * orientation string and an ordered list of text strings, as Thrift fields 1 to 5. Each property
 * setter raises its __isset flag, and Read assigns through those setters as fields arrive in any
 * order. Write emits fields 1 to 5 in id order, leaving out any that are null or were never
 * assigned. Fields with an unknown id or a mismatched wire type are skipped, so those properties
 * stay null. CommonDialogDescription reads and writes lists of these through Read and Write.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

/// <summary>
/// Struct containing one sequence of a common dialog.
/// </summary>
[Serializable]
public class CommonDialogSequence : Thrift.Protocol.TAbstractBase, Thrift.Protocol.TBase
{
  private string _nameOfCharacter;
  private string _assetCharacter;
  private string _assetBubble;
  private string _orientation;
  /// <summary>
  /// Texts keep their wire order; the list stays null until field 5 is read or the property is set.
  /// </summary>
  private List<string> _texts;

  /// <summary>
  /// Flags go true on any setter call, including assigning null, which is why Write also checks for
  /// null.
  /// </summary>
  public Isset __isset;
  [Serializable]
  public struct Isset {
    public bool nameOfCharacter;
    public bool assetCharacter;
    public bool assetBubble;
    public bool orientation;
    public bool texts;
  }

  public CommonDialogSequence() {
  }

  public string NameOfCharacter {
    get {
      return _nameOfCharacter;
    }
    set {
      __isset.nameOfCharacter = true;
      this._nameOfCharacter = value;
    }
  }

  public string AssetCharacter {
    get {
      return _assetCharacter;
    }
    set {
      __isset.assetCharacter = true;
      this._assetCharacter = value;
    }
  }

  public string AssetBubble {
    get {
      return _assetBubble;
    }
    set {
      __isset.assetBubble = true;
      this._assetBubble = value;
    }
  }

  public string Orientation {
    get {
      return _orientation;
    }
    set {
      __isset.orientation = true;
      this._orientation = value;
    }
  }

  public List<string> Texts {
    get {
      return _texts;
    }
    set {
      __isset.texts = true;
      this._texts = value;
    }
  }


  public void Read (Thrift.Protocol.TProtocol iprot)
  {
      iprot.ReadStructBegin();
      // Loops field by field until the Stop marker, accepting the fields in any order.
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
              NameOfCharacter = iprot.ReadString();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == Thrift.Protocol.TType.String) {
              AssetCharacter = iprot.ReadString();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == Thrift.Protocol.TType.String) {
              AssetBubble = iprot.ReadString();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == Thrift.Protocol.TType.String) {
              Orientation = iprot.ReadString();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == Thrift.Protocol.TType.List) {
              {
                // A new list replaces any earlier one before the strings are read.
                Texts = new List<string>();
                Thrift.Protocol.TList _list1 = iprot.ReadListBegin();
                // The count comes from the list header; for example, a count of 2 reads two
                // strings in a row.
                for( int _i2 = 0; _i2 < _list1.Count; ++_i2)
                {
                  string _elem3 = null;
                  _elem3 = iprot.ReadString();
                  Texts.Add(_elem3);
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
        // Called after every handled or skipped field to close it in the protocol.
        iprot.ReadFieldEnd();
      }
      // Closes the struct after its Stop marker, leaving the caller's protocol positioned just
      // past this sequence.
      iprot.ReadStructEnd();
  }

  public void Write(Thrift.Protocol.TProtocol oprot) {
    Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("CommonDialogSequence");
    oprot.WriteStructBegin(struc);
    Thrift.Protocol.TField field = new Thrift.Protocol.TField();
    // Each string field is written only when non-null and flagged, so an absent name leaves field
    // 1 out entirely rather than writing an empty string.
    if (NameOfCharacter != null && __isset.nameOfCharacter) {
      field.Name = "nameOfCharacter";
      field.Type = Thrift.Protocol.TType.String;
      field.ID = 1;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(NameOfCharacter);
      oprot.WriteFieldEnd();
    }
    if (AssetCharacter != null && __isset.assetCharacter) {
      field.Name = "assetCharacter";
      field.Type = Thrift.Protocol.TType.String;
      field.ID = 2;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(AssetCharacter);
      oprot.WriteFieldEnd();
    }
    if (AssetBubble != null && __isset.assetBubble) {
      field.Name = "assetBubble";
      field.Type = Thrift.Protocol.TType.String;
      field.ID = 3;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(AssetBubble);
      oprot.WriteFieldEnd();
    }
    if (Orientation != null && __isset.orientation) {
      field.Name = "orientation";
      field.Type = Thrift.Protocol.TType.String;
      field.ID = 4;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(Orientation);
      oprot.WriteFieldEnd();
    }
    // An empty non-null list is still written, with count 0.
    if (Texts != null && __isset.texts) {
      field.Name = "texts";
      field.Type = Thrift.Protocol.TType.List;
      field.ID = 5;
      oprot.WriteFieldBegin(field);
      {
        // The header declares string elements and their count before the strings follow.
        oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.String, Texts.Count));
        // Strings are written in list order, matching the order Read adds them.
        foreach (string _iter4 in Texts)
        {
          oprot.WriteString(_iter4);
        }
        oprot.WriteListEnd();
      }
      oprot.WriteFieldEnd();
    }
    oprot.WriteFieldStop();
    oprot.WriteStructEnd();
  }

  public override string ToString() {
    StringBuilder __sb = new StringBuilder("CommonDialogSequence(");
    __sb.Append("NameOfCharacter: ");
    __sb.Append(NameOfCharacter);
    __sb.Append(",AssetCharacter: ");
    __sb.Append(AssetCharacter);
    __sb.Append(",AssetBubble: ");
    __sb.Append(AssetBubble);
    __sb.Append(",Orientation: ");
    __sb.Append(Orientation);
    __sb.Append(",Texts: ");
    // List's ToString prints its type name rather than the texts.
    __sb.Append(Texts);
    __sb.Append(")");
    return __sb.ToString();
  }

}
