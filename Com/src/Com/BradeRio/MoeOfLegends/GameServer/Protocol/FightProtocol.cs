/*
 * Defines the fight and formation messages exchanged with the game server and the plain structs
 * nested in them: formation slots, friend-help entries, fight waves, fighter appearance and buff
 * data. Message constructors preset the MOL major id and their own minor id, and responses also
 * preset INTERNAL_FAIL, so a reply read without an errorCode field reports failure. Read walks
 * fields until Stop, building each nested struct and calling its Read on the same protocol; Write
 * emits, in id order, each field whose __isset flag a setter or Read has raised. Those flags are
 * the only state that setters, Read and Write share.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

// Fight and formation messages and structs, laid out as the Thrift 0.9 C# generator writes them.
// No .thrift source is in the repository, so field ids follow the convention of the classes
// already present: 1 majorId, 2 minorId, 3 errorCode (responses only), then the payload fields
// in order; plain structs number their fields from 1.
namespace Com.BradeRio.MoeOfLegends.GameServer.Protocol
{
  /// <summary>
  /// Server notice carrying the current formation as a list of FightFormationSlot entries under id
  /// 3. A notice read without that field leaves Slots null, so code that walks the slots has to
  /// allow for a missing list as well as an empty one.
  /// </summary>
  [Serializable]
  public class FightFormationNotify : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    /// <summary>
    /// Null until assigned or read; Write drops the field whenever it is null, even if its flag has
    /// been raised.
    /// </summary>
    private List<FightFormationSlot> _slots;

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
    /// Assigning raises the flag even for null; the list object itself is stored, not copied, so
    /// later edits to the caller's list show up in the next Write.
    /// </summary>
    public List<FightFormationSlot> Slots
    {
      get
      {
        return _slots;
      }
      set
      {
        __isset.slots = true;
        this._slots = value;
      }
    }


    /// <summary>
    /// Public so that callers can clear a flag and so omit a field from Write; the setters only
    /// ever raise flags, they never lower them.
    /// </summary>
    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool majorId;
      public bool minorId;
      public bool slots;
    }

    /// <summary>
    /// No slot list is created here, so Slots stays null and unflagged until a caller assigns one
    /// or Read fills it from the stream.
    /// </summary>
    public FightFormationNotify() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.FIGHT_FORMATION_NTF;
      this.__isset.minorId = true;
    }

    /// <summary>
    /// The receiver finds fields by id and wire type, never by position: ids 1 and 2 expect I32, id
    /// 3 expects a list, and anything else, including a field a newer peer adds, goes to
    /// TProtocolUtil.Skip, which consumes its whole value so the next ReadFieldBegin lands on the
    /// following field header.
    /// </summary>
    public void Read (TProtocol iprot)
    {
      TField field;
      iprot.ReadStructBegin();
      while (true)
      {
        // A Stop field marks the end of this struct; it is the sender's WriteFieldStop, and
        // without it the loop would read into whatever follows.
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
                // A fresh list replaces any earlier one, so reading into a reused instance does
                // not append to old slots; an empty wire list gives an empty list with its flag
                // set, not null.
                Slots = new List<FightFormationSlot>();
                TList _list0 = iprot.ReadListBegin();
                // The loop runs exactly the element count from the list header, reading each
                // element as a FightFormationSlot from the same protocol; the header's element
                // type is not consulted here.
                for( int _i1 = 0; _i1 < _list0.Count; ++_i1)
                {
                  FightFormationSlot _elem2 = new FightFormationSlot();
                  _elem2.Read(iprot);
                  Slots.Add(_elem2);
                }
                // ReadListEnd pairs with ReadListBegin so the protocol's nesting stays in step
                // with the sender's WriteListEnd.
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
        // ReadFieldEnd follows every field, skipped ones included, matching the WriteFieldEnd the
        // sender wrote after each value.
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    /// <summary>
    /// Field order on the wire is majorId, minorId, slots; a receiver reading by id would accept
    /// them in any order, but this writer always keeps ascending ids.
    /// </summary>
    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("FightFormationNotify");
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
      // Both tests are needed: the flag says the field was assigned, and the null check keeps a
      // null assignment from reaching Slots.Count below.
      if (Slots != null && __isset.slots) {
        field.Name = "slots";
        field.Type = TType.List;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        {
          // The header count is taken from Slots.Count before any element is written; e.g. three
          // slots give a list header of element type Struct and count 3, then the three slot
          // structs in list order.
          oprot.WriteListBegin(new TList(TType.Struct, Slots.Count));
          foreach (FightFormationSlot _iter3 in Slots)
          {
            _iter3.Write(oprot);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      // WriteFieldStop ends the field sequence that the receiver's Read loop is waiting on;
      // WriteStructEnd then closes the struct opened at the start.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

  }
}

namespace Com.BradeRio.MoeOfLegends.GameServer.Protocol
{
  /// <summary>
  /// One position in a formation: its index, the unit placed there as a PID, and whether that unit
  /// leads. It has no routing ids and is written inside the slot lists of FightFormationNotify and
  /// FightFormationNotify2.
  /// </summary>
  [Serializable]
  public class FightFormationSlot : TBase
  {
    private int _slotIndex;
    private PID _unitId;
    private bool _isLeader;

    /// <summary>
    /// SlotIndex 0 is a value like any other here; whether it is sent depends on the flag, not on
    /// the number.
    /// </summary>
    public int SlotIndex
    {
      get
      {
        return _slotIndex;
      }
      set
      {
        __isset.slotIndex = true;
        this._slotIndex = value;
      }
    }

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

    public bool IsLeader
    {
      get
      {
        return _isLeader;
      }
      set
      {
        __isset.isLeader = true;
        this._isLeader = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool slotIndex;
      public bool unitId;
      public bool isLeader;
    }

    /// <summary>
    /// All three flags start false, so a slot written before any property is set is an empty struct
    /// holding only the Stop marker.
    /// </summary>
    public FightFormationSlot() {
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
              SlotIndex = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            // The wire type must be Struct before a PID is built; a peer sending id 2 as a scalar
            // has that value skipped, so its bytes are not parsed as PID fields.
            if (field.Type == TType.Struct) {
              UnitId = new PID();
              UnitId.Read(iprot);
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.Bool) {
              IsLeader = iprot.ReadBool();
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
      TStruct struc = new TStruct("FightFormationSlot");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      // A SlotIndex that was never assigned is left out entirely, which the receiver sees as an
      // unflagged 0 on a fresh object.
      if (__isset.slotIndex) {
        field.Name = "slotIndex";
        field.Type = TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(SlotIndex);
        oprot.WriteFieldEnd();
      }
      // UnitId can be flagged yet null when null was assigned; in that case field 2 is not
      // written.
      if (UnitId != null && __isset.unitId) {
        field.Name = "unitId";
        field.Type = TType.Struct;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        UnitId.Write(oprot);
        oprot.WriteFieldEnd();
      }
      // IsLeader false is written once assigned, so a receiver can tell an explicit false from a
      // missing value through its own flag.
      if (__isset.isLeader) {
        field.Name = "isLeader";
        field.Type = TType.Bool;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(IsLeader);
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
  /// Server reply to a formation change that carries only an error code at id 3 of type
  /// FightChangeFormationErrorCode.
  /// </summary>
  [Serializable]
  public class FightChangeFormationResponse : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    /// <summary>
    /// Starts as INTERNAL_FAIL from the constructor; only an I32 field with id 3 replaces it during
    /// Read.
    /// </summary>
    private FightChangeFormationErrorCode _errorCode;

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

    public FightChangeFormationErrorCode ErrorCode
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
    /// Presetting the error code with its flag raised means Write sends INTERNAL_FAIL when the
    /// server never assigns a code, and Read leaves INTERNAL_FAIL in place when a reply omits field
    /// 3.
    /// </summary>
    public FightChangeFormationResponse() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.FIGHT_CHANGE_FORMATION_RES;
      this.__isset.minorId = true;
      this._errorCode = FightChangeFormationErrorCode.INTERNAL_FAIL;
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
              // Any int is cast without a range check, so a code the enum does not name appears as
              // an unnamed enum value rather than causing an error.
              ErrorCode = (FightChangeFormationErrorCode)iprot.ReadI32();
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
      TStruct struc = new TStruct("FightChangeFormationResponse");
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
      // Since the constructor raises this flag, a reply built here always carries an error code
      // unless a caller clears __isset.errorCode by hand.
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
  /// Request with no payload, identified only by its MOL major id and FIGHT_GET_FRIEND_HELP_REQ
  /// minor id; FightGetFriendHelpResponse carries the matching FIGHT_GET_FRIEND_HELP_RES minor id.
  /// </summary>
  [Serializable]
  public class FightGetFriendHelpRequest : TBase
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
    /// Both routing ids are preset and flagged, so new FightGetFriendHelpRequest() is ready to
    /// Write with nothing more set.
    /// </summary>
    public FightGetFriendHelpRequest() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.FIGHT_GET_FRIEND_HELP_REQ;
      this.__isset.minorId = true;
    }

    /// <summary>
    /// Only ids 1 and 2 are recognised; any other field a peer sends is skipped, so extra fields do
    /// not make the read fail.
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
    /// A freshly built request writes exactly two I32 fields, ids 1 and 2, followed by Stop.
    /// </summary>
    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("FightGetFriendHelpRequest");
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
  /// Reply holding an error code and a list of FightFriendHelpInfo entries under id 4. Friends is
  /// null, not empty, when field 4 is absent, which is the normal shape of a failure reply built
  /// from the constructor alone.
  /// </summary>
  [Serializable]
  public class FightGetFriendHelpResponse : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    private FightGetFriendHelpErrorCode _errorCode;
    /// <summary>
    /// Each element is a full FightFriendHelpInfo struct; the list owns no other data and is
    /// replaced wholesale on each Read that meets id 4.
    /// </summary>
    private List<FightFriendHelpInfo> _friends;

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

    public FightGetFriendHelpErrorCode ErrorCode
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

    public List<FightFriendHelpInfo> Friends
    {
      get
      {
        return _friends;
      }
      set
      {
        __isset.friends = true;
        this._friends = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool majorId;
      public bool minorId;
      public bool errorCode;
      public bool friends;
    }

    /// <summary>
    /// Friends is not preset, so an error reply can be written with ids 1 to 3 only and still read
    /// back cleanly on the other side.
    /// </summary>
    public FightGetFriendHelpResponse() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.FIGHT_GET_FRIEND_HELP_RES;
      this.__isset.minorId = true;
      this._errorCode = FightGetFriendHelpErrorCode.INTERNAL_FAIL;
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
              ErrorCode = (FightGetFriendHelpErrorCode)iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.List) {
              {
                // Replaces Friends with a new list built from the wire; e.g. a header count of 2
                // reads two FightFriendHelpInfo structs in order, each consuming its own fields up
                // to its own Stop marker before the next begins.
                Friends = new List<FightFriendHelpInfo>();
                TList _list4 = iprot.ReadListBegin();
                for( int _i5 = 0; _i5 < _list4.Count; ++_i5)
                {
                  FightFriendHelpInfo _elem6 = new FightFriendHelpInfo();
                  _elem6.Read(iprot);
                  Friends.Add(_elem6);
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
      TStruct struc = new TStruct("FightGetFriendHelpResponse");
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
      // The list is written only when flagged and non-null; an empty but flagged list is still
      // written, as a header with count 0 and no elements.
      if (Friends != null && __isset.friends) {
        field.Name = "friends";
        field.Type = TType.List;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        {
          // Elements are written in list order with their own Write, so the receiver rebuilds
          // Friends in the same order the server listed them.
          oprot.WriteListBegin(new TList(TType.Struct, Friends.Count));
          foreach (FightFriendHelpInfo _iter7 in Friends)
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
  /// One candidate helper: two PID references, a pet id, a role name and an IsReal flag. All five
  /// fields are optional; any absent from the stream keep their prior values and stay unflagged.
  /// </summary>
  [Serializable]
  public class FightFriendHelpInfo : TBase
  {
    private PID _friendId;
    private PID _unitId;
    private int _petId;
    private string _roleName;
    private bool _isReal;

    public PID FriendId
    {
      get
      {
        return _friendId;
      }
      set
      {
        __isset.friendId = true;
        this._friendId = value;
      }
    }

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

    public int PetId
    {
      get
      {
        return _petId;
      }
      set
      {
        __isset.petId = true;
        this._petId = value;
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

    public bool IsReal
    {
      get
      {
        return _isReal;
      }
      set
      {
        __isset.isReal = true;
        this._isReal = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool friendId;
      public bool unitId;
      public bool petId;
      public bool roleName;
      public bool isReal;
    }

    /// <summary>
    /// Nothing is preset; both PID fields and RoleName start null, and PetId and IsReal start at 0
    /// and false with their flags down.
    /// </summary>
    public FightFriendHelpInfo() {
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
              // Each PID field gets its own new instance, so FriendId and UnitId never share one
              // object after Read.
              FriendId = new PID();
              FriendId.Read(iprot);
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.Struct) {
              UnitId = new PID();
              UnitId.Read(iprot);
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.I32) {
              PetId = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.String) {
              // An empty role name read here is flagged and stored as an empty string, which
              // differs from an absent one, left null and unflagged.
              RoleName = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == TType.Bool) {
              IsReal = iprot.ReadBool();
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
      TStruct struc = new TStruct("FightFriendHelpInfo");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      // The PID is written through its own Write inside this field, so its fields nest under id 1
      // rather than appearing at this struct's level.
      if (FriendId != null && __isset.friendId) {
        field.Name = "friendId";
        field.Type = TType.Struct;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        FriendId.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (UnitId != null && __isset.unitId) {
        field.Name = "unitId";
        field.Type = TType.Struct;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        UnitId.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (__isset.petId) {
        field.Name = "petId";
        field.Type = TType.I32;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(PetId);
        oprot.WriteFieldEnd();
      }
      // WriteString is reached only with a non-null RoleName; a flagged but null name produces no
      // field 4.
      if (RoleName != null && __isset.roleName) {
        field.Name = "roleName";
        field.Type = TType.String;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(RoleName);
        oprot.WriteFieldEnd();
      }
      // IsReal false is sent once assigned, since presence follows the flag and not the value.
      if (__isset.isReal) {
        field.Name = "isReal";
        field.Type = TType.Bool;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(IsReal);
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
  /// Request whose payload is a slot index at id 3 and a formation type at id 4, both plain ints
  /// that stay unflagged until set.
  /// </summary>
  [Serializable]
  public class FightFormationSetLeaderRequest : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    private int _slotIndex;
    private int _formationType;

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

    public int SlotIndex
    {
      get
      {
        return _slotIndex;
      }
      set
      {
        __isset.slotIndex = true;
        this._slotIndex = value;
      }
    }

    public int FormationType
    {
      get
      {
        return _formationType;
      }
      set
      {
        __isset.formationType = true;
        this._formationType = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool majorId;
      public bool minorId;
      public bool slotIndex;
      public bool formationType;
    }

    /// <summary>
    /// SlotIndex and FormationType are not preset, so leaving one unset omits it from the wire
    /// rather than sending 0.
    /// </summary>
    public FightFormationSetLeaderRequest() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.FIGHT_FORMATION_SET_LEADER_REQ;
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
              SlotIndex = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.I32) {
              FormationType = iprot.ReadI32();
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
      TStruct struc = new TStruct("FightFormationSetLeaderRequest");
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
      // Payload ids run slotIndex 3 then formationType 4, the reverse of
      // FightChangeFormationRequest2, where formationType is 3 and slotIndex 4; each class reads
      // only its own layout.
      if (__isset.slotIndex) {
        field.Name = "slotIndex";
        field.Type = TType.I32;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(SlotIndex);
        oprot.WriteFieldEnd();
      }
      // FormationType is sent as a raw int with no check against any set of known values.
      if (__isset.formationType) {
        field.Name = "formationType";
        field.Type = TType.I32;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(FormationType);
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
  /// Reply to FightFormationSetLeaderRequest, shaped like the other responses: routing ids plus an
  /// error code that starts at FightFormationSetLeaderErrorCode.INTERNAL_FAIL.
  /// </summary>
  [Serializable]
  public class FightFormationSetLeaderResponse : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    private FightFormationSetLeaderErrorCode _errorCode;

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

    public FightFormationSetLeaderErrorCode ErrorCode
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
    /// As in the other responses, the preset error code is flagged, so Write reports INTERNAL_FAIL
    /// unless the server sets a different code first.
    /// </summary>
    public FightFormationSetLeaderResponse() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.FIGHT_FORMATION_SET_LEADER_RES;
      this.__isset.minorId = true;
      this._errorCode = FightFormationSetLeaderErrorCode.INTERNAL_FAIL;
      this.__isset.errorCode = true;
    }

    /// <summary>
    /// Read on a fresh instance that meets only fields 1 and 2 returns with ErrorCode still
    /// INTERNAL_FAIL and its flag still raised from the constructor.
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
              ErrorCode = (FightFormationSetLeaderErrorCode)iprot.ReadI32();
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
      TStruct struc = new TStruct("FightFormationSetLeaderResponse");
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
      // The enum is written as its underlying int, the same I32 the receiver casts back in Read.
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
  /// Server notice that opens a fight; its single payload is a FightInfo2 struct at id 3, so the
  /// whole fight layout arrives in one nested read.
  /// </summary>
  [Serializable]
  public class FightBeginNotify2 : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    private FightInfo2 _info;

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
    /// Stores the given FightInfo2 object itself; changes made to it after assignment appear in the
    /// next Write.
    /// </summary>
    public FightInfo2 Info
    {
      get
      {
        return _info;
      }
      set
      {
        __isset.info = true;
        this._info = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool majorId;
      public bool minorId;
      public bool info;
    }

    /// <summary>
    /// Info is not preset, so a notice built without assigning it carries only the two routing ids.
    /// </summary>
    public FightBeginNotify2() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.FIGHT_BEGIN_NTF2;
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
              // Read descends here: FightInfo2 reads its reason, party code and two wave lists,
              // each wave reads its fighters, and all of that completes before control returns to
              // this loop for the next field.
              Info = new FightInfo2();
              Info.Read(iprot);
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
      TStruct struc = new TStruct("FightBeginNotify2");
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
      // A null Info omits field 3, so a receiver can meet a begin notice whose Info is still null.
      if (Info != null && __isset.info) {
        field.Name = "info";
        field.Type = TType.Struct;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        Info.Write(oprot);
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
  /// Describes one fight: a reason, a mob party code, and the waves on each side as two lists of
  /// FightWave2. RedWaves and BlueWaves are independent; nothing here requires them to be the same
  /// length or both present.
  /// </summary>
  [Serializable]
  public class FightInfo2 : TBase
  {
    private FightReason2 _fightReason;
    private int _mobPartyCode;
    private List<FightWave2> _redWaves;
    private List<FightWave2> _blueWaves;

    public FightReason2 FightReason
    {
      get
      {
        return _fightReason;
      }
      set
      {
        __isset.fightReason = true;
        this._fightReason = value;
      }
    }

    public int MobPartyCode
    {
      get
      {
        return _mobPartyCode;
      }
      set
      {
        __isset.mobPartyCode = true;
        this._mobPartyCode = value;
      }
    }

    public List<FightWave2> RedWaves
    {
      get
      {
        return _redWaves;
      }
      set
      {
        __isset.redWaves = true;
        this._redWaves = value;
      }
    }

    public List<FightWave2> BlueWaves
    {
      get
      {
        return _blueWaves;
      }
      set
      {
        __isset.blueWaves = true;
        this._blueWaves = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool fightReason;
      public bool mobPartyCode;
      public bool redWaves;
      public bool blueWaves;
    }

    /// <summary>
    /// All four fields start unflagged; a FightInfo2 written straight after construction is an
    /// empty struct.
    /// </summary>
    public FightInfo2() {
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
              // FightReason2 is cast from the raw int with no range check, so an unnamed value
              // passes through unchanged.
              FightReason = (FightReason2)iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.I32) {
              // MobPartyCode is an int taken as sent, with no lookup or validation here.
              MobPartyCode = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.List) {
              {
                // Each side's list is rebuilt from scratch on read; e.g. a header count of 3 gives
                // three FightWave2 entries in wire order, which is the order the waves then have
                // in RedWaves.
                RedWaves = new List<FightWave2>();
                TList _list8 = iprot.ReadListBegin();
                for( int _i9 = 0; _i9 < _list8.Count; ++_i9)
                {
                  FightWave2 _elem10 = new FightWave2();
                  _elem10.Read(iprot);
                  RedWaves.Add(_elem10);
                }
                iprot.ReadListEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.List) {
              {
                // Blue waves follow the same pattern under id 4; if a peer sends id 4 but not id
                // 3, RedWaves stays null while BlueWaves is filled.
                BlueWaves = new List<FightWave2>();
                TList _list11 = iprot.ReadListBegin();
                for( int _i12 = 0; _i12 < _list11.Count; ++_i12)
                {
                  FightWave2 _elem13 = new FightWave2();
                  _elem13.Read(iprot);
                  BlueWaves.Add(_elem13);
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
      TStruct struc = new TStruct("FightInfo2");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      if (__isset.fightReason) {
        field.Name = "fightReason";
        field.Type = TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32((int)FightReason);
        oprot.WriteFieldEnd();
      }
      if (__isset.mobPartyCode) {
        field.Name = "mobPartyCode";
        field.Type = TType.I32;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(MobPartyCode);
        oprot.WriteFieldEnd();
      }
      // Each side is written only when flagged and non-null, so a fight may be sent with one side
      // missing altogether.
      if (RedWaves != null && __isset.redWaves) {
        field.Name = "redWaves";
        field.Type = TType.List;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        {
          // The red header count is RedWaves.Count at this moment; each wave then writes its own
          // nested fighter list before the next wave starts.
          oprot.WriteListBegin(new TList(TType.Struct, RedWaves.Count));
          foreach (FightWave2 _iter14 in RedWaves)
          {
            _iter14.Write(oprot);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (BlueWaves != null && __isset.blueWaves) {
        field.Name = "blueWaves";
        field.Type = TType.List;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteListBegin(new TList(TType.Struct, BlueWaves.Count));
          foreach (FightWave2 _iter15 in BlueWaves)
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
  /// A wave is just a list of Fighter2 structs under id 1; it has no index of its own, so its
  /// position in RedWaves or BlueWaves is its only ordering.
  /// </summary>
  [Serializable]
  public class FightWave2 : TBase
  {
    private List<Fighter2> _fighters;

    public List<Fighter2> Fighters
    {
      get
      {
        return _fighters;
      }
      set
      {
        __isset.fighters = true;
        this._fighters = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool fighters;
    }

    /// <summary>
    /// Fighters starts null and unflagged, so an unpopulated wave carries no fields at all.
    /// </summary>
    public FightWave2() {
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
            if (field.Type == TType.List) {
              {
                // Fighter2 elements are read through their own Read, in the order and number given
                // by the list header.
                Fighters = new List<Fighter2>();
                TList _list16 = iprot.ReadListBegin();
                for( int _i17 = 0; _i17 < _list16.Count; ++_i17)
                {
                  Fighter2 _elem18 = new Fighter2();
                  _elem18.Read(iprot);
                  Fighters.Add(_elem18);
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
      TStruct struc = new TStruct("FightWave2");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      // An unflagged or null Fighters list writes a wave with no fields, which reads back with
      // Fighters null rather than empty.
      if (Fighters != null && __isset.fighters) {
        field.Name = "fighters";
        field.Type = TType.List;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteListBegin(new TList(TType.Struct, Fighters.Count));
          foreach (Fighter2 _iter19 in Fighters)
          {
            _iter19.Write(oprot);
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
  /// Slot list tagged with a formation type. It reuses FightFormationSlot, so slot data has the
  /// same layout as in FightFormationNotify, but here the list sits at id 4 after formationType at
  /// id 3.
  /// </summary>
  [Serializable]
  public class FightFormationNotify2 : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    private int _formationType;
    private List<FightFormationSlot> _slots;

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

    public int FormationType
    {
      get
      {
        return _formationType;
      }
      set
      {
        __isset.formationType = true;
        this._formationType = value;
      }
    }

    public List<FightFormationSlot> Slots
    {
      get
      {
        return _slots;
      }
      set
      {
        __isset.slots = true;
        this._slots = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool majorId;
      public bool minorId;
      public bool formationType;
      public bool slots;
    }

    /// <summary>
    /// FormationType and Slots start unflagged; a notice sent before either is set carries only the
    /// routing ids.
    /// </summary>
    public FightFormationNotify2() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.FIGHT_FORMATION_NTF2;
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
              // The formation type is a plain int; no check ties it to a fixed set of values.
              FormationType = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.List) {
              {
                // A new list replaces the old one on every read of id 4, so a reused notice never
                // mixes slots from two messages.
                Slots = new List<FightFormationSlot>();
                TList _list20 = iprot.ReadListBegin();
                for( int _i21 = 0; _i21 < _list20.Count; ++_i21)
                {
                  FightFormationSlot _elem22 = new FightFormationSlot();
                  _elem22.Read(iprot);
                  Slots.Add(_elem22);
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
      TStruct struc = new TStruct("FightFormationNotify2");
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
      if (__isset.formationType) {
        field.Name = "formationType";
        field.Type = TType.I32;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(FormationType);
        oprot.WriteFieldEnd();
      }
      // The header count and the number of elements written both come from Slots, so they agree as
      // long as nothing edits Slots while Write runs.
      if (Slots != null && __isset.slots) {
        field.Name = "slots";
        field.Type = TType.List;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteListBegin(new TList(TType.Struct, Slots.Count));
          foreach (FightFormationSlot _iter23 in Slots)
          {
            _iter23.Write(oprot);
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
  /// Request naming a formation type, a slot index and the unit for that slot. Payload ids run
  /// formationType 3, slotIndex 4, unitId 5.
  /// </summary>
  [Serializable]
  public class FightChangeFormationRequest2 : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    private int _formationType;
    private int _slotIndex;
    private PID _unitId;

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

    public int FormationType
    {
      get
      {
        return _formationType;
      }
      set
      {
        __isset.formationType = true;
        this._formationType = value;
      }
    }

    public int SlotIndex
    {
      get
      {
        return _slotIndex;
      }
      set
      {
        __isset.slotIndex = true;
        this._slotIndex = value;
      }
    }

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
      public bool majorId;
      public bool minorId;
      public bool formationType;
      public bool slotIndex;
      public bool unitId;
    }

    /// <summary>
    /// Only the routing ids are preset; leaving UnitId unset or null sends no id 5.
    /// </summary>
    public FightChangeFormationRequest2() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.FIGHT_CHANGE_FORMATION_REQ2;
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
              FormationType = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.I32) {
              SlotIndex = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == TType.Struct) {
              // A new PID is built for every id 5 read, so a reused request object does not keep
              // the previous unit's fields.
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
      TStruct struc = new TStruct("FightChangeFormationRequest2");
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
      // A FormationType of 0 is sent once assigned; presence follows the flag, as everywhere in
      // these classes.
      if (__isset.formationType) {
        field.Name = "formationType";
        field.Type = TType.I32;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(FormationType);
        oprot.WriteFieldEnd();
      }
      if (__isset.slotIndex) {
        field.Name = "slotIndex";
        field.Type = TType.I32;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(SlotIndex);
        oprot.WriteFieldEnd();
      }
      // Both the flag and a non-null UnitId are required; a flagged null unit is left out instead
      // of being written as an empty struct.
      if (UnitId != null && __isset.unitId) {
        field.Name = "unitId";
        field.Type = TType.Struct;
        field.ID = 5;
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
  /// Reply to a formation change carrying a FightChangeFormationErrorCode2, an enum separate from
  /// the one in FightChangeFormationResponse, though both sit at id 3 and start at INTERNAL_FAIL.
  /// </summary>
  [Serializable]
  public class FightChangeFormationResponse2 : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    private FightChangeFormationErrorCode2 _errorCode;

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

    public FightChangeFormationErrorCode2 ErrorCode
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
    /// The preset INTERNAL_FAIL is flagged, so a reply that reaches Write without a code set
    /// reports failure rather than omitting id 3.
    /// </summary>
    public FightChangeFormationResponse2() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.FIGHT_CHANGE_FORMATION_RES2;
      this.__isset.minorId = true;
      this._errorCode = FightChangeFormationErrorCode2.INTERNAL_FAIL;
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
              // The raw int is cast to FightChangeFormationErrorCode2, so a given number takes its
              // meaning from this enum, not from FightChangeFormationErrorCode.
              ErrorCode = (FightChangeFormationErrorCode2)iprot.ReadI32();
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
      TStruct struc = new TStruct("FightChangeFormationResponse2");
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
  /// Stat snapshot of one fighter: hero code, class, level, HP and MP with their maxima, and a
  /// leader flag. HP and MaxHP travel as I64 while MP and MaxMP travel as I32, so the two pairs use
  /// different wire types.
  /// </summary>
  [Serializable]
  public class FighterAppearance2 : TBase
  {
    private int _heroCode;
    private int _clazz;
    private int _level;
    /// <summary>
    /// _hP and _maxHP are long; nothing in this class keeps HP within 0 to MaxHP.
    /// </summary>
    private long _hP;
    private long _maxHP;
    private int _mP;
    private int _maxMP;
    private bool _isLeader;

    public int HeroCode
    {
      get
      {
        return _heroCode;
      }
      set
      {
        __isset.heroCode = true;
        this._heroCode = value;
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

    public int MP
    {
      get
      {
        return _mP;
      }
      set
      {
        __isset.mP = true;
        this._mP = value;
      }
    }

    public int MaxMP
    {
      get
      {
        return _maxMP;
      }
      set
      {
        __isset.maxMP = true;
        this._maxMP = value;
      }
    }

    public bool IsLeader
    {
      get
      {
        return _isLeader;
      }
      set
      {
        __isset.isLeader = true;
        this._isLeader = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool heroCode;
      public bool clazz;
      public bool level;
      public bool hP;
      public bool maxHP;
      public bool mP;
      public bool maxMP;
      public bool isLeader;
    }

    /// <summary>
    /// All eight flags start false; each stat must be set before Write will include it.
    /// </summary>
    public FighterAppearance2() {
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
              HeroCode = iprot.ReadI32();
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
            if (field.Type == TType.I32) {
              Level = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            // Type check example: if a peer sends id 4 as I32 rather than I64, the value is
            // skipped and HP keeps its previous value and flag, 0 and false on a fresh object.
            if (field.Type == TType.I64) {
              HP = iprot.ReadI64();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == TType.I64) {
              MaxHP = iprot.ReadI64();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 6:
            if (field.Type == TType.I32) {
              MP = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 7:
            if (field.Type == TType.I32) {
              MaxMP = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 8:
            if (field.Type == TType.Bool) {
              IsLeader = iprot.ReadBool();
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
      TStruct struc = new TStruct("FighterAppearance2");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      if (__isset.heroCode) {
        field.Name = "heroCode";
        field.Type = TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(HeroCode);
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
      if (__isset.level) {
        field.Name = "level";
        field.Type = TType.I32;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Level);
        oprot.WriteFieldEnd();
      }
      // The wire names hP and mP follow the private field names; the receiver matches by id and
      // type, so id 4 with I64 is what has to stay fixed.
      if (__isset.hP) {
        field.Name = "hP";
        field.Type = TType.I64;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(HP);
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
      if (__isset.mP) {
        field.Name = "mP";
        field.Type = TType.I32;
        field.ID = 6;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(MP);
        oprot.WriteFieldEnd();
      }
      if (__isset.maxMP) {
        field.Name = "maxMP";
        field.Type = TType.I32;
        field.ID = 7;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(MaxMP);
        oprot.WriteFieldEnd();
      }
      // IsLeader sits last at id 8; false is written once assigned, like every other flagged bool
      // here.
      if (__isset.isLeader) {
        field.Name = "isLeader";
        field.Type = TType.Bool;
        field.ID = 8;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(IsLeader);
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
  /// One buff on a fighter: its code, a stack count and the turns left, all I32 and all optional.
  /// </summary>
  [Serializable]
  public class FighterBuff2 : TBase
  {
    private int _buffCode;
    private int _count;
    private int _remainTurns;

    public int BuffCode
    {
      get
      {
        return _buffCode;
      }
      set
      {
        __isset.buffCode = true;
        this._buffCode = value;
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

    public int RemainTurns
    {
      get
      {
        return _remainTurns;
      }
      set
      {
        __isset.remainTurns = true;
        this._remainTurns = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool buffCode;
      public bool count;
      public bool remainTurns;
    }

    /// <summary>
    /// No defaults: an unset Count or RemainTurns is omitted from the wire rather than sent as 0.
    /// </summary>
    public FighterBuff2() {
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
              BuffCode = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.I32) {
              Count = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.I32) {
              // Values are stored as sent; a negative count or turn number is not rejected here.
              RemainTurns = iprot.ReadI32();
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
      TStruct struc = new TStruct("FighterBuff2");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      if (__isset.buffCode) {
        field.Name = "buffCode";
        field.Type = TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(BuffCode);
        oprot.WriteFieldEnd();
      }
      if (__isset.count) {
        field.Name = "count";
        field.Type = TType.I32;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Count);
        oprot.WriteFieldEnd();
      }
      if (__isset.remainTurns) {
        field.Name = "remainTurns";
        field.Type = TType.I32;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(RemainTurns);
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
  /// Struct with no fields: Write emits only the struct bracket and Stop, and Read consumes and
  /// discards every field a peer sends.
  /// </summary>
  [Serializable]
  public class FightBuff : TBase
  {


    public Isset __isset;
    [Serializable]
    public struct Isset {
    }

    public FightBuff() {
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
          // With no known ids, every field lands in this default and is skipped, which keeps the
          // reader aligned whatever the content.
          default: 
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("FightBuff");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      // Stop is written straight after the struct begins, so the receiver's loop ends on its first
      // ReadFieldBegin.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

  }
}

namespace Com.BradeRio.MoeOfLegends.GameServer.Protocol
{
  /// <summary>
  /// Name and body resource id for a mob; both are optional, and Name stays null when field 1 is
  /// absent.
  /// </summary>
  [Serializable]
  public class MobAppearance : TBase
  {
    private string _name;
    private int _bodyResId;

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


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool name;
      public bool bodyResId;
    }

    /// <summary>
    /// Name starts null and BodyResId at 0, both unflagged, so an untouched MobAppearance writes as
    /// an empty struct.
    /// </summary>
    public MobAppearance() {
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
            // An empty name read here is flagged and kept as an empty string, unlike an absent
            // one, which stays null.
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
          default: 
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("MobAppearance");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      // A null Name is left out; a non-null empty one is written as an empty string at id 1.
      if (Name != null && __isset.name) {
        field.Name = "name";
        field.Type = TType.String;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Name);
        oprot.WriteFieldEnd();
      }
      // BodyResId is written whenever flagged, including a value of 0.
      if (__isset.bodyResId) {
        field.Name = "bodyResId";
        field.Type = TType.I32;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(BodyResId);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

  }
}
