/*
 * Defines the Thrift structs for player, role, check-in, flower, worship and invitation traffic.
 * Each class pairs private fields with setters that raise a matching flag in a public Isset
 * struct. Write walks the fields in ascending id order. It emits only flagged fields, and for
 * strings, lists and nested structs only non-null ones, then closes with a stop marker. Read loops
 * over incoming fields until that marker, dispatching on field id and skipping any unknown id or
 * unexpected wire type. Message constructors preset majorId and minorId, and responses also preset
 * errorCode to INTERNAL_FAIL. Nested structs are read and written by recursive calls on the same
 * protocol stream, so parent and child must run in that order.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

// Player and login messages and structs, laid out as the Thrift 0.9 C# generator writes them.
// No .thrift source is in the repository, so field ids follow the convention of the classes
// already present: 1 majorId, 2 minorId, 3 errorCode (responses only), then the payload fields
// in order; plain structs number their fields from 1.
namespace Com.BradeRio.MoeOfLegends.GameServer.Protocol
{
  /// <summary>
  /// Pair of 64-bit values that serves as the type of PlayerRoleBrief.Id,
  /// PlayerCreateRoleResponse.PlayerId and PlayerEnterGameRequest.PlayerId. It has no
  /// majorId/minorId header. A new instance has both flags clear, so writing it before any setter
  /// runs produces an empty struct.
  /// </summary>
  [Serializable]
  public class PID : TBase
  {
    /// <summary>
    /// Holds field 1 on the wire. Its default of 0 is never written unless the Time setter has run,
    /// because Write tests __isset.time, not the value.
    /// </summary>
    private long _time;
    private long _clockSeqAndNode;

    public long Time
    {
      get
      {
        return _time;
      }
      set
      {
        // Raising the flag here is what puts the field into Write's output. Assigning 0 still
        // counts as set, so an explicit zero is sent while an untouched zero is not.
        __isset.time = true;
        this._time = value;
      }
    }

    public long ClockSeqAndNode
    {
      get
      {
        return _clockSeqAndNode;
      }
      set
      {
        __isset.clockSeqAndNode = true;
        this._clockSeqAndNode = value;
      }
    }


    /// <summary>
    /// A public field of struct type, so callers can change a flag in place, for example
    /// pid.__isset.time = false. That drops the field from the next Write while the stored value
    /// stays as it was.
    /// </summary>
    public Isset __isset;
    /// <summary>
    /// Marked [Serializable] because .NET binary serialization of the enclosing class requires
    /// every field's type, including this nested struct, to be serializable.
    /// </summary>
    [Serializable]
    public struct Isset {
      public bool time;
      public bool clockSeqAndNode;
    }

    public PID() {
    }

    /// <summary>
    /// Reads one PID from the current stream position; the caller must already have consumed the
    /// enclosing field header, as PlayerRoleBrief.Read does. Every recognised field goes through
    /// its setter, so anything read is also flagged and will be sent again by a later Write.
    /// </summary>
    public void Read (TProtocol iprot)
    {
      TField field;
      iprot.ReadStructBegin();
      // The struct carries no field count, so this loop ends only when the Stop marker arrives.
      while (true)
      {
        field = iprot.ReadFieldBegin();
        if (field.Type == TType.Stop) { 
          break;
        }
        // Dispatch uses the numeric id alone; the field name in the header plays no part here, so
        // both peers must agree on ids, not names.
        switch (field.ID)
        {
          case 1:
            // If id 1 arrives with a type other than I64, the value is skipped and Time keeps its
            // earlier value and flag. A retyped field is therefore ignored rather than misread.
            if (field.Type == TType.I64) {
              Time = iprot.ReadI64();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.I64) {
              ClockSeqAndNode = iprot.ReadI64();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          // An id this class does not know, such as a field 3 from a peer with a larger schema, is
          // skipped whole, so extra fields do not break reading.
          default: 
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        // Runs after every field, including skipped ones, so each ReadFieldBegin is paired with an
        // end call.
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    /// <summary>
    /// Writes fields in ascending id order. With both flags clear, the output is only struct begin,
    /// stop and struct end, and the reader is left with both values at 0 and unflagged.
    /// </summary>
    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("PID");
      oprot.WriteStructBegin(struc);
      // A single TField descriptor is reused. Each block sets name, type and id before
      // WriteFieldBegin, and a block that skipped one of them would carry over the previous
      // field's value.
      TField field = new TField();
      if (__isset.time) {
        // The binary protocol puts only the type byte and id on the wire. The id set below must
        // therefore equal the case label that Read uses for this field.
        field.Name = "time";
        field.Type = TType.I64;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(Time);
        oprot.WriteFieldEnd();
      }
      if (__isset.clockSeqAndNode) {
        field.Name = "clockSeqAndNode";
        field.Type = TType.I64;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(ClockSeqAndNode);
        oprot.WriteFieldEnd();
      }
      // The stop marker ends the Read loop on the other side. Without it the reader would treat
      // whatever follows in the stream as further fields of this struct.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Builds a text form listing only the flagged fields. With Time = 5 and ClockSeqAndNode = 7
    /// both set it returns PID(Time: 5, ClockSeqAndNode: 7); with neither set it returns PID().
    /// </summary>
    public override string ToString() {
      StringBuilder __sb = new StringBuilder("PID(");
      // __first suppresses the separator before the first printed field. With only ClockSeqAndNode
      // = 7 set, the result is PID(ClockSeqAndNode: 7) with no leading comma.
      bool __first = true;
      if (__isset.time) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Time: ");
        __sb.Append(Time);
      }
      if (__isset.clockSeqAndNode) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("ClockSeqAndNode: ");
        __sb.Append(ClockSeqAndNode);
      }
      __sb.Append(")");
      return __sb.ToString();
    }

  }
}

namespace Com.BradeRio.MoeOfLegends.GameServer.Protocol
{
  /// <summary>
  /// Role-list request. After the majorId/minorId header it carries ZoneId as a string in field 3
  /// and ClientVersion as an i64 in field 4.
  /// </summary>
  [Serializable]
  public class PlayerGetRoleListRequest : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    /// <summary>
    /// A reference field, so Write needs both a raised flag and a non-null value. Setting ZoneId =
    /// null marks it set but still keeps field 3 off the wire.
    /// </summary>
    private string _zoneId;
    /// <summary>
    /// A long has no null state, so the flag alone decides whether field 4 is written, even when
    /// the value is 0.
    /// </summary>
    private long _clientVersion;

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

    public string ZoneId
    {
      get
      {
        return _zoneId;
      }
      set
      {
        __isset.zoneId = true;
        this._zoneId = value;
      }
    }

    public long ClientVersion
    {
      get
      {
        return _clientVersion;
      }
      set
      {
        __isset.clientVersion = true;
        this._clientVersion = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool majorId;
      public bool minorId;
      public bool zoneId;
      public bool clientVersion;
    }

    /// <summary>
    /// Presets majorId to MOL and minorId to PLAYER_GET_ROLE_LIST_REQ with their flags raised, so a
    /// new request always carries its routing ids; only ZoneId and ClientVersion need filling in.
    /// </summary>
    public PlayerGetRoleListRequest() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.PLAYER_GET_ROLE_LIST_REQ;
      this.__isset.minorId = true;
    }

    /// <summary>
    /// The preset header values are overwritten only if the stream carries fields 1 and 2 as I32.
    /// Otherwise the constructor's values remain, so a request received without a header still
    /// reports MOL and PLAYER_GET_ROLE_LIST_REQ.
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
              // The i32 is cast straight to the enum. C# accepts any integer in such a cast, so a
              // number with no named member is kept as that raw value rather than rejected.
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
            if (field.Type == TType.String) {
              ZoneId = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.I64) {
              ClientVersion = iprot.ReadI64();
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
      TStruct struc = new TStruct("PlayerGetRoleListRequest");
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
      // A set-but-null ZoneId is left out here, so the reader sees no field 3 and keeps its ZoneId
      // null with __isset.zoneId false.
      if (ZoneId != null && __isset.zoneId) {
        field.Name = "zoneId";
        field.Type = TType.String;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(ZoneId);
        oprot.WriteFieldEnd();
      }
      // ClientVersion goes out whenever its setter has run; a request where it was never assigned
      // arrives without field 4, and the receiver reads ClientVersion as 0 with its flag clear.
      if (__isset.clientVersion) {
        field.Name = "clientVersion";
        field.Type = TType.I64;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(ClientVersion);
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
  /// Reply to the role-list request, holding an errorCode in field 3 and a list of PlayerRoleBrief
  /// in field 4.
  /// </summary>
  [Serializable]
  public class PlayerGetRoleListResponse : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    /// <summary>
    /// Starts as INTERNAL_FAIL through the constructor. A reply whose sender never assigns
    /// ErrorCode, or a received reply without field 3, therefore reads as INTERNAL_FAIL.
    /// </summary>
    private PlayerGetRoleListErrorCode _errorCode;
    /// <summary>
    /// Null on a new response, which makes Write leave field 4 out entirely. On the wire that
    /// differs from sending an empty list, and the reader sees null rather than an empty list.
    /// </summary>
    private List<PlayerRoleBrief> _playerList;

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

    public PlayerGetRoleListErrorCode ErrorCode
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

    public List<PlayerRoleBrief> PlayerList
    {
      get
      {
        return _playerList;
      }
      set
      {
        __isset.playerList = true;
        this._playerList = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool majorId;
      public bool minorId;
      public bool errorCode;
      public bool playerList;
    }

    /// <summary>
    /// All three header fields are preset and flagged, so Write emits ids 1 to 3 even for an
    /// instance sent with no further assignment.
    /// </summary>
    public PlayerGetRoleListResponse() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.PLAYER_GET_ROLE_LIST_RES;
      this.__isset.minorId = true;
      this._errorCode = PlayerGetRoleListErrorCode.INTERNAL_FAIL;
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
              ErrorCode = (PlayerGetRoleListErrorCode)iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            // Field 4 must arrive as TType.List. The element type in the list header is not
            // checked, and every element is read as a PlayerRoleBrief struct.
            if (field.Type == TType.List) {
              {
                // Each time field 4 is read, a fresh list replaces any earlier one. A duplicate
                // field 4 in the stream therefore leaves only the last list, not a concatenation.
                PlayerList = new List<PlayerRoleBrief>();
                TList _list0 = iprot.ReadListBegin();
                // Runs exactly the count from the list header. A count of 0 yields an empty,
                // non-null list with PlayerList still marked set.
                for( int _i1 = 0; _i1 < _list0.Count; ++_i1)
                {
                  // Each element gets its own instance. Its Read consumes one nested struct up to
                  // its Stop, leaving the stream at the next element.
                  PlayerRoleBrief _elem2 = new PlayerRoleBrief();
                  _elem2.Read(iprot);
                  PlayerList.Add(_elem2);
                }
                // Closes the list before the surrounding ReadFieldEnd, in the same nesting order
                // that Write uses.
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
      TStruct struc = new TStruct("PlayerGetRoleListResponse");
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
      // An empty but non-null PlayerList is still written as a list of count 0, so the reader ends
      // up with an empty list instead of null.
      if (PlayerList != null && __isset.playerList) {
        field.Name = "playerList";
        field.Type = TType.List;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        {
          // The header declares struct elements and the current Count. With three roles it writes
          // TList(Struct, 3) followed by three nested structs. Changing the list during the
          // foreach would throw InvalidOperationException from its enumerator.
          oprot.WriteListBegin(new TList(TType.Struct, PlayerList.Count));
          foreach (PlayerRoleBrief _iter3 in PlayerList)
          {
            // Each element writes itself on the shared stream. A null element throws
            // NullReferenceException at this point, after the list header has already been
            // written.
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
  /// Wraps one PID as field 1 and is the element type of PlayerGetRoleListResponse.PlayerList. A
  /// new instance has its flag clear, so it writes as an empty struct until Id is assigned.
  /// </summary>
  [Serializable]
  public class PlayerRoleBrief : TBase
  {
    private PID _id;

    public PID Id
    {
      get
      {
        return _id;
      }
      set
      {
        __isset.id = true;
        this._id = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool id;
    }

    public PlayerRoleBrief() {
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
            if (field.Type == TType.Struct) {
              // A fresh PID is made before reading, so a caller still holding the previous Id
              // object does not see it change; the new values land only in the new object.
              Id = new PID();
              Id.Read(iprot);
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
      TStruct struc = new TStruct("PlayerRoleBrief");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      // A set but null Id is skipped, so the reader gets a brief with Id null and __isset.id
      // false.
      if (Id != null && __isset.id) {
        field.Name = "id";
        field.Type = TType.Struct;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        Id.Write(oprot);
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
  /// Role-creation request carrying zoneId, roleName, sex, clazz, secondaryPassword, adId and
  /// additionalData as fields 3 to 9, after the usual header.
  /// </summary>
  [Serializable]
  public class PlayerCreateRoleRequest : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    /// <summary>
    /// The string fields 3, 4, 7, 8 and 9 all follow the same rule in Write: sent only when flagged
    /// and non-null. An empty string counts as non-null and is sent.
    /// </summary>
    private string _zoneId;
    private string _roleName;
    /// <summary>
    /// Sex and Clazz are plain i32 values with no range check in this class; any integer assigned
    /// is written as it is.
    /// </summary>
    private int _sex;
    private int _clazz;
    /// <summary>
    /// Handled like the other strings. This class does not override ToString, so Object.ToString
    /// gives only the type name and no field values.
    /// </summary>
    private string _secondaryPassword;
    private string _adId;
    private string _additionalData;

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

    public string ZoneId
    {
      get
      {
        return _zoneId;
      }
      set
      {
        __isset.zoneId = true;
        this._zoneId = value;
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

    public int Sex
    {
      get
      {
        return _sex;
      }
      set
      {
        __isset.sex = true;
        this._sex = value;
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

    public string SecondaryPassword
    {
      get
      {
        return _secondaryPassword;
      }
      set
      {
        __isset.secondaryPassword = true;
        this._secondaryPassword = value;
      }
    }

    public string AdId
    {
      get
      {
        return _adId;
      }
      set
      {
        __isset.adId = true;
        this._adId = value;
      }
    }

    public string AdditionalData
    {
      get
      {
        return _additionalData;
      }
      set
      {
        __isset.additionalData = true;
        this._additionalData = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool majorId;
      public bool minorId;
      public bool zoneId;
      public bool roleName;
      public bool sex;
      public bool clazz;
      public bool secondaryPassword;
      public bool adId;
      public bool additionalData;
    }

    /// <summary>
    /// Presets the header to MOL and PLAYER_CREATE_ROLE_REQ; no payload field is flagged, so each
    /// of fields 3 to 9 travels only after its setter runs.
    /// </summary>
    public PlayerCreateRoleRequest() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.PLAYER_CREATE_ROLE_REQ;
      this.__isset.minorId = true;
    }

    /// <summary>
    /// Reads the nine fields by id. An absent optional such as adId leaves AdId null with its flag
    /// clear, so a handler can tell "not sent" apart through __isset.adId.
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
            if (field.Type == TType.String) {
              ZoneId = iprot.ReadString();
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
              // Taken as a raw i32 with no enum cast, unlike the header fields, so no named values
              // are attached to it here.
              Sex = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 6:
            if (field.Type == TType.I32) {
              Clazz = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 7:
            if (field.Type == TType.String) {
              SecondaryPassword = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 8:
            if (field.Type == TType.String) {
              AdId = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 9:
            if (field.Type == TType.String) {
              AdditionalData = iprot.ReadString();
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
    /// Emits up to nine fields in id order. With only ZoneId and RoleName assigned, the output
    /// holds ids 1, 2, 3, 4 and the stop marker, because the sex and clazz flags are still clear.
    /// </summary>
    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("PlayerCreateRoleRequest");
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
      if (ZoneId != null && __isset.zoneId) {
        field.Name = "zoneId";
        field.Type = TType.String;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(ZoneId);
        oprot.WriteFieldEnd();
      }
      if (RoleName != null && __isset.roleName) {
        field.Name = "roleName";
        field.Type = TType.String;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(RoleName);
        oprot.WriteFieldEnd();
      }
      // An explicitly assigned Sex = 0 is written and an untouched 0 is not. The receiver can tell
      // the two cases apart only through __isset.sex.
      if (__isset.sex) {
        field.Name = "sex";
        field.Type = TType.I32;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Sex);
        oprot.WriteFieldEnd();
      }
      if (__isset.clazz) {
        field.Name = "clazz";
        field.Type = TType.I32;
        field.ID = 6;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Clazz);
        oprot.WriteFieldEnd();
      }
      if (SecondaryPassword != null && __isset.secondaryPassword) {
        field.Name = "secondaryPassword";
        field.Type = TType.String;
        field.ID = 7;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(SecondaryPassword);
        oprot.WriteFieldEnd();
      }
      if (AdId != null && __isset.adId) {
        field.Name = "adId";
        field.Type = TType.String;
        field.ID = 8;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(AdId);
        oprot.WriteFieldEnd();
      }
      if (AdditionalData != null && __isset.additionalData) {
        field.Name = "additionalData";
        field.Type = TType.String;
        field.ID = 9;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(AdditionalData);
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
  /// Reply to role creation, carrying errorCode in field 3 and the new role's PID as a nested
  /// struct in field 4.
  /// </summary>
  [Serializable]
  public class PlayerCreateRoleResponse : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    private PlayerCreateRoleErrorCode _errorCode;
    private PID _playerId;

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

    public PlayerCreateRoleErrorCode ErrorCode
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


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool majorId;
      public bool minorId;
      public bool errorCode;
      public bool playerId;
    }

    public PlayerCreateRoleResponse() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.PLAYER_CREATE_ROLE_RES;
      this.__isset.minorId = true;
      // Until the sender assigns a real code, this reply reports INTERNAL_FAIL. A receiver
      // therefore sees a failure code whenever field 3 is absent.
      this._errorCode = PlayerCreateRoleErrorCode.INTERNAL_FAIL;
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
              ErrorCode = (PlayerCreateRoleErrorCode)iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            // Reads the PID inline from the same stream. If field 4 arrives with any type other
            // than Struct, it is skipped whole and PlayerId stays null.
            if (field.Type == TType.Struct) {
              PlayerId = new PID();
              PlayerId.Read(iprot);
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
      TStruct struc = new TStruct("PlayerCreateRoleResponse");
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
      // PlayerId is left out when null even if flagged. The receiver then has ErrorCode but no
      // PID, so a handler reading PlayerId needs a null check.
      if (PlayerId != null && __isset.playerId) {
        field.Name = "playerId";
        field.Type = TType.Struct;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        PlayerId.Write(oprot);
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
  /// Enter-game request identifying the chosen role by a PID at field 3, directly after the header.
  /// </summary>
  [Serializable]
  public class PlayerEnterGameRequest : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    private PID _playerId;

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


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool majorId;
      public bool minorId;
      public bool playerId;
    }

    /// <summary>
    /// Presets MOL and PLAYER_ENTER_GAME_REQ; PlayerId must be assigned before Write, or field 3 is
    /// not sent.
    /// </summary>
    public PlayerEnterGameRequest() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.PLAYER_ENTER_GAME_REQ;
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
            // Here the PID sits at field 3, while PlayerCreateRoleResponse puts it at field 4
            // after errorCode. Ids are set per message and must match the peer's layout.
            if (field.Type == TType.Struct) {
              PlayerId = new PID();
              PlayerId.Read(iprot);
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
      TStruct struc = new TStruct("PlayerEnterGameRequest");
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
      // Skips field 3 when PlayerId is null, so the message then carries only its two header
      // fields.
      if (PlayerId != null && __isset.playerId) {
        field.Name = "playerId";
        field.Type = TType.Struct;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        PlayerId.Write(oprot);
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
  /// Reply carrying one PlayerRoleInfo for SelfRoleInfo (field 4), a list of them for
  /// OthersRoleInfo (field 5), and another for ArenaNo1RoleInfo (field 6), all using the same
  /// nested type.
  /// </summary>
  [Serializable]
  public class PlayerGetOnlineRoleListResponse : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    private PlayerGetOnlineRoleListErrorCode _errorCode;
    private PlayerRoleInfo _selfRoleInfo;
    private List<PlayerRoleInfo> _othersRoleInfo;
    /// <summary>
    /// An independent reference from SelfRoleInfo. If a sender assigns the same object to both,
    /// Write serialises it twice, and the reader gets two separate objects.
    /// </summary>
    private PlayerRoleInfo _arenaNo1RoleInfo;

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

    public PlayerGetOnlineRoleListErrorCode ErrorCode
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

    public PlayerRoleInfo SelfRoleInfo
    {
      get
      {
        return _selfRoleInfo;
      }
      set
      {
        __isset.selfRoleInfo = true;
        this._selfRoleInfo = value;
      }
    }

    public List<PlayerRoleInfo> OthersRoleInfo
    {
      get
      {
        return _othersRoleInfo;
      }
      set
      {
        __isset.othersRoleInfo = true;
        this._othersRoleInfo = value;
      }
    }

    public PlayerRoleInfo ArenaNo1RoleInfo
    {
      get
      {
        return _arenaNo1RoleInfo;
      }
      set
      {
        __isset.arenaNo1RoleInfo = true;
        this._arenaNo1RoleInfo = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool majorId;
      public bool minorId;
      public bool errorCode;
      public bool selfRoleInfo;
      public bool othersRoleInfo;
      public bool arenaNo1RoleInfo;
    }

    /// <summary>
    /// Presets MOL, PLAYER_GET_ONLINE_ROLE_LIST_RES and INTERNAL_FAIL. None of the three payload
    /// fields is flagged, so a bare instance carries only its header.
    /// </summary>
    public PlayerGetOnlineRoleListResponse() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.PLAYER_GET_ONLINE_ROLE_LIST_RES;
      this.__isset.minorId = true;
      this._errorCode = PlayerGetOnlineRoleListErrorCode.INTERNAL_FAIL;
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
              ErrorCode = (PlayerGetOnlineRoleListErrorCode)iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            // Creates a new PlayerRoleInfo and lets it consume its nested struct. A non-struct
            // field 4 is skipped and SelfRoleInfo keeps its earlier value.
            if (field.Type == TType.Struct) {
              SelfRoleInfo = new PlayerRoleInfo();
              SelfRoleInfo.Read(iprot);
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            // Handled the same way as the role list in PlayerGetRoleListResponse: a List-typed
            // field 4 (here 5) is required, and the list header's element type is not checked.
            if (field.Type == TType.List) {
              {
                // Replaced on every read of field 5. A message carrying field 5 with count 0
                // leaves OthersRoleInfo as an empty list, not null.
                OthersRoleInfo = new List<PlayerRoleInfo>();
                TList _list4 = iprot.ReadListBegin();
                for( int _i5 = 0; _i5 < _list4.Count; ++_i5)
                {
                  PlayerRoleInfo _elem6 = new PlayerRoleInfo();
                  _elem6.Read(iprot);
                  OthersRoleInfo.Add(_elem6);
                }
                iprot.ReadListEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 6:
            // Field 6 uses the same nested reader as field 4. Each of the two single infos gets
            // its own fresh instance.
            if (field.Type == TType.Struct) {
              ArenaNo1RoleInfo = new PlayerRoleInfo();
              ArenaNo1RoleInfo.Read(iprot);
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
      TStruct struc = new TStruct("PlayerGetOnlineRoleListResponse");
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
      // The three payload fields are each written only if non-null and flagged. A reply can
      // therefore carry any subset, for example only OthersRoleInfo.
      if (SelfRoleInfo != null && __isset.selfRoleInfo) {
        field.Name = "selfRoleInfo";
        field.Type = TType.Struct;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        SelfRoleInfo.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (OthersRoleInfo != null && __isset.othersRoleInfo) {
        field.Name = "othersRoleInfo";
        field.Type = TType.List;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        {
          // Declares struct elements and the current count; with two other roles, TList(Struct, 2)
          // is followed by two PlayerRoleInfo bodies.
          oprot.WriteListBegin(new TList(TType.Struct, OthersRoleInfo.Count));
          foreach (PlayerRoleInfo _iter7 in OthersRoleInfo)
          {
            _iter7.Write(oprot);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      // Written last, after the list, to keep ids in ascending order. Binary readers dispatch by
      // id, so the order matters only for consistency with the Read switch.
      if (ArenaNo1RoleInfo != null && __isset.arenaNo1RoleInfo) {
        field.Name = "arenaNo1RoleInfo";
        field.Type = TType.Struct;
        field.ID = 6;
        oprot.WriteFieldBegin(field);
        ArenaNo1RoleInfo.Write(oprot);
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
  /// Name, body resource id and level of one role. Used both as single values and as list elements
  /// in PlayerGetOnlineRoleListResponse.
  /// </summary>
  [Serializable]
  public class PlayerRoleInfo : TBase
  {
    private string _name;
    /// <summary>
    /// _bodyResId and _level are i32 values with no bounds in this class. They are copied as given
    /// through ReadI32 and WriteI32.
    /// </summary>
    private int _bodyResId;
    private int _level;

    public string Name
    {
      get
      {
        return _name;
      }
      set
      {
        __isset.name = true;
        this._name = value;
      }
    }

    public int BodyResId
    {
      get
      {
        return _bodyResId;
      }
      set
      {
        __isset.bodyResId = true;
        this._bodyResId = value;
      }
    }

    public int Level
    {
      get
      {
        return _level;
      }
      set
      {
        __isset.level = true;
        this._level = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool name;
      public bool bodyResId;
      public bool level;
    }

    /// <summary>
    /// A new instance has every flag clear and writes as an empty struct until its setters run;
    /// there is no header to preset.
    /// </summary>
    public PlayerRoleInfo() {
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
            if (field.Type == TType.String) {
              Name = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.I32) {
              BodyResId = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.I32) {
              Level = iprot.ReadI32();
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
      TStruct struc = new TStruct("PlayerRoleInfo");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      // A null Name is left off even when flagged. The reader then gets Name null, while BodyResId
      // and Level still arrive if set.
      if (Name != null && __isset.name) {
        field.Name = "name";
        field.Type = TType.String;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Name);
        oprot.WriteFieldEnd();
      }
      if (__isset.bodyResId) {
        field.Name = "bodyResId";
        field.Type = TType.I32;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(BodyResId);
        oprot.WriteFieldEnd();
      }
      if (__isset.level) {
        field.Name = "level";
        field.Type = TType.I32;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Level);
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
  /// Server-sent message with serverTime as an i64 in field 3 and serverTimeZoneOffset as an i32 in
  /// field 4. It has no errorCode field.
  /// </summary>
  [Serializable]
  public class PlayerServerTimeNotify : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    /// <summary>
    /// A 64-bit count whose unit this class does not fix. ReadI64 and WriteI64 copy it bit for bit,
    /// so any conversion belongs to the caller.
    /// </summary>
    private long _serverTime;
    /// <summary>
    /// An i32, so it spans the full 32-bit signed range. Its flag is separate from serverTime, so
    /// either can be sent without the other.
    /// </summary>
    private int _serverTimeZoneOffset;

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

    public long ServerTime
    {
      get
      {
        return _serverTime;
      }
      set
      {
        __isset.serverTime = true;
        this._serverTime = value;
      }
    }

    public int ServerTimeZoneOffset
    {
      get
      {
        return _serverTimeZoneOffset;
      }
      set
      {
        __isset.serverTimeZoneOffset = true;
        this._serverTimeZoneOffset = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool majorId;
      public bool minorId;
      public bool serverTime;
      public bool serverTimeZoneOffset;
    }

    /// <summary>
    /// Presets MOL and PLAYER_SERVER_TIME_NTF. The two time fields stay unflagged until assigned,
    /// so a bare notify carries no time at all.
    /// </summary>
    public PlayerServerTimeNotify() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.PLAYER_SERVER_TIME_NTF;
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
            // Field 3 must be I64. A peer sending it as I32 is skipped rather than widened,
            // leaving ServerTime at its previous value.
            if (field.Type == TType.I64) {
              ServerTime = iprot.ReadI64();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.I32) {
              ServerTimeZoneOffset = iprot.ReadI32();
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
      TStruct struc = new TStruct("PlayerServerTimeNotify");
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
      // Written whenever flagged, so ServerTime = 0 set on purpose still goes out as field 3.
      if (__isset.serverTime) {
        field.Name = "serverTime";
        field.Type = TType.I64;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(ServerTime);
        oprot.WriteFieldEnd();
      }
      if (__isset.serverTimeZoneOffset) {
        field.Name = "serverTimeZoneOffset";
        field.Type = TType.I32;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(ServerTimeZoneOffset);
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
  /// Check-in request whose only payload is an i32 type in field 3.
  /// </summary>
  [Serializable]
  public class PlayerCheckInRequest : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    /// <summary>
    /// Plain int with no enum cast, so the set of accepted values is up to the handler, not this
    /// class.
    /// </summary>
    private int _type;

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

    public int Type
    {
      get
      {
        return _type;
      }
      set
      {
        __isset.type = true;
        this._type = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool majorId;
      public bool minorId;
      public bool type;
    }

    /// <summary>
    /// Presets MOL and PLAYER_CHECK_IN_REQ. Type must be assigned for field 3 to travel; otherwise
    /// the receiver reads 0 with __isset.type false.
    /// </summary>
    public PlayerCheckInRequest() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.PLAYER_CHECK_IN_REQ;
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
              // A retyped field 3 is skipped, which the receiver can only detect through the
              // cleared type flag.
              Type = iprot.ReadI32();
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
      TStruct struc = new TStruct("PlayerCheckInRequest");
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
      // The flag alone gates this field, so Type = 0 assigned through the setter is sent.
      if (__isset.type) {
        field.Name = "type";
        field.Type = TType.I32;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Type);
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
  /// Check-in reply that holds only the header and an errorCode in field 3.
  /// </summary>
  [Serializable]
  public class PlayerCheckInResponse : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    private PlayerCheckInErrorCode _errorCode;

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

    public PlayerCheckInErrorCode ErrorCode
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
    /// Presets errorCode to INTERNAL_FAIL, so a reply sent without setting a code reports
    /// INTERNAL_FAIL.
    /// </summary>
    public PlayerCheckInResponse() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.PLAYER_CHECK_IN_RES;
      this.__isset.minorId = true;
      this._errorCode = PlayerCheckInErrorCode.INTERNAL_FAIL;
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
              // The i32 is cast to PlayerCheckInErrorCode without a range check; a numeric code
              // with no named member is kept as that raw value.
              ErrorCode = (PlayerCheckInErrorCode)iprot.ReadI32();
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
      TStruct struc = new TStruct("PlayerCheckInResponse");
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
      // Always written on a constructed instance, since the constructor raises the flag and no
      // code path here lowers it.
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
  /// Flower request naming a target by roleName (string, field 3), with an i32 type in field 4 and
  /// a comment string in field 5.
  /// </summary>
  [Serializable]
  public class PlayerSendFlowerRequest : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    private string _roleName;
    private int _type;
    /// <summary>
    /// Optional in practice: a null or never-set Comment keeps field 5 off the wire, and the
    /// receiver sees Comment null.
    /// </summary>
    private string _comment;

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

    public int Type
    {
      get
      {
        return _type;
      }
      set
      {
        __isset.type = true;
        this._type = value;
      }
    }

    public string Comment
    {
      get
      {
        return _comment;
      }
      set
      {
        __isset.comment = true;
        this._comment = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool majorId;
      public bool minorId;
      public bool roleName;
      public bool type;
      public bool comment;
    }

    /// <summary>
    /// Presets MOL and PLAYER_SEND_FLOWER_REQ. RoleName, Type and Comment travel only after their
    /// setters run.
    /// </summary>
    public PlayerSendFlowerRequest() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.PLAYER_SEND_FLOWER_REQ;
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
            if (field.Type == TType.String) {
              // Reads the role name as sent, with no trimming or length check in this class.
              RoleName = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.I32) {
              Type = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == TType.String) {
              Comment = iprot.ReadString();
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
      TStruct struc = new TStruct("PlayerSendFlowerRequest");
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
      // RoleName and Comment both need a non-null value and a raised flag; Type, a value type,
      // needs only its flag.
      if (RoleName != null && __isset.roleName) {
        field.Name = "roleName";
        field.Type = TType.String;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(RoleName);
        oprot.WriteFieldEnd();
      }
      if (__isset.type) {
        field.Name = "type";
        field.Type = TType.I32;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Type);
        oprot.WriteFieldEnd();
      }
      if (Comment != null && __isset.comment) {
        field.Name = "comment";
        field.Type = TType.String;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Comment);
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
  /// Reply to the flower request, carrying errorCode in field 3 plus an i32 type in field 4.
  /// </summary>
  [Serializable]
  public class PlayerSendFlowerResponse : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    private PlayerSendFlowerErrorCode _errorCode;
    /// <summary>
    /// Independent of the errorCode preset: its flag starts clear, so field 4 is sent only after
    /// Type is assigned.
    /// </summary>
    private int _type;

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

    public PlayerSendFlowerErrorCode ErrorCode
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

    public int Type
    {
      get
      {
        return _type;
      }
      set
      {
        __isset.type = true;
        this._type = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool majorId;
      public bool minorId;
      public bool errorCode;
      public bool type;
    }

    /// <summary>
    /// Presets MOL, PLAYER_SEND_FLOWER_RES and INTERNAL_FAIL. A reply built and sent untouched
    /// carries a failure code and no type.
    /// </summary>
    public PlayerSendFlowerResponse() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.PLAYER_SEND_FLOWER_RES;
      this.__isset.minorId = true;
      this._errorCode = PlayerSendFlowerErrorCode.INTERNAL_FAIL;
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
              ErrorCode = (PlayerSendFlowerErrorCode)iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.I32) {
              // A field 4 with a type other than I32 is skipped, so Type may be unflagged even on
              // a reply that has a valid errorCode.
              Type = iprot.ReadI32();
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
      TStruct struc = new TStruct("PlayerSendFlowerResponse");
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
      // Written after errorCode to keep ascending id order, and only when its setter has run.
      if (__isset.type) {
        field.Name = "type";
        field.Type = TType.I32;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Type);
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
  /// Worship request whose only payload is an i32 type in field 3.
  /// </summary>
  [Serializable]
  public class PlayerWorshipRequest : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    private int _type;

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

    public int Type
    {
      get
      {
        return _type;
      }
      set
      {
        __isset.type = true;
        this._type = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool majorId;
      public bool minorId;
      public bool type;
    }

    /// <summary>
    /// Presets MOL and PLAYER_WORSHIP_REQ. Type stays unflagged until assigned, so an untouched
    /// request carries only its header.
    /// </summary>
    public PlayerWorshipRequest() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.PLAYER_WORSHIP_REQ;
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
              // Stored as a plain int; the range of accepted values is not enforced here.
              Type = iprot.ReadI32();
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
      TStruct struc = new TStruct("PlayerWorshipRequest");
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
      // Gated only by __isset.type, so Type = 0 set explicitly is sent as field 3.
      if (__isset.type) {
        field.Name = "type";
        field.Type = TType.I32;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Type);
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
  /// Worship reply holding the header and an errorCode in field 3.
  /// </summary>
  [Serializable]
  public class PlayerWorshipResponse : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    private PlayerWorshipErrorCode _errorCode;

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

    public PlayerWorshipErrorCode ErrorCode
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
    /// Presets errorCode to INTERNAL_FAIL, so success must be assigned explicitly by the sender.
    /// </summary>
    public PlayerWorshipResponse() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.PLAYER_WORSHIP_RES;
      this.__isset.minorId = true;
      this._errorCode = PlayerWorshipErrorCode.INTERNAL_FAIL;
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
              ErrorCode = (PlayerWorshipErrorCode)iprot.ReadI32();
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
      TStruct struc = new TStruct("PlayerWorshipResponse");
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
  /// Reward request with an i32 rewardTimes in field 3.
  /// </summary>
  [Serializable]
  public class PlayerWorshipGetRewardRequest : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    /// <summary>
    /// Plain i32; negative or zero values are not rejected here and are written as given.
    /// </summary>
    private int _rewardTimes;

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

    public int RewardTimes
    {
      get
      {
        return _rewardTimes;
      }
      set
      {
        __isset.rewardTimes = true;
        this._rewardTimes = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool majorId;
      public bool minorId;
      public bool rewardTimes;
    }

    /// <summary>
    /// Presets MOL and PLAYER_WORSHIP_GET_REWARD_REQ; RewardTimes must be set or field 3 is left
    /// out.
    /// </summary>
    public PlayerWorshipGetRewardRequest() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.PLAYER_WORSHIP_GET_REWARD_REQ;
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
              // A field 3 that is not I32 is skipped, leaving RewardTimes at 0 and unflagged.
              RewardTimes = iprot.ReadI32();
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
      TStruct struc = new TStruct("PlayerWorshipGetRewardRequest");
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
      // Sent whenever flagged, so a deliberate RewardTimes = 0 reaches the receiver.
      if (__isset.rewardTimes) {
        field.Name = "rewardTimes";
        field.Type = TType.I32;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(RewardTimes);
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
  /// Reward reply holding the header and an errorCode in field 3.
  /// </summary>
  [Serializable]
  public class PlayerWorshipGetRewardResponse : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    private PlayerWorshipGetRewardErrorCode _errorCode;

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

    public PlayerWorshipGetRewardErrorCode ErrorCode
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
    /// Presets errorCode to INTERNAL_FAIL, so any reply whose sender forgets the code is read as a
    /// failure.
    /// </summary>
    public PlayerWorshipGetRewardResponse() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.PLAYER_WORSHIP_GET_REWARD_RES;
      this.__isset.minorId = true;
      this._errorCode = PlayerWorshipGetRewardErrorCode.INTERNAL_FAIL;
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
              // Cast without a range check; a code the receiver's enum does not name still arrives
              // as its numeric value.
              ErrorCode = (PlayerWorshipGetRewardErrorCode)iprot.ReadI32();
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
      TStruct struc = new TStruct("PlayerWorshipGetRewardResponse");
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
  /// Header-only request. Write emits ids 1 and 2 and then the stop marker.
  /// </summary>
  [Serializable]
  public class PlayerWorshipInfoRequest : TBase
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
    /// The constructor's two header fields are the whole message, so a new instance is ready to
    /// send as is.
    /// </summary>
    public PlayerWorshipInfoRequest() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.PLAYER_WORSHIP_INFO_REQ;
      this.__isset.minorId = true;
    }

    /// <summary>
    /// Any payload field a peer adds falls into the default branch and is skipped, so only the
    /// header is ever kept.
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

    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("PlayerWorshipInfoRequest");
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
  /// Worship-info reply with errorCode, a list of PlayerWorshipLog in field 4, two i32 counters in
  /// fields 5 and 6, and three i64 counters in fields 7 to 9.
  /// </summary>
  [Serializable]
  public class PlayerWorshipInfoResponse : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    private PlayerWorshipInfoErrorCode _errorCode;
    /// <summary>
    /// Null on a new reply, which keeps field 4 off the wire; an empty list is needed if the
    /// receiver should see a non-null list.
    /// </summary>
    private List<PlayerWorshipLog> _logs;
    /// <summary>
    /// _rewardCount and _rewardedCount are separate i32 fields with separate flags. This class
    /// keeps no rule tying one to the other.
    /// </summary>
    private int _rewardCount;
    private int _rewardedCount;
    /// <summary>
    /// The three level counters are i64. Each has its own flag, so any combination of them can be
    /// sent.
    /// </summary>
    private long _lv1WorshipCount;
    private long _lv2WorshipCount;
    private long _lv3WorshipCount;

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

    public PlayerWorshipInfoErrorCode ErrorCode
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

    public List<PlayerWorshipLog> Logs
    {
      get
      {
        return _logs;
      }
      set
      {
        __isset.logs = true;
        this._logs = value;
      }
    }

    public int RewardCount
    {
      get
      {
        return _rewardCount;
      }
      set
      {
        __isset.rewardCount = true;
        this._rewardCount = value;
      }
    }

    public int RewardedCount
    {
      get
      {
        return _rewardedCount;
      }
      set
      {
        __isset.rewardedCount = true;
        this._rewardedCount = value;
      }
    }

    public long Lv1WorshipCount
    {
      get
      {
        return _lv1WorshipCount;
      }
      set
      {
        __isset.lv1WorshipCount = true;
        this._lv1WorshipCount = value;
      }
    }

    public long Lv2WorshipCount
    {
      get
      {
        return _lv2WorshipCount;
      }
      set
      {
        __isset.lv2WorshipCount = true;
        this._lv2WorshipCount = value;
      }
    }

    public long Lv3WorshipCount
    {
      get
      {
        return _lv3WorshipCount;
      }
      set
      {
        __isset.lv3WorshipCount = true;
        this._lv3WorshipCount = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool majorId;
      public bool minorId;
      public bool errorCode;
      public bool logs;
      public bool rewardCount;
      public bool rewardedCount;
      public bool lv1WorshipCount;
      public bool lv2WorshipCount;
      public bool lv3WorshipCount;
    }

    /// <summary>
    /// Presets MOL, PLAYER_WORSHIP_INFO_RES and INTERNAL_FAIL. The six payload fields start
    /// unflagged.
    /// </summary>
    public PlayerWorshipInfoResponse() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.PLAYER_WORSHIP_INFO_RES;
      this.__isset.minorId = true;
      this._errorCode = PlayerWorshipInfoErrorCode.INTERNAL_FAIL;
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
              ErrorCode = (PlayerWorshipInfoErrorCode)iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            // The list must arrive as TType.List. Its elements are read as PlayerWorshipLog
            // structs whatever element type the header declares.
            if (field.Type == TType.List) {
              {
                // Replaced on every read of field 4, so a duplicate field leaves only the last
                // list.
                Logs = new List<PlayerWorshipLog>();
                TList _list8 = iprot.ReadListBegin();
                // Reads exactly the header's count. A count of 0 yields an empty list marked set.
                for( int _i9 = 0; _i9 < _list8.Count; ++_i9)
                {
                  PlayerWorshipLog _elem10 = new PlayerWorshipLog();
                  _elem10.Read(iprot);
                  Logs.Add(_elem10);
                }
                iprot.ReadListEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == TType.I32) {
              RewardCount = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 6:
            if (field.Type == TType.I32) {
              RewardedCount = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 7:
            // Fields 7 to 9 must arrive as I64; an I32 sent for any of them is skipped, not
            // widened.
            if (field.Type == TType.I64) {
              Lv1WorshipCount = iprot.ReadI64();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 8:
            if (field.Type == TType.I64) {
              Lv2WorshipCount = iprot.ReadI64();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 9:
            if (field.Type == TType.I64) {
              Lv3WorshipCount = iprot.ReadI64();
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
      TStruct struc = new TStruct("PlayerWorshipInfoResponse");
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
      // Writes the logs only when the list is non-null and flagged. An empty list still produces a
      // list header with count 0.
      if (Logs != null && __isset.logs) {
        field.Name = "logs";
        field.Type = TType.List;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        {
          // With four log entries this writes TList(Struct, 4) followed by four PlayerWorshipLog
          // bodies, each ended by its own stop marker.
          oprot.WriteListBegin(new TList(TType.Struct, Logs.Count));
          foreach (PlayerWorshipLog _iter11 in Logs)
          {
            _iter11.Write(oprot);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      // The counters in fields 5 to 9 are value types, so each is written whenever its flag is
      // raised, zeros included.
      if (__isset.rewardCount) {
        field.Name = "rewardCount";
        field.Type = TType.I32;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(RewardCount);
        oprot.WriteFieldEnd();
      }
      if (__isset.rewardedCount) {
        field.Name = "rewardedCount";
        field.Type = TType.I32;
        field.ID = 6;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(RewardedCount);
        oprot.WriteFieldEnd();
      }
      if (__isset.lv1WorshipCount) {
        field.Name = "lv1WorshipCount";
        field.Type = TType.I64;
        field.ID = 7;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(Lv1WorshipCount);
        oprot.WriteFieldEnd();
      }
      if (__isset.lv2WorshipCount) {
        field.Name = "lv2WorshipCount";
        field.Type = TType.I64;
        field.ID = 8;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(Lv2WorshipCount);
        oprot.WriteFieldEnd();
      }
      if (__isset.lv3WorshipCount) {
        field.Name = "lv3WorshipCount";
        field.Type = TType.I64;
        field.ID = 9;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(Lv3WorshipCount);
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
  /// One worship log entry: a role name as a string in field 1 and an i32 type in field 2.
  /// </summary>
  [Serializable]
  public class PlayerWorshipLog : TBase
  {
    private string _roleName;
    private int _type;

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

    public int Type
    {
      get
      {
        return _type;
      }
      set
      {
        __isset.type = true;
        this._type = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool roleName;
      public bool type;
    }

    /// <summary>
    /// No header and no presets, so a new entry writes as an empty struct until its setters run.
    /// </summary>
    public PlayerWorshipLog() {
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
            if (field.Type == TType.String) {
              RoleName = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.I32) {
              Type = iprot.ReadI32();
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
      TStruct struc = new TStruct("PlayerWorshipLog");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      // A null RoleName is left out even when flagged; Type is still written if its flag is
      // raised.
      if (RoleName != null && __isset.roleName) {
        field.Name = "roleName";
        field.Type = TType.String;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(RoleName);
        oprot.WriteFieldEnd();
      }
      if (__isset.type) {
        field.Name = "type";
        field.Type = TType.I32;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Type);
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
  /// Request to look up another role by roleName, as a string in field 3.
  /// </summary>
  [Serializable]
  public class PlayerOtherRoleInfoRequest : TBase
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
    /// Presets MOL and PLAYER_OTHER_ROLE_INFO_REQ; RoleName must be set to a non-null value for
    /// field 3 to travel.
    /// </summary>
    public PlayerOtherRoleInfoRequest() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.PLAYER_OTHER_ROLE_INFO_REQ;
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
            if (field.Type == TType.String) {
              // Stored exactly as received; this class does no normalisation before the handler
              // looks the name up.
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
      TStruct struc = new TStruct("PlayerOtherRoleInfoRequest");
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
      // A set-but-null RoleName is left off the wire, so the receiver sees the request with
      // RoleName null.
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

namespace Com.BradeRio.MoeOfLegends.GameServer.Protocol
{
  /// <summary>
  /// Reply carrying errorCode and, in field 4, a nested PlayerOtherRoleInfo for the role that was
  /// looked up.
  /// </summary>
  [Serializable]
  public class PlayerOtherRoleInfoResponse : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    private PlayerOtherRoleInfoErrorCode _errorCode;
    /// <summary>
    /// Null on a new reply, so a reply sent with only an error code carries no role info at all.
    /// </summary>
    private PlayerOtherRoleInfo _otherRoleInfo;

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

    public PlayerOtherRoleInfoErrorCode ErrorCode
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

    public PlayerOtherRoleInfo OtherRoleInfo
    {
      get
      {
        return _otherRoleInfo;
      }
      set
      {
        __isset.otherRoleInfo = true;
        this._otherRoleInfo = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool majorId;
      public bool minorId;
      public bool errorCode;
      public bool otherRoleInfo;
    }

    /// <summary>
    /// Presets MOL, PLAYER_OTHER_ROLE_INFO_RES and INTERNAL_FAIL. OtherRoleInfo starts unflagged.
    /// </summary>
    public PlayerOtherRoleInfoResponse() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.PLAYER_OTHER_ROLE_INFO_RES;
      this.__isset.minorId = true;
      this._errorCode = PlayerOtherRoleInfoErrorCode.INTERNAL_FAIL;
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
              ErrorCode = (PlayerOtherRoleInfoErrorCode)iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            // A fresh PlayerOtherRoleInfo consumes its nested struct, including its own pets list,
            // before this loop reads the next field.
            if (field.Type == TType.Struct) {
              OtherRoleInfo = new PlayerOtherRoleInfo();
              OtherRoleInfo.Read(iprot);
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
      TStruct struc = new TStruct("PlayerOtherRoleInfoResponse");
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
      // Skipped when null even if flagged, leaving the receiver with OtherRoleInfo null.
      if (OtherRoleInfo != null && __isset.otherRoleInfo) {
        field.Name = "otherRoleInfo";
        field.Type = TType.Struct;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        OtherRoleInfo.Write(oprot);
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
  /// Profile of another role: name, level, an i64 cS, clazz and a list of PlayerOtherRolePetInfo in
  /// fields 1 to 5.
  /// </summary>
  [Serializable]
  public class PlayerOtherRoleInfo : TBase
  {
    private string _name;
    private int _level;
    /// <summary>
    /// An i64 at field 3. Its isset flag uses the same cS spelling, and the property is CS.
    /// </summary>
    private long _cS;
    private int _clazz;
    /// <summary>
    /// Null on a new instance, so field 5 stays off the wire until a list is assigned.
    /// </summary>
    private List<PlayerOtherRolePetInfo> _pets;

    public string Name
    {
      get
      {
        return _name;
      }
      set
      {
        __isset.name = true;
        this._name = value;
      }
    }

    public int Level
    {
      get
      {
        return _level;
      }
      set
      {
        __isset.level = true;
        this._level = value;
      }
    }

    public long CS
    {
      get
      {
        return _cS;
      }
      set
      {
        __isset.cS = true;
        this._cS = value;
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

    public List<PlayerOtherRolePetInfo> Pets
    {
      get
      {
        return _pets;
      }
      set
      {
        __isset.pets = true;
        this._pets = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool name;
      public bool level;
      public bool cS;
      public bool clazz;
      public bool pets;
    }

    /// <summary>
    /// No header and no presets, so every field must be assigned through its setter to be sent.
    /// </summary>
    public PlayerOtherRoleInfo() {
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
            if (field.Type == TType.String) {
              Name = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.I32) {
              Level = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.I64) {
              // Field 3 must arrive as I64. A peer sending an I32 here is skipped and CS stays 0
              // and unflagged.
              CS = iprot.ReadI64();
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
            // Field 5 must be a List. Each element is read as a PlayerOtherRolePetInfo struct
            // whatever element type the list header declares.
            if (field.Type == TType.List) {
              {
                // Replaced on every read of field 5, so a duplicate field 5 leaves only the last
                // pets list.
                Pets = new List<PlayerOtherRolePetInfo>();
                TList _list12 = iprot.ReadListBegin();
                for( int _i13 = 0; _i13 < _list12.Count; ++_i13)
                {
                  PlayerOtherRolePetInfo _elem14 = new PlayerOtherRolePetInfo();
                  _elem14.Read(iprot);
                  Pets.Add(_elem14);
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
      TStruct struc = new TStruct("PlayerOtherRoleInfo");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      if (Name != null && __isset.name) {
        field.Name = "name";
        field.Type = TType.String;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Name);
        oprot.WriteFieldEnd();
      }
      if (__isset.level) {
        field.Name = "level";
        field.Type = TType.I32;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Level);
        oprot.WriteFieldEnd();
      }
      // Written whenever flagged, so an explicit CS of 0 is sent.
      if (__isset.cS) {
        field.Name = "cS";
        field.Type = TType.I64;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(CS);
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
      // An empty but non-null Pets list is sent with count 0, and the reader then gets an empty
      // list rather than null.
      if (Pets != null && __isset.pets) {
        field.Name = "pets";
        field.Type = TType.List;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        {
          // With three pets this writes TList(Struct, 3) followed by three PlayerOtherRolePetInfo
          // bodies.
          oprot.WriteListBegin(new TList(TType.Struct, Pets.Count));
          foreach (PlayerOtherRolePetInfo _iter15 in Pets)
          {
            _iter15.Write(oprot);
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
  /// Single-field struct holding an i32 petCode in field 1. It serves as the element type of
  /// PlayerOtherRoleInfo.Pets.
  /// </summary>
  [Serializable]
  public class PlayerOtherRolePetInfo : TBase
  {
    private int _petCode;

    public int PetCode
    {
      get
      {
        return _petCode;
      }
      set
      {
        __isset.petCode = true;
        this._petCode = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool petCode;
    }

    /// <summary>
    /// A new instance has its flag clear, so it writes as an empty struct until PetCode is
    /// assigned.
    /// </summary>
    public PlayerOtherRolePetInfo() {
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
              PetCode = iprot.ReadI32();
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
      TStruct struc = new TStruct("PlayerOtherRolePetInfo");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      // Gated only by the flag, so PetCode = 0 assigned explicitly is sent.
      if (__isset.petCode) {
        field.Name = "petCode";
        field.Type = TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(PetCode);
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
  /// Header-only request. Write emits ids 1 and 2 followed by the stop marker.
  /// </summary>
  [Serializable]
  public class PlayerInvitationInfoRequest : TBase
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
    /// Presets MOL and PLAYER_INVITATION_INFO_REQ, which is the whole message.
    /// </summary>
    public PlayerInvitationInfoRequest() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.PLAYER_INVITATION_INFO_REQ;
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
          default: 
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("PlayerInvitationInfoRequest");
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
  /// Invitation-info reply with errorCode, an invitation code string, a list of
  /// PlayerInvitedPlayerInfo, a bool isGetReward, and a list of bools in fields 3 to 7.
  /// </summary>
  [Serializable]
  public class PlayerInvitationInfoResponse : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    private PlayerInvitationInfoErrorCode _errorCode;
    /// <summary>
    /// Like other strings, this is sent only when non-null and flagged; an empty string is non-null
    /// and is sent.
    /// </summary>
    private string _invitationCode;
    /// <summary>
    /// _invitedPlayers and _isInvitedGetRewards are separate lists with separate flags and counts.
    /// This class does not keep their lengths equal.
    /// </summary>
    private List<PlayerInvitedPlayerInfo> _invitedPlayers;
    /// <summary>
    /// A bool value field, so the flag alone decides whether field 6 is written; an explicit false
    /// is sent.
    /// </summary>
    private bool _isGetReward;
    private List<bool> _isInvitedGetRewards;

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

    public PlayerInvitationInfoErrorCode ErrorCode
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

    public string InvitationCode
    {
      get
      {
        return _invitationCode;
      }
      set
      {
        __isset.invitationCode = true;
        this._invitationCode = value;
      }
    }

    public List<PlayerInvitedPlayerInfo> InvitedPlayers
    {
      get
      {
        return _invitedPlayers;
      }
      set
      {
        __isset.invitedPlayers = true;
        this._invitedPlayers = value;
      }
    }

    public bool IsGetReward
    {
      get
      {
        return _isGetReward;
      }
      set
      {
        __isset.isGetReward = true;
        this._isGetReward = value;
      }
    }

    public List<bool> IsInvitedGetRewards
    {
      get
      {
        return _isInvitedGetRewards;
      }
      set
      {
        __isset.isInvitedGetRewards = true;
        this._isInvitedGetRewards = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool majorId;
      public bool minorId;
      public bool errorCode;
      public bool invitationCode;
      public bool invitedPlayers;
      public bool isGetReward;
      public bool isInvitedGetRewards;
    }

    /// <summary>
    /// Presets MOL, PLAYER_INVITATION_INFO_RES and INTERNAL_FAIL. All four payload fields start
    /// unflagged.
    /// </summary>
    public PlayerInvitationInfoResponse() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.PLAYER_INVITATION_INFO_RES;
      this.__isset.minorId = true;
      this._errorCode = PlayerInvitationInfoErrorCode.INTERNAL_FAIL;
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
              ErrorCode = (PlayerInvitationInfoErrorCode)iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.String) {
              InvitationCode = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            // Field 5 must be a List of PlayerInvitedPlayerInfo structs. Each element is read by
            // its own nested Read.
            if (field.Type == TType.List) {
              {
                InvitedPlayers = new List<PlayerInvitedPlayerInfo>();
                TList _list16 = iprot.ReadListBegin();
                for( int _i17 = 0; _i17 < _list16.Count; ++_i17)
                {
                  PlayerInvitedPlayerInfo _elem18 = new PlayerInvitedPlayerInfo();
                  _elem18.Read(iprot);
                  InvitedPlayers.Add(_elem18);
                }
                iprot.ReadListEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 6:
            // Field 6 must be Bool. Any other type is skipped, and IsGetReward stays false and
            // unflagged.
            if (field.Type == TType.Bool) {
              IsGetReward = iprot.ReadBool();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 7:
            // Field 7 is a list of primitive bools, read by ReadBool rather than through nested
            // struct calls.
            if (field.Type == TType.List) {
              {
                // Replaced on every read of field 7, so a duplicate field 7 leaves only the last
                // list.
                IsInvitedGetRewards = new List<bool>();
                TList _list19 = iprot.ReadListBegin();
                for( int _i20 = 0; _i20 < _list19.Count; ++_i20)
                {
                  // Starts each element as false before the read. ReadBool then sets the real
                  // value, one call per entry in the list header's count.
                  bool _elem21 = false;
                  _elem21 = iprot.ReadBool();
                  IsInvitedGetRewards.Add(_elem21);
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
      TStruct struc = new TStruct("PlayerInvitationInfoResponse");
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
      // Sent only if non-null and flagged. A reply without an invitation code therefore has no
      // field 4, and the receiver sees InvitationCode null.
      if (InvitationCode != null && __isset.invitationCode) {
        field.Name = "invitationCode";
        field.Type = TType.String;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(InvitationCode);
        oprot.WriteFieldEnd();
      }
      if (InvitedPlayers != null && __isset.invitedPlayers) {
        field.Name = "invitedPlayers";
        field.Type = TType.List;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteListBegin(new TList(TType.Struct, InvitedPlayers.Count));
          foreach (PlayerInvitedPlayerInfo _iter22 in InvitedPlayers)
          {
            _iter22.Write(oprot);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      // Written whenever flagged, so false and true both travel once IsGetReward has been
      // assigned.
      if (__isset.isGetReward) {
        field.Name = "isGetReward";
        field.Type = TType.Bool;
        field.ID = 6;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(IsGetReward);
        oprot.WriteFieldEnd();
      }
      // An empty but non-null IsInvitedGetRewards list is written with count 0, and the reader
      // then gets an empty list.
      if (IsInvitedGetRewards != null && __isset.isInvitedGetRewards) {
        field.Name = "isInvitedGetRewards";
        field.Type = TType.List;
        field.ID = 7;
        oprot.WriteFieldBegin(field);
        {
          // Declares bool elements. With values true, false and true it writes TList(Bool, 3) and
          // then three WriteBool calls.
          oprot.WriteListBegin(new TList(TType.Bool, IsInvitedGetRewards.Count));
          foreach (bool _iter23 in IsInvitedGetRewards)
          {
            // Primitive elements need no null check; a bool is never null, so every entry is
            // written.
            oprot.WriteBool(_iter23);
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
  /// One invited player: role name as a string in field 1, roleLevel as an i32 in field 2, and
  /// clazz as an i32 in field 3.
  /// </summary>
  [Serializable]
  public class PlayerInvitedPlayerInfo : TBase
  {
    private string _roleName;
    private int _roleLevel;
    private int _clazz;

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


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool roleName;
      public bool roleLevel;
      public bool clazz;
    }

    /// <summary>
    /// No presets, so each of the three fields must be assigned through its setter to be sent.
    /// </summary>
    public PlayerInvitedPlayerInfo() {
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
            if (field.Type == TType.String) {
              RoleName = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.I32) {
              RoleLevel = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.I32) {
              Clazz = iprot.ReadI32();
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
      TStruct struc = new TStruct("PlayerInvitedPlayerInfo");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      // A null RoleName is left out even when flagged. RoleLevel and Clazz still go out if their
      // flags are raised.
      if (RoleName != null && __isset.roleName) {
        field.Name = "roleName";
        field.Type = TType.String;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(RoleName);
        oprot.WriteFieldEnd();
      }
      if (__isset.roleLevel) {
        field.Name = "roleLevel";
        field.Type = TType.I32;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(RoleLevel);
        oprot.WriteFieldEnd();
      }
      if (__isset.clazz) {
        field.Name = "clazz";
        field.Type = TType.I32;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Clazz);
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
  /// Bind request carrying an invitation code as a string in field 3.
  /// </summary>
  [Serializable]
  public class PlayerInvitationBindRequest : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    private string _invitationCode;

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

    public string InvitationCode
    {
      get
      {
        return _invitationCode;
      }
      set
      {
        __isset.invitationCode = true;
        this._invitationCode = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool majorId;
      public bool minorId;
      public bool invitationCode;
    }

    /// <summary>
    /// Presets MOL and PLAYER_INVITATION_BIND_REQ. InvitationCode must be assigned a non-null value
    /// to be sent.
    /// </summary>
    public PlayerInvitationBindRequest() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.PLAYER_INVITATION_BIND_REQ;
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
            if (field.Type == TType.String) {
              // Stored exactly as received, with no trimming or format check in this class.
              InvitationCode = iprot.ReadString();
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
      TStruct struc = new TStruct("PlayerInvitationBindRequest");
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
      // A set-but-null InvitationCode is left out, so the receiver gets the request without field
      // 3.
      if (InvitationCode != null && __isset.invitationCode) {
        field.Name = "invitationCode";
        field.Type = TType.String;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(InvitationCode);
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
  /// Bind reply holding the header and an errorCode in field 3.
  /// </summary>
  [Serializable]
  public class PlayerInvitationBindResponse : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    private PlayerInvitationBindErrorCode _errorCode;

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

    public PlayerInvitationBindErrorCode ErrorCode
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
    /// Presets errorCode to INTERNAL_FAIL, so a reply never assigned a code reports failure.
    /// </summary>
    public PlayerInvitationBindResponse() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.PLAYER_INVITATION_BIND_RES;
      this.__isset.minorId = true;
      this._errorCode = PlayerInvitationBindErrorCode.INTERNAL_FAIL;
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
              ErrorCode = (PlayerInvitationBindErrorCode)iprot.ReadI32();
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
      TStruct struc = new TStruct("PlayerInvitationBindResponse");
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
  /// Removal request whose field 3 is a list of role-name strings, even though the property is
  /// named RoleName.
  /// </summary>
  [Serializable]
  public class PlayerInvitationRemoveRequest : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    /// <summary>
    /// Null on a new request, so field 3 is left out until a list is assigned; an empty list is
    /// sent with count 0.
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
      public bool roleName;
    }

    /// <summary>
    /// Presets MOL and PLAYER_INVITATION_REMOVE_REQ. The name list starts null and unflagged.
    /// </summary>
    public PlayerInvitationRemoveRequest() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.PLAYER_INVITATION_REMOVE_REQ;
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
            // Field 3 must arrive as TType.List. Each element is read as a string whatever element
            // type the list header declares.
            if (field.Type == TType.List) {
              {
                // Replaced on every read of field 3, so a duplicate field 3 leaves only the last
                // list of names.
                RoleName = new List<string>();
                TList _list24 = iprot.ReadListBegin();
                for( int _i25 = 0; _i25 < _list24.Count; ++_i25)
                {
                  // Each element is a new string read in turn. Duplicate names in the stream are
                  // all kept, in stream order.
                  string _elem26 = null;
                  _elem26 = iprot.ReadString();
                  RoleName.Add(_elem26);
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
      TStruct struc = new TStruct("PlayerInvitationRemoveRequest");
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
      // Sent only if non-null and flagged. With names "a" and "b" it writes TList(String, 2)
      // followed by two strings.
      if (RoleName != null && __isset.roleName) {
        field.Name = "roleName";
        field.Type = TType.List;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteListBegin(new TList(TType.String, RoleName.Count));
          foreach (string _iter27 in RoleName)
          {
            // Strings are written one per entry in list order, matching the element-by-element
            // loop in Read.
            oprot.WriteString(_iter27);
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
  /// Removal reply holding the header and an errorCode in field 3.
  /// </summary>
  [Serializable]
  public class PlayerInvitationRemoveResponse : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    private PlayerInvitationRemoveErrorCode _errorCode;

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

    public PlayerInvitationRemoveErrorCode ErrorCode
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
    /// Presets errorCode to INTERNAL_FAIL, so success must be assigned explicitly by the sender.
    /// </summary>
    public PlayerInvitationRemoveResponse() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.PLAYER_INVITATION_REMOVE_RES;
      this.__isset.minorId = true;
      this._errorCode = PlayerInvitationRemoveErrorCode.INTERNAL_FAIL;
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
              ErrorCode = (PlayerInvitationRemoveErrorCode)iprot.ReadI32();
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
      TStruct struc = new TStruct("PlayerInvitationRemoveResponse");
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
  /// Invitation reward request with an i32 type in field 3.
  /// </summary>
  [Serializable]
  public class PlayerInvitationGetRewardRequest : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    private int _type;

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

    public int Type
    {
      get
      {
        return _type;
      }
      set
      {
        __isset.type = true;
        this._type = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool majorId;
      public bool minorId;
      public bool type;
    }

    /// <summary>
    /// Presets MOL and PLAYER_INVITATION_GET_REWARD_REQ. Type must be set for field 3 to travel.
    /// </summary>
    public PlayerInvitationGetRewardRequest() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.PLAYER_INVITATION_GET_REWARD_REQ;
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
              // A non-I32 field 3 is skipped, leaving Type at 0 with its flag clear.
              Type = iprot.ReadI32();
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
      TStruct struc = new TStruct("PlayerInvitationGetRewardRequest");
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
      // Gated by the flag only, so an explicit Type = 0 is sent.
      if (__isset.type) {
        field.Name = "type";
        field.Type = TType.I32;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Type);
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
  /// Invitation reward reply holding the header and an errorCode in field 3.
  /// </summary>
  [Serializable]
  public class PlayerInvitationGetRewardResponse : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    private PlayerInvitationGetRewardErrorCode _errorCode;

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

    public PlayerInvitationGetRewardErrorCode ErrorCode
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
    /// Presets errorCode to INTERNAL_FAIL, so a reply whose sender forgets the code reads as a
    /// failure.
    /// </summary>
    public PlayerInvitationGetRewardResponse() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.PLAYER_INVITATION_GET_REWARD_RES;
      this.__isset.minorId = true;
      this._errorCode = PlayerInvitationGetRewardErrorCode.INTERNAL_FAIL;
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
              ErrorCode = (PlayerInvitationGetRewardErrorCode)iprot.ReadI32();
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
      TStruct struc = new TStruct("PlayerInvitationGetRewardResponse");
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
  /// Server-sent message carrying weekChallengeCount as an i64 in field 3. It has no errorCode
  /// field.
  /// </summary>
  [Serializable]
  public class PlayerWeekChallengeCountNotify : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    /// <summary>
    /// A 64-bit count copied bit for bit by ReadI64 and WriteI64; this class imposes no bounds.
    /// </summary>
    private long _weekChallengeCount;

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

    public long WeekChallengeCount
    {
      get
      {
        return _weekChallengeCount;
      }
      set
      {
        __isset.weekChallengeCount = true;
        this._weekChallengeCount = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool majorId;
      public bool minorId;
      public bool weekChallengeCount;
    }

    /// <summary>
    /// Presets MOL and PLAYER_WEEK_CHALLENGE_COUNT_NTF. WeekChallengeCount stays unflagged until
    /// assigned, so an untouched notify carries no count.
    /// </summary>
    public PlayerWeekChallengeCountNotify() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.PLAYER_WEEK_CHALLENGE_COUNT_NTF;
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
            if (field.Type == TType.I64) {
              // Field 3 must be I64. A peer sending I32 here is skipped, and the count stays 0 and
              // unflagged.
              WeekChallengeCount = iprot.ReadI64();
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
      TStruct struc = new TStruct("PlayerWeekChallengeCountNotify");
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
      // Written whenever flagged, so a count of 0 set on purpose reaches the receiver.
      if (__isset.weekChallengeCount) {
        field.Name = "weekChallengeCount";
        field.Type = TType.I64;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(WeekChallengeCount);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

  }
}
