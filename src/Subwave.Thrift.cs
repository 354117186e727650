/*
 * Holds one subwave record and copies it to and from a Thrift protocol stream. Each property
 * setter raises a matching flag in __isset, and Write checks those flags so that only assigned
 * fields go out. Read sends every decoded value through the same setters, so a struct read from a
 * stream and then written back carries the same fields. Field IDs 1 to 8 and their wire types link
 * Read and Write and must stay matched on both sides. The three delay values are floats in memory
 * but doubles on the wire.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

/// <summary>
/// Struct containing a subwave definition.
/// </summary>
[Serializable]
public class Subwave : Thrift.Protocol.TAbstractBase, Thrift.Protocol.TBase
{
  /// <summary>
  /// Only the properties below touch these backing fields. Assigning a field directly would skip
  /// its __isset flag and leave the value out of Write.
  /// </summary>
  private string _id;
  private string _waveId;
  private string _spawnPointId;
  private List<string> _enemyList;
  private float _initDelay;
  private float _spawnDelay;
  private float _waveMarkerPreviewTime;
  private int _maxGold;

  /// <summary>
  /// There is one flag per field, and all are false on a new instance. A flag turns true on the
  /// first assignment through its setter, and nothing shown clears it again.
  /// </summary>
  public Isset __isset;
  [Serializable]
  public struct Isset {
    public bool id;
    public bool waveId;
    public bool spawnPointId;
    public bool enemyList;
    public bool initDelay;
    public bool spawnDelay;
    public bool waveMarkerPreviewTime;
    public bool maxGold;
  }

  public Subwave() {
  }

  /// <summary>
  /// Setting null still marks the field as set, but Write also checks for null and then omits field
  /// 1.
  /// </summary>
  public string Id {
    get {
      return _id;
    }
    set {
      __isset.id = true;
      this._id = value;
    }
  }

  public string WaveId {
    get {
      return _waveId;
    }
    set {
      __isset.waveId = true;
      this._waveId = value;
    }
  }

  public string SpawnPointId {
    get {
      return _spawnPointId;
    }
    set {
      __isset.spawnPointId = true;
      this._spawnPointId = value;
    }
  }

  /// <summary>
  /// The list is stored by reference, so later changes the caller makes to the same list show up in
  /// Write and ToString.
  /// </summary>
  public List<string> EnemyList {
    get {
      return _enemyList;
    }
    set {
      __isset.enemyList = true;
      this._enemyList = value;
    }
  }

  /// <summary>
  /// The value is kept as a float. Read narrows the incoming double and Write widens it back, so a
  /// value such as 0.1 returns as the nearest float rather than the exact double that was sent.
  /// </summary>
  public float InitDelay {
    get {
      return _initDelay;
    }
    set {
      __isset.initDelay = true;
      this._initDelay = value;
    }
  }

  public float SpawnDelay {
    get {
      return _spawnDelay;
    }
    set {
      __isset.spawnDelay = true;
      this._spawnDelay = value;
    }
  }

  public float WaveMarkerPreviewTime {
    get {
      return _waveMarkerPreviewTime;
    }
    set {
      __isset.waveMarkerPreviewTime = true;
      this._waveMarkerPreviewTime = value;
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


  public void Read (Thrift.Protocol.TProtocol iprot)
  {
      iprot.ReadStructBegin();
      // Fields are read until the Stop marker. Fields absent from the stream leave their current
      // values and flags untouched, so reading into a reused instance mixes old and new data.
      while (true)
      {
        Thrift.Protocol.TField field = iprot.ReadFieldBegin();
        if (field.Type == Thrift.Protocol.TType.Stop) { 
          break;
        }
        // A value is taken only when both its ID and its wire type match. Otherwise the value is
        // skipped so the stream stays aligned for the next field. A repeated ID simply overwrites
        // the earlier value.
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
              WaveId = iprot.ReadString();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == Thrift.Protocol.TType.String) {
              SpawnPointId = iprot.ReadString();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == Thrift.Protocol.TType.List) {
              {
                // A fresh list replaces any earlier one, and elements are appended in stream
                // order. A count of 0 yields an empty list that is still marked as set.
                EnemyList = new List<string>();
                Thrift.Protocol.TList _list1 = iprot.ReadListBegin();
                for( int _i2 = 0; _i2 < _list1.Count; ++_i2)
                {
                  string _elem3 = null;
                  _elem3 = iprot.ReadString();
                  EnemyList.Add(_elem3);
                }
                iprot.ReadListEnd();
              }
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == Thrift.Protocol.TType.Double) {
              // This is a narrowing cast from double to float, so a double beyond float range
              // becomes infinity.
              InitDelay = (float)iprot.ReadDouble();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 6:
            if (field.Type == Thrift.Protocol.TType.Double) {
              SpawnDelay = (float)iprot.ReadDouble();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 7:
            if (field.Type == Thrift.Protocol.TType.Double) {
              WaveMarkerPreviewTime = (float)iprot.ReadDouble();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 8:
            if (field.Type == Thrift.Protocol.TType.I32) {
              MaxGold = iprot.ReadI32();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          // Unknown IDs are skipped, which lets this reader accept streams that carry fields it
          // does not know.
          default: 
            Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
  }

  public void Write(Thrift.Protocol.TProtocol oprot) {
    Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("Subwave");
    oprot.WriteStructBegin(struc);
    // One TField is reused for every field. Each block overwrites its name, type and ID before
    // WriteFieldBegin, so all three must be set in every block.
    Thrift.Protocol.TField field = new Thrift.Protocol.TField();
    // Reference fields need both a non-null value and the set flag. The value fields further down
    // need only the flag, so an unassigned InitDelay is omitted even though it reads as 0.
    if (Id != null && __isset.id) {
      field.Name = "id";
      field.Type = Thrift.Protocol.TType.String;
      field.ID = 1;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(Id);
      oprot.WriteFieldEnd();
    }
    if (WaveId != null && __isset.waveId) {
      field.Name = "waveId";
      field.Type = Thrift.Protocol.TType.String;
      field.ID = 2;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(WaveId);
      oprot.WriteFieldEnd();
    }
    if (SpawnPointId != null && __isset.spawnPointId) {
      field.Name = "spawnPointId";
      field.Type = Thrift.Protocol.TType.String;
      field.ID = 3;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(SpawnPointId);
      oprot.WriteFieldEnd();
    }
    if (EnemyList != null && __isset.enemyList) {
      field.Name = "enemyList";
      field.Type = Thrift.Protocol.TType.List;
      field.ID = 4;
      oprot.WriteFieldBegin(field);
      {
        // The list header carries the element type and a count taken before the loop. The list
        // must not change while it is written, and the foreach would throw if it did.
        oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.String, EnemyList.Count));
        foreach (string _iter4 in EnemyList)
        {
          oprot.WriteString(_iter4);
        }
        oprot.WriteListEnd();
      }
      oprot.WriteFieldEnd();
    }
    if (__isset.initDelay) {
      field.Name = "initDelay";
      field.Type = Thrift.Protocol.TType.Double;
      field.ID = 5;
      oprot.WriteFieldBegin(field);
      oprot.WriteDouble(InitDelay);
      oprot.WriteFieldEnd();
    }
    if (__isset.spawnDelay) {
      field.Name = "spawnDelay";
      field.Type = Thrift.Protocol.TType.Double;
      field.ID = 6;
      oprot.WriteFieldBegin(field);
      oprot.WriteDouble(SpawnDelay);
      oprot.WriteFieldEnd();
    }
    if (__isset.waveMarkerPreviewTime) {
      field.Name = "waveMarkerPreviewTime";
      field.Type = Thrift.Protocol.TType.Double;
      field.ID = 7;
      oprot.WriteFieldBegin(field);
      oprot.WriteDouble(WaveMarkerPreviewTime);
      oprot.WriteFieldEnd();
    }
    if (__isset.maxGold) {
      field.Name = "maxGold";
      field.Type = Thrift.Protocol.TType.I32;
      field.ID = 8;
      oprot.WriteFieldBegin(field);
      oprot.WriteI32(MaxGold);
      oprot.WriteFieldEnd();
    }
    // The Stop marker ends the struct, and Read relies on it to leave its loop.
    oprot.WriteFieldStop();
    oprot.WriteStructEnd();
  }

  public override string ToString() {
    // Null strings append nothing and unset numeric fields show their default of 0, so this text
    // cannot tell unset from empty or zero. EnemyList is appended as an object, so the list's own
    // ToString text appears rather than its elements.
    StringBuilder __sb = new StringBuilder("Subwave(");
    __sb.Append("Id: ");
    __sb.Append(Id);
    __sb.Append(",WaveId: ");
    __sb.Append(WaveId);
    __sb.Append(",SpawnPointId: ");
    __sb.Append(SpawnPointId);
    __sb.Append(",EnemyList: ");
    __sb.Append(EnemyList);
    __sb.Append(",InitDelay: ");
    __sb.Append(InitDelay);
    __sb.Append(",SpawnDelay: ");
    __sb.Append(SpawnDelay);
    __sb.Append(",WaveMarkerPreviewTime: ");
    __sb.Append(WaveMarkerPreviewTime);
    __sb.Append(",MaxGold: ");
    __sb.Append(MaxGold);
    __sb.Append(")");
    return __sb.ToString();
  }

}
