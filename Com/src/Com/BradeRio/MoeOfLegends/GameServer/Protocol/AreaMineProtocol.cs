/*
 * Defines the wire messages and nested structs for area mine list, attack, notify, abandon, hide,
 * gold double and settle exchanges, each written and read field by field through a Thrift
 * TProtocol. Request, response and notify classes carry majorId and minorId as fields 1 and 2,
 * preset by their constructors, and responses add an errorCode at field 3 that starts as
 * INTERNAL_FAIL. AreaMineListResponse and AreaMineNotify hold lists of AreaMineInfo, which nests
 * an AreaMineDetail, which holds AreaMineFormationSlot entries wrapping a PID; Read and Write
 * recurse down that chain in the same order. Every property setter raises a flag in the class's
 * Isset struct, and Write emits only flagged fields, so a value reaches the wire only after it was
 * assigned, read or preset.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

// Area mine messages and structs, laid out as the Thrift 0.9 C# generator writes them.
// No .thrift source is in the repository, so field ids follow the convention of the classes
// already present: 1 majorId, 2 minorId, 3 errorCode (responses only), then the payload fields
// in order; plain structs number their fields from 1.
namespace Com.BradeRio.MoeOfLegends.GameServer.Protocol
{
  /// <summary>
  /// Request for the mines of one group, with GroupIdx as field 3. A new instance already has
  /// MajorId and MinorId flagged, so a caller that only sets GroupIdx still sends fields 1, 2 and
  /// 3.
  /// </summary>
  [Serializable]
  public class AreaMineListRequest : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    /// <summary>
    /// Stays 0 until assigned or read; while __isset.groupIdx is false, Write leaves field 3 out
    /// entirely instead of sending 0.
    /// </summary>
    private int _groupIdx;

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

    public int GroupIdx
    {
      get
      {
        return _groupIdx;
      }
      // Any assignment raises the flag, even of 0, so GroupIdx = 0 is written as field 3 with
      // value 0, while a request whose GroupIdx was never assigned carries no field 3 at all.
      set
      {
        __isset.groupIdx = true;
        this._groupIdx = value;
      }
    }


    /// <summary>
    /// Public value-type flags, all false by default; clearing one by hand, such as
    /// __isset.groupIdx = false, makes Write skip that field while the stored value stays in
    /// memory.
    /// </summary>
    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool majorId;
      public bool minorId;
      public bool groupIdx;
    }

    /// <summary>
    /// Presets the routing ids and flags them, so they are sent by default; a later Read overwrites
    /// them only if fields 1 and 2 are present in the stream, otherwise these presets remain.
    /// </summary>
    public AreaMineListRequest() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.AREA_MINE_LIST_REQ;
      this.__isset.minorId = true;
    }

    /// <summary>
    /// Consumes fields until the Stop marker in whatever order the stream has them; every
    /// ReadFieldBegin is paired with ReadFieldEnd, and ReadStructEnd closes the body, keeping the
    /// protocol positioned for whatever follows.
    /// </summary>
    public void Read (TProtocol iprot)
    {
      TField field;
      iprot.ReadStructBegin();
      while (true)
      {
        field = iprot.ReadFieldBegin();
        // Stop is the only way out of the loop, which is why Write always ends with
        // WriteFieldStop.
        if (field.Type == TType.Stop) { 
          break;
        }
        // Fields are matched by numeric ID only; the field names that Write puts in the TField
        // play no part here.
        switch (field.ID)
        {
          case 1:
            // An ID that matches but with the wrong wire type is skipped, so the current value and
            // its flag are left as they were; field 1 sent as a string keeps MajorId at the MOL
            // preset.
            if (field.Type == TType.I32) {
              // The int is cast to the enum without a check, so a number with no named member is
              // stored exactly as it came.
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
              // If field 3 appears twice, the second read overwrites the first; the last
              // occurrence wins.
              GroupIdx = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          // Unknown IDs are skipped whole by type, so a peer that sends extra fields can still be
          // read.
          default: 
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    /// <summary>
    /// Emits flagged fields in ascending ID order and then the Stop marker; one TField is reused,
    /// so Name, Type and ID are all reassigned before each WriteFieldBegin.
    /// </summary>
    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("AreaMineListRequest");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      // The constructor preset makes this branch run unless the flag was cleared by hand.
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
      // Taken only after GroupIdx was assigned or read, so a fresh request with no group set
      // carries just fields 1 and 2.
      if (__isset.groupIdx) {
        field.Name = "groupIdx";
        field.Type = TType.I32;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(GroupIdx);
        oprot.WriteFieldEnd();
      }
      // The Stop marker is what the reading loop waits for; every Write in this file ends with it
      // before WriteStructEnd.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

  }
}

namespace Com.BradeRio.MoeOfLegends.GameServer.Protocol
{
  /// <summary>
  /// Reply to the list request: errorCode at 3, GroupIdx at 4 and the Mines list at 5. GroupIdx is
  /// field 4 here but field 3 in AreaMineListRequest, because responses reserve 3 for errorCode, so
  /// the two classes cannot share ID numbers by name.
  /// </summary>
  [Serializable]
  public class AreaMineListResponse : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    private AreaMineListErrorCode _errorCode;
    private int _groupIdx;
    /// <summary>
    /// Null until assigned or read; the constructor never creates a list, so callers must check for
    /// null before iterating.
    /// </summary>
    private List<AreaMineInfo> _mines;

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

    public AreaMineListErrorCode ErrorCode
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

    public int GroupIdx
    {
      get
      {
        return _groupIdx;
      }
      set
      {
        __isset.groupIdx = true;
        this._groupIdx = value;
      }
    }

    public List<AreaMineInfo> Mines
    {
      get
      {
        return _mines;
      }
      // Assigning null still raises the flag, but Write also checks for null and then omits field
      // 5.
      set
      {
        __isset.mines = true;
        this._mines = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool majorId;
      public bool minorId;
      public bool errorCode;
      public bool groupIdx;
      public bool mines;
    }

    /// <summary>
    /// ErrorCode starts as INTERNAL_FAIL and flagged, so a response written without setting it
    /// reports that code, and a response read from a stream with no field 3 keeps it too.
    /// </summary>
    public AreaMineListResponse() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.AREA_MINE_LIST_RES;
      this.__isset.minorId = true;
      this._errorCode = AreaMineListErrorCode.INTERNAL_FAIL;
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
              // The read code replaces the INTERNAL_FAIL preset only when field 3 arrives with
              // type I32; any other type leaves the preset.
              ErrorCode = (AreaMineListErrorCode)iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.I32) {
              GroupIdx = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == TType.List) {
              {
                // A fresh list replaces any earlier one, so reading into a reused instance never
                // appends to old entries, and a repeated field 5 keeps only the last list read.
                Mines = new List<AreaMineInfo>();
                // The header's Count drives the loop; a count of 0 leaves Mines as an empty,
                // flagged list rather than null.
                TList _list0 = iprot.ReadListBegin();
                for( int _i1 = 0; _i1 < _list0.Count; ++_i1)
                {
                  // Each element is a new AreaMineInfo whose Read consumes exactly one struct
                  // body, including its nested Detail, before the next element starts.
                  AreaMineInfo _elem2 = new AreaMineInfo();
                  _elem2.Read(iprot);
                  Mines.Add(_elem2);
                }
                // ReadListEnd closes the list before ReadFieldEnd closes the field, keeping the
                // protocol's nesting balanced.
                iprot.ReadListEnd();
              }
            } else { 
              // A field 5 of another wire type leaves Mines as it was, which on a fresh instance
              // is null.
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
      TStruct struc = new TStruct("AreaMineListResponse");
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
      // Always taken on a fresh response because of the INTERNAL_FAIL preset, unless the flag was
      // cleared.
      if (__isset.errorCode) {
        field.Name = "errorCode";
        field.Type = TType.I32;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32((int)ErrorCode);
        oprot.WriteFieldEnd();
      }
      if (__isset.groupIdx) {
        field.Name = "groupIdx";
        field.Type = TType.I32;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(GroupIdx);
        oprot.WriteFieldEnd();
      }
      // Both checks are needed: the flag says a value was assigned, and the null check keeps an
      // assigned null list from being dereferenced.
      if (Mines != null && __isset.mines) {
        field.Name = "mines";
        field.Type = TType.List;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        {
          // The header gives element type Struct and the count up front; with three mines it
          // writes (Struct, 3) and then three struct bodies in list order.
          oprot.WriteListBegin(new TList(TType.Struct, Mines.Count));
          foreach (AreaMineInfo _iter3 in Mines)
          {
            // Each AreaMineInfo writes its own struct start, fields, Stop and end, so elements
            // delimit themselves inside the list.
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
  /// One mine entry inside list and notify messages: field 1 MineId as a PID struct, 2 Op, 3
  /// IsFighting, 4 IsFriendly, 5 Detail. It has no routing ids, so its field IDs start at 1, and in
  /// this file it is only read and written as a list element.
  /// </summary>
  [Serializable]
  public class AreaMineInfo : TBase
  {
    private PID _mineId;
    private AreaMineOperation _op;
    /// <summary>
    /// These bools read false both when the peer sent false and when it sent nothing; only the
    /// matching __isset flag tells the two apart.
    /// </summary>
    private bool _isFighting;
    private bool _isFriendly;
    private AreaMineDetail _detail;

    public PID MineId
    {
      get
      {
        return _mineId;
      }
      set
      {
        __isset.mineId = true;
        this._mineId = value;
      }
    }

    public AreaMineOperation Op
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

    public bool IsFighting
    {
      get
      {
        return _isFighting;
      }
      set
      {
        __isset.isFighting = true;
        this._isFighting = value;
      }
    }

    public bool IsFriendly
    {
      get
      {
        return _isFriendly;
      }
      set
      {
        __isset.isFriendly = true;
        this._isFriendly = value;
      }
    }

    public AreaMineDetail Detail
    {
      get
      {
        return _detail;
      }
      set
      {
        __isset.detail = true;
        this._detail = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool mineId;
      public bool op;
      public bool isFighting;
      public bool isFriendly;
      public bool detail;
    }

    /// <summary>
    /// No presets: every flag starts false, so a fresh instance writes an empty struct holding only
    /// the Stop marker.
    /// </summary>
    public AreaMineInfo() {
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
            // MineId arrives as a nested struct; a new PID is created and filled by its own Read,
            // replacing any earlier MineId object.
            if (field.Type == TType.Struct) {
              MineId = new PID();
              MineId.Read(iprot);
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.I32) {
              // Same unchecked enum cast as the routing ids: the number is kept even if
              // AreaMineOperation names no member for it.
              Op = (AreaMineOperation)iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            // Bool fields are taken only with type Bool; an I32 0 or 1 under ID 3 is skipped, not
            // converted.
            if (field.Type == TType.Bool) {
              IsFighting = iprot.ReadBool();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.Bool) {
              IsFriendly = iprot.ReadBool();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == TType.Struct) {
              // Detail is optional on the wire: if field 5 is absent, Detail stays null, so
              // callers must check it before reading owner, position or time values.
              Detail = new AreaMineDetail();
              Detail.Read(iprot);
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
      TStruct struc = new TStruct("AreaMineInfo");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      // Struct fields are guarded against null as well as the flag, so MineId = null followed by
      // Write simply leaves field 1 out.
      if (MineId != null && __isset.mineId) {
        field.Name = "mineId";
        field.Type = TType.Struct;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        MineId.Write(oprot);
        oprot.WriteFieldEnd();
      }
      // Op is a value type, so the flag alone decides; a flagged Op with numeric value 0 is still
      // written.
      if (__isset.op) {
        field.Name = "op";
        field.Type = TType.I32;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32((int)Op);
        oprot.WriteFieldEnd();
      }
      if (__isset.isFighting) {
        field.Name = "isFighting";
        field.Type = TType.Bool;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(IsFighting);
        oprot.WriteFieldEnd();
      }
      if (__isset.isFriendly) {
        field.Name = "isFriendly";
        field.Type = TType.Bool;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(IsFriendly);
        oprot.WriteFieldEnd();
      }
      // Detail writes itself as a nested struct, which in turn writes its FormationSlots list, so
      // one call here serialises the whole subtree.
      if (Detail != null && __isset.detail) {
        field.Name = "detail";
        field.Type = TType.Struct;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        Detail.Write(oprot);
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
  /// Full state of one mine, nested under AreaMineInfo.Detail: owner PID and role name, AreaId,
  /// GroupIdx and SlotIdx, the gold double flag and type, the hidden flag, two I64 time values and
  /// the formation slot list, fields 1 to 11 in that order.
  /// </summary>
  [Serializable]
  public class AreaMineDetail : TBase
  {
    private PID _ownerPlayerId;
    private string _ownerRoleName;
    private int _areaId;
    private int _groupIdx;
    private int _slotIdx;
    private bool _isGoldDouble;
    /// <summary>
    /// A raw int, not an enum, so any value read is kept without mapping or check.
    /// </summary>
    private int _goldDoubleType;
    private bool _isHidden;
    /// <summary>
    /// RemainingTime and SettledTime are plain longs sent as I64; this class applies no unit, range
    /// or relation between them.
    /// </summary>
    private long _remainingTime;
    private long _settledTime;
    private List<AreaMineFormationSlot> _formationSlots;

    public PID OwnerPlayerId
    {
      get
      {
        return _ownerPlayerId;
      }
      set
      {
        __isset.ownerPlayerId = true;
        this._ownerPlayerId = value;
      }
    }

    public string OwnerRoleName
    {
      get
      {
        return _ownerRoleName;
      }
      // Like the other reference fields, null can be assigned and is flagged; Write then omits
      // field 2 because of its null check.
      set
      {
        __isset.ownerRoleName = true;
        this._ownerRoleName = value;
      }
    }

    public int AreaId
    {
      get
      {
        return _areaId;
      }
      set
      {
        __isset.areaId = true;
        this._areaId = value;
      }
    }

    public int GroupIdx
    {
      get
      {
        return _groupIdx;
      }
      set
      {
        __isset.groupIdx = true;
        this._groupIdx = value;
      }
    }

    public int SlotIdx
    {
      get
      {
        return _slotIdx;
      }
      set
      {
        __isset.slotIdx = true;
        this._slotIdx = value;
      }
    }

    public bool IsGoldDouble
    {
      get
      {
        return _isGoldDouble;
      }
      set
      {
        __isset.isGoldDouble = true;
        this._isGoldDouble = value;
      }
    }

    public int GoldDoubleType
    {
      get
      {
        return _goldDoubleType;
      }
      set
      {
        __isset.goldDoubleType = true;
        this._goldDoubleType = value;
      }
    }

    public bool IsHidden
    {
      get
      {
        return _isHidden;
      }
      set
      {
        __isset.isHidden = true;
        this._isHidden = value;
      }
    }

    public long RemainingTime
    {
      get
      {
        return _remainingTime;
      }
      set
      {
        __isset.remainingTime = true;
        this._remainingTime = value;
      }
    }

    public long SettledTime
    {
      get
      {
        return _settledTime;
      }
      set
      {
        __isset.settledTime = true;
        this._settledTime = value;
      }
    }

    public List<AreaMineFormationSlot> FormationSlots
    {
      get
      {
        return _formationSlots;
      }
      set
      {
        __isset.formationSlots = true;
        this._formationSlots = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool ownerPlayerId;
      public bool ownerRoleName;
      public bool areaId;
      public bool groupIdx;
      public bool slotIdx;
      public bool isGoldDouble;
      public bool goldDoubleType;
      public bool isHidden;
      public bool remainingTime;
      public bool settledTime;
      public bool formationSlots;
    }

    /// <summary>
    /// Starts with no field flagged; everything here is filled in by the setters or by Read.
    /// </summary>
    public AreaMineDetail() {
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
              // OwnerPlayerId gets a new PID that its own Read fills in place from the nested
              // struct body.
              OwnerPlayerId = new PID();
              OwnerPlayerId.Read(iprot);
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.String) {
              // Field 2 is read only with type String; any other type is skipped and OwnerRoleName
              // keeps its prior value, null on a fresh instance.
              OwnerRoleName = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.I32) {
              // AreaId, GroupIdx and SlotIdx are read as plain ints with no range check; negative
              // values are kept as sent.
              AreaId = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.I32) {
              GroupIdx = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == TType.I32) {
              SlotIdx = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 6:
            if (field.Type == TType.Bool) {
              // IsGoldDouble and GoldDoubleType are read independently, so either may be present
              // without the other; nothing here ties the type to the flag.
              IsGoldDouble = iprot.ReadBool();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 7:
            if (field.Type == TType.I32) {
              GoldDoubleType = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 8:
            if (field.Type == TType.Bool) {
              IsHidden = iprot.ReadBool();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 9:
            if (field.Type == TType.I64) {
              // A time field sent with type I32 instead of I64 is skipped, leaving RemainingTime
              // at 0 with its flag false.
              RemainingTime = iprot.ReadI64();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 10:
            if (field.Type == TType.I64) {
              SettledTime = iprot.ReadI64();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 11:
            if (field.Type == TType.List) {
              {
                // As with Mines, a new list replaces any earlier one, and a list header with count
                // 0 leaves an empty, flagged list rather than null.
                FormationSlots = new List<AreaMineFormationSlot>();
                TList _list4 = iprot.ReadListBegin();
                for( int _i5 = 0; _i5 < _list4.Count; ++_i5)
                {
                  // Each slot consumes one struct body and carries only its UnitId PID.
                  AreaMineFormationSlot _elem6 = new AreaMineFormationSlot();
                  _elem6.Read(iprot);
                  FormationSlots.Add(_elem6);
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
      TStruct struc = new TStruct("AreaMineDetail");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      if (OwnerPlayerId != null && __isset.ownerPlayerId) {
        field.Name = "ownerPlayerId";
        field.Type = TType.Struct;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        OwnerPlayerId.Write(oprot);
        oprot.WriteFieldEnd();
      }
      // The string is written only when non-null and flagged, so an owner with no role name is
      // absent from the stream rather than sent as a null.
      if (OwnerRoleName != null && __isset.ownerRoleName) {
        field.Name = "ownerRoleName";
        field.Type = TType.String;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(OwnerRoleName);
        oprot.WriteFieldEnd();
      }
      if (__isset.areaId) {
        field.Name = "areaId";
        field.Type = TType.I32;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(AreaId);
        oprot.WriteFieldEnd();
      }
      if (__isset.groupIdx) {
        field.Name = "groupIdx";
        field.Type = TType.I32;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(GroupIdx);
        oprot.WriteFieldEnd();
      }
      if (__isset.slotIdx) {
        field.Name = "slotIdx";
        field.Type = TType.I32;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(SlotIdx);
        oprot.WriteFieldEnd();
      }
      if (__isset.isGoldDouble) {
        field.Name = "isGoldDouble";
        field.Type = TType.Bool;
        field.ID = 6;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(IsGoldDouble);
        oprot.WriteFieldEnd();
      }
      if (__isset.goldDoubleType) {
        field.Name = "goldDoubleType";
        field.Type = TType.I32;
        field.ID = 7;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(GoldDoubleType);
        oprot.WriteFieldEnd();
      }
      if (__isset.isHidden) {
        field.Name = "isHidden";
        field.Type = TType.Bool;
        field.ID = 8;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(IsHidden);
        oprot.WriteFieldEnd();
      }
      // Value fields like the times are written whenever flagged, including a flagged 0.
      if (__isset.remainingTime) {
        field.Name = "remainingTime";
        field.Type = TType.I64;
        field.ID = 9;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(RemainingTime);
        oprot.WriteFieldEnd();
      }
      if (__isset.settledTime) {
        field.Name = "settledTime";
        field.Type = TType.I64;
        field.ID = 10;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(SettledTime);
        oprot.WriteFieldEnd();
      }
      // Slots are written in list order, and Read rebuilds them in that same order, so slot
      // positions by index survive a round trip.
      if (FormationSlots != null && __isset.formationSlots) {
        field.Name = "formationSlots";
        field.Type = TType.List;
        field.ID = 11;
        oprot.WriteFieldBegin(field);
        {
          // The header count is taken from FormationSlots.Count at write time; the reader loops
          // exactly that many times.
          oprot.WriteListBegin(new TList(TType.Struct, FormationSlots.Count));
          foreach (AreaMineFormationSlot _iter7 in FormationSlots)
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
  /// Single-field struct wrapping the PID of the unit in one formation slot;
  /// AreaMineDetail.FormationSlots holds these in order.
  /// </summary>
  [Serializable]
  public class AreaMineFormationSlot : TBase
  {
    private PID _unitId;

    public PID UnitId
    {
      get
      {
        return _unitId;
      }
      set
      {
        __isset.unitId = true;
        this._unitId = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool unitId;
    }

    /// <summary>
    /// With nothing set, Write emits only the Stop marker, and reading such a body leaves UnitId
    /// null with its flag false.
    /// </summary>
    public AreaMineFormationSlot() {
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
              // A new PID is created for each read, so slots never share a PID object after
              // deserialisation.
              UnitId = new PID();
              UnitId.Read(iprot);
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
      TStruct struc = new TStruct("AreaMineFormationSlot");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      // A slot with UnitId set to null is written as an empty struct and read back with UnitId
      // null, so list length is kept even for empty slots.
      if (UnitId != null && __isset.unitId) {
        field.Name = "unitId";
        field.Type = TType.Struct;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        UnitId.Write(oprot);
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
  /// Asks to attack the mine at a GroupIdx and SlotIdx pair, fields 3 and 4; here the target is
  /// addressed by position rather than by PID.
  /// </summary>
  [Serializable]
  public class AreaMineAttackRequest : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    private int _groupIdx;
    private int _slotIdx;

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

    public int GroupIdx
    {
      get
      {
        return _groupIdx;
      }
      set
      {
        __isset.groupIdx = true;
        this._groupIdx = value;
      }
    }

    public int SlotIdx
    {
      get
      {
        return _slotIdx;
      }
      // SlotIdx 0 and an unset SlotIdx differ on the wire: the first writes field 4 with 0, the
      // second omits field 4.
      set
      {
        __isset.slotIdx = true;
        this._slotIdx = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool majorId;
      public bool minorId;
      public bool groupIdx;
      public bool slotIdx;
    }

    /// <summary>
    /// Presets the routing ids to MOL and AREA_MINE_ATTACK_REQ; group and slot stay unflagged until
    /// the caller assigns them.
    /// </summary>
    public AreaMineAttackRequest() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.AREA_MINE_ATTACK_REQ;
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
            // GroupIdx and SlotIdx are read independently; a request carrying only one of them
            // leaves the other at 0 with its flag false.
            if (field.Type == TType.I32) {
              GroupIdx = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.I32) {
              SlotIdx = iprot.ReadI32();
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
      TStruct struc = new TStruct("AreaMineAttackRequest");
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
      // Group and slot are each written only when flagged, so a reader must consult __isset to
      // tell slot 0 from an absent slot.
      if (__isset.groupIdx) {
        field.Name = "groupIdx";
        field.Type = TType.I32;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(GroupIdx);
        oprot.WriteFieldEnd();
      }
      if (__isset.slotIdx) {
        field.Name = "slotIdx";
        field.Type = TType.I32;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(SlotIdx);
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
  /// Carries only the attack's ErrorCode besides the routing ids; it holds no mine data.
  /// </summary>
  [Serializable]
  public class AreaMineAttackResponse : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    private AreaMineAttackErrorCode _errorCode;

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

    public AreaMineAttackErrorCode ErrorCode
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

    public AreaMineAttackResponse() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.AREA_MINE_ATTACK_RES;
      this.__isset.minorId = true;
      // As in the other responses, INTERNAL_FAIL is the preset, so an attack response is sent with
      // that code unless the caller replaces it.
      this._errorCode = AreaMineAttackErrorCode.INTERNAL_FAIL;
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
              // If the stream has no field 3 the INTERNAL_FAIL preset remains, so an absent code
              // reads the same as that failure.
              ErrorCode = (AreaMineAttackErrorCode)iprot.ReadI32();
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
      TStruct struc = new TStruct("AreaMineAttackResponse");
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
      // Written whenever flagged, and the constructor flags it, so every attack response carries
      // field 3 by default.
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
  /// Sends a list of AreaMineInfo entries at field 3, with no errorCode; it shares the entry type
  /// with AreaMineListResponse, so the same AreaMineInfo Read and Write serve both.
  /// </summary>
  [Serializable]
  public class AreaMineNotify : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    private List<AreaMineInfo> _mines;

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

    public List<AreaMineInfo> Mines
    {
      get
      {
        return _mines;
      }
      set
      {
        __isset.mines = true;
        this._mines = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool majorId;
      public bool minorId;
      public bool mines;
    }

    /// <summary>
    /// Only the routing ids are preset; Mines stays null and unflagged, so a notify written without
    /// assigning Mines carries no field 3.
    /// </summary>
    public AreaMineNotify() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.AREA_MINE_NTF;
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
                // A new list on every read, so a reused notify instance never mixes entries from
                // earlier messages.
                Mines = new List<AreaMineInfo>();
                TList _list8 = iprot.ReadListBegin();
                for( int _i9 = 0; _i9 < _list8.Count; ++_i9)
                {
                  AreaMineInfo _elem10 = new AreaMineInfo();
                  _elem10.Read(iprot);
                  Mines.Add(_elem10);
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
      TStruct struc = new TStruct("AreaMineNotify");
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
      // A null or unassigned list is omitted rather than written as an empty list; the reader then
      // sees Mines as null, not empty.
      if (Mines != null && __isset.mines) {
        field.Name = "mines";
        field.Type = TType.List;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteListBegin(new TList(TType.Struct, Mines.Count));
          foreach (AreaMineInfo _iter11 in Mines)
          {
            _iter11.Write(oprot);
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
  /// Names a mine by PID at field 3, with an IsActive bool at field 4.
  /// </summary>
  [Serializable]
  public class AreaMineAbandonRequest : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    private PID _mineId;
    private bool _isActive;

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

    public PID MineId
    {
      get
      {
        return _mineId;
      }
      set
      {
        __isset.mineId = true;
        this._mineId = value;
      }
    }

    public bool IsActive
    {
      get
      {
        return _isActive;
      }
      set
      {
        __isset.isActive = true;
        this._isActive = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool majorId;
      public bool minorId;
      public bool mineId;
      public bool isActive;
    }

    public AreaMineAbandonRequest() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.AREA_MINE_ABANDON_REQ;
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
              MineId = new PID();
              // The PID body is read in place into a new instance, replacing any earlier MineId
              // object.
              MineId.Read(iprot);
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.Bool) {
              // IsActive is taken only with type Bool; any other type leaves it false and
              // unflagged.
              IsActive = iprot.ReadBool();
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
      TStruct struc = new TStruct("AreaMineAbandonRequest");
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
      // A null MineId is left out even when flagged, so the request then carries only the routing
      // ids and, if set, IsActive.
      if (MineId != null && __isset.mineId) {
        field.Name = "mineId";
        field.Type = TType.Struct;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        MineId.Write(oprot);
        oprot.WriteFieldEnd();
      }
      // IsActive false is sent explicitly once assigned; only an unassigned IsActive is omitted.
      if (__isset.isActive) {
        field.Name = "isActive";
        field.Type = TType.Bool;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(IsActive);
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
  /// Echoes the mine and IsActive, shifted by one: MineId is field 4 and IsActive field 5 here,
  /// against 3 and 4 in the request, because errorCode takes 3.
  /// </summary>
  [Serializable]
  public class AreaMineAbandonResponse : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    private AreaMineAbandonErrorCode _errorCode;
    private PID _mineId;
    private bool _isActive;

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

    public AreaMineAbandonErrorCode ErrorCode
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

    public PID MineId
    {
      get
      {
        return _mineId;
      }
      set
      {
        __isset.mineId = true;
        this._mineId = value;
      }
    }

    public bool IsActive
    {
      get
      {
        return _isActive;
      }
      set
      {
        __isset.isActive = true;
        this._isActive = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool majorId;
      public bool minorId;
      public bool errorCode;
      public bool mineId;
      public bool isActive;
    }

    public AreaMineAbandonResponse() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.AREA_MINE_ABANDON_RES;
      this.__isset.minorId = true;
      // INTERNAL_FAIL is flagged from the start, so the echo fields are optional while the error
      // code is always present by default.
      this._errorCode = AreaMineAbandonErrorCode.INTERNAL_FAIL;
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
              ErrorCode = (AreaMineAbandonErrorCode)iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.Struct) {
              MineId = new PID();
              // Field 4 carries MineId here, so a request body read with this class would put the
              // request's MineId under the wrong ID and skip it.
              MineId.Read(iprot);
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == TType.Bool) {
              // IsActive is read from field 5; a stream where it is absent leaves it false and
              // unflagged.
              IsActive = iprot.ReadBool();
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
      TStruct struc = new TStruct("AreaMineAbandonResponse");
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
      // MineId is written after ErrorCode and only when non-null and flagged.
      if (MineId != null && __isset.mineId) {
        field.Name = "mineId";
        field.Type = TType.Struct;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        MineId.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (__isset.isActive) {
        field.Name = "isActive";
        field.Type = TType.Bool;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(IsActive);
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
  /// Names one mine by PID at field 3; no other payload.
  /// </summary>
  [Serializable]
  public class AreaMineHideRequest : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    private PID _mineId;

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

    public PID MineId
    {
      get
      {
        return _mineId;
      }
      set
      {
        __isset.mineId = true;
        this._mineId = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool majorId;
      public bool minorId;
      public bool mineId;
    }

    /// <summary>
    /// Presets the routing ids to MOL and AREA_MINE_HIDE_REQ; MineId remains null until assigned.
    /// </summary>
    public AreaMineHideRequest() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.AREA_MINE_HIDE_REQ;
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
              // A new PID is created for each field 3, so the last occurrence wins if the field
              // repeats.
              MineId = new PID();
              MineId.Read(iprot);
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
      TStruct struc = new TStruct("AreaMineHideRequest");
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
      // With MineId null the written body holds only fields 1 and 2 and the Stop marker.
      if (MineId != null && __isset.mineId) {
        field.Name = "mineId";
        field.Type = TType.Struct;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        MineId.Write(oprot);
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
  /// Reply to the hide request: errorCode at 3, the mine's PID at 4 and a SettledTime long at 5.
  /// </summary>
  [Serializable]
  public class AreaMineHideResponse : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    private AreaMineHideErrorCode _errorCode;
    private PID _mineId;
    private long _settledTime;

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

    public AreaMineHideErrorCode ErrorCode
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

    public PID MineId
    {
      get
      {
        return _mineId;
      }
      set
      {
        __isset.mineId = true;
        this._mineId = value;
      }
    }

    public long SettledTime
    {
      get
      {
        return _settledTime;
      }
      set
      {
        __isset.settledTime = true;
        this._settledTime = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool majorId;
      public bool minorId;
      public bool errorCode;
      public bool mineId;
      public bool settledTime;
    }

    public AreaMineHideResponse() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.AREA_MINE_HIDE_RES;
      this.__isset.minorId = true;
      // Preset INTERNAL_FAIL and flagged, as in every response class in this file.
      this._errorCode = AreaMineHideErrorCode.INTERNAL_FAIL;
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
              ErrorCode = (AreaMineHideErrorCode)iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.Struct) {
              MineId = new PID();
              MineId.Read(iprot);
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            // SettledTime is read only as I64; an absent field leaves it 0 with its flag false,
            // which a reader can tell from a sent 0 only by the flag.
            if (field.Type == TType.I64) {
              SettledTime = iprot.ReadI64();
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
      TStruct struc = new TStruct("AreaMineHideResponse");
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
      if (MineId != null && __isset.mineId) {
        field.Name = "mineId";
        field.Type = TType.Struct;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        MineId.Write(oprot);
        oprot.WriteFieldEnd();
      }
      // Written whenever flagged, including a SettledTime of 0.
      if (__isset.settledTime) {
        field.Name = "settledTime";
        field.Type = TType.I64;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(SettledTime);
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
  /// Targets one mine by PID at field 3, with a raw int Type at field 4 that is passed through
  /// without mapping.
  /// </summary>
  [Serializable]
  public class AreaMineGoldDoubleRequest : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    private PID _mineId;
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

    public PID MineId
    {
      get
      {
        return _mineId;
      }
      set
      {
        __isset.mineId = true;
        this._mineId = value;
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
      public bool mineId;
      public bool type;
    }

    public AreaMineGoldDoubleRequest() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      // Presets the routing ids to MOL and AREA_MINE_GOLD_DOUBLE_REQ.
      this._minorId = GameServerMinorId.AREA_MINE_GOLD_DOUBLE_REQ;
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
              MineId = new PID();
              MineId.Read(iprot);
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.I32) {
              // Type is read as an I32 and kept as sent; nothing here restricts its range.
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
      TStruct struc = new TStruct("AreaMineGoldDoubleRequest");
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
      if (MineId != null && __isset.mineId) {
        field.Name = "mineId";
        field.Type = TType.Struct;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        MineId.Write(oprot);
        oprot.WriteFieldEnd();
      }
      // Type is a value field, so Type 0 is written once assigned and omitted only while
      // unassigned.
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
  /// Reply to the gold double request: errorCode at 3, then MineId at 4, Type at 5 and SettledTime
  /// at 6, each one ID higher than the request's matching fields.
  /// </summary>
  [Serializable]
  public class AreaMineGoldDoubleResponse : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    private AreaMineGoldDoubleErrorCode _errorCode;
    private PID _mineId;
    private int _type;
    private long _settledTime;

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

    public AreaMineGoldDoubleErrorCode ErrorCode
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

    public PID MineId
    {
      get
      {
        return _mineId;
      }
      set
      {
        __isset.mineId = true;
        this._mineId = value;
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

    public long SettledTime
    {
      get
      {
        return _settledTime;
      }
      set
      {
        __isset.settledTime = true;
        this._settledTime = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool majorId;
      public bool minorId;
      public bool errorCode;
      public bool mineId;
      public bool type;
      public bool settledTime;
    }

    public AreaMineGoldDoubleResponse() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.AREA_MINE_GOLD_DOUBLE_RES;
      this.__isset.minorId = true;
      // INTERNAL_FAIL is the preset and flagged, so it is written unless replaced.
      this._errorCode = AreaMineGoldDoubleErrorCode.INTERNAL_FAIL;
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
              ErrorCode = (AreaMineGoldDoubleErrorCode)iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.Struct) {
              MineId = new PID();
              MineId.Read(iprot);
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == TType.I32) {
              // Type arrives at field 5 here, not field 4 as in the request.
              Type = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 6:
            if (field.Type == TType.I64) {
              SettledTime = iprot.ReadI64();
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
      TStruct struc = new TStruct("AreaMineGoldDoubleResponse");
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
      if (MineId != null && __isset.mineId) {
        field.Name = "mineId";
        field.Type = TType.Struct;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        MineId.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (__isset.type) {
        field.Name = "type";
        field.Type = TType.I32;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Type);
        oprot.WriteFieldEnd();
      }
      // SettledTime is the last payload field; its I64 type must match on the reading side or it
      // is skipped.
      if (__isset.settledTime) {
        field.Name = "settledTime";
        field.Type = TType.I64;
        field.ID = 6;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(SettledTime);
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
  /// Names one mine by PID at field 3; no other payload.
  /// </summary>
  [Serializable]
  public class AreaMineSettleRequest : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    private PID _mineId;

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

    public PID MineId
    {
      get
      {
        return _mineId;
      }
      set
      {
        __isset.mineId = true;
        this._mineId = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool majorId;
      public bool minorId;
      public bool mineId;
    }

    public AreaMineSettleRequest() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      // Presets the routing ids to MOL and AREA_MINE_SETTLE_REQ; MineId stays null until assigned.
      this._minorId = GameServerMinorId.AREA_MINE_SETTLE_REQ;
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
              // A new PID is created for field 3, replacing any earlier MineId object.
              MineId = new PID();
              MineId.Read(iprot);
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
      TStruct struc = new TStruct("AreaMineSettleRequest");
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
      // With MineId null or unflagged, field 3 is left out and the request carries only the
      // routing ids.
      if (MineId != null && __isset.mineId) {
        field.Name = "mineId";
        field.Type = TType.Struct;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        MineId.Write(oprot);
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
  /// Reply to the settle request: errorCode at 3, MineId at 4, SettledTime at 5 and an IsRemoved
  /// bool at 6.
  /// </summary>
  [Serializable]
  public class AreaMineSettleResponse : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    private AreaMineSettleErrorCode _errorCode;
    private PID _mineId;
    private long _settledTime;
    private bool _isRemoved;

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

    public AreaMineSettleErrorCode ErrorCode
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

    public PID MineId
    {
      get
      {
        return _mineId;
      }
      set
      {
        __isset.mineId = true;
        this._mineId = value;
      }
    }

    public long SettledTime
    {
      get
      {
        return _settledTime;
      }
      set
      {
        __isset.settledTime = true;
        this._settledTime = value;
      }
    }

    public bool IsRemoved
    {
      get
      {
        return _isRemoved;
      }
      set
      {
        __isset.isRemoved = true;
        this._isRemoved = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool majorId;
      public bool minorId;
      public bool errorCode;
      public bool mineId;
      public bool settledTime;
      public bool isRemoved;
    }

    public AreaMineSettleResponse() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.AREA_MINE_SETTLE_RES;
      this.__isset.minorId = true;
      // INTERNAL_FAIL is preset and flagged, so an unfilled settle response reports it.
      this._errorCode = AreaMineSettleErrorCode.INTERNAL_FAIL;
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
              ErrorCode = (AreaMineSettleErrorCode)iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.Struct) {
              MineId = new PID();
              MineId.Read(iprot);
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == TType.I64) {
              // SettledTime is read as I64 only; absent, it stays 0 and unflagged.
              SettledTime = iprot.ReadI64();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 6:
            if (field.Type == TType.Bool) {
              // IsRemoved reads false both when sent as false and when absent; __isset.isRemoved
              // tells the two apart.
              IsRemoved = iprot.ReadBool();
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
      TStruct struc = new TStruct("AreaMineSettleResponse");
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
      if (MineId != null && __isset.mineId) {
        field.Name = "mineId";
        field.Type = TType.Struct;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        MineId.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (__isset.settledTime) {
        field.Name = "settledTime";
        field.Type = TType.I64;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(SettledTime);
        oprot.WriteFieldEnd();
      }
      // IsRemoved false is written once assigned; only an unassigned IsRemoved is omitted.
      if (__isset.isRemoved) {
        field.Name = "isRemoved";
        field.Type = TType.Bool;
        field.ID = 6;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(IsRemoved);
        oprot.WriteFieldEnd();
      }
      // The Stop marker ends the body that the reading loop consumes; WriteStructEnd then closes
      // the struct.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

  }
}
