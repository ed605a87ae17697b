/*
 * Holds the ruin request and response messages as Thrift structs, each able to write itself to and
 * read itself from a TProtocol. Requests carry only the majorId/minorId pair that their
 * constructors preset. Responses add an errorCode preset to INTERNAL_FAIL. The get-info and mop-up
 * responses also carry nested RuinInfo, RuinStatus, RuinPetInfo and RuinLootInfo structs, and the
 * outer Read and Write call into these recursively. Every property setter raises a flag in the
 * public __isset struct, and Write emits a field only when that flag is set (and, for references,
 * the value is non-null), so the wire holds exactly what was assigned or preset. Read walks field
 * headers until Stop, dispatches on field id and wire type, and skips anything it does not
 * recognise, so fields absent from the stream keep whatever the constructor or earlier assignments
 * left.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

// Ruin messages and structs, laid out as the Thrift 0.9 C# generator writes them.
// No .thrift source is in the repository, so field ids follow the convention of the classes
// already present: 1 majorId, 2 minorId, 3 errorCode (responses only), then the payload fields
// in order; plain structs number their fields from 1.
namespace Com.BradeRio.MoeOfLegends.GameServer.Protocol
{
  /// <summary>
  /// Request with no payload: the majorId/minorId pair alone identifies it. Writing a freshly
  /// constructed instance yields just fields 1 and 2 followed by the stop marker.
  /// </summary>
  [Serializable]
  public class RuinGetInfoRequest : TBase
  {
    /// <summary>
    /// Backing field that only the MajorId setter and the constructor assign. Both of them also
    /// mark it present in __isset, so the value and its flag stay in step.
    /// </summary>
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;

    /// <summary>
    /// Assigning through the property is what makes Write emit field 1. Writing the backing field
    /// directly would change the value without touching the flag.
    /// </summary>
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


    /// <summary>
    /// Presence flags consulted by Write. Because __isset is a field and Isset is a struct, code
    /// can clear a flag in place, as in request.__isset.minorId = false. That drops the field from
    /// the output without changing the stored value.
    /// </summary>
    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool majorId;
      public bool minorId;
    }

    /// <summary>
    /// Presets both routing ids and marks them present. A request created with new and written at
    /// once therefore already carries MOL and RUIN_GET_INFO_REQ.
    /// </summary>
    public RuinGetInfoRequest() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.RUIN_GET_INFO_REQ;
      this.__isset.minorId = true;
    }

    /// <summary>
    /// Fills this instance from iprot. Fields are taken in whatever order they arrive until a Stop
    /// header. Unknown ids, and known ids with an unexpected wire type, are consumed with
    /// TProtocolUtil.Skip so the stream stays aligned on the next header.
    /// </summary>
    public void Read (TProtocol iprot)
    {
      TField field;
      iprot.ReadStructBegin();
      while (true)
      {
        field = iprot.ReadFieldBegin();
        // A Stop header carries no id or payload, so the loop must leave here before the switch
        // tries to dispatch on it.
        if (field.Type == TType.Stop) { 
          break;
        }
        switch (field.ID)
        {
          case 1:
            // The wire type is checked before reading. If a peer sent field 1 as a string, reading
            // it as I32 would misinterpret the bytes, so it is skipped instead and MajorId keeps
            // its constructor value.
            if (field.Type == TType.I32) {
              // A C# cast from int to an enum never fails. An id outside GameServerMajorId is
              // therefore stored as an undeclared enum value rather than rejected, and callers
              // comparing against named members must allow for that.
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
            // Skipping unknown ids lets a newer peer add fields without breaking this reader; the
            // extra values are discarded.
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        // Called for every non-Stop header, including skipped ones, so Begin/End calls stay paired
        // for protocols that track nesting.
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    /// <summary>
    /// Serializes only the fields whose __isset flag is set, in ascending id order. It then ends
    /// with a stop field so the reader's loop terminates.
    /// </summary>
    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("RuinGetInfoRequest");
      oprot.WriteStructBegin(struc);
      // One TField is reused for every field. Each block resets Name, Type and ID before
      // WriteFieldBegin, so nothing leaks from the previous field.
      TField field = new TField();
      if (__isset.majorId) {
        // With the binary and compact protocols only the ID and Type reach the wire. Readers here
        // switch on the ID, so changing an ID breaks compatibility while changing the Name string
        // does not.
        field.Name = "majorId";
        field.Type = TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        // The enum goes out as its underlying int, the same number Read casts back. Renumbering an
        // enum member therefore changes what peers receive.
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
      // Without this stop marker the reading side would keep treating the following bytes as field
      // headers.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

  }
}

namespace Com.BradeRio.MoeOfLegends.GameServer.Protocol
{
  /// <summary>
  /// Response with routing ids, an error code, and three optional payloads: a RuinInfo at id 4, a
  /// RuinStatus at id 5 and a list of RuinPetInfo at id 6. The payloads are written as nested
  /// structs or a list of structs.
  /// </summary>
  [Serializable]
  public class RuinGetInfoResponse : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    /// <summary>
    /// Stays INTERNAL_FAIL from the constructor unless code assigns ErrorCode or Read finds field 3
    /// with type I32.
    /// </summary>
    private RuinGetInfoErrorCode _errorCode;
    /// <summary>
    /// Null until assigned or read. Write leaves it out while it is null, even if its flag is set.
    /// </summary>
    private RuinInfo _ruinInfo;
    private RuinStatus _ruinStatus;
    /// <summary>
    /// Null until assigned or read. Read replaces any existing list with a new one.
    /// </summary>
    private List<RuinPetInfo> _ruinPetInfo;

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

    public RuinGetInfoErrorCode ErrorCode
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

    public RuinInfo RuinInfo
    {
      get
      {
        return _ruinInfo;
      }
      set
      {
        __isset.ruinInfo = true;
        this._ruinInfo = value;
      }
    }

    public RuinStatus RuinStatus
    {
      get
      {
        return _ruinStatus;
      }
      set
      {
        __isset.ruinStatus = true;
        this._ruinStatus = value;
      }
    }

    /// <summary>
    /// The setter stores the caller's list reference itself. Items added to or removed from that
    /// list afterwards show up in what Write sends.
    /// </summary>
    public List<RuinPetInfo> RuinPetInfo
    {
      get
      {
        return _ruinPetInfo;
      }
      set
      {
        __isset.ruinPetInfo = true;
        this._ruinPetInfo = value;
      }
    }


    /// <summary>
    /// The three payload flags start false, so a freshly built response writes only fields 1 to 3
    /// until payloads are assigned.
    /// </summary>
    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool majorId;
      public bool minorId;
      public bool errorCode;
      public bool ruinInfo;
      public bool ruinStatus;
      public bool ruinPetInfo;
    }

    /// <summary>
    /// Presets the error code to INTERNAL_FAIL and marks it present. A response sent without ever
    /// touching ErrorCode therefore reports that code rather than omitting field 3.
    /// </summary>
    public RuinGetInfoResponse() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.RUIN_GET_INFO_RES;
      this.__isset.minorId = true;
      this._errorCode = RuinGetInfoErrorCode.INTERNAL_FAIL;
      this.__isset.errorCode = true;
    }

    /// <summary>
    /// Nested structs and the list are created anew on each Read, replacing earlier objects. Fields
    /// missing from the stream keep their prior values; for example, reading into a new instance
    /// whose stream lacks field 3 leaves ErrorCode at INTERNAL_FAIL.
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
              ErrorCode = (RuinGetInfoErrorCode)iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.Struct) {
              // The new RuinInfo is assigned, and its flag set, before its body is read. The field
              // therefore counts as present even if the nested struct contains only a stop marker.
              RuinInfo = new RuinInfo();
              RuinInfo.Read(iprot);
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == TType.Struct) {
              // Same pattern as field 4: a new RuinStatus replaces any earlier one and reads its
              // own fields up to its own stop marker.
              RuinStatus = new RuinStatus();
              RuinStatus.Read(iprot);
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 6:
            if (field.Type == TType.List) {
              {
                // The list is replaced rather than appended to. Reading twice into the same object
                // keeps only the second list.
                RuinPetInfo = new List<RuinPetInfo>();
                // ReadListBegin supplies the element count, and exactly that many RuinPetInfo
                // bodies are read. A count of 0 yields an empty, non-null list with its flag set,
                // which Write will send back as an empty list.
                TList _list0 = iprot.ReadListBegin();
                for( int _i1 = 0; _i1 < _list0.Count; ++_i1)
                {
                  RuinPetInfo _elem2 = new RuinPetInfo();
                  _elem2.Read(iprot);
                  RuinPetInfo.Add(_elem2);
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
      TStruct struc = new TStruct("RuinGetInfoResponse");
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
      // Both checks are needed. The flag says the value was assigned; the null test keeps a null
      // assigned through the setter from reaching RuinInfo.Write.
      if (RuinInfo != null && __isset.ruinInfo) {
        field.Name = "ruinInfo";
        field.Type = TType.Struct;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        RuinInfo.Write(oprot);
        oprot.WriteFieldEnd();
      }
      // Same flag-and-null rule as field 4; a RuinStatus that was never assigned is simply absent
      // from the output.
      if (RuinStatus != null && __isset.ruinStatus) {
        field.Name = "ruinStatus";
        field.Type = TType.Struct;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        RuinStatus.Write(oprot);
        oprot.WriteFieldEnd();
      }
      // An empty but non-null list is still written, as a list header with count 0, so a reader
      // can tell an empty list from an absent one.
      if (RuinPetInfo != null && __isset.ruinPetInfo) {
        field.Name = "ruinPetInfo";
        field.Type = TType.List;
        field.ID = 6;
        oprot.WriteFieldBegin(field);
        {
          // The header records element type Struct and the list's current Count. For two pets the
          // output is a header with count 2 followed by two RuinPetInfo bodies, each closed by its
          // own stop field.
          oprot.WriteListBegin(new TList(TType.Struct, RuinPetInfo.Count));
          foreach (RuinPetInfo _iter3 in RuinPetInfo)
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
  /// Nested payload of RuinGetInfoResponse field 4: two 32-bit integers, MaxFloor at id 1 and
  /// PayChallengeCount at id 2.
  /// </summary>
  [Serializable]
  public class RuinInfo : TBase
  {
    /// <summary>
    /// Defaults to 0 with its flag false. A reader sees the same 0 whether the field was absent or
    /// sent as 0, and only __isset tells them apart.
    /// </summary>
    private int _maxFloor;
    private int _payChallengeCount;

    public int MaxFloor
    {
      get
      {
        return _maxFloor;
      }
      set
      {
        __isset.maxFloor = true;
        this._maxFloor = value;
      }
    }

    public int PayChallengeCount
    {
      get
      {
        return _payChallengeCount;
      }
      set
      {
        __isset.payChallengeCount = true;
        this._payChallengeCount = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool maxFloor;
      public bool payChallengeCount;
    }

    /// <summary>
    /// Unlike the message classes, this constructor presets nothing. A new RuinInfo writes only the
    /// stop marker until its properties are assigned.
    /// </summary>
    public RuinInfo() {
    }

    /// <summary>
    /// Uses the same skip-on-mismatch loop as the messages. It is invoked from
    /// RuinGetInfoResponse.Read right after that method has consumed this struct's field header.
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
              MaxFloor = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.I32) {
              PayChallengeCount = iprot.ReadI32();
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
      TStruct struc = new TStruct("RuinInfo");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      // Assigning MaxFloor = 0 still writes the field, because Write tests the flag, not the
      // value.
      if (__isset.maxFloor) {
        field.Name = "maxFloor";
        field.Type = TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(MaxFloor);
        oprot.WriteFieldEnd();
      }
      if (__isset.payChallengeCount) {
        field.Name = "payChallengeCount";
        field.Type = TType.I32;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(PayChallengeCount);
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
  /// Nested payload of RuinGetInfoResponse field 5: CurrentFloor as I32 at id 1, and the booleans
  /// IsMobBeKilled and IsTreasureLooted at ids 2 and 3.
  /// </summary>
  [Serializable]
  public class RuinStatus : TBase
  {
    private int _currentFloor;
    private bool _isMobBeKilled;
    private bool _isTreasureLooted;

    public int CurrentFloor
    {
      get
      {
        return _currentFloor;
      }
      set
      {
        __isset.currentFloor = true;
        this._currentFloor = value;
      }
    }

    public bool IsMobBeKilled
    {
      get
      {
        return _isMobBeKilled;
      }
      set
      {
        __isset.isMobBeKilled = true;
        this._isMobBeKilled = value;
      }
    }

    public bool IsTreasureLooted
    {
      get
      {
        return _isTreasureLooted;
      }
      set
      {
        __isset.isTreasureLooted = true;
        this._isTreasureLooted = value;
      }
    }


    /// <summary>
    /// Keeps presence apart from value for the booleans. An explicitly assigned false is sent,
    /// while an unassigned one is omitted, even though both read back as false.
    /// </summary>
    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool currentFloor;
      public bool isMobBeKilled;
      public bool isTreasureLooted;
    }

    /// <summary>
    /// Presets nothing, so every field starts absent with its default value: 0 for the floor, false
    /// for both flags.
    /// </summary>
    public RuinStatus() {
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
              CurrentFloor = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            // Fields 2 and 3 must arrive as Bool. An I32 0 or 1 in their place is skipped, leaving
            // the property and its flag untouched.
            if (field.Type == TType.Bool) {
              IsMobBeKilled = iprot.ReadBool();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.Bool) {
              IsTreasureLooted = iprot.ReadBool();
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
      TStruct struc = new TStruct("RuinStatus");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      if (__isset.currentFloor) {
        field.Name = "currentFloor";
        field.Type = TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(CurrentFloor);
        oprot.WriteFieldEnd();
      }
      // A false value is written whenever it was assigned; the flag, not the value, decides
      // inclusion.
      if (__isset.isMobBeKilled) {
        field.Name = "isMobBeKilled";
        field.Type = TType.Bool;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(IsMobBeKilled);
        oprot.WriteFieldEnd();
      }
      if (__isset.isTreasureLooted) {
        field.Name = "isTreasureLooted";
        field.Type = TType.Bool;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(IsTreasureLooted);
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
  /// Element type of RuinGetInfoResponse.RuinPetInfo: a PID struct at id 1 and a 64-bit HP at id 2.
  /// </summary>
  [Serializable]
  public class RuinPetInfo : TBase
  {
    /// <summary>
    /// A reference value. Read creates it through new PID() and its own Read, and Write serializes
    /// it through its own Write.
    /// </summary>
    private PID _id;
    /// <summary>
    /// 64-bit on the wire (I64), unlike the 32-bit counters elsewhere in these structs.
    /// </summary>
    private long _hP;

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

    public long HP
    {
      get
      {
        return _hP;
      }
      set
      {
        __isset.hP = true;
        this._hP = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool id;
      public bool hP;
    }

    /// <summary>
    /// Presets nothing. An element added to the list without Id or HP assigned serializes as an
    /// empty struct.
    /// </summary>
    public RuinPetInfo() {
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
            // A new PID is created on each read, so a PID object held elsewhere is replaced here,
            // not overwritten in place.
            if (field.Type == TType.Struct) {
              Id = new PID();
              Id.Read(iprot);
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            // HP is accepted only as I64. A value sent as I32 has a different wire type and is
            // skipped, leaving HP at 0 with its flag false.
            if (field.Type == TType.I64) {
              HP = iprot.ReadI64();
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
      TStruct struc = new TStruct("RuinPetInfo");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      // An Id assigned as null is left out, so the element is written with HP only, or empty if HP
      // was never assigned.
      if (Id != null && __isset.id) {
        field.Name = "id";
        field.Type = TType.Struct;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        Id.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (__isset.hP) {
        field.Name = "hP";
        field.Type = TType.I64;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(HP);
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
  /// Payload-free request whose constructor presets MOL and RUIN_FIGHT_REQ. It reads and writes the
  /// same two-field layout as RuinGetInfoRequest.
  /// </summary>
  [Serializable]
  public class RuinFightRequest : TBase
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
    /// Both routing ids are preset and flagged, so new RuinFightRequest() is ready to write without
    /// any assignments.
    /// </summary>
    public RuinFightRequest() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.RUIN_FIGHT_REQ;
      this.__isset.minorId = true;
    }

    /// <summary>
    /// Any payload fields a peer adds beyond ids 1 and 2 fall through to the default case and are
    /// skipped.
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
      TStruct struc = new TStruct("RuinFightRequest");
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
  /// Response carrying only routing ids and a RuinFightErrorCode at id 3. There is no payload, so
  /// field 3 is its only result.
  /// </summary>
  [Serializable]
  public class RuinFightResponse : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    /// <summary>
    /// Typed as RuinFightErrorCode, not a shared enum. The integer at id 3 is interpreted against
    /// this enum's members.
    /// </summary>
    private RuinFightErrorCode _errorCode;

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

    public RuinFightErrorCode ErrorCode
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
    /// Presets RUIN_FIGHT_RES and INTERNAL_FAIL, all flagged present. A success code has to be
    /// assigned explicitly before writing.
    /// </summary>
    public RuinFightResponse() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.RUIN_FIGHT_RES;
      this.__isset.minorId = true;
      this._errorCode = RuinFightErrorCode.INTERNAL_FAIL;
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
              // The raw int is cast to RuinFightErrorCode without range checks, so a code this
              // side does not define still arrives as a value.
              ErrorCode = (RuinFightErrorCode)iprot.ReadI32();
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
      TStruct struc = new TStruct("RuinFightResponse");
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
  /// Response with routing ids and a RuinDoubleIncomeErrorCode only. Its layout matches
  /// RuinFightResponse, with a different enum at id 3 and RUIN_DOUBLE_INCOME_RES as the preset
  /// minor id.
  /// </summary>
  [Serializable]
  public class RuinDoubleIncomeResponse : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    private RuinDoubleIncomeErrorCode _errorCode;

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

    public RuinDoubleIncomeErrorCode ErrorCode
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
    /// As in the other responses, the error code starts as INTERNAL_FAIL and is flagged present, so
    /// field 3 is always written unless its flag is cleared.
    /// </summary>
    public RuinDoubleIncomeResponse() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.RUIN_DOUBLE_INCOME_RES;
      this.__isset.minorId = true;
      this._errorCode = RuinDoubleIncomeErrorCode.INTERNAL_FAIL;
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
              // The cast targets RuinDoubleIncomeErrorCode, so the same integer means different
              // codes in different response classes.
              ErrorCode = (RuinDoubleIncomeErrorCode)iprot.ReadI32();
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
      TStruct struc = new TStruct("RuinDoubleIncomeResponse");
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
  /// Payload-free request preset with MOL and RUIN_TRANSPORT_REQ. Its Read and Write handle only
  /// ids 1 and 2.
  /// </summary>
  [Serializable]
  public class RuinTransportRequest : TBase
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
    /// Routing ids are preset and flagged here, so callers do not assign MajorId or MinorId
    /// themselves.
    /// </summary>
    public RuinTransportRequest() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.RUIN_TRANSPORT_REQ;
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
      TStruct struc = new TStruct("RuinTransportRequest");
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
  /// Response with routing ids and a RuinTransportErrorCode at id 3, and no payload.
  /// </summary>
  [Serializable]
  public class RuinTransportResponse : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    private RuinTransportErrorCode _errorCode;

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

    public RuinTransportErrorCode ErrorCode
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
    /// Presets RUIN_TRANSPORT_RES and INTERNAL_FAIL with their flags set, so an unmodified instance
    /// reports failure.
    /// </summary>
    public RuinTransportResponse() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.RUIN_TRANSPORT_RES;
      this.__isset.minorId = true;
      this._errorCode = RuinTransportErrorCode.INTERNAL_FAIL;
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
              // An errorCode sent with a type other than I32 is skipped, leaving the constructor's
              // INTERNAL_FAIL in place.
              ErrorCode = (RuinTransportErrorCode)iprot.ReadI32();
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
      TStruct struc = new TStruct("RuinTransportResponse");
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
  /// Payload-free request preset with MOL and RUIN_RESET_REQ. It follows the same two-field layout
  /// as the other requests.
  /// </summary>
  [Serializable]
  public class RuinResetRequest : TBase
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
    /// Routing ids are fixed at construction. Reading a stream that lacks field 2 keeps
    /// RUIN_RESET_REQ.
    /// </summary>
    public RuinResetRequest() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.RUIN_RESET_REQ;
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
      TStruct struc = new TStruct("RuinResetRequest");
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
  /// Response with routing ids and a RuinResetErrorCode at id 3, and no payload.
  /// </summary>
  [Serializable]
  public class RuinResetResponse : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    private RuinResetErrorCode _errorCode;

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

    public RuinResetErrorCode ErrorCode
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
    /// Presets RUIN_RESET_RES and INTERNAL_FAIL, all three flagged, so a fresh instance writes
    /// fields 1 to 3.
    /// </summary>
    public RuinResetResponse() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.RUIN_RESET_RES;
      this.__isset.minorId = true;
      this._errorCode = RuinResetErrorCode.INTERNAL_FAIL;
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
              // The raw int is cast to RuinResetErrorCode; values outside its members pass through
              // unchanged.
              ErrorCode = (RuinResetErrorCode)iprot.ReadI32();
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
      TStruct struc = new TStruct("RuinResetResponse");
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
  /// Payload-free request preset with MOL and RUIN_MOP_UP_REQ. It writes only ids 1 and 2 and skips
  /// everything else on read.
  /// </summary>
  [Serializable]
  public class RuinMopUpRequest : TBase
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
    /// Both routing ids are flagged present at construction, so Write emits them without further
    /// setup.
    /// </summary>
    public RuinMopUpRequest() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.RUIN_MOP_UP_REQ;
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
      TStruct struc = new TStruct("RuinMopUpRequest");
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
  /// Response with routing ids, a RuinMopUpErrorCode, and four optional results: Floor (I32, id 4),
  /// GetExp and GetRuinCoins (I64, ids 5 and 6), and a list of RuinLootInfo at id 7.
  /// </summary>
  [Serializable]
  public class RuinMopUpResponse : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    private RuinMopUpErrorCode _errorCode;
    /// <summary>
    /// Defaults to 0 with its flag false, so field 4 is written only once Floor is assigned.
    /// </summary>
    private int _floor;
    /// <summary>
    /// 64-bit, like GetRuinCoins. A reader must receive it as I64 or it is skipped.
    /// </summary>
    private long _getExp;
    private long _getRuinCoins;
    /// <summary>
    /// Null until assigned or read. Write needs it to be non-null as well as flagged.
    /// </summary>
    private List<RuinLootInfo> _lootInfoList;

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

    public RuinMopUpErrorCode ErrorCode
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

    public int Floor
    {
      get
      {
        return _floor;
      }
      set
      {
        __isset.floor = true;
        this._floor = value;
      }
    }

    public long GetExp
    {
      get
      {
        return _getExp;
      }
      set
      {
        __isset.getExp = true;
        this._getExp = value;
      }
    }

    public long GetRuinCoins
    {
      get
      {
        return _getRuinCoins;
      }
      set
      {
        __isset.getRuinCoins = true;
        this._getRuinCoins = value;
      }
    }

    public List<RuinLootInfo> LootInfoList
    {
      get
      {
        return _lootInfoList;
      }
      set
      {
        __isset.lootInfoList = true;
        this._lootInfoList = value;
      }
    }


    /// <summary>
    /// Only the first three flags are set by the constructor. The result fields appear on the wire
    /// only after assignment, so a failure reply built from new carries no floor, exp, coins or
    /// loot.
    /// </summary>
    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool majorId;
      public bool minorId;
      public bool errorCode;
      public bool floor;
      public bool getExp;
      public bool getRuinCoins;
      public bool lootInfoList;
    }

    /// <summary>
    /// Presets RUIN_MOP_UP_RES and INTERNAL_FAIL as present. The four result fields stay unset.
    /// </summary>
    public RuinMopUpResponse() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.RUIN_MOP_UP_RES;
      this.__isset.minorId = true;
      this._errorCode = RuinMopUpErrorCode.INTERNAL_FAIL;
      this.__isset.errorCode = true;
    }

    /// <summary>
    /// Reads the same header and error fields as the simpler responses, then the four result
    /// fields. A stream that stops after field 3 leaves the results at 0 and null.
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
              ErrorCode = (RuinMopUpErrorCode)iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.I32) {
              // Floor is taken only as I32 and GetExp and GetRuinCoins only as I64. A type
              // mismatch skips the value and leaves its flag false.
              Floor = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == TType.I64) {
              GetExp = iprot.ReadI64();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 6:
            if (field.Type == TType.I64) {
              GetRuinCoins = iprot.ReadI64();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 7:
            if (field.Type == TType.List) {
              {
                // A new list replaces any previous one, so repeated reads into one instance do not
                // merge loot entries.
                LootInfoList = new List<RuinLootInfo>();
                // The list header's count drives the loop. For a count of 3, three RuinLootInfo
                // bodies are read in order and added in that order.
                TList _list4 = iprot.ReadListBegin();
                for( int _i5 = 0; _i5 < _list4.Count; ++_i5)
                {
                  RuinLootInfo _elem6 = new RuinLootInfo();
                  _elem6.Read(iprot);
                  LootInfoList.Add(_elem6);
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
      TStruct struc = new TStruct("RuinMopUpResponse");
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
      // Result fields are tested by flag alone, since ints and longs cannot be null. An assigned 0
      // is still written.
      if (__isset.floor) {
        field.Name = "floor";
        field.Type = TType.I32;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Floor);
        oprot.WriteFieldEnd();
      }
      if (__isset.getExp) {
        field.Name = "getExp";
        field.Type = TType.I64;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(GetExp);
        oprot.WriteFieldEnd();
      }
      if (__isset.getRuinCoins) {
        field.Name = "getRuinCoins";
        field.Type = TType.I64;
        field.ID = 6;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(GetRuinCoins);
        oprot.WriteFieldEnd();
      }
      // Null and empty are handled differently. A null list is omitted, while an empty list is
      // written as a header with count 0.
      if (LootInfoList != null && __isset.lootInfoList) {
        field.Name = "lootInfoList";
        field.Type = TType.List;
        field.ID = 7;
        oprot.WriteFieldBegin(field);
        {
          // Count is read from the list at write time. The list must not change while the foreach
          // runs, or enumeration throws.
          oprot.WriteListBegin(new TList(TType.Struct, LootInfoList.Count));
          foreach (RuinLootInfo _iter7 in LootInfoList)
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
  /// Element type of RuinMopUpResponse.LootInfoList: InvCode at id 1 and InvCount at id 2, both
  /// I32.
  /// </summary>
  [Serializable]
  public class RuinLootInfo : TBase
  {
    private int _invCode;
    private int _invCount;

    public int InvCode
    {
      get
      {
        return _invCode;
      }
      set
      {
        __isset.invCode = true;
        this._invCode = value;
      }
    }

    public int InvCount
    {
      get
      {
        return _invCount;
      }
      set
      {
        __isset.invCount = true;
        this._invCount = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool invCode;
      public bool invCount;
    }

    /// <summary>
    /// Presets nothing. An element whose properties were never assigned serializes as an empty
    /// struct that reads back with both values 0 and both flags false.
    /// </summary>
    public RuinLootInfo() {
    }

    /// <summary>
    /// Called once per list element by RuinMopUpResponse.Read. It stops at this element's own stop
    /// marker, so the outer loop continues with the next element.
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
              InvCode = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.I32) {
              InvCount = iprot.ReadI32();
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
      TStruct struc = new TStruct("RuinLootInfo");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      // Each value is written only if its flag is set, so an element with only InvCode assigned
      // goes out without field 2.
      if (__isset.invCode) {
        field.Name = "invCode";
        field.Type = TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(InvCode);
        oprot.WriteFieldEnd();
      }
      if (__isset.invCount) {
        field.Name = "invCount";
        field.Type = TType.I32;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(InvCount);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

  }
}
