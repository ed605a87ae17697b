/*
 * Holds the challenge messages: an exploit notify carrying ChallengeExploitInfo records, a team
 * request and response whose request carries FirendHelpFormationSlot entries, a mop-up pair, and
 * two star-reward pairs. Each message constructor presets majorId to MOL and minorId to its own
 * value, and responses also preset errorCode to INTERNAL_FAIL. The two plain structs preset
 * nothing and are read and written inside the messages through their own Read and Write. All
 * classes share one scheme: setters raise __isset flags, Write emits flagged fields in id order
 * ending with a stop marker, and Read loops to that marker, skipping unknown ids or types.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

// Challenge messages and structs, laid out as the Thrift 0.9 C# generator writes them.
// No .thrift source is in the repository, so field ids follow the convention of the classes
// already present: 1 majorId, 2 minorId, 3 errorCode (responses only), then the payload fields
// in order; plain structs number their fields from 1.
namespace Com.BradeRio.MoeOfLegends.GameServer.Protocol
{
  /// <summary>
  /// Has no error code field, so its payload starts at id 3: a single list of ChallengeExploitInfo
  /// structs after the two header fields.
  /// </summary>
  [Serializable]
  public class ChallengeExploitNotify : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    /// <summary>
    /// Null until assigned or read. Write omits it while null, so a notify built without exploits
    /// carries only its header.
    /// </summary>
    private List<ChallengeExploitInfo> _exploits;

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

    public List<ChallengeExploitInfo> Exploits
    {
      get
      {
        return _exploits;
      }
      set
      {
        __isset.exploits = true;
        this._exploits = value;
      }
    }


    /// <summary>
    /// Flags decide what Write emits. Only setters and Read raise them, and nothing in the class
    /// lowers them again.
    /// </summary>
    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool majorId;
      public bool minorId;
      public bool exploits;
    }

    /// <summary>
    /// The exploit list is not flagged here. A new notify therefore writes just majorId and minorId
    /// until Exploits is set.
    /// </summary>
    public ChallengeExploitNotify() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.CHALLENGE_EXPLOIT_NTF;
      this.__isset.minorId = true;
    }

    /// <summary>
    /// Reads fields until the stop marker, matching each one by id and expected type. A field of
    /// the wrong type under a known id is skipped, and the property keeps its previous value and
    /// flag.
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
            // The list is accepted only when sent as a Thrift list. Anything else under id 3 is
            // skipped whole, leaving Exploits untouched.
            if (field.Type == TType.List) {
              {
                // A fresh list replaces any earlier one. With a header count of 3, the loop makes
                // three ChallengeExploitInfo.Read calls, and each call consumes exactly one nested
                // struct up to its own stop marker.
                Exploits = new List<ChallengeExploitInfo>();
                TList _list0 = iprot.ReadListBegin();
                for( int _i1 = 0; _i1 < _list0.Count; ++_i1)
                {
                  ChallengeExploitInfo _elem2 = new ChallengeExploitInfo();
                  _elem2.Read(iprot);
                  Exploits.Add(_elem2);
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

    /// <summary>
    /// Writes majorId, minorId, then exploits, and closes with a stop marker so a reader's field
    /// loop can end.
    /// </summary>
    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("ChallengeExploitNotify");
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
      // Requires both a non-null list and a raised flag. Assigning null through the setter raises
      // the flag, but the field is still not written.
      if (Exploits != null && __isset.exploits) {
        field.Name = "exploits";
        field.Type = TType.List;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        {
          // The element type is declared as Struct and the count is taken from Exploits.Count.
          // Each element then writes its own fields and stop marker.
          oprot.WriteListBegin(new TList(TType.Struct, Exploits.Count));
          foreach (ChallengeExploitInfo _iter3 in Exploits)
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
  /// A plain nested struct with no header: ids run 1 mobPartyCode, 2 chapter, 3 star, 4 count, 5
  /// time. The ids are specific to this struct; ChallengeTeamRequest puts chapter at 3 and
  /// mobPartyCode at 4.
  /// </summary>
  [Serializable]
  public class ChallengeExploitInfo : TBase
  {
    private int _mobPartyCode;
    private int _chapter;
    private int _star;
    private int _count;
    /// <summary>
    /// The only 64-bit field here. It is written and read as I64, while the other four fields are
    /// I32.
    /// </summary>
    private long _time;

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

    public int Chapter
    {
      get
      {
        return _chapter;
      }
      set
      {
        __isset.chapter = true;
        this._chapter = value;
      }
    }

    public int Star
    {
      get
      {
        return _star;
      }
      set
      {
        __isset.star = true;
        this._star = value;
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

    public long Time
    {
      get
      {
        return _time;
      }
      set
      {
        __isset.time = true;
        this._time = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool mobPartyCode;
      public bool chapter;
      public bool star;
      public bool count;
      public bool time;
    }

    /// <summary>
    /// Leaves every flag false. Writing a fresh instance emits only a stop marker, so the reader
    /// gets an empty struct with all values 0.
    /// </summary>
    public ChallengeExploitInfo() {
    }

    /// <summary>
    /// Called once for each list element by ChallengeExploitNotify.Read. It reads through its own
    /// stop marker and struct end, leaving the stream positioned at the next element.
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
              MobPartyCode = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.I32) {
              Chapter = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.I32) {
              Star = iprot.ReadI32();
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
          case 5:
            // Only I64 is accepted. A value sent as I32 under id 5 is skipped, and Time stays 0
            // with its flag unset.
            if (field.Type == TType.I64) {
              Time = iprot.ReadI64();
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
    /// Every field is a value type, so only the flags decide what is written. A 0 assigned through
    /// a setter is sent; a 0 that was never assigned is not.
    /// </summary>
    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("ChallengeExploitInfo");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      if (__isset.mobPartyCode) {
        field.Name = "mobPartyCode";
        field.Type = TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(MobPartyCode);
        oprot.WriteFieldEnd();
      }
      if (__isset.chapter) {
        field.Name = "chapter";
        field.Type = TType.I32;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Chapter);
        oprot.WriteFieldEnd();
      }
      if (__isset.star) {
        field.Name = "star";
        field.Type = TType.I32;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Star);
        oprot.WriteFieldEnd();
      }
      if (__isset.count) {
        field.Name = "count";
        field.Type = TType.I32;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Count);
        oprot.WriteFieldEnd();
      }
      if (__isset.time) {
        field.Name = "time";
        field.Type = TType.I64;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(Time);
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
  /// Request layout: header at ids 1 and 2, chapter at 3, mobPartyCode at 4 and the formation slot
  /// list at 5. Requests carry no error code, so the payload starts at 3.
  /// </summary>
  [Serializable]
  public class ChallengeTeamRequest : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    private int _chapter;
    private int _mobPartyCode;
    /// <summary>
    /// Null until assigned or read. Each element is a FirendHelpFormationSlot that writes its own
    /// nested struct.
    /// </summary>
    private List<FirendHelpFormationSlot> _formationSlots;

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

    public int Chapter
    {
      get
      {
        return _chapter;
      }
      set
      {
        __isset.chapter = true;
        this._chapter = value;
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

    public List<FirendHelpFormationSlot> FormationSlots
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
      public bool majorId;
      public bool minorId;
      public bool chapter;
      public bool mobPartyCode;
      public bool formationSlots;
    }

    /// <summary>
    /// Only the header is preset. Chapter and MobPartyCode stay 0 and unflagged until assigned, so
    /// a request built without them sends neither field.
    /// </summary>
    public ChallengeTeamRequest() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.CHALLENGE_TEAM_REQ;
      this.__isset.minorId = true;
    }

    /// <summary>
    /// Same loop as the other messages: fields are matched by id and type, other fields are
    /// skipped, and fields that are not present are left as they were.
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
              Chapter = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.I32) {
              MobPartyCode = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == TType.List) {
              {
                // Replaces any earlier list and fills it in wire order. A header count of 0 yields
                // an empty, non-null list, with the flag raised by the setter.
                FormationSlots = new List<FirendHelpFormationSlot>();
                TList _list4 = iprot.ReadListBegin();
                for( int _i5 = 0; _i5 < _list4.Count; ++_i5)
                {
                  FirendHelpFormationSlot _elem6 = new FirendHelpFormationSlot();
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

    /// <summary>
    /// Writes the header, chapter, mobPartyCode and the slot list in id order, then the stop
    /// marker.
    /// </summary>
    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("ChallengeTeamRequest");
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
      if (__isset.chapter) {
        field.Name = "chapter";
        field.Type = TType.I32;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Chapter);
        oprot.WriteFieldEnd();
      }
      if (__isset.mobPartyCode) {
        field.Name = "mobPartyCode";
        field.Type = TType.I32;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(MobPartyCode);
        oprot.WriteFieldEnd();
      }
      // Skipped when the list is null, even if the flag is set. An assigned empty list is still
      // sent as a zero-length list.
      if (FormationSlots != null && __isset.formationSlots) {
        field.Name = "formationSlots";
        field.Type = TType.List;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        {
          // The count comes from FormationSlots.Count, and each slot is written in list order, so
          // the receiver reads them back in the same order.
          oprot.WriteListBegin(new TList(TType.Struct, FormationSlots.Count));
          foreach (FirendHelpFormationSlot _iter7 in FormationSlots)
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
  /// A plain nested struct: id 1 playerId and id 3 unitId are both PID structs, id 2 is an I32 slot
  /// index and id 4 is a Bool leader mark.
  /// </summary>
  [Serializable]
  public class FirendHelpFormationSlot : TBase
  {
    /// <summary>
    /// PID is a reference type, as the null checks in Write require. Both PID fields start null,
    /// and Write omits them while null.
    /// </summary>
    private PID _playerId;
    private int _slotIndex;
    private PID _unitId;
    private bool _isLeader;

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
      public bool playerId;
      public bool slotIndex;
      public bool unitId;
      public bool isLeader;
    }

    /// <summary>
    /// Presets nothing, so a fresh slot writes only a stop marker until its properties are
    /// assigned.
    /// </summary>
    public FirendHelpFormationSlot() {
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
              // A new PID is created for every occurrence and reads its own nested struct. Any
              // earlier PlayerId object is replaced rather than updated.
              PlayerId = new PID();
              PlayerId.Read(iprot);
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.I32) {
              SlotIndex = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.Struct) {
              UnitId = new PID();
              UnitId.Read(iprot);
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            // Only a Bool-typed field is taken. Under any other type the value is skipped, and
            // IsLeader keeps false with its flag unset.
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

    /// <summary>
    /// Writes ids 1 to 4 in order. Struct fields need both a flag and a non-null value; the int and
    /// bool need only the flag.
    /// </summary>
    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("FirendHelpFormationSlot");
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
      if (__isset.slotIndex) {
        field.Name = "slotIndex";
        field.Type = TType.I32;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(SlotIndex);
        oprot.WriteFieldEnd();
      }
      if (UnitId != null && __isset.unitId) {
        field.Name = "unitId";
        field.Type = TType.Struct;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        UnitId.Write(oprot);
        oprot.WriteFieldEnd();
      }
      // Setting IsLeader to false still raises the flag, so an explicit false is sent. A slot
      // where IsLeader was never set sends nothing under id 4.
      if (__isset.isLeader) {
        field.Name = "isLeader";
        field.Type = TType.Bool;
        field.ID = 4;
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
  /// Response layout: header at ids 1 to 3, with mobPartyCode moved to id 4. The error code takes
  /// id 3, so this id matches the request's mobPartyCode id only by coincidence of layout.
  /// </summary>
  [Serializable]
  public class ChallengeTeamResponse : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    private ChallengeTeamErrorCode _errorCode;
    private int _mobPartyCode;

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

    public ChallengeTeamErrorCode ErrorCode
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


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool majorId;
      public bool minorId;
      public bool errorCode;
      public bool mobPartyCode;
    }

    /// <summary>
    /// errorCode starts at INTERNAL_FAIL and is flagged. A response sent without assigning an error
    /// code therefore reports failure, and a wire message that omits id 3 reads back as
    /// INTERNAL_FAIL.
    /// </summary>
    public ChallengeTeamResponse() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.CHALLENGE_TEAM_RES;
      this.__isset.minorId = true;
      this._errorCode = ChallengeTeamErrorCode.INTERNAL_FAIL;
      this.__isset.errorCode = true;
    }

    /// <summary>
    /// Header fields are read through setters like any other field. A message carrying id 3
    /// overwrites the INTERNAL_FAIL default.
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
              // The int is cast straight to ChallengeTeamErrorCode without a range check, so
              // unnamed numbers are kept as they arrive.
              ErrorCode = (ChallengeTeamErrorCode)iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.I32) {
              MobPartyCode = iprot.ReadI32();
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
    /// Writes the header, then mobPartyCode only if it was assigned, then the stop marker.
    /// </summary>
    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("ChallengeTeamResponse");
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
      if (__isset.mobPartyCode) {
        field.Name = "mobPartyCode";
        field.Type = TType.I32;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(MobPartyCode);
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
  /// Request layout: chapter at id 3, mobPartyCode at 4 and count at 5, all I32, with no error
  /// code.
  /// </summary>
  [Serializable]
  public class ChallengeMopUpRequest : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    private int _chapter;
    private int _mobPartyCode;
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

    public int Chapter
    {
      get
      {
        return _chapter;
      }
      set
      {
        __isset.chapter = true;
        this._chapter = value;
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
      public bool chapter;
      public bool mobPartyCode;
      public bool count;
    }

    /// <summary>
    /// Only the header is preset. Count stays 0 and unflagged until assigned, so a request built
    /// without Count sends no id 5, and the receiving instance reads Count as 0.
    /// </summary>
    public ChallengeMopUpRequest() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.CHALLENGE_MOP_UP_REQ;
      this.__isset.minorId = true;
    }

    /// <summary>
    /// Reads until the stop marker. Each payload field needs I32, and any field that does not match
    /// is skipped without changing state.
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
              Chapter = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.I32) {
              MobPartyCode = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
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
    /// Emits flagged fields in id order 1 to 5, then the stop marker. No field depends on another
    /// being present.
    /// </summary>
    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("ChallengeMopUpRequest");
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
      if (__isset.chapter) {
        field.Name = "chapter";
        field.Type = TType.I32;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Chapter);
        oprot.WriteFieldEnd();
      }
      if (__isset.mobPartyCode) {
        field.Name = "mobPartyCode";
        field.Type = TType.I32;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(MobPartyCode);
        oprot.WriteFieldEnd();
      }
      if (__isset.count) {
        field.Name = "count";
        field.Type = TType.I32;
        field.ID = 5;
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
  /// Response layout: error code at id 3, then mobPartyCode at 4 and count at 5. The last two keep
  /// the same ids as in the request, and the request's chapter has no counterpart here.
  /// </summary>
  [Serializable]
  public class ChallengeMopUpResponse : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    private ChallengeMopUpErrorCode _errorCode;
    private int _mobPartyCode;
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

    public ChallengeMopUpErrorCode ErrorCode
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
      public bool mobPartyCode;
      public bool count;
    }

    /// <summary>
    /// errorCode is preset to INTERNAL_FAIL and flagged, so a response reports failure until the
    /// handler assigns another code.
    /// </summary>
    public ChallengeMopUpResponse() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.CHALLENGE_MOP_UP_RES;
      this.__isset.minorId = true;
      this._errorCode = ChallengeMopUpErrorCode.INTERNAL_FAIL;
      this.__isset.errorCode = true;
    }

    /// <summary>
    /// Fields not present keep their constructor or earlier values. A response carrying only the
    /// header reads back with MobPartyCode and Count at 0, unflagged.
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
              // Any int value is cast to ChallengeMopUpErrorCode, whether or not the enum defines
              // it.
              ErrorCode = (ChallengeMopUpErrorCode)iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.I32) {
              MobPartyCode = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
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
    /// Emits ids 1 to 5 as flagged, closing with the stop marker that ends the reader's loop.
    /// </summary>
    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("ChallengeMopUpResponse");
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
      if (__isset.mobPartyCode) {
        field.Name = "mobPartyCode";
        field.Type = TType.I32;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(MobPartyCode);
        oprot.WriteFieldEnd();
      }
      if (__isset.count) {
        field.Name = "count";
        field.Type = TType.I32;
        field.ID = 5;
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
  /// The smallest request here: after the header, only chapter at id 3.
  /// </summary>
  [Serializable]
  public class ChallengeStarRewardInfoRequest : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    private int _chapter;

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

    public int Chapter
    {
      get
      {
        return _chapter;
      }
      set
      {
        __isset.chapter = true;
        this._chapter = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool majorId;
      public bool minorId;
      public bool chapter;
    }

    /// <summary>
    /// Chapter is not preset. Until it is assigned, the request carries only majorId and minorId.
    /// </summary>
    public ChallengeStarRewardInfoRequest() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.CHALLENGE_STAR_REWARD_INFO_REQ;
      this.__isset.minorId = true;
    }

    /// <summary>
    /// Reads the header and chapter. Anything else, including a chapter sent as a non-I32 type, is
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
          case 3:
            if (field.Type == TType.I32) {
              Chapter = iprot.ReadI32();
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
    /// Writes the header, then chapter if flagged, then the stop marker.
    /// </summary>
    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("ChallengeStarRewardInfoRequest");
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
      if (__isset.chapter) {
        field.Name = "chapter";
        field.Type = TType.I32;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Chapter);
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
  /// Response layout: error code at id 3 and, at id 4, a list of plain I32 values rather than
  /// structs.
  /// </summary>
  [Serializable]
  public class ChallengeStarRewardInfoResponse : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    private ChallengeStarRewardInfoErrorCode _errorCode;
    /// <summary>
    /// Null until assigned or read. Write sends nothing for id 4 while it is null.
    /// </summary>
    private List<int> _acquiredRewardStars;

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

    public ChallengeStarRewardInfoErrorCode ErrorCode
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

    public List<int> AcquiredRewardStars
    {
      get
      {
        return _acquiredRewardStars;
      }
      set
      {
        __isset.acquiredRewardStars = true;
        this._acquiredRewardStars = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool majorId;
      public bool minorId;
      public bool errorCode;
      public bool acquiredRewardStars;
    }

    /// <summary>
    /// Presets INTERNAL_FAIL and flags it. The star list is neither created nor flagged, so it
    /// stays null.
    /// </summary>
    public ChallengeStarRewardInfoResponse() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.CHALLENGE_STAR_REWARD_INFO_RES;
      this.__isset.minorId = true;
      this._errorCode = ChallengeStarRewardInfoErrorCode.INTERNAL_FAIL;
      this.__isset.errorCode = true;
    }

    /// <summary>
    /// Reads the header and the I32 list. A list sent under id 4 replaces any list read before.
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
              ErrorCode = (ChallengeStarRewardInfoErrorCode)iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.List) {
              {
                // Elements are read as raw I32 values with no nested struct. For a header count of
                // 2 followed by 1 and 3, AcquiredRewardStars becomes [1, 3].
                AcquiredRewardStars = new List<int>();
                TList _list8 = iprot.ReadListBegin();
                for( int _i9 = 0; _i9 < _list8.Count; ++_i9)
                {
                  // The zero start value is always overwritten by the ReadI32 that follows.
                  int _elem10 = 0;
                  _elem10 = iprot.ReadI32();
                  AcquiredRewardStars.Add(_elem10);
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

    /// <summary>
    /// Writes the header, then the star list if present and flagged, then the stop marker.
    /// </summary>
    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("ChallengeStarRewardInfoResponse");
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
      // Both checks are needed: a null list with a raised flag is skipped, and so is a list that
      // was never flagged.
      if (AcquiredRewardStars != null && __isset.acquiredRewardStars) {
        field.Name = "acquiredRewardStars";
        field.Type = TType.List;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        {
          // The header declares type I32 and the current count. For [1, 3], Write sends the header
          // (I32, 2), then 1 and 3. For an empty list it sends only a header with count 0.
          oprot.WriteListBegin(new TList(TType.I32, AcquiredRewardStars.Count));
          foreach (int _iter11 in AcquiredRewardStars)
          {
            oprot.WriteI32(_iter11);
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
  /// Request layout: chapter at id 3 and star at id 4, both I32.
  /// </summary>
  [Serializable]
  public class ChallengeStarRewardGetRequest : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    private int _chapter;
    private int _star;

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

    public int Chapter
    {
      get
      {
        return _chapter;
      }
      set
      {
        __isset.chapter = true;
        this._chapter = value;
      }
    }

    public int Star
    {
      get
      {
        return _star;
      }
      set
      {
        __isset.star = true;
        this._star = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool majorId;
      public bool minorId;
      public bool chapter;
      public bool star;
    }

    /// <summary>
    /// Only the header is preset. A request built without Star sends no id 4, and the receiver
    /// reads Star as 0.
    /// </summary>
    public ChallengeStarRewardGetRequest() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.CHALLENGE_STAR_REWARD_GET_REQ;
      this.__isset.minorId = true;
    }

    /// <summary>
    /// Reads the header, chapter and star in whatever order they arrive; other fields are skipped.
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
              Chapter = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.I32) {
              Star = iprot.ReadI32();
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
    /// Emits the header, chapter and star as flagged, then the stop marker.
    /// </summary>
    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("ChallengeStarRewardGetRequest");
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
      if (__isset.chapter) {
        field.Name = "chapter";
        field.Type = TType.I32;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Chapter);
        oprot.WriteFieldEnd();
      }
      if (__isset.star) {
        field.Name = "star";
        field.Type = TType.I32;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Star);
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
  /// Response layout: error code at id 3 and star at id 4. The star keeps the same id as in the
  /// request.
  /// </summary>
  [Serializable]
  public class ChallengeStarRewardGetResponse : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    private ChallengeStarRewardGetErrorCode _errorCode;
    private int _star;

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

    public ChallengeStarRewardGetErrorCode ErrorCode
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

    public int Star
    {
      get
      {
        return _star;
      }
      set
      {
        __isset.star = true;
        this._star = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool majorId;
      public bool minorId;
      public bool errorCode;
      public bool star;
    }

    /// <summary>
    /// Presets INTERNAL_FAIL, flagged, so an unassigned response reports failure.
    /// </summary>
    public ChallengeStarRewardGetResponse() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.CHALLENGE_STAR_REWARD_GET_RES;
      this.__isset.minorId = true;
      this._errorCode = ChallengeStarRewardGetErrorCode.INTERNAL_FAIL;
      this.__isset.errorCode = true;
    }

    /// <summary>
    /// Reads until the stop marker. A response without id 4 leaves Star at 0 and unflagged.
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
              // The value is cast to ChallengeStarRewardGetErrorCode unchecked, so any int is
              // kept.
              ErrorCode = (ChallengeStarRewardGetErrorCode)iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.I32) {
              Star = iprot.ReadI32();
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
    /// Emits ids 1 to 4 as flagged, then the stop marker that closes the struct for the reader.
    /// </summary>
    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("ChallengeStarRewardGetResponse");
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
      if (__isset.star) {
        field.Name = "star";
        field.Type = TType.I32;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Star);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

  }
}
