/*
 * Defines three message types serialized with the Thrift protocol: a response sent when a player
 * enters the game, a single FAQ answer, and a request that carries a list of such answers. Each
 * type pairs every private field with a property whose setter also raises a matching flag in a
 * public __isset struct. Write emits only flagged fields in ascending ID order and also drops null
 * reference fields, and ToString lists the same subset. Read walks the incoming fields by numeric
 * ID until a Stop marker, assigning through the setters so that every field it accepts becomes
 * flagged. PlayerFaqRewardRequest reads and writes its nested answers through PlayerFaqAnswer's
 * own Read and Write.
 */
using System;
using System.Collections.Generic;
namespace Com.BradeRio.MoeOfLegends.GameServer.Protocol
{
  /// <summary>
  /// Carries eighteen fields with wire IDs 1 to 18. Fields the constructor presets are sent even if
  /// the caller never touches them. The others stay off the wire until their property is assigned.
  /// </summary>
  [System.Serializable]
  public class PlayerEnterGameResponse : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase
  {
    /// <summary>
    /// The constructor presets these two to GameServerMajorId.MOL and
    /// GameServerMinorId.PLAYER_ENTER_GAME_RES and flags them, so a fresh response always writes
    /// them as fields 1 and 2.
    /// </summary>
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    /// <summary>
    /// Defaults to PlayerEnterGameErrorCode.INTERNAL_FAIL and is flagged from construction, so a
    /// response that is written without assigning ErrorCode reports that value.
    /// </summary>
    private PlayerEnterGameErrorCode _errorCode;
    /// <summary>
    /// Starts null and unflagged; even after it is flagged, Write and ToString leave it out while
    /// it is null.
    /// </summary>
    private PID _playerId;
    /// <summary>
    /// Field 5 starts at 0 and field 6 at TreasureCardsType.CHALLENGE_NORMAL; both are flagged by
    /// the constructor.
    /// </summary>
    private int _numOfTreasureCards;
    private TreasureCardsType _typeOfTreasureCards;
    private int _ruinMaxFloor;
    /// <summary>
    /// Preset to -1 rather than 0 and flagged, so -1 goes out as field 8 unless the caller assigns
    /// another value.
    /// </summary>
    private int _acceptedWantedQuality;
    /// <summary>
    /// Left at false and unflagged by the constructor; it appears on the wire only after
    /// CanSendFlower is assigned, even when the assigned value is false.
    /// </summary>
    private bool _canSendFlower;
    /// <summary>
    /// The long fields here are written and read as Thrift I64. Only field 14 is preset (to 0L);
    /// fields 10, 13 and 18 are sent only once assigned.
    /// </summary>
    private long _nowToLastGetDurationGiftBagTime;
    private int _lastGetDurationGiftBagCode;
    private bool _isFirstRechargeReward;
    private long _nowToFreeDrawPetTime;
    private long _nowToLastGetSingleAreanRewardTime;
    /// <summary>
    /// The setter stores the caller's list reference itself, so changes made to that list before
    /// Write runs are what get sent. Read always replaces it with a new list.
    /// </summary>
    private List<int> _rechargeCounts;
    private int _enterGameCount;
    private int _singleArenaHistoryRank;
    private long _lastGetPhysicalPowerTime;
    
    /// <summary>
    /// Every property below follows one pattern: the getter returns the field, and the setter
    /// raises the field's __isset flag before storing. Assigning a default value such as 0 or false
    /// still raises the flag, and that makes the field appear in Write and ToString.
    /// </summary>
    public GameServerMajorId MajorId
    {
      get
      {
        return _majorId;
      }
      set
      {
        // The flag is the only thing Write checks for value-type fields, so this line is what
        // makes an assignment visible on the wire.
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

    public PlayerEnterGameErrorCode ErrorCode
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
        // Assigning null here still raises the flag, but Write and ToString also test for null, so
        // a null player id is never emitted.
        __isset.playerId = true;
        this._playerId = value;
      }
    }

    public int NumOfTreasureCards
    {
      get
      {
        return _numOfTreasureCards;
      }
      set
      {
        __isset.numOfTreasureCards = true;
        this._numOfTreasureCards = value;
      }
    }

    public TreasureCardsType TypeOfTreasureCards
    {
      get
      {
        return _typeOfTreasureCards;
      }
      set
      {
        __isset.typeOfTreasureCards = true;
        this._typeOfTreasureCards = value;
      }
    }

    public int RuinMaxFloor
    {
      get
      {
        return _ruinMaxFloor;
      }
      set
      {
        __isset.ruinMaxFloor = true;
        this._ruinMaxFloor = value;
      }
    }

    public int AcceptedWantedQuality
    {
      get
      {
        return _acceptedWantedQuality;
      }
      set
      {
        __isset.acceptedWantedQuality = true;
        this._acceptedWantedQuality = value;
      }
    }

    public bool CanSendFlower
    {
      get
      {
        return _canSendFlower;
      }
      set
      {
        __isset.canSendFlower = true;
        this._canSendFlower = value;
      }
    }

    public long NowToLastGetDurationGiftBagTime
    {
      get
      {
        return _nowToLastGetDurationGiftBagTime;
      }
      set
      {
        __isset.nowToLastGetDurationGiftBagTime = true;
        this._nowToLastGetDurationGiftBagTime = value;
      }
    }

    public int LastGetDurationGiftBagCode
    {
      get
      {
        return _lastGetDurationGiftBagCode;
      }
      set
      {
        __isset.lastGetDurationGiftBagCode = true;
        this._lastGetDurationGiftBagCode = value;
      }
    }

    public bool IsFirstRechargeReward
    {
      get
      {
        return _isFirstRechargeReward;
      }
      set
      {
        __isset.isFirstRechargeReward = true;
        this._isFirstRechargeReward = value;
      }
    }

    public long NowToFreeDrawPetTime
    {
      get
      {
        return _nowToFreeDrawPetTime;
      }
      set
      {
        __isset.nowToFreeDrawPetTime = true;
        this._nowToFreeDrawPetTime = value;
      }
    }

    public long NowToLastGetSingleAreanRewardTime
    {
      get
      {
        return _nowToLastGetSingleAreanRewardTime;
      }
      set
      {
        __isset.nowToLastGetSingleAreanRewardTime = true;
        this._nowToLastGetSingleAreanRewardTime = value;
      }
    }

    public List<int> RechargeCounts
    {
      get
      {
        return _rechargeCounts;
      }
      set
      {
        // As with PlayerId, assigning null sets the flag, but the list is skipped by Write and
        // ToString while it is null.
        __isset.rechargeCounts = true;
        this._rechargeCounts = value;
      }
    }

    public int EnterGameCount
    {
      get
      {
        return _enterGameCount;
      }
      set
      {
        __isset.enterGameCount = true;
        this._enterGameCount = value;
      }
    }

    public int SingleArenaHistoryRank
    {
      get
      {
        return _singleArenaHistoryRank;
      }
      set
      {
        __isset.singleArenaHistoryRank = true;
        this._singleArenaHistoryRank = value;
      }
    }

    public long LastGetPhysicalPowerTime
    {
      get
      {
        return _lastGetPhysicalPowerTime;
      }
      set
      {
        __isset.lastGetPhysicalPowerTime = true;
        this._lastGetPhysicalPowerTime = value;
      }
    }


    /// <summary>
    /// The flags are public, so a caller can clear one to keep a field out of Write and ToString.
    /// Clearing a flag does not reset the stored value, and the getter keeps returning it.
    /// </summary>
    public Isset __isset;
    [System.Serializable]
    public struct Isset {
      public bool majorId;
      public bool minorId;
      public bool errorCode;
      public bool playerId;
      public bool numOfTreasureCards;
      public bool typeOfTreasureCards;
      public bool ruinMaxFloor;
      public bool acceptedWantedQuality;
      public bool canSendFlower;
      public bool nowToLastGetDurationGiftBagTime;
      public bool lastGetDurationGiftBagCode;
      public bool isFirstRechargeReward;
      public bool nowToFreeDrawPetTime;
      public bool nowToLastGetSingleAreanRewardTime;
      public bool rechargeCounts;
      public bool enterGameCount;
      public bool singleArenaHistoryRank;
      public bool lastGetPhysicalPowerTime;
    }

    /// <summary>
    /// Presets nine fields and flags each one: IDs 1, 2, 3, 5, 6, 7, 8, 12 and 14. A response built
    /// here and written straight away therefore carries exactly those nine fields and nothing else.
    /// </summary>
    public PlayerEnterGameResponse() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.PLAYER_ENTER_GAME_RES;
      this.__isset.minorId = true;
      this._errorCode = PlayerEnterGameErrorCode.INTERNAL_FAIL;
      this.__isset.errorCode = true;
      this._numOfTreasureCards = 0;
      this.__isset.numOfTreasureCards = true;
      this._typeOfTreasureCards = TreasureCardsType.CHALLENGE_NORMAL;
      this.__isset.typeOfTreasureCards = true;
      this._ruinMaxFloor = 0;
      this.__isset.ruinMaxFloor = true;
      this._acceptedWantedQuality = -1;
      this.__isset.acceptedWantedQuality = true;
      this._isFirstRechargeReward = false;
      this.__isset.isFirstRechargeReward = true;
      this._nowToLastGetSingleAreanRewardTime = 0L;
      this.__isset.nowToLastGetSingleAreanRewardTime = true;
    }

    /// <summary>
    /// Consumes one struct from the protocol. Fields that are absent from the stream keep whatever
    /// the constructor or earlier setters left, including their flags. For example, a stream
    /// holding only field 3 still leaves AcceptedWantedQuality at -1 and flagged.
    /// </summary>
    public void Read (Thrift.Protocol.TProtocol iprot)
    {
      iprot.ReadStructBegin();
      while (true)
      {
        // Each iteration reads one field header giving its type and ID. The loop has no other exit
        // than the Stop marker, which Write places after the last field.
        Thrift.Protocol.TField field = iprot.ReadFieldBegin();
        if (field.Type == Thrift.Protocol.TType.Stop) { 
          break;
        }
        // Dispatch goes by numeric ID, not name, so field order on the wire does not matter and
        // each case must keep its ID in step with Write.
        switch (field.ID)
        {
          case 1:
            // Every case checks the wire type before reading. On a mismatch, for example field 5
            // arriving as I64, the value is skipped and NumOfTreasureCards keeps its previous
            // value and flag.
            if (field.Type == Thrift.Protocol.TType.I32) {
              // Casting an int to an enum in C# accepts any number, so a value with no named
              // member is stored as is.
              MajorId = (GameServerMajorId)iprot.ReadI32();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == Thrift.Protocol.TType.I32) {
              MinorId = (GameServerMinorId)iprot.ReadI32();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == Thrift.Protocol.TType.I32) {
              ErrorCode = (PlayerEnterGameErrorCode)iprot.ReadI32();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            // A new PID is assigned through the setter first, which flags playerId, and then fills
            // itself from the same protocol.
            if (field.Type == Thrift.Protocol.TType.Struct) {
              PlayerId = new PID();
              PlayerId.Read(iprot);
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == Thrift.Protocol.TType.I32) {
              NumOfTreasureCards = iprot.ReadI32();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 6:
            if (field.Type == Thrift.Protocol.TType.I32) {
              TypeOfTreasureCards = (TreasureCardsType)iprot.ReadI32();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 7:
            if (field.Type == Thrift.Protocol.TType.I32) {
              RuinMaxFloor = iprot.ReadI32();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 8:
            if (field.Type == Thrift.Protocol.TType.I32) {
              AcceptedWantedQuality = iprot.ReadI32();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 9:
            if (field.Type == Thrift.Protocol.TType.Bool) {
              CanSendFlower = iprot.ReadBool();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 10:
            if (field.Type == Thrift.Protocol.TType.I64) {
              NowToLastGetDurationGiftBagTime = iprot.ReadI64();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 11:
            if (field.Type == Thrift.Protocol.TType.I32) {
              LastGetDurationGiftBagCode = iprot.ReadI32();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 12:
            if (field.Type == Thrift.Protocol.TType.Bool) {
              IsFirstRechargeReward = iprot.ReadBool();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 13:
            if (field.Type == Thrift.Protocol.TType.I64) {
              NowToFreeDrawPetTime = iprot.ReadI64();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 14:
            if (field.Type == Thrift.Protocol.TType.I64) {
              NowToLastGetSingleAreanRewardTime = iprot.ReadI64();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 15:
            if (field.Type == Thrift.Protocol.TType.List) {
              {
                // A new list is created for each occurrence of field 15, so a repeated field 15
                // replaces the earlier list rather than adding to it. The loop trusts the count
                // from the list header and reads that many I32 values.
                RechargeCounts = new List<int>();
                Thrift.Protocol.TList _list0 = iprot.ReadListBegin();
                for( int _i1 = 0; _i1 < _list0.Count; ++_i1)
                {
                  int _elem2;
                  _elem2 = iprot.ReadI32();
                  RechargeCounts.Add(_elem2);
                }
                iprot.ReadListEnd();
              }
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 16:
            if (field.Type == Thrift.Protocol.TType.I32) {
              EnterGameCount = iprot.ReadI32();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 17:
            if (field.Type == Thrift.Protocol.TType.I32) {
              SingleArenaHistoryRank = iprot.ReadI32();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 18:
            if (field.Type == Thrift.Protocol.TType.I64) {
              LastGetPhysicalPowerTime = iprot.ReadI64();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          // IDs this type does not know are skipped by their declared type, so streams carrying
          // extra fields still parse.
          default: 
            Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        // Called for every non-Stop field, including skipped ones, so the protocol stays balanced
        // with WriteFieldEnd on the sending side.
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    /// <summary>
    /// Writes the flagged fields in ID order, reusing one TField header object and overwriting its
    /// name, type and ID before each field.
    /// </summary>
    public void Write(Thrift.Protocol.TProtocol oprot) {
      Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("PlayerEnterGameResponse");
      oprot.WriteStructBegin(struc);
      Thrift.Protocol.TField field = new Thrift.Protocol.TField();
      if (__isset.majorId) {
        field.Name = "majorId";
        field.Type = Thrift.Protocol.TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32((int)MajorId);
        oprot.WriteFieldEnd();
      }
      if (__isset.minorId) {
        field.Name = "minorId";
        field.Type = Thrift.Protocol.TType.I32;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32((int)MinorId);
        oprot.WriteFieldEnd();
      }
      if (__isset.errorCode) {
        field.Name = "errorCode";
        field.Type = Thrift.Protocol.TType.I32;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32((int)ErrorCode);
        oprot.WriteFieldEnd();
      }
      // Reference fields need both a non-null value and the flag. A flagged null would otherwise
      // reach PlayerId.Write and throw.
      if (PlayerId != null && __isset.playerId) {
        field.Name = "playerId";
        field.Type = Thrift.Protocol.TType.Struct;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        PlayerId.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (__isset.numOfTreasureCards) {
        field.Name = "numOfTreasureCards";
        field.Type = Thrift.Protocol.TType.I32;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(NumOfTreasureCards);
        oprot.WriteFieldEnd();
      }
      if (__isset.typeOfTreasureCards) {
        field.Name = "typeOfTreasureCards";
        field.Type = Thrift.Protocol.TType.I32;
        field.ID = 6;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32((int)TypeOfTreasureCards);
        oprot.WriteFieldEnd();
      }
      if (__isset.ruinMaxFloor) {
        field.Name = "ruinMaxFloor";
        field.Type = Thrift.Protocol.TType.I32;
        field.ID = 7;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(RuinMaxFloor);
        oprot.WriteFieldEnd();
      }
      if (__isset.acceptedWantedQuality) {
        field.Name = "acceptedWantedQuality";
        field.Type = Thrift.Protocol.TType.I32;
        field.ID = 8;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(AcceptedWantedQuality);
        oprot.WriteFieldEnd();
      }
      if (__isset.canSendFlower) {
        field.Name = "canSendFlower";
        field.Type = Thrift.Protocol.TType.Bool;
        field.ID = 9;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(CanSendFlower);
        oprot.WriteFieldEnd();
      }
      if (__isset.nowToLastGetDurationGiftBagTime) {
        field.Name = "nowToLastGetDurationGiftBagTime";
        field.Type = Thrift.Protocol.TType.I64;
        field.ID = 10;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(NowToLastGetDurationGiftBagTime);
        oprot.WriteFieldEnd();
      }
      if (__isset.lastGetDurationGiftBagCode) {
        field.Name = "lastGetDurationGiftBagCode";
        field.Type = Thrift.Protocol.TType.I32;
        field.ID = 11;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(LastGetDurationGiftBagCode);
        oprot.WriteFieldEnd();
      }
      if (__isset.isFirstRechargeReward) {
        field.Name = "isFirstRechargeReward";
        field.Type = Thrift.Protocol.TType.Bool;
        field.ID = 12;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(IsFirstRechargeReward);
        oprot.WriteFieldEnd();
      }
      if (__isset.nowToFreeDrawPetTime) {
        field.Name = "nowToFreeDrawPetTime";
        field.Type = Thrift.Protocol.TType.I64;
        field.ID = 13;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(NowToFreeDrawPetTime);
        oprot.WriteFieldEnd();
      }
      if (__isset.nowToLastGetSingleAreanRewardTime) {
        field.Name = "nowToLastGetSingleAreanRewardTime";
        field.Type = Thrift.Protocol.TType.I64;
        field.ID = 14;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(NowToLastGetSingleAreanRewardTime);
        oprot.WriteFieldEnd();
      }
      if (RechargeCounts != null && __isset.rechargeCounts) {
        field.Name = "rechargeCounts";
        field.Type = Thrift.Protocol.TType.List;
        field.ID = 15;
        oprot.WriteFieldBegin(field);
        {
          // The list header records the element type and count before the elements, which is how
          // Read knows how many I32 values follow. An empty list writes a header with count 0 and
          // no elements.
          oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.I32, RechargeCounts.Count));
          foreach (int _iter3 in RechargeCounts)
          {
            oprot.WriteI32(_iter3);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (__isset.enterGameCount) {
        field.Name = "enterGameCount";
        field.Type = Thrift.Protocol.TType.I32;
        field.ID = 16;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(EnterGameCount);
        oprot.WriteFieldEnd();
      }
      if (__isset.singleArenaHistoryRank) {
        field.Name = "singleArenaHistoryRank";
        field.Type = Thrift.Protocol.TType.I32;
        field.ID = 17;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(SingleArenaHistoryRank);
        oprot.WriteFieldEnd();
      }
      if (__isset.lastGetPhysicalPowerTime) {
        field.Name = "lastGetPhysicalPowerTime";
        field.Type = Thrift.Protocol.TType.I64;
        field.ID = 18;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(LastGetPhysicalPowerTime);
        oprot.WriteFieldEnd();
      }
      // The Stop marker ends Read's loop on the other side; without it a reader would go on
      // consuming bytes as field headers.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Lists the flagged fields as "Name: value" pairs. __first suppresses the separator before the
    /// first pair. For a fresh instance, the text starts "PlayerEnterGameResponse(MajorId: MOL,
    /// MinorId: PLAYER_ENTER_GAME_RES, ErrorCode: INTERNAL_FAIL, NumOfTreasureCards: 0, ...". Enum
    /// values print by their member names.
    /// </summary>
    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("PlayerEnterGameResponse(");
      bool __first = true;
      if (__isset.majorId) {
        if (!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("MajorId: ");
        __sb.Append(MajorId);
      }
      if (__isset.minorId) {
        if (!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("MinorId: ");
        __sb.Append(MinorId);
      }
      if (__isset.errorCode) {
        if (!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("ErrorCode: ");
        __sb.Append(ErrorCode);
      }
      // The same null-and-flag test as Write, so ToString shows exactly the fields Write would
      // send.
      if (PlayerId != null && __isset.playerId) {
        if (!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("PlayerId: ");
        __sb.Append(PlayerId== null ? "<null>" : PlayerId.ToString());
      }
      if (__isset.numOfTreasureCards) {
        if (!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("NumOfTreasureCards: ");
        __sb.Append(NumOfTreasureCards);
      }
      if (__isset.typeOfTreasureCards) {
        if (!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("TypeOfTreasureCards: ");
        __sb.Append(TypeOfTreasureCards);
      }
      if (__isset.ruinMaxFloor) {
        if (!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("RuinMaxFloor: ");
        __sb.Append(RuinMaxFloor);
      }
      if (__isset.acceptedWantedQuality) {
        if (!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("AcceptedWantedQuality: ");
        __sb.Append(AcceptedWantedQuality);
      }
      if (__isset.canSendFlower) {
        if (!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("CanSendFlower: ");
        __sb.Append(CanSendFlower);
      }
      if (__isset.nowToLastGetDurationGiftBagTime) {
        if (!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("NowToLastGetDurationGiftBagTime: ");
        __sb.Append(NowToLastGetDurationGiftBagTime);
      }
      if (__isset.lastGetDurationGiftBagCode) {
        if (!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("LastGetDurationGiftBagCode: ");
        __sb.Append(LastGetDurationGiftBagCode);
      }
      if (__isset.isFirstRechargeReward) {
        if (!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("IsFirstRechargeReward: ");
        __sb.Append(IsFirstRechargeReward);
      }
      if (__isset.nowToFreeDrawPetTime) {
        if (!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("NowToFreeDrawPetTime: ");
        __sb.Append(NowToFreeDrawPetTime);
      }
      if (__isset.nowToLastGetSingleAreanRewardTime) {
        if (!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("NowToLastGetSingleAreanRewardTime: ");
        __sb.Append(NowToLastGetSingleAreanRewardTime);
      }
      if (RechargeCounts != null && __isset.rechargeCounts) {
        if (!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("RechargeCounts: ");
        __sb.Append(RechargeCounts);
      }
      if (__isset.enterGameCount) {
        if (!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("EnterGameCount: ");
        __sb.Append(EnterGameCount);
      }
      if (__isset.singleArenaHistoryRank) {
        if (!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("SingleArenaHistoryRank: ");
        __sb.Append(SingleArenaHistoryRank);
      }
      if (__isset.lastGetPhysicalPowerTime) {
        if (!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("LastGetPhysicalPowerTime: ");
        __sb.Append(LastGetPhysicalPowerTime);
      }
      // With no flags set at all, the output is just "PlayerEnterGameResponse()".
      __sb.Append(")");
      return __sb.ToString();
    }

  }

  /// <summary>
  /// A two-field struct: a signed byte as field 1 and a string as field 2. It travels on its own or
  /// as an element of PlayerFaqRewardRequest.Answers.
  /// </summary>
  [System.Serializable]
  public class PlayerFaqAnswer : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase
  {
    /// <summary>
    /// Thrift's byte is signed, so values range from -128 to 127 and map directly onto sbyte.
    /// </summary>
    private sbyte _answer;
    private string _answerExtra;

    public sbyte Answer
    {
      get
      {
        return _answer;
      }
      set
      {
        __isset.answer = true;
        this._answer = value;
      }
    }

    /// <summary>
    /// 文本类型问题填写的回答
    /// </summary>
    public string AnswerExtra
    {
      get
      {
        return _answerExtra;
      }
      set
      {
        __isset.answerExtra = true;
        this._answerExtra = value;
      }
    }


    public Isset __isset;
    [System.Serializable]
    public struct Isset {
      public bool answer;
      public bool answerExtra;
    }

    /// <summary>
    /// Presets and flags both fields, so a new answer writes fields 1 and 2 before anything is
    /// assigned. AnswerExtra drops out of Write only when set to null.
    /// </summary>
    public PlayerFaqAnswer() {
      this._answer = 0;
      this.__isset.answer = true;
      this._answerExtra = string.Empty;
      this.__isset.answerExtra = true;
    }

    /// <summary>
    /// Because the constructor runs first, an incoming answer that lacks field 2 still ends up with
    /// AnswerExtra flagged at its preset value, and Write would send it again.
    /// </summary>
    public void Read (Thrift.Protocol.TProtocol iprot)
    {
      iprot.ReadStructBegin();
      while (true)
      {
        Thrift.Protocol.TField field = iprot.ReadFieldBegin();
        if (field.Type == Thrift.Protocol.TType.Stop) { 
          break;
        }
        switch (field.ID)
        {
          case 1:
            if (field.Type == Thrift.Protocol.TType.Byte) {
              // ReadByte returns a signed byte, which matches the Answer property type without
              // conversion.
              Answer = iprot.ReadByte();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == Thrift.Protocol.TType.String) {
              AnswerExtra = iprot.ReadString();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          default: 
            Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    public void Write(Thrift.Protocol.TProtocol oprot) {
      Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("PlayerFaqAnswer");
      oprot.WriteStructBegin(struc);
      Thrift.Protocol.TField field = new Thrift.Protocol.TField();
      if (__isset.answer) {
        field.Name = "answer";
        field.Type = Thrift.Protocol.TType.Byte;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteByte(Answer);
        oprot.WriteFieldEnd();
      }
      // A null AnswerExtra is skipped even though its flag is set, which keeps WriteString from
      // receiving null.
      if (AnswerExtra != null && __isset.answerExtra) {
        field.Name = "answerExtra";
        field.Type = Thrift.Protocol.TType.String;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(AnswerExtra);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// For a fresh instance this yields "PlayerFaqAnswer(Answer: 0, AnswerExtra: )".
    /// </summary>
    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("PlayerFaqAnswer(");
      bool __first = true;
      if (__isset.answer) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Answer: ");
        __sb.Append(Answer);
      }
      if (AnswerExtra != null && __isset.answerExtra) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("AnswerExtra: ");
        __sb.Append(AnswerExtra);
      }
      __sb.Append(")");
      return __sb.ToString();
    }

  }

  /// <summary>
  /// Holds four fields. Only the two header ids are preset, so FaqCode and Answers are sent only
  /// after the caller assigns them.
  /// </summary>
  [System.Serializable]
  public class PlayerFaqRewardRequest : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    private int _faqCode;
    private List<PlayerFaqAnswer> _answers;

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

    public int FaqCode
    {
      get
      {
        return _faqCode;
      }
      set
      {
        __isset.faqCode = true;
        this._faqCode = value;
      }
    }

    public List<PlayerFaqAnswer> Answers
    {
      get
      {
        return _answers;
      }
      set
      {
        __isset.answers = true;
        this._answers = value;
      }
    }


    public Isset __isset;
    [System.Serializable]
    public struct Isset {
      public bool majorId;
      public bool minorId;
      public bool faqCode;
      public bool answers;
    }

    /// <summary>
    /// Flags only majorId and minorId (MOL and PLAYER_FAQ_REWARD_REQ). A request written without
    /// further assignments therefore carries just fields 1 and 2.
    /// </summary>
    public PlayerFaqRewardRequest() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.PLAYER_FAQ_REWARD_REQ;
      this.__isset.minorId = true;
    }

    /// <summary>
    /// Same loop as the other Read methods. Field 4 nests a full struct per list element, and each
    /// element consumes its own fields up to its own Stop marker.
    /// </summary>
    public void Read (Thrift.Protocol.TProtocol iprot)
    {
      iprot.ReadStructBegin();
      while (true)
      {
        Thrift.Protocol.TField field = iprot.ReadFieldBegin();
        if (field.Type == Thrift.Protocol.TType.Stop) { 
          break;
        }
        switch (field.ID)
        {
          case 1:
            if (field.Type == Thrift.Protocol.TType.I32) {
              MajorId = (GameServerMajorId)iprot.ReadI32();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == Thrift.Protocol.TType.I32) {
              MinorId = (GameServerMinorId)iprot.ReadI32();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == Thrift.Protocol.TType.I32) {
              FaqCode = iprot.ReadI32();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == Thrift.Protocol.TType.List) {
              {
                // Each element is built with the PlayerFaqAnswer constructor, which flags its
                // defaults, and is then overwritten by whatever the stream holds. An answer sent
                // with only field 1 still carries AnswerExtra flagged at its preset.
                Answers = new List<PlayerFaqAnswer>();
                Thrift.Protocol.TList _list4 = iprot.ReadListBegin();
                for( int _i5 = 0; _i5 < _list4.Count; ++_i5)
                {
                  PlayerFaqAnswer _elem6;
                  _elem6 = new PlayerFaqAnswer();
                  _elem6.Read(iprot);
                  Answers.Add(_elem6);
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
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    public void Write(Thrift.Protocol.TProtocol oprot) {
      Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("PlayerFaqRewardRequest");
      oprot.WriteStructBegin(struc);
      Thrift.Protocol.TField field = new Thrift.Protocol.TField();
      if (__isset.majorId) {
        field.Name = "majorId";
        field.Type = Thrift.Protocol.TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32((int)MajorId);
        oprot.WriteFieldEnd();
      }
      if (__isset.minorId) {
        field.Name = "minorId";
        field.Type = Thrift.Protocol.TType.I32;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32((int)MinorId);
        oprot.WriteFieldEnd();
      }
      if (__isset.faqCode) {
        field.Name = "faqCode";
        field.Type = Thrift.Protocol.TType.I32;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(FaqCode);
        oprot.WriteFieldEnd();
      }
      // Every entry in Answers must be non-null: Write is called on each entry directly, and a
      // null entry would throw partway through the list, after the header has already been
      // written.
      if (Answers != null && __isset.answers) {
        field.Name = "answers";
        field.Type = Thrift.Protocol.TType.List;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        {
          // The header declares Struct elements and the count. Each answer then writes its own
          // fields and Stop marker, which is what bounds it for the element loop in Read.
          oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, Answers.Count));
          foreach (PlayerFaqAnswer _iter7 in Answers)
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

    /// <summary>
    /// The default output is "PlayerFaqRewardRequest(MajorId: MOL, MinorId:
    /// PLAYER_FAQ_REWARD_REQ)". FaqCode and Answers are added only once assigned, and Answers only
    /// while it is non-null.
    /// </summary>
    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("PlayerFaqRewardRequest(");
      bool __first = true;
      if (__isset.majorId) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("MajorId: ");
        __sb.Append(MajorId);
      }
      if (__isset.minorId) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("MinorId: ");
        __sb.Append(MinorId);
      }
      if (__isset.faqCode) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("FaqCode: ");
        __sb.Append(FaqCode);
      }
      if (Answers != null && __isset.answers) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Answers: ");
        __sb.Append(Answers);
      }
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
