/*
 * Defines the friend-feature messages and the two row structs they carry, each able to encode
 * itself to and decode itself from a Thrift TProtocol. Every class keeps private fields behind
 * properties whose setters raise a matching flag in a public Isset struct. Write emits only the
 * flagged fields, in ascending field id order, and closes with a stop marker. Read walks the
 * fields until the stop marker, dispatches on field id, and skips any field whose id is unknown or
 * whose wire type is not the expected one. Message constructors preset majorId and minorId, and
 * response constructors also preset an INTERNAL_FAIL error code. The two notify messages hold
 * lists of FriendInfo or FriendSuggestionInfo, whose elements are read and written by each
 * element's own Read and Write.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

// Friend messages and structs, laid out as the Thrift 0.9 C# generator writes them.
// No .thrift source is in the repository, so field ids follow the convention of the classes
// already present: 1 majorId, 2 minorId, 3 errorCode (responses only), then the payload fields
// in order; plain structs number their fields from 1.
namespace Com.BradeRio.MoeOfLegends.GameServer.Protocol
{
  /// <summary>
  /// Notification message that carries a list of FriendInfo rows as field 3. The constructor
  /// presets both header fields, so a newly built instance already writes fields 1 and 2. Marked
  /// Serializable, so the Isset flags travel with the object under .NET runtime serialization.
  /// </summary>
  [Serializable]
  public class FriendNotify : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    /// <summary>
    /// This stays null until it is assigned or read. Write omits field 3 while it is null, even if
    /// the friends flag is raised.
    /// </summary>
    private List<FriendInfo> _friends;

    public GameServerMajorId MajorId
    {
      get
      {
        return _majorId;
      }
      set
      {
        // The flag is raised on every assignment, including one that stores the value already
        // held. Any use of the setter therefore marks the field for Write, and no setter ever
        // lowers the flag.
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

    public List<FriendInfo> Friends
    {
      get
      {
        return _friends;
      }
      set
      {
        // Assigning null still raises the flag. Write checks both the flag and null, so a null
        // list sends no field 3 at all rather than an empty list.
        __isset.friends = true;
        this._friends = value;
      }
    }


    /// <summary>
    /// This is public and mutable, so callers can clear a flag to keep a field off the wire. For
    /// example, clearing majorId after construction makes Write skip field 1, while MajorId still
    /// returns MOL.
    /// </summary>
    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool majorId;
      public bool minorId;
      public bool friends;
    }

    /// <summary>
    /// Presets the header so the instance identifies itself as FRIEND_NTF under MOL. Both flags are
    /// raised here, so Write emits fields 1 and 2 unless a caller clears them. Friends is left null
    /// and unflagged.
    /// </summary>
    public FriendNotify() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.FRIEND_NTF;
      this.__isset.minorId = true;
    }

    /// <summary>
    /// Decodes fields in whatever order they arrive, up to the stop marker. A value on the object
    /// is overwritten only when its field is present and correctly typed, so a body without field 2
    /// keeps the constructor's FRIEND_NTF. iprot must be positioned at the start of this struct.
    /// </summary>
    public void Read (TProtocol iprot)
    {
      TField field;
      iprot.ReadStructBegin();
      while (true)
      {
        field = iprot.ReadFieldBegin();
        // The stop marker ends the struct. ReadFieldEnd is not called for it, which matches Write
        // closing with WriteFieldStop and no field end.
        if (field.Type == TType.Stop) { 
          break;
        }
        switch (field.ID)
        {
          case 1:
            // The int is cast to the enum without a range check. An id that matches no declared
            // member is kept as a plain numeric enum value.
            if (field.Type == TType.I32) {
              MajorId = (GameServerMajorId)iprot.ReadI32();
            } else { 
              // A field 1 of any other wire type is skipped whole, which keeps the stream aligned
              // for the next field header. MajorId keeps its previous value.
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
            if (field.Type == TType.List) {
              {
                // A new list replaces any earlier one, so reading into a reused instance does not
                // merge with old entries.
                Friends = new List<FriendInfo>();
                TList _list0 = iprot.ReadListBegin();
                // The element count comes from the list header. With a count of 0 the loop body
                // never runs, and Friends ends up as an empty but flagged list, which a later
                // Write sends as an empty list.
                for( int _i1 = 0; _i1 < _list0.Count; ++_i1)
                {
                  // Each row is decoded by FriendInfo.Read. That call consumes exactly one nested
                  // struct, including its own stop marker, before the next iteration begins.
                  FriendInfo _elem2 = new FriendInfo();
                  _elem2.Read(iprot);
                  Friends.Add(_elem2);
                }
                iprot.ReadListEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          // Unknown ids are skipped by wire type, so a sender can add fields without breaking this
          // reader.
          default: 
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    /// <summary>
    /// Writes only the flagged fields, in ascending id order. The single TField is refilled for
    /// each field, because WriteFieldBegin uses its values at the moment of the call.
    /// </summary>
    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("FriendNotify");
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
      // Both the flag and a non-null list are required before field 3 is written.
      if (Friends != null && __isset.friends) {
        field.Name = "friends";
        field.Type = TType.List;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        {
          // The list header declares struct elements and the current Friends.Count. For three rows
          // this writes a header with count 3, then three nested structs. Every entry must be
          // non-null, because each entry's own Write is called.
          oprot.WriteListBegin(new TList(TType.Struct, Friends.Count));
          foreach (FriendInfo _iter3 in Friends)
          {
            _iter3.Write(oprot);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      // The stop marker is what ends the receiver's Read loop. Without it, the reader would treat
      // the bytes that follow as more field headers.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

  }
}

namespace Com.BradeRio.MoeOfLegends.GameServer.Protocol
{
  /// <summary>
  /// One friend row inside FriendNotify. Its fields are numbered from 1 and it has no header ids.
  /// Nothing is preset, so a new instance writes only a stop marker until properties are assigned.
  /// </summary>
  [Serializable]
  public class FriendInfo : TBase
  {
    /// <summary>
    /// Nested PID struct. It stays null until assigned or read, and it is written only when it is
    /// both flagged and non-null.
    /// </summary>
    private PID _playerId;
    private FriendInfoOperation _op;
    /// <summary>
    /// A plain int on the wire. The code gives no meaning to its values; they are carried as field
    /// 3 without interpretation.
    /// </summary>
    private int _status;
    private string _roleName;
    private int _roleLevel;
    private int _roleClazz;
    private int _combatScore;
    private bool _isBidirectional;
    /// <summary>
    /// Carried as an i64 in field 9. The code neither converts nor interprets the value.
    /// </summary>
    private long _lastLoginTime;
    private long _lastLogoutTime;
    /// <summary>
    /// Two separate int fields, 11 and 12, each with its own flag. Setting one never marks the
    /// other.
    /// </summary>
    private int _sendPhysicalPowerStatus;
    private int _drawPhysicalPowerStatus;

    public PID PlayerId
    {
      get
      {
        return _playerId;
      }
      set
      {
        __isset.playerId = true;
        this._playerId = value;
      }
    }

    public FriendInfoOperation Op
    {
      get
      {
        return _op;
      }
      set
      {
        __isset.op = true;
        this._op = value;
      }
    }

    public int Status
    {
      get
      {
        return _status;
      }
      set
      {
        __isset.status = true;
        this._status = value;
      }
    }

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

    public int RoleLevel
    {
      get
      {
        return _roleLevel;
      }
      set
      {
        __isset.roleLevel = true;
        this._roleLevel = value;
      }
    }

    public int RoleClazz
    {
      get
      {
        return _roleClazz;
      }
      set
      {
        __isset.roleClazz = true;
        this._roleClazz = value;
      }
    }

    public int CombatScore
    {
      get
      {
        return _combatScore;
      }
      set
      {
        __isset.combatScore = true;
        this._combatScore = value;
      }
    }

    public bool IsBidirectional
    {
      get
      {
        return _isBidirectional;
      }
      set
      {
        __isset.isBidirectional = true;
        this._isBidirectional = value;
      }
    }

    public long LastLoginTime
    {
      get
      {
        return _lastLoginTime;
      }
      set
      {
        __isset.lastLoginTime = true;
        this._lastLoginTime = value;
      }
    }

    public long LastLogoutTime
    {
      get
      {
        return _lastLogoutTime;
      }
      set
      {
        __isset.lastLogoutTime = true;
        this._lastLogoutTime = value;
      }
    }

    public int SendPhysicalPowerStatus
    {
      get
      {
        return _sendPhysicalPowerStatus;
      }
      set
      {
        __isset.sendPhysicalPowerStatus = true;
        this._sendPhysicalPowerStatus = value;
      }
    }

    public int DrawPhysicalPowerStatus
    {
      get
      {
        return _drawPhysicalPowerStatus;
      }
      set
      {
        __isset.drawPhysicalPowerStatus = true;
        this._drawPhysicalPowerStatus = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool playerId;
      public bool op;
      public bool status;
      public bool roleName;
      public bool roleLevel;
      public bool roleClazz;
      public bool combatScore;
      public bool isBidirectional;
      public bool lastLoginTime;
      public bool lastLogoutTime;
      public bool sendPhysicalPowerStatus;
      public bool drawPhysicalPowerStatus;
    }

    /// <summary>
    /// Leaves every flag false. Unlike the message classes, no field is written by default, and
    /// every value reads as 0, false or null until it is set.
    /// </summary>
    public FriendInfo() {
    }

    /// <summary>
    /// Follows the same loop as the messages. Field 1 must be a struct, field 4 a string, field 8 a
    /// bool, and fields 9 and 10 i64. Any other type is skipped and the property keeps its previous
    /// value.
    /// </summary>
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
            if (field.Type == TType.Struct) {
              // A new PID is created on each read, so a PlayerId object shared with other code is
              // replaced rather than changed in place.
              PlayerId = new PID();
              PlayerId.Read(iprot);
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.I32) {
              // An unchecked enum cast, like the header ids, so out-of-range operation values pass
              // through unchanged.
              Op = (FriendInfoOperation)iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.I32) {
              Status = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.String) {
              RoleName = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == TType.I32) {
              RoleLevel = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 6:
            if (field.Type == TType.I32) {
              RoleClazz = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 7:
            if (field.Type == TType.I32) {
              CombatScore = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 8:
            if (field.Type == TType.Bool) {
              IsBidirectional = iprot.ReadBool();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 9:
            if (field.Type == TType.I64) {
              LastLoginTime = iprot.ReadI64();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 10:
            if (field.Type == TType.I64) {
              LastLogoutTime = iprot.ReadI64();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 11:
            if (field.Type == TType.I32) {
              SendPhysicalPowerStatus = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 12:
            if (field.Type == TType.I32) {
              DrawPhysicalPowerStatus = iprot.ReadI32();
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

    /// <summary>
    /// Emits the flagged fields 1 through 12 in order. Presence is decided by the flag, not the
    /// value. Setting Status to 0 still emits field 3 with 0, while never setting it emits nothing.
    /// </summary>
    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("FriendInfo");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      // PlayerId needs both the flag and a non-null reference, since its nested Write is called
      // directly.
      if (PlayerId != null && __isset.playerId) {
        field.Name = "playerId";
        field.Type = TType.Struct;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        PlayerId.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (__isset.op) {
        field.Name = "op";
        field.Type = TType.I32;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32((int)Op);
        oprot.WriteFieldEnd();
      }
      if (__isset.status) {
        field.Name = "status";
        field.Type = TType.I32;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Status);
        oprot.WriteFieldEnd();
      }
      // A string field uses the same null guard. A flagged but null RoleName is left out instead
      // of being written.
      if (RoleName != null && __isset.roleName) {
        field.Name = "roleName";
        field.Type = TType.String;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(RoleName);
        oprot.WriteFieldEnd();
      }
      if (__isset.roleLevel) {
        field.Name = "roleLevel";
        field.Type = TType.I32;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(RoleLevel);
        oprot.WriteFieldEnd();
      }
      if (__isset.roleClazz) {
        field.Name = "roleClazz";
        field.Type = TType.I32;
        field.ID = 6;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(RoleClazz);
        oprot.WriteFieldEnd();
      }
      if (__isset.combatScore) {
        field.Name = "combatScore";
        field.Type = TType.I32;
        field.ID = 7;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(CombatScore);
        oprot.WriteFieldEnd();
      }
      // A bool is written only when flagged. A reader that does not receive field 8 sees false,
      // the same value it sees for an explicit false, and can tell the two apart only through
      // __isset.isBidirectional.
      if (__isset.isBidirectional) {
        field.Name = "isBidirectional";
        field.Type = TType.Bool;
        field.ID = 8;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(IsBidirectional);
        oprot.WriteFieldEnd();
      }
      if (__isset.lastLoginTime) {
        field.Name = "lastLoginTime";
        field.Type = TType.I64;
        field.ID = 9;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(LastLoginTime);
        oprot.WriteFieldEnd();
      }
      if (__isset.lastLogoutTime) {
        field.Name = "lastLogoutTime";
        field.Type = TType.I64;
        field.ID = 10;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(LastLogoutTime);
        oprot.WriteFieldEnd();
      }
      if (__isset.sendPhysicalPowerStatus) {
        field.Name = "sendPhysicalPowerStatus";
        field.Type = TType.I32;
        field.ID = 11;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(SendPhysicalPowerStatus);
        oprot.WriteFieldEnd();
      }
      if (__isset.drawPhysicalPowerStatus) {
        field.Name = "drawPhysicalPowerStatus";
        field.Type = TType.I32;
        field.ID = 12;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(DrawPhysicalPowerStatus);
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
  /// Carries only the two header fields, so the message is identified entirely by its
  /// FRIEND_INFO_REQ minor id.
  /// </summary>
  [Serializable]
  public class FriendInfoRequest : TBase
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
    /// Flags both header fields, so a default instance always serializes as fields 1, 2 and a stop
    /// marker.
    /// </summary>
    public FriendInfoRequest() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.FRIEND_INFO_REQ;
      this.__isset.minorId = true;
    }

    /// <summary>
    /// A header-only decoder: every id other than 1 and 2 is skipped. A body that holds only a stop
    /// marker leaves the constructor's MOL and FRIEND_INFO_REQ in place.
    /// </summary>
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
          default: 
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    /// <summary>
    /// With the default flags this always emits fields 1 and 2 and then the stop marker. It writes
    /// nothing more, because the class has no other fields.
    /// </summary>
    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("FriendInfoRequest");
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
  /// A response that carries errorCode as field 3, ahead of its count payload at field 4. The
  /// constructor presets the header and the error code.
  /// </summary>
  [Serializable]
  public class FriendInfoResponse : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    private FriendInfoErrorCode _errorCode;
    /// <summary>
    /// An int with no preset flag. It is written only once assigned, and a reader that receives no
    /// field 4 sees 0.
    /// </summary>
    private int _count;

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

    public FriendInfoErrorCode ErrorCode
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

    public int Count
    {
      get
      {
        return _count;
      }
      set
      {
        __isset.count = true;
        this._count = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool majorId;
      public bool minorId;
      public bool errorCode;
      public bool count;
    }

    /// <summary>
    /// ErrorCode starts as INTERNAL_FAIL with its flag raised. A response sent without assigning
    /// ErrorCode therefore reports that failure instead of leaving the field out.
    /// </summary>
    public FriendInfoResponse() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.FRIEND_INFO_RES;
      this.__isset.minorId = true;
      this._errorCode = FriendInfoErrorCode.INTERNAL_FAIL;
      this.__isset.errorCode = true;
    }

    /// <summary>
    /// For example, a body that holds fields 1, 2 and 4, with count 5, leaves ErrorCode at the
    /// constructor's INTERNAL_FAIL. It sets Count to 5 and raises the count flag. A missing field 3
    /// never reads as success.
    /// </summary>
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
              // Error codes are cast without a range check, like the ids. A code outside the
              // enum's members is kept as its raw number.
              ErrorCode = (FriendInfoErrorCode)iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.I32) {
              Count = iprot.ReadI32();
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

    /// <summary>
    /// Writes the header, then the error code, then the count. The first three fields are written
    /// from the constructor's flags, and field 4 appears only after Count has been set.
    /// </summary>
    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("FriendInfoResponse");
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
      // Count is written only when flagged. Assigning 0 still emits field 4 with 0.
      if (__isset.count) {
        field.Name = "count";
        field.Type = TType.I32;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Count);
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
  /// A notification that carries FriendSuggestionInfo rows at field 3. Apart from the element type
  /// and the FRIEND_SUGGESTION_NTF minor id, it works like FriendNotify.
  /// </summary>
  [Serializable]
  public class FriendSuggestionNotify : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    /// <summary>
    /// Null until assigned or read. Write leaves out field 3 while it is null, whatever its flag
    /// says.
    /// </summary>
    private List<FriendSuggestionInfo> _suggestionList;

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

    public List<FriendSuggestionInfo> SuggestionList
    {
      get
      {
        return _suggestionList;
      }
      set
      {
        __isset.suggestionList = true;
        this._suggestionList = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool majorId;
      public bool minorId;
      public bool suggestionList;
    }

    /// <summary>
    /// Presets only the header. SuggestionList is left null and unflagged, so a default instance
    /// sends no list field.
    /// </summary>
    public FriendSuggestionNotify() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.FRIEND_SUGGESTION_NTF;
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
            if (field.Type == TType.List) {
              {
                // A new list replaces any earlier one, so repeated reads into the same instance
                // never add to old suggestions.
                SuggestionList = new List<FriendSuggestionInfo>();
                TList _list4 = iprot.ReadListBegin();
                // The count comes from the list header. A count of 0 leaves an empty, flagged
                // list, and a count of 2 runs FriendSuggestionInfo.Read twice and adds the rows in
                // wire order.
                for( int _i5 = 0; _i5 < _list4.Count; ++_i5)
                {
                  FriendSuggestionInfo _elem6 = new FriendSuggestionInfo();
                  _elem6.Read(iprot);
                  SuggestionList.Add(_elem6);
                }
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
      TStruct struc = new TStruct("FriendSuggestionNotify");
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
      // Both the flag and a non-null list are needed before field 3 is emitted.
      if (SuggestionList != null && __isset.suggestionList) {
        field.Name = "suggestionList";
        field.Type = TType.List;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        {
          // The header declares struct elements and SuggestionList.Count. Each entry must be
          // non-null, because its own Write is called in the loop.
          oprot.WriteListBegin(new TList(TType.Struct, SuggestionList.Count));
          foreach (FriendSuggestionInfo _iter7 in SuggestionList)
          {
            _iter7.Write(oprot);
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
  /// A suggested-player row with seven fields numbered from 1. It has no presets. Its Clazz is
  /// field 4, whereas FriendInfo's RoleClazz is field 6, so the two rows are not interchangeable on
  /// the wire.
  /// </summary>
  [Serializable]
  public class FriendSuggestionInfo : TBase
  {
    private PID _playerId;
    private string _roleName;
    private int _roleLevel;
    private int _clazz;
    private int _combatScore;
    /// <summary>
    /// Two independent bools, fields 6 and 7. An unset one reads as false, so __isset tells whether
    /// false was actually sent.
    /// </summary>
    private bool _isOnline;
    private bool _isNearFriend;

    public PID PlayerId
    {
      get
      {
        return _playerId;
      }
      set
      {
        __isset.playerId = true;
        this._playerId = value;
      }
    }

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

    public int RoleLevel
    {
      get
      {
        return _roleLevel;
      }
      set
      {
        __isset.roleLevel = true;
        this._roleLevel = value;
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

    public int CombatScore
    {
      get
      {
        return _combatScore;
      }
      set
      {
        __isset.combatScore = true;
        this._combatScore = value;
      }
    }

    public bool IsOnline
    {
      get
      {
        return _isOnline;
      }
      set
      {
        __isset.isOnline = true;
        this._isOnline = value;
      }
    }

    public bool IsNearFriend
    {
      get
      {
        return _isNearFriend;
      }
      set
      {
        __isset.isNearFriend = true;
        this._isNearFriend = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool playerId;
      public bool roleName;
      public bool roleLevel;
      public bool clazz;
      public bool combatScore;
      public bool isOnline;
      public bool isNearFriend;
    }

    /// <summary>
    /// Leaves every flag false, so a new instance writes only the stop marker until its properties
    /// are assigned.
    /// </summary>
    public FriendSuggestionInfo() {
    }

    /// <summary>
    /// Field 1 must be a struct and field 2 a string. Fields 3 to 5 must be i32, and fields 6 and 7
    /// bool. Anything else is skipped, and the matching property keeps its earlier value.
    /// </summary>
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
            if (field.Type == TType.Struct) {
              // A new PID is built for each read and filled by its own Read, which consumes the
              // nested struct up to its stop marker.
              PlayerId = new PID();
              PlayerId.Read(iprot);
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.String) {
              RoleName = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.I32) {
              RoleLevel = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.I32) {
              Clazz = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == TType.I32) {
              CombatScore = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 6:
            if (field.Type == TType.Bool) {
              IsOnline = iprot.ReadBool();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 7:
            if (field.Type == TType.Bool) {
              IsNearFriend = iprot.ReadBool();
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

    /// <summary>
    /// Emits the flagged fields 1 to 7 in order. PlayerId and RoleName also need non-null values,
    /// while ints and bools are written whenever flagged, zero and false included.
    /// </summary>
    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("FriendSuggestionInfo");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      if (PlayerId != null && __isset.playerId) {
        field.Name = "playerId";
        field.Type = TType.Struct;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        PlayerId.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (RoleName != null && __isset.roleName) {
        field.Name = "roleName";
        field.Type = TType.String;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(RoleName);
        oprot.WriteFieldEnd();
      }
      if (__isset.roleLevel) {
        field.Name = "roleLevel";
        field.Type = TType.I32;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(RoleLevel);
        oprot.WriteFieldEnd();
      }
      if (__isset.clazz) {
        field.Name = "clazz";
        field.Type = TType.I32;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Clazz);
        oprot.WriteFieldEnd();
      }
      if (__isset.combatScore) {
        field.Name = "combatScore";
        field.Type = TType.I32;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(CombatScore);
        oprot.WriteFieldEnd();
      }
      if (__isset.isOnline) {
        field.Name = "isOnline";
        field.Type = TType.Bool;
        field.ID = 6;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(IsOnline);
        oprot.WriteFieldEnd();
      }
      if (__isset.isNearFriend) {
        field.Name = "isNearFriend";
        field.Type = TType.Bool;
        field.ID = 7;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(IsNearFriend);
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
  /// A header-only request identified by its FRIEND_SUGGESTION_INFO_REQ minor id. It has no payload
  /// fields.
  /// </summary>
  [Serializable]
  public class FriendSuggestionInfoRequest : TBase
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
    /// Flags both header fields, so Write always produces fields 1, 2 and the stop marker.
    /// </summary>
    public FriendSuggestionInfoRequest() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.FRIEND_SUGGESTION_INFO_REQ;
      this.__isset.minorId = true;
    }

    /// <summary>
    /// Accepts only ids 1 and 2 and skips every other id, so extra fields from a sender are
    /// consumed and ignored.
    /// </summary>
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
          default: 
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    /// <summary>
    /// Emits the two header fields when flagged. Clearing both flags would produce a struct made of
    /// only a stop marker.
    /// </summary>
    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("FriendSuggestionInfoRequest");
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
  /// A request carrying an operation at field 3 and a list of role-name strings at field 4. Only
  /// the header is preset.
  /// </summary>
  [Serializable]
  public class FriendOperationRequest : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    private FriendOperation _op;
    /// <summary>
    /// Holds a list of strings despite the singular property name. It is null until assigned or
    /// read.
    /// </summary>
    private List<string> _roleName;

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

    public FriendOperation Op
    {
      get
      {
        return _op;
      }
      set
      {
        __isset.op = true;
        this._op = value;
      }
    }

    public List<string> RoleName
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


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool majorId;
      public bool minorId;
      public bool op;
      public bool roleName;
    }

    /// <summary>
    /// Op is neither preset nor flagged. Field 3 is sent only after Op is assigned, so a receiver
    /// otherwise keeps its own default for it.
    /// </summary>
    public FriendOperationRequest() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.FRIEND_OPERATION_REQ;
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
              // An unchecked enum cast. A value that matches no FriendOperation member is kept as
              // its raw number.
              Op = (FriendOperation)iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.List) {
              {
                // A new list replaces any previous one, so a reused request never keeps names from
                // an earlier read.
                RoleName = new List<string>();
                TList _list8 = iprot.ReadListBegin();
                for( int _i9 = 0; _i9 < _list8.Count; ++_i9)
                {
                  // Each element is read as one string, in sequence. A header count of 2 means two
                  // ReadString calls and two entries, kept in wire order, with no removal of
                  // duplicates.
                  string _elem10 = null;
                  _elem10 = iprot.ReadString();
                  RoleName.Add(_elem10);
                }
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
      TStruct struc = new TStruct("FriendOperationRequest");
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
      if (__isset.op) {
        field.Name = "op";
        field.Type = TType.I32;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32((int)Op);
        oprot.WriteFieldEnd();
      }
      // The list is written only when it is both flagged and non-null. An empty list passes this
      // check and is sent with a count of 0.
      if (RoleName != null && __isset.roleName) {
        field.Name = "roleName";
        field.Type = TType.List;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        {
          // The header declares string elements and RoleName.Count, and then each name is written
          // in list order.
          oprot.WriteListBegin(new TList(TType.String, RoleName.Count));
          foreach (string _iter11 in RoleName)
          {
            oprot.WriteString(_iter11);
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
  /// A response with errorCode at field 3, followed by op at field 4 and successCount at field 5.
  /// Only the header and the error code are preset.
  /// </summary>
  [Serializable]
  public class FriendOperationResponse : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    private FriendOperationErrorCode _errorCode;
    private FriendOperation _op;
    /// <summary>
    /// An int with no preset. A reader that never receives field 5 sees 0, which
    /// __isset.successCount can tell apart from an explicit 0.
    /// </summary>
    private int _successCount;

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

    public FriendOperationErrorCode ErrorCode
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

    public FriendOperation Op
    {
      get
      {
        return _op;
      }
      set
      {
        __isset.op = true;
        this._op = value;
      }
    }

    public int SuccessCount
    {
      get
      {
        return _successCount;
      }
      set
      {
        __isset.successCount = true;
        this._successCount = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool majorId;
      public bool minorId;
      public bool errorCode;
      public bool op;
      public bool successCount;
    }

    /// <summary>
    /// ErrorCode starts as INTERNAL_FAIL with its flag raised, so a response whose handler never
    /// assigns ErrorCode reports failure. Op and SuccessCount stay unflagged until set.
    /// </summary>
    public FriendOperationResponse() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.FRIEND_OPERATION_RES;
      this.__isset.minorId = true;
      this._errorCode = FriendOperationErrorCode.INTERNAL_FAIL;
      this.__isset.errorCode = true;
    }

    /// <summary>
    /// Fields that are absent or of the wrong type keep their current values. A body with only
    /// fields 1 and 2 leaves ErrorCode as INTERNAL_FAIL and SuccessCount as 0.
    /// </summary>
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
              ErrorCode = (FriendOperationErrorCode)iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.I32) {
              Op = (FriendOperation)iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == TType.I32) {
              SuccessCount = iprot.ReadI32();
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

    /// <summary>
    /// Writes the header and error code from the constructor's flags. Op and SuccessCount are
    /// written only once they have been assigned, in field order 4 and then 5.
    /// </summary>
    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("FriendOperationResponse");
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
      if (__isset.op) {
        field.Name = "op";
        field.Type = TType.I32;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32((int)Op);
        oprot.WriteFieldEnd();
      }
      if (__isset.successCount) {
        field.Name = "successCount";
        field.Type = TType.I32;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(SuccessCount);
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
  /// A request whose only payload is a nested PID at field 3.
  /// </summary>
  [Serializable]
  public class FriendSendPhysicalPowerRequest : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    private PID _relatedPlayerId;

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

    public PID RelatedPlayerId
    {
      get
      {
        return _relatedPlayerId;
      }
      set
      {
        __isset.relatedPlayerId = true;
        this._relatedPlayerId = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool majorId;
      public bool minorId;
      public bool relatedPlayerId;
    }

    /// <summary>
    /// RelatedPlayerId is neither preset nor flagged. A default instance sends only the header, and
    /// the payload appears after a PID is assigned.
    /// </summary>
    public FriendSendPhysicalPowerRequest() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.FRIEND_SEND_PHYSICAL_POWER_REQ;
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
            if (field.Type == TType.Struct) {
              // A new PID is created and filled from the stream on each read. A field 3 of any
              // other type is skipped, and any previous reference is kept.
              RelatedPlayerId = new PID();
              RelatedPlayerId.Read(iprot);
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
      TStruct struc = new TStruct("FriendSendPhysicalPowerRequest");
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
      // Needs the flag and a non-null PID. Assigning null raises the flag but still leaves field 3
      // off the wire.
      if (RelatedPlayerId != null && __isset.relatedPlayerId) {
        field.Name = "relatedPlayerId";
        field.Type = TType.Struct;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        RelatedPlayerId.Write(oprot);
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
  /// A response with only the header and an error code at field 3.
  /// </summary>
  [Serializable]
  public class FriendSendPhysicalPowerResponse : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    private FriendSendPhysicalPowerErrorCode _errorCode;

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

    public FriendSendPhysicalPowerErrorCode ErrorCode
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
    /// Presets ErrorCode to INTERNAL_FAIL with its flag raised. A response that is sent without an
    /// explicit code reports that failure.
    /// </summary>
    public FriendSendPhysicalPowerResponse() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.FRIEND_SEND_PHYSICAL_POWER_RES;
      this.__isset.minorId = true;
      this._errorCode = FriendSendPhysicalPowerErrorCode.INTERNAL_FAIL;
      this.__isset.errorCode = true;
    }

    /// <summary>
    /// A missing or mistyped field 3 leaves ErrorCode at whatever it held, which is INTERNAL_FAIL
    /// on a newly constructed instance.
    /// </summary>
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
              ErrorCode = (FriendSendPhysicalPowerErrorCode)iprot.ReadI32();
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

    /// <summary>
    /// With the default flags this emits fields 1, 2 and 3 every time, then the stop marker.
    /// </summary>
    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("FriendSendPhysicalPowerResponse");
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
  /// Has the same layout as FriendSendPhysicalPowerRequest, a header plus a nested PID at field 3,
  /// under the FRIEND_DRAW_PHYSICAL_POWER_REQ minor id.
  /// </summary>
  [Serializable]
  public class FriendDrawPhysicalPowerRequest : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    private PID _relatedPlayerId;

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

    public PID RelatedPlayerId
    {
      get
      {
        return _relatedPlayerId;
      }
      set
      {
        __isset.relatedPlayerId = true;
        this._relatedPlayerId = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool majorId;
      public bool minorId;
      public bool relatedPlayerId;
    }

    /// <summary>
    /// Only the header is preset. RelatedPlayerId must be assigned before Write will include field
    /// 3.
    /// </summary>
    public FriendDrawPhysicalPowerRequest() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.FRIEND_DRAW_PHYSICAL_POWER_REQ;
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
            // Decodes into a new PID, so a PID object assigned earlier is replaced, not changed in
            // place.
            if (field.Type == TType.Struct) {
              RelatedPlayerId = new PID();
              RelatedPlayerId.Read(iprot);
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
      TStruct struc = new TStruct("FriendDrawPhysicalPowerRequest");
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
      // Both the flag and a non-null reference are required before the nested PID's Write is
      // called.
      if (RelatedPlayerId != null && __isset.relatedPlayerId) {
        field.Name = "relatedPlayerId";
        field.Type = TType.Struct;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        RelatedPlayerId.Write(oprot);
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
  /// A response with only the header and an error code, under the FRIEND_DRAW_PHYSICAL_POWER_RES
  /// minor id.
  /// </summary>
  [Serializable]
  public class FriendDrawPhysicalPowerResponse : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    private FriendDrawPhysicalPowerErrorCode _errorCode;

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

    public FriendDrawPhysicalPowerErrorCode ErrorCode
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
    /// ErrorCode defaults to INTERNAL_FAIL with its flag raised. Until a handler assigns a code,
    /// the sent response reports that failure.
    /// </summary>
    public FriendDrawPhysicalPowerResponse() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.FRIEND_DRAW_PHYSICAL_POWER_RES;
      this.__isset.minorId = true;
      this._errorCode = FriendDrawPhysicalPowerErrorCode.INTERNAL_FAIL;
      this.__isset.errorCode = true;
    }

    /// <summary>
    /// A decoded ErrorCode is cast without a range check. When field 3 is absent, the constructor's
    /// INTERNAL_FAIL remains.
    /// </summary>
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
              ErrorCode = (FriendDrawPhysicalPowerErrorCode)iprot.ReadI32();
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

    /// <summary>
    /// With the default flags this always emits fields 1 to 3 in order, then the stop marker.
    /// </summary>
    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("FriendDrawPhysicalPowerResponse");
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
  /// A notification carrying a single role-name string at field 3, under the FRIEND_ADDED_NTF minor
  /// id.
  /// </summary>
  [Serializable]
  public class FriendAddedNotify : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    private string _roleName;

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


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool majorId;
      public bool minorId;
      public bool roleName;
    }

    /// <summary>
    /// Presets only the header. RoleName stays null and unflagged, so a default instance sends no
    /// field 3.
    /// </summary>
    public FriendAddedNotify() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.FRIEND_ADDED_NTF;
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
            // The name is stored only when field 3 arrives as a string. Any other type is skipped,
            // and RoleName keeps its earlier value.
            if (field.Type == TType.String) {
              RoleName = iprot.ReadString();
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
      TStruct struc = new TStruct("FriendAddedNotify");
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
      // A flagged but null RoleName is left out. Field 3 is written only when the name has been
      // assigned a non-null string.
      if (RoleName != null && __isset.roleName) {
        field.Name = "roleName";
        field.Type = TType.String;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(RoleName);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

  }
}
