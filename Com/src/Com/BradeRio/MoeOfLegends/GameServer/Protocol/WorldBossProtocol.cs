/*
 * Defines the world boss wire messages: requests to fight, add a buff, revive, fetch boss state
 * and claim a reward, their replies, an end-of-fight notice, and the per-player damage record
 * nested in the state reply. Every class follows one pattern. Setters raise a flag in __isset, and
 * constructors preset the routing ids, plus INTERNAL_FAIL as the error code for replies. Write
 * emits only flagged fields in ascending id order and ends with a stop marker, while Read loops
 * until that marker and skips ids or types it does not expect. Only WorldBossInfoResponse nests
 * other structs, handing each WorldBossDamageInfo its own Read or Write.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

// World boss messages and structs, laid out as the Thrift 0.9 C# generator writes them.
// No .thrift source is in the repository, so field ids follow the convention of the classes
// already present: 1 majorId, 2 minorId, 3 errorCode (responses only), then the payload fields
// in order; plain structs number their fields from 1.
namespace Com.BradeRio.MoeOfLegends.GameServer.Protocol
{
  /// <summary>
  /// Fight request. After the header, id 3 carries the boss code, because requests have no error
  /// code to occupy that id.
  /// </summary>
  [Serializable]
  public class WorldBossFightRequest : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    /// <summary>
    /// The boss code starts at 0 with its flag cleared, so unless WorldBossCode is assigned, Write
    /// leaves field 3 out entirely rather than sending 0.
    /// </summary>
    private int _worldBossCode;

    public GameServerMajorId MajorId
    {
      get
      {
        return _majorId;
      }
      set
      {
        __isset.majorId = true;
        this._majorId = value;
      }
    }

    public GameServerMinorId MinorId
    {
      get
      {
        return _minorId;
      }
      set
      {
        __isset.minorId = true;
        this._minorId = value;
      }
    }

    public int WorldBossCode
    {
      get
      {
        return _worldBossCode;
      }
      set
      {
        __isset.worldBossCode = true;
        this._worldBossCode = value;
      }
    }


    /// <summary>
    /// These are the presence flags Write consults. Clearing one by hand drops that field from the
    /// next Write while its value stays in the object.
    /// </summary>
    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool majorId;
      public bool minorId;
      public bool worldBossCode;
    }

    /// <summary>
    /// Only the header ids are preset and flagged here. The boss code is left to the caller, so a
    /// fresh request writes just fields 1 and 2.
    /// </summary>
    public WorldBossFightRequest() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.WORLD_BOSS_FIGHT_REQ;
      this.__isset.minorId = true;
    }

    public void Read (TProtocol iprot)
    {
      TField field;
      iprot.ReadStructBegin();
      while (true)
      {
        // ReadFieldBegin yields the type and id of the next field. A Stop type ends the struct,
        // and that is the loop's only exit.
        field = iprot.ReadFieldBegin();
        if (field.Type == TType.Stop) { 
          break;
        }
        switch (field.ID)
        {
          case 1:
            if (field.Type == TType.I32) {
              MajorId = (GameServerMajorId)iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.I32) {
              MinorId = (GameServerMinorId)iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            // The type is checked before reading, because reading an I32 from a field of another
            // type would consume the wrong amount of data. Mismatched fields go to Skip instead.
            if (field.Type == TType.I32) {
              WorldBossCode = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          default: 
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        // ReadFieldEnd runs after every field, skipped or not, so each field begin read above is
        // paired with an end as the writer produced them.
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("WorldBossFightRequest");
      oprot.WriteStructBegin(struc);
      // One TField is reused for every field. Each block sets Name, Type and ID before
      // WriteFieldBegin, so nothing carries over from the previous field.
      TField field = new TField();
      if (__isset.majorId) {
        field.Name = "majorId";
        field.Type = TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32((int)MajorId);
        oprot.WriteFieldEnd();
      }
      if (__isset.minorId) {
        field.Name = "minorId";
        field.Type = TType.I32;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32((int)MinorId);
        oprot.WriteFieldEnd();
      }
      // For example, with WorldBossCode set to 7, this writes an I32 field with id 3 and value 7
      // after the two header fields.
      if (__isset.worldBossCode) {
        field.Name = "worldBossCode";
        field.Type = TType.I32;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(WorldBossCode);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

  }
}

namespace Com.BradeRio.MoeOfLegends.GameServer.Protocol
{
  /// <summary>
  /// Reply to a fight request: the header plus an error code at id 3, and no payload.
  /// </summary>
  [Serializable]
  public class WorldBossFightResponse : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    private WorldBossFightErrorCode _errorCode;

    public GameServerMajorId MajorId
    {
      get
      {
        return _majorId;
      }
      set
      {
        __isset.majorId = true;
        this._majorId = value;
      }
    }

    public GameServerMinorId MinorId
    {
      get
      {
        return _minorId;
      }
      set
      {
        __isset.minorId = true;
        this._minorId = value;
      }
    }

    public WorldBossFightErrorCode ErrorCode
    {
      get
      {
        return _errorCode;
      }
      set
      {
        __isset.errorCode = true;
        this._errorCode = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool majorId;
      public bool minorId;
      public bool errorCode;
    }

    /// <summary>
    /// The error code is preset to INTERNAL_FAIL and flagged, so any other outcome must be assigned
    /// to ErrorCode explicitly. A reply read without field 3 also reads as INTERNAL_FAIL.
    /// </summary>
    public WorldBossFightResponse() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.WORLD_BOSS_FIGHT_RES;
      this.__isset.minorId = true;
      this._errorCode = WorldBossFightErrorCode.INTERNAL_FAIL;
      this.__isset.errorCode = true;
    }

    public void Read (TProtocol iprot)
    {
      TField field;
      iprot.ReadStructBegin();
      while (true)
      {
        field = iprot.ReadFieldBegin();
        if (field.Type == TType.Stop) { 
          break;
        }
        switch (field.ID)
        {
          case 1:
            if (field.Type == TType.I32) {
              MajorId = (GameServerMajorId)iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.I32) {
              MinorId = (GameServerMinorId)iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.I32) {
              // The integer is cast straight to WorldBossFightErrorCode, so a number with no named
              // member is kept as it is rather than rejected.
              ErrorCode = (WorldBossFightErrorCode)iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          default: 
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("WorldBossFightResponse");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      if (__isset.majorId) {
        field.Name = "majorId";
        field.Type = TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32((int)MajorId);
        oprot.WriteFieldEnd();
      }
      if (__isset.minorId) {
        field.Name = "minorId";
        field.Type = TType.I32;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32((int)MinorId);
        oprot.WriteFieldEnd();
      }
      // The error code is written whenever its flag is up, and the constructor raises that flag
      // for every new reply.
      if (__isset.errorCode) {
        field.Name = "errorCode";
        field.Type = TType.I32;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32((int)ErrorCode);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

  }
}

namespace Com.BradeRio.MoeOfLegends.GameServer.Protocol
{
  /// <summary>
  /// Buff request made of the header alone. The message kind is distinguished only by its minor id.
  /// </summary>
  [Serializable]
  public class WorldBossAddBuffRequest : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;

    public GameServerMajorId MajorId
    {
      get
      {
        return _majorId;
      }
      set
      {
        __isset.majorId = true;
        this._majorId = value;
      }
    }

    public GameServerMinorId MinorId
    {
      get
      {
        return _minorId;
      }
      set
      {
        __isset.minorId = true;
        this._minorId = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool majorId;
      public bool minorId;
    }

    /// <summary>
    /// Presetting the minor id to WORLD_BOSS_ADD_BUFF_REQ is what labels this message. Its body is
    /// otherwise identical to the other header-only requests.
    /// </summary>
    public WorldBossAddBuffRequest() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.WORLD_BOSS_ADD_BUFF_REQ;
      this.__isset.minorId = true;
    }

    public void Read (TProtocol iprot)
    {
      TField field;
      iprot.ReadStructBegin();
      while (true)
      {
        field = iprot.ReadFieldBegin();
        if (field.Type == TType.Stop) { 
          break;
        }
        switch (field.ID)
        {
          case 1:
            if (field.Type == TType.I32) {
              MajorId = (GameServerMajorId)iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.I32) {
              MinorId = (GameServerMinorId)iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          // Any field other than 1 and 2 is read past and dropped, so this request accepts, then
          // ignores, any payload a peer might add.
          default: 
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("WorldBossAddBuffRequest");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      if (__isset.majorId) {
        field.Name = "majorId";
        field.Type = TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32((int)MajorId);
        oprot.WriteFieldEnd();
      }
      if (__isset.minorId) {
        field.Name = "minorId";
        field.Type = TType.I32;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32((int)MinorId);
        oprot.WriteFieldEnd();
      }
      // A fresh request serialises to just two I32 fields followed by this stop marker.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

  }
}

namespace Com.BradeRio.MoeOfLegends.GameServer.Protocol
{
  /// <summary>
  /// Reply to a buff request. It has the same layout as the fight reply, but with
  /// WorldBossAddBuffErrorCode at id 3.
  /// </summary>
  [Serializable]
  public class WorldBossAddBuffResponse : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    private WorldBossAddBuffErrorCode _errorCode;

    public GameServerMajorId MajorId
    {
      get
      {
        return _majorId;
      }
      set
      {
        __isset.majorId = true;
        this._majorId = value;
      }
    }

    public GameServerMinorId MinorId
    {
      get
      {
        return _minorId;
      }
      set
      {
        __isset.minorId = true;
        this._minorId = value;
      }
    }

    public WorldBossAddBuffErrorCode ErrorCode
    {
      get
      {
        return _errorCode;
      }
      set
      {
        __isset.errorCode = true;
        this._errorCode = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool majorId;
      public bool minorId;
      public bool errorCode;
    }

    public WorldBossAddBuffResponse() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.WORLD_BOSS_ADD_BUFF_RES;
      this.__isset.minorId = true;
      // The preset INTERNAL_FAIL is the result whenever ErrorCode is never assigned, both when
      // sending and when field 3 is absent on read.
      this._errorCode = WorldBossAddBuffErrorCode.INTERNAL_FAIL;
      this.__isset.errorCode = true;
    }

    public void Read (TProtocol iprot)
    {
      TField field;
      iprot.ReadStructBegin();
      while (true)
      {
        field = iprot.ReadFieldBegin();
        if (field.Type == TType.Stop) { 
          break;
        }
        switch (field.ID)
        {
          case 1:
            if (field.Type == TType.I32) {
              MajorId = (GameServerMajorId)iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.I32) {
              MinorId = (GameServerMinorId)iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.I32) {
              // As in the other replies, the cast does not check the integer against the members
              // of WorldBossAddBuffErrorCode.
              ErrorCode = (WorldBossAddBuffErrorCode)iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          default: 
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("WorldBossAddBuffResponse");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      if (__isset.majorId) {
        field.Name = "majorId";
        field.Type = TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32((int)MajorId);
        oprot.WriteFieldEnd();
      }
      if (__isset.minorId) {
        field.Name = "minorId";
        field.Type = TType.I32;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32((int)MinorId);
        oprot.WriteFieldEnd();
      }
      if (__isset.errorCode) {
        field.Name = "errorCode";
        field.Type = TType.I32;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32((int)ErrorCode);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

  }
}

namespace Com.BradeRio.MoeOfLegends.GameServer.Protocol
{
  /// <summary>
  /// Revive request carrying only the header. The minor id WORLD_BOSS_REBORN_REQ is all that tells
  /// it apart.
  /// </summary>
  [Serializable]
  public class WorldBossRebornRequest : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;

    public GameServerMajorId MajorId
    {
      get
      {
        return _majorId;
      }
      set
      {
        __isset.majorId = true;
        this._majorId = value;
      }
    }

    public GameServerMinorId MinorId
    {
      get
      {
        return _minorId;
      }
      set
      {
        __isset.minorId = true;
        this._minorId = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool majorId;
      public bool minorId;
    }

    /// <summary>
    /// Both header flags are raised here, so Write emits them even though the caller assigns
    /// nothing.
    /// </summary>
    public WorldBossRebornRequest() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.WORLD_BOSS_REBORN_REQ;
      this.__isset.minorId = true;
    }

    public void Read (TProtocol iprot)
    {
      TField field;
      iprot.ReadStructBegin();
      while (true)
      {
        field = iprot.ReadFieldBegin();
        if (field.Type == TType.Stop) { 
          break;
        }
        switch (field.ID)
        {
          case 1:
            if (field.Type == TType.I32) {
              MajorId = (GameServerMajorId)iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.I32) {
              MinorId = (GameServerMinorId)iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          // Any payload fields a peer adds land here and are skipped, leaving only the two ids on
          // the object.
          default: 
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    /// <summary>
    /// Write output is fixed: field 1, field 2 and the stop marker, unless a caller has cleared a
    /// header flag.
    /// </summary>
    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("WorldBossRebornRequest");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      if (__isset.majorId) {
        field.Name = "majorId";
        field.Type = TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32((int)MajorId);
        oprot.WriteFieldEnd();
      }
      if (__isset.minorId) {
        field.Name = "minorId";
        field.Type = TType.I32;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32((int)MinorId);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

  }
}

namespace Com.BradeRio.MoeOfLegends.GameServer.Protocol
{
  /// <summary>
  /// Boss state request carrying only the header, with WORLD_BOSS_INFO_REQ as its minor id.
  /// </summary>
  [Serializable]
  public class WorldBossInfoRequest : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;

    public GameServerMajorId MajorId
    {
      get
      {
        return _majorId;
      }
      set
      {
        __isset.majorId = true;
        this._majorId = value;
      }
    }

    public GameServerMinorId MinorId
    {
      get
      {
        return _minorId;
      }
      set
      {
        __isset.minorId = true;
        this._minorId = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool majorId;
      public bool minorId;
    }

    /// <summary>
    /// The constructor alone makes the request complete, since there is nothing else for a caller
    /// to fill in.
    /// </summary>
    public WorldBossInfoRequest() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.WORLD_BOSS_INFO_REQ;
      this.__isset.minorId = true;
    }

    public void Read (TProtocol iprot)
    {
      TField field;
      iprot.ReadStructBegin();
      while (true)
      {
        field = iprot.ReadFieldBegin();
        if (field.Type == TType.Stop) { 
          break;
        }
        switch (field.ID)
        {
          case 1:
            if (field.Type == TType.I32) {
              MajorId = (GameServerMajorId)iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.I32) {
              MinorId = (GameServerMinorId)iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          // Unknown fields are consumed through Skip, so the read ends at the stop marker with the
          // stream positioned after this struct.
          default: 
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    /// <summary>
    /// Serialises the two header ids only. The state itself travels in the separate
    /// WorldBossInfoResponse struct.
    /// </summary>
    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("WorldBossInfoRequest");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      if (__isset.majorId) {
        field.Name = "majorId";
        field.Type = TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32((int)MajorId);
        oprot.WriteFieldEnd();
      }
      if (__isset.minorId) {
        field.Name = "minorId";
        field.Type = TType.I32;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32((int)MinorId);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

  }
}

namespace Com.BradeRio.MoeOfLegends.GameServer.Protocol
{
  /// <summary>
  /// Boss state reply. Ids 1 to 3 are the header and error code, 4 is the boss code, and 5 to 7 are
  /// maximum HP, remaining HP and reborn time. Id 8 is SelfDamageInfo and id 9 is
  /// OthersDamageInfoList.
  /// </summary>
  [Serializable]
  public class WorldBossInfoResponse : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    private WorldBossInfoErrorCode _errorCode;
    private int _worldBossCode;
    /// <summary>
    /// HP and reborn time are long and travel as I64, so values beyond the 32-bit range survive the
    /// trip. The boss code stays I32.
    /// </summary>
    private long _maxHP;
    private long _remainingHP;
    private long _rebornTime;
    /// <summary>
    /// The nested record and the list start null with their flags cleared. Write leaves each out
    /// until it is both assigned and non-null.
    /// </summary>
    private WorldBossDamageInfo _selfDamageInfo;
    private List<WorldBossDamageInfo> _othersDamageInfoList;

    public GameServerMajorId MajorId
    {
      get
      {
        return _majorId;
      }
      set
      {
        __isset.majorId = true;
        this._majorId = value;
      }
    }

    public GameServerMinorId MinorId
    {
      get
      {
        return _minorId;
      }
      set
      {
        __isset.minorId = true;
        this._minorId = value;
      }
    }

    public WorldBossInfoErrorCode ErrorCode
    {
      get
      {
        return _errorCode;
      }
      set
      {
        __isset.errorCode = true;
        this._errorCode = value;
      }
    }

    public int WorldBossCode
    {
      get
      {
        return _worldBossCode;
      }
      set
      {
        __isset.worldBossCode = true;
        this._worldBossCode = value;
      }
    }

    public long MaxHP
    {
      get
      {
        return _maxHP;
      }
      set
      {
        __isset.maxHP = true;
        this._maxHP = value;
      }
    }

    public long RemainingHP
    {
      get
      {
        return _remainingHP;
      }
      set
      {
        __isset.remainingHP = true;
        this._remainingHP = value;
      }
    }

    public long RebornTime
    {
      get
      {
        return _rebornTime;
      }
      set
      {
        __isset.rebornTime = true;
        this._rebornTime = value;
      }
    }

    public WorldBossDamageInfo SelfDamageInfo
    {
      get
      {
        return _selfDamageInfo;
      }
      set
      {
        __isset.selfDamageInfo = true;
        this._selfDamageInfo = value;
      }
    }

    public List<WorldBossDamageInfo> OthersDamageInfoList
    {
      get
      {
        return _othersDamageInfoList;
      }
      set
      {
        __isset.othersDamageInfoList = true;
        this._othersDamageInfoList = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool majorId;
      public bool minorId;
      public bool errorCode;
      public bool worldBossCode;
      public bool maxHP;
      public bool remainingHP;
      public bool rebornTime;
      public bool selfDamageInfo;
      public bool othersDamageInfoList;
    }

    /// <summary>
    /// Only the header and error code are preset. Every payload field must be assigned, or it is
    /// left off the wire and a reader sees the type's default with its flag false.
    /// </summary>
    public WorldBossInfoResponse() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.WORLD_BOSS_INFO_RES;
      this.__isset.minorId = true;
      this._errorCode = WorldBossInfoErrorCode.INTERNAL_FAIL;
      this.__isset.errorCode = true;
    }

    public void Read (TProtocol iprot)
    {
      TField field;
      iprot.ReadStructBegin();
      while (true)
      {
        field = iprot.ReadFieldBegin();
        if (field.Type == TType.Stop) { 
          break;
        }
        switch (field.ID)
        {
          case 1:
            if (field.Type == TType.I32) {
              MajorId = (GameServerMajorId)iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.I32) {
              MinorId = (GameServerMinorId)iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.I32) {
              ErrorCode = (WorldBossInfoErrorCode)iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            // Field 4 here is the boss code. It sits one id later than in the requests because
            // replies use id 3 for the error code.
            if (field.Type == TType.I32) {
              WorldBossCode = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            // HP fields are read only when tagged I64. A peer sending them as I32 would have them
            // skipped, not widened.
            if (field.Type == TType.I64) {
              MaxHP = iprot.ReadI64();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 6:
            if (field.Type == TType.I64) {
              RemainingHP = iprot.ReadI64();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 7:
            if (field.Type == TType.I64) {
              RebornTime = iprot.ReadI64();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 8:
            if (field.Type == TType.Struct) {
              // A new WorldBossDamageInfo is created and filled by its own Read, which consumes
              // the nested struct up to its stop marker before this loop continues.
              SelfDamageInfo = new WorldBossDamageInfo();
              SelfDamageInfo.Read(iprot);
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 9:
            // The list is read only when tagged List. Its header gives the element count, so for
            // example a count of 3 runs the loop three times, each pass reading one nested struct.
            if (field.Type == TType.List) {
              {
                // The property is replaced with a new list before any element is read. A repeated
                // field 9 therefore keeps only the last list, and an empty list on the wire yields
                // an empty, flagged list rather than null.
                OthersDamageInfoList = new List<WorldBossDamageInfo>();
                TList _list0 = iprot.ReadListBegin();
                for( int _i1 = 0; _i1 < _list0.Count; ++_i1)
                {
                  WorldBossDamageInfo _elem2 = new WorldBossDamageInfo();
                  _elem2.Read(iprot);
                  OthersDamageInfoList.Add(_elem2);
                }
                // ReadListEnd closes the list before ReadFieldEnd closes the field, matching the
                // order in which the writer nested them.
                iprot.ReadListEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          default: 
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("WorldBossInfoResponse");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      if (__isset.majorId) {
        field.Name = "majorId";
        field.Type = TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32((int)MajorId);
        oprot.WriteFieldEnd();
      }
      if (__isset.minorId) {
        field.Name = "minorId";
        field.Type = TType.I32;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32((int)MinorId);
        oprot.WriteFieldEnd();
      }
      if (__isset.errorCode) {
        field.Name = "errorCode";
        field.Type = TType.I32;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32((int)ErrorCode);
        oprot.WriteFieldEnd();
      }
      if (__isset.worldBossCode) {
        field.Name = "worldBossCode";
        field.Type = TType.I32;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(WorldBossCode);
        oprot.WriteFieldEnd();
      }
      if (__isset.maxHP) {
        field.Name = "maxHP";
        field.Type = TType.I64;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(MaxHP);
        oprot.WriteFieldEnd();
      }
      if (__isset.remainingHP) {
        field.Name = "remainingHP";
        field.Type = TType.I64;
        field.ID = 6;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(RemainingHP);
        oprot.WriteFieldEnd();
      }
      if (__isset.rebornTime) {
        field.Name = "rebornTime";
        field.Type = TType.I64;
        field.ID = 7;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(RebornTime);
        oprot.WriteFieldEnd();
      }
      // SelfDamageInfo is written as a nested struct whose own Write adds its fields and stop
      // marker inside field 8.
      if (SelfDamageInfo != null && __isset.selfDamageInfo) {
        field.Name = "selfDamageInfo";
        field.Type = TType.Struct;
        field.ID = 8;
        oprot.WriteFieldBegin(field);
        SelfDamageInfo.Write(oprot);
        oprot.WriteFieldEnd();
      }
      // Assigning null to OthersDamageInfoList still raises its flag, but the null test leaves the
      // field off instead of writing an empty list.
      if (OthersDamageInfoList != null && __isset.othersDamageInfoList) {
        field.Name = "othersDamageInfoList";
        field.Type = TType.List;
        field.ID = 9;
        oprot.WriteFieldBegin(field);
        {
          // The list header records the element type as Struct along with the count. For example,
          // two records become a header of (Struct, 2) followed by two nested structs, and an
          // empty list still writes a header with count 0.
          oprot.WriteListBegin(new TList(TType.Struct, OthersDamageInfoList.Count));
          foreach (WorldBossDamageInfo _iter3 in OthersDamageInfoList)
          {
            _iter3.Write(oprot);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

  }
}

namespace Com.BradeRio.MoeOfLegends.GameServer.Protocol
{
  /// <summary>
  /// Per-player damage record nested in WorldBossInfoResponse. It has no header, so its fields
  /// number from 1: RoleName, Clazz and Damage.
  /// </summary>
  [Serializable]
  public class WorldBossDamageInfo : TBase
  {
    private string _roleName;
    private int _clazz;
    private long _damage;

    public string RoleName
    {
      get
      {
        return _roleName;
      }
      set
      {
        __isset.roleName = true;
        this._roleName = value;
      }
    }

    public int Clazz
    {
      get
      {
        return _clazz;
      }
      set
      {
        __isset.clazz = true;
        this._clazz = value;
      }
    }

    public long Damage
    {
      get
      {
        return _damage;
      }
      set
      {
        __isset.damage = true;
        this._damage = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool roleName;
      public bool clazz;
      public bool damage;
    }

    /// <summary>
    /// Nothing is preset, so a new record writes only the stop marker until a property is assigned.
    /// </summary>
    public WorldBossDamageInfo() {
    }

    public void Read (TProtocol iprot)
    {
      TField field;
      iprot.ReadStructBegin();
      while (true)
      {
        field = iprot.ReadFieldBegin();
        if (field.Type == TType.Stop) { 
          break;
        }
        switch (field.ID)
        {
          case 1:
            // The role name is read only when tagged String; any other tag sends it to Skip.
            if (field.Type == TType.String) {
              RoleName = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.I32) {
              Clazz = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.I64) {
              // Damage is a 64-bit amount, read only from an I64 field.
              Damage = iprot.ReadI64();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          default: 
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("WorldBossDamageInfo");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      // A null RoleName is left off even when its flag is up. It is the only field here checked
      // for null, since the other two are value types.
      if (RoleName != null && __isset.roleName) {
        field.Name = "roleName";
        field.Type = TType.String;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(RoleName);
        oprot.WriteFieldEnd();
      }
      if (__isset.clazz) {
        field.Name = "clazz";
        field.Type = TType.I32;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Clazz);
        oprot.WriteFieldEnd();
      }
      if (__isset.damage) {
        field.Name = "damage";
        field.Type = TType.I64;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(Damage);
        oprot.WriteFieldEnd();
      }
      // The stop marker ends this record. Without it, the outer Read in WorldBossInfoResponse
      // would keep consuming fields as part of this record.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

  }
}

namespace Com.BradeRio.MoeOfLegends.GameServer.Protocol
{
  /// <summary>
  /// End-of-fight notice with no error code. Id 3 is IsWin, 4 is Ranking, 5 to 7 are three silver
  /// coin amounts, and 8 is FirstKillRoleName.
  /// </summary>
  [Serializable]
  public class WorldBossEndNotify : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    private bool _isWin;
    private int _ranking;
    private long _rankingSilverCoins;
    private long _percentSilverCoins;
    private long _killSilverCoins;
    private string _firstKillRoleName;

    public GameServerMajorId MajorId
    {
      get
      {
        return _majorId;
      }
      set
      {
        __isset.majorId = true;
        this._majorId = value;
      }
    }

    public GameServerMinorId MinorId
    {
      get
      {
        return _minorId;
      }
      set
      {
        __isset.minorId = true;
        this._minorId = value;
      }
    }

    public bool IsWin
    {
      get
      {
        return _isWin;
      }
      set
      {
        __isset.isWin = true;
        this._isWin = value;
      }
    }

    public int Ranking
    {
      get
      {
        return _ranking;
      }
      set
      {
        __isset.ranking = true;
        this._ranking = value;
      }
    }

    public long RankingSilverCoins
    {
      get
      {
        return _rankingSilverCoins;
      }
      set
      {
        __isset.rankingSilverCoins = true;
        this._rankingSilverCoins = value;
      }
    }

    public long PercentSilverCoins
    {
      get
      {
        return _percentSilverCoins;
      }
      set
      {
        __isset.percentSilverCoins = true;
        this._percentSilverCoins = value;
      }
    }

    public long KillSilverCoins
    {
      get
      {
        return _killSilverCoins;
      }
      set
      {
        __isset.killSilverCoins = true;
        this._killSilverCoins = value;
      }
    }

    public string FirstKillRoleName
    {
      get
      {
        return _firstKillRoleName;
      }
      set
      {
        __isset.firstKillRoleName = true;
        this._firstKillRoleName = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool majorId;
      public bool minorId;
      public bool isWin;
      public bool ranking;
      public bool rankingSilverCoins;
      public bool percentSilverCoins;
      public bool killSilverCoins;
      public bool firstKillRoleName;
    }

    /// <summary>
    /// There is no error code to preset here. The payload flags start cleared, so each result field
    /// must be assigned before it is sent.
    /// </summary>
    public WorldBossEndNotify() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.WORLD_BOSS_END_NTF;
      this.__isset.minorId = true;
    }

    public void Read (TProtocol iprot)
    {
      TField field;
      iprot.ReadStructBegin();
      while (true)
      {
        field = iprot.ReadFieldBegin();
        if (field.Type == TType.Stop) { 
          break;
        }
        switch (field.ID)
        {
          case 1:
            if (field.Type == TType.I32) {
              MajorId = (GameServerMajorId)iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.I32) {
              MinorId = (GameServerMinorId)iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            // IsWin is taken only from a Bool field. A false value still counts as present,
            // because the setter raises the flag either way.
            if (field.Type == TType.Bool) {
              IsWin = iprot.ReadBool();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.I32) {
              Ranking = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == TType.I64) {
              // The three coin amounts are separate I64 fields with ids 5, 6 and 7. This code
              // keeps them apart and never combines them.
              RankingSilverCoins = iprot.ReadI64();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 6:
            if (field.Type == TType.I64) {
              PercentSilverCoins = iprot.ReadI64();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 7:
            if (field.Type == TType.I64) {
              KillSilverCoins = iprot.ReadI64();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 8:
            if (field.Type == TType.String) {
              FirstKillRoleName = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          default: 
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("WorldBossEndNotify");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      if (__isset.majorId) {
        field.Name = "majorId";
        field.Type = TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32((int)MajorId);
        oprot.WriteFieldEnd();
      }
      if (__isset.minorId) {
        field.Name = "minorId";
        field.Type = TType.I32;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32((int)MinorId);
        oprot.WriteFieldEnd();
      }
      if (__isset.isWin) {
        field.Name = "isWin";
        field.Type = TType.Bool;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(IsWin);
        oprot.WriteFieldEnd();
      }
      if (__isset.ranking) {
        field.Name = "ranking";
        field.Type = TType.I32;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Ranking);
        oprot.WriteFieldEnd();
      }
      if (__isset.rankingSilverCoins) {
        field.Name = "rankingSilverCoins";
        field.Type = TType.I64;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(RankingSilverCoins);
        oprot.WriteFieldEnd();
      }
      if (__isset.percentSilverCoins) {
        field.Name = "percentSilverCoins";
        field.Type = TType.I64;
        field.ID = 6;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(PercentSilverCoins);
        oprot.WriteFieldEnd();
      }
      if (__isset.killSilverCoins) {
        field.Name = "killSilverCoins";
        field.Type = TType.I64;
        field.ID = 7;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(KillSilverCoins);
        oprot.WriteFieldEnd();
      }
      // The name is sent only when it is non-null and flagged, whereas the numeric fields need
      // only their flags.
      if (FirstKillRoleName != null && __isset.firstKillRoleName) {
        field.Name = "firstKillRoleName";
        field.Type = TType.String;
        field.ID = 8;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(FirstKillRoleName);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

  }
}

namespace Com.BradeRio.MoeOfLegends.GameServer.Protocol
{
  /// <summary>
  /// Reward claim naming a boss: the header plus WorldBossCode at id 3. It has the same layout as
  /// WorldBossFightRequest but a different minor id.
  /// </summary>
  [Serializable]
  public class WorldBossGetRewardRequest : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    private int _worldBossCode;

    public GameServerMajorId MajorId
    {
      get
      {
        return _majorId;
      }
      set
      {
        __isset.majorId = true;
        this._majorId = value;
      }
    }

    public GameServerMinorId MinorId
    {
      get
      {
        return _minorId;
      }
      set
      {
        __isset.minorId = true;
        this._minorId = value;
      }
    }

    public int WorldBossCode
    {
      get
      {
        return _worldBossCode;
      }
      set
      {
        __isset.worldBossCode = true;
        this._worldBossCode = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool majorId;
      public bool minorId;
      public bool worldBossCode;
    }

    /// <summary>
    /// The boss code is not preset, so a claim built without assigning WorldBossCode carries no
    /// field 3 at all.
    /// </summary>
    public WorldBossGetRewardRequest() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.WORLD_BOSS_GET_REWARD_REQ;
      this.__isset.minorId = true;
    }

    public void Read (TProtocol iprot)
    {
      TField field;
      iprot.ReadStructBegin();
      while (true)
      {
        field = iprot.ReadFieldBegin();
        if (field.Type == TType.Stop) { 
          break;
        }
        switch (field.ID)
        {
          case 1:
            if (field.Type == TType.I32) {
              MajorId = (GameServerMajorId)iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.I32) {
              MinorId = (GameServerMinorId)iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.I32) {
              // Reading the code through the property raises its flag, so a decoded claim writes
              // field 3 again if forwarded.
              WorldBossCode = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          default: 
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("WorldBossGetRewardRequest");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      if (__isset.majorId) {
        field.Name = "majorId";
        field.Type = TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32((int)MajorId);
        oprot.WriteFieldEnd();
      }
      if (__isset.minorId) {
        field.Name = "minorId";
        field.Type = TType.I32;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32((int)MinorId);
        oprot.WriteFieldEnd();
      }
      // For example, with WorldBossCode set to 12, this writes an I32 field with id 3 and value 12
      // after the header.
      if (__isset.worldBossCode) {
        field.Name = "worldBossCode";
        field.Type = TType.I32;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(WorldBossCode);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

  }
}

namespace Com.BradeRio.MoeOfLegends.GameServer.Protocol
{
  /// <summary>
  /// Reply to a reward claim: the header and WorldBossGetRewardErrorCode at id 3, with nothing
  /// else.
  /// </summary>
  [Serializable]
  public class WorldBossGetRewardResponse : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    private WorldBossGetRewardErrorCode _errorCode;

    public GameServerMajorId MajorId
    {
      get
      {
        return _majorId;
      }
      set
      {
        __isset.majorId = true;
        this._majorId = value;
      }
    }

    public GameServerMinorId MinorId
    {
      get
      {
        return _minorId;
      }
      set
      {
        __isset.minorId = true;
        this._minorId = value;
      }
    }

    public WorldBossGetRewardErrorCode ErrorCode
    {
      get
      {
        return _errorCode;
      }
      set
      {
        __isset.errorCode = true;
        this._errorCode = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool majorId;
      public bool minorId;
      public bool errorCode;
    }

    public WorldBossGetRewardResponse() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.WORLD_BOSS_GET_REWARD_RES;
      this.__isset.minorId = true;
      // As with the other replies, INTERNAL_FAIL stands until the handler assigns another code.
      this._errorCode = WorldBossGetRewardErrorCode.INTERNAL_FAIL;
      this.__isset.errorCode = true;
    }

    public void Read (TProtocol iprot)
    {
      TField field;
      iprot.ReadStructBegin();
      while (true)
      {
        field = iprot.ReadFieldBegin();
        if (field.Type == TType.Stop) { 
          break;
        }
        switch (field.ID)
        {
          case 1:
            if (field.Type == TType.I32) {
              MajorId = (GameServerMajorId)iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.I32) {
              MinorId = (GameServerMinorId)iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.I32) {
              // The cast keeps whatever integer arrives, so callers compare against named members
              // of WorldBossGetRewardErrorCode to decide the outcome.
              ErrorCode = (WorldBossGetRewardErrorCode)iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          default: 
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("WorldBossGetRewardResponse");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      if (__isset.majorId) {
        field.Name = "majorId";
        field.Type = TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32((int)MajorId);
        oprot.WriteFieldEnd();
      }
      if (__isset.minorId) {
        field.Name = "minorId";
        field.Type = TType.I32;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32((int)MinorId);
        oprot.WriteFieldEnd();
      }
      if (__isset.errorCode) {
        field.Name = "errorCode";
        field.Type = TType.I32;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32((int)ErrorCode);
        oprot.WriteFieldEnd();
      }
      // The stop marker closes the reply, and Read on the receiving side relies on it to leave its
      // loop.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

  }
}
