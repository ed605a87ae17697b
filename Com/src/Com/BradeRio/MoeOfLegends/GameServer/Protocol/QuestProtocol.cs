/*
 * Encodes and decodes the quest, wanted-quest and achievement messages as Thrift structs, each
 * with a Read and a Write method over a TProtocol. Each message constructor fills in MajorId and
 * MinorId, and each response constructor also sets ErrorCode to INTERNAL_FAIL, so a new instance
 * carries its routing ids and a failure default until they are overwritten. Every property setter
 * raises a matching flag in the public __isset struct. Write sends only flagged fields, drops
 * lists and nested structs that are null, and ends with a stop marker. Read consumes fields until
 * the stop marker, dispatching on field id and wire type and skipping anything unknown or
 * mistyped. QuestNotify, QuestWantedInfoResponse and QuestAchievementNotify hand their nested
 * QuestInfo, QuestWantedInfo and QuestAchievementInfo values to those types' own Read and Write.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

// Quest and achievement messages and structs, laid out as the Thrift 0.9 C# generator writes them.
// No .thrift source is in the repository, so field ids follow the convention of the classes
// already present: 1 majorId, 2 minorId, 3 errorCode (responses only), then the payload fields
// in order; plain structs number their fields from 1.
namespace Com.BradeRio.MoeOfLegends.GameServer.Protocol
{
  /// <summary>
  /// Message holding a list of QuestInfo entries under the MOL major id and the QUEST_NTF minor id.
  /// The constructor presets both ids, so Quests is the only field a sender must fill before
  /// calling Write.
  /// </summary>
  [Serializable]
  public class QuestNotify : TBase
  {
    /// <summary>
    /// Backing fields are normally changed only through the properties, because only the setters
    /// raise the __isset flags that Write checks. Assigning a backing field directly inside the
    /// class would change the value but leave the field unsent if its flag was still clear.
    /// </summary>
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    /// <summary>
    /// Null until it is assigned or read. A null list is never written, even when its flag is set.
    /// </summary>
    private List<QuestInfo> _quests;

    public GameServerMajorId MajorId
    {
      get
      {
        return _majorId;
      }
      // Every assignment marks the field present, even one that stores the value already held. The
      // property cannot clear the flag; only writing __isset.majorId = false directly does that.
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

    public List<QuestInfo> Quests
    {
      get
      {
        return _quests;
      }
      // Assigning null still raises the flag. Write's null check then keeps the field off the
      // wire, so a receiver cannot tell a null list from one that was never set.
      set
      {
        __isset.quests = true;
        this._quests = value;
      }
    }


    /// <summary>
    /// One presence flag per field, consulted by Write. Because this is a public mutable field, a
    /// caller can set __isset.quests = false to send the message without the list while the list
    /// stays in memory.
    /// </summary>
    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool majorId;
      public bool minorId;
      public bool quests;
    }

    /// <summary>
    /// Raises the flags for the preset ids, so a freshly built QuestNotify always writes fields 1
    /// and 2. Quests stays null and unflagged.
    /// </summary>
    public QuestNotify() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.QUEST_NTF;
      this.__isset.minorId = true;
    }

    /// <summary>
    /// Fills this instance from the struct at the protocol's current position. Nothing is reset
    /// first: a field absent from the input keeps its current value and flag. For example, a fresh
    /// instance keeps MOL and QUEST_NTF if the sender omitted ids 1 and 2.
    /// </summary>
    public void Read (TProtocol iprot)
    {
      TField field;
      iprot.ReadStructBegin();
      // Handles one field header per pass. No expected field count is kept; the only exit is a
      // header of type Stop.
      while (true)
      {
        field = iprot.ReadFieldBegin();
        if (field.Type == TType.Stop) { 
          break;
        }
        // The field id picks the slot, and the wire type is then checked inside each case before
        // any value is read.
        switch (field.ID)
        {
          case 1:
            // A field with a known id but the wrong wire type is skipped rather than misread.
            // MajorId then keeps its prior value.
            if (field.Type == TType.I32) {
              // The enum cast does no range check: an integer with no matching GameServerMajorId
              // member is stored as that raw number.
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
                // A new list replaces any previous one. If id 3 appears twice in one struct, the
                // later list wins rather than being appended to the earlier one.
                Quests = new List<QuestInfo>();
                // The header supplies the element count, and the loop reads exactly that many
                // QuestInfo structs. A count of 0 leaves Quests as an empty, non-null, flagged
                // list, which Write would send back as an empty list.
                TList _list0 = iprot.ReadListBegin();
                for( int _i1 = 0; _i1 < _list0.Count; ++_i1)
                {
                  // Each element is a new QuestInfo whose own Read consumes one nested struct,
                  // including that struct's stop marker. The outer loop therefore resumes at the
                  // next element or at the list end.
                  QuestInfo _elem2 = new QuestInfo();
                  _elem2.Read(iprot);
                  Quests.Add(_elem2);
                }
                iprot.ReadListEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          // A field with an unknown id is skipped whole, including any nested content. A struct
          // with extra fields therefore still parses into the fields known here.
          default: 
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        // Each ReadFieldBegin is matched by ReadFieldEnd before the next header is read, just as
        // ReadStructBegin is matched by ReadStructEnd after the loop.
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    /// <summary>
    /// Writes the flagged fields in ascending id order, then a stop marker. An unflagged field is
    /// left out entirely rather than written as its default value.
    /// </summary>
    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("QuestNotify");
      oprot.WriteStructBegin(struc);
      // One TField instance is reused for every field. Each block overwrites Name, Type and ID
      // before calling WriteFieldBegin, so those three assignments must be kept together for each
      // field.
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
      // Both tests are needed. The flag shows the list was assigned, and the null check keeps
      // Quests.Count and the loop from running on a null reference.
      if (Quests != null && __isset.quests) {
        field.Name = "quests";
        field.Type = TType.List;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        {
          // The list header records the element type Struct and the current count. For example,
          // three quests produce a header of (Struct, 3) followed by three nested QuestInfo
          // structs. The count is taken here, so the list must not change during the loop.
          oprot.WriteListBegin(new TList(TType.Struct, Quests.Count));
          foreach (QuestInfo _iter3 in Quests)
          {
            _iter3.Write(oprot);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      // The reader's loop ends only on this stop marker; without it, Read on the other side would
      // treat the following bytes as more fields.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

  }
}

namespace Com.BradeRio.MoeOfLegends.GameServer.Protocol
{
  /// <summary>
  /// Nested record for one quest: a PID-typed id, an integer quest code, a counter and a
  /// QuestOperation value. It has no routing ids and, in this file, appears as the element type of
  /// QuestNotify.Quests.
  /// </summary>
  [Serializable]
  public class QuestInfo : TBase
  {
    /// <summary>
    /// The only reference-typed field. It stays null until it is assigned or read, and it is read
    /// through PID's own Read method.
    /// </summary>
    private PID _questId;
    private int _questCode;
    private int _counter;
    private QuestOperation _op;

    public PID QuestId
    {
      get
      {
        return _questId;
      }
      set
      {
        __isset.questId = true;
        this._questId = value;
      }
    }

    public int QuestCode
    {
      get
      {
        return _questCode;
      }
      set
      {
        __isset.questCode = true;
        this._questCode = value;
      }
    }

    public int Counter
    {
      get
      {
        return _counter;
      }
      set
      {
        __isset.counter = true;
        this._counter = value;
      }
    }

    public QuestOperation Op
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


    /// <summary>
    /// Presence flags for the four fields. With nothing preset, all four start false.
    /// </summary>
    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool questId;
      public bool questCode;
      public bool counter;
      public bool op;
    }

    /// <summary>
    /// Sets nothing. A new QuestInfo written unchanged produces an empty struct holding only a stop
    /// marker, so a receiver sees QuestCode, Counter and Op as absent rather than 0.
    /// </summary>
    public QuestInfo() {
    }

    /// <summary>
    /// Uses the same field loop as the enclosing messages, except that id 1 holds a nested struct
    /// and is accepted only with wire type Struct.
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
              // A new PID is created for each occurrence, so a repeated id 1 replaces the earlier
              // value rather than merging into it. The assignment happens before the nested Read,
              // so QuestId is already flagged even if that Read throws partway.
              QuestId = new PID();
              QuestId.Read(iprot);
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.I32) {
              QuestCode = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.I32) {
              Counter = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.I32) {
              // The cast to QuestOperation is unchecked, like the id casts: an unrecognised number
              // is kept as that raw value.
              Op = (QuestOperation)iprot.ReadI32();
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
      TStruct struc = new TStruct("QuestInfo");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      // The nested id needs both its flag and a non-null value before it is written. The three int
      // fields need only their flags, since a value type cannot be null.
      if (QuestId != null && __isset.questId) {
        field.Name = "questId";
        field.Type = TType.Struct;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        QuestId.Write(oprot);
        oprot.WriteFieldEnd();
      }
      // A flagged 0 is written like any other value; presence, not the value, decides whether a
      // field is sent.
      if (__isset.questCode) {
        field.Name = "questCode";
        field.Type = TType.I32;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(QuestCode);
        oprot.WriteFieldEnd();
      }
      if (__isset.counter) {
        field.Name = "counter";
        field.Type = TType.I32;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Counter);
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
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

  }
}

namespace Com.BradeRio.MoeOfLegends.GameServer.Protocol
{
  /// <summary>
  /// Request naming one quest by its QuestCode under MOL and QUEST_GET_REWARD_REQ. The ids are
  /// preset and the code has to be assigned.
  /// </summary>
  [Serializable]
  public class QuestGetRewardRequest : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    /// <summary>
    /// Because the field is a plain int, 0 and "not supplied" can be told apart only through
    /// __isset.questCode.
    /// </summary>
    private int _questCode;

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

    public int QuestCode
    {
      get
      {
        return _questCode;
      }
      set
      {
        __isset.questCode = true;
        this._questCode = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool majorId;
      public bool minorId;
      public bool questCode;
    }

    /// <summary>
    /// QuestCode is left unflagged, so a request written without assigning it carries only ids 1
    /// and 2.
    /// </summary>
    public QuestGetRewardRequest() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.QUEST_GET_REWARD_REQ;
      this.__isset.minorId = true;
    }

    /// <summary>
    /// Reads ids 1 to 3 in whatever order they arrive, skipping anything else. A QuestCode missing
    /// from the input leaves 0 and a clear flag on a fresh instance.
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
              QuestCode = iprot.ReadI32();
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
    /// Emits majorId and minorId, which the constructor always flags, followed by questCode only if
    /// it was assigned.
    /// </summary>
    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("QuestGetRewardRequest");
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
      if (__isset.questCode) {
        field.Name = "questCode";
        field.Type = TType.I32;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(QuestCode);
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
  /// Response carrying an error code at id 3 and a quest code at id 4 under MOL and
  /// QUEST_GET_REWARD_RES.
  /// </summary>
  [Serializable]
  public class QuestGetRewardResponse : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    /// <summary>
    /// Starts as INTERNAL_FAIL with its flag raised, so an untouched response reports that code.
    /// </summary>
    private QuestGetRewardErrorCode _errorCode;
    private int _questCode;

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

    public QuestGetRewardErrorCode ErrorCode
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

    public int QuestCode
    {
      get
      {
        return _questCode;
      }
      set
      {
        __isset.questCode = true;
        this._questCode = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool majorId;
      public bool minorId;
      public bool errorCode;
      public bool questCode;
    }

    /// <summary>
    /// Unlike the requests, the response also presets and flags the error code. A handler that sets
    /// only QuestCode still sends errorCode = INTERNAL_FAIL, so any other outcome has to be
    /// assigned explicitly.
    /// </summary>
    public QuestGetRewardResponse() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.QUEST_GET_REWARD_RES;
      this.__isset.minorId = true;
      this._errorCode = QuestGetRewardErrorCode.INTERNAL_FAIL;
      this.__isset.errorCode = true;
    }

    /// <summary>
    /// The same default works on the reading side. If a fresh instance reads input without id 3,
    /// ErrorCode stays INTERNAL_FAIL from the constructor rather than becoming 0.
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
              // An unchecked cast: a numeric code not declared in QuestGetRewardErrorCode is still
              // stored as that number.
              ErrorCode = (QuestGetRewardErrorCode)iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.I32) {
              QuestCode = iprot.ReadI32();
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
    /// Always writes ids 1 to 3, because the constructor flagged them, and writes id 4 only after
    /// QuestCode has been assigned or read.
    /// </summary>
    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("QuestGetRewardResponse");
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
      if (__isset.questCode) {
        field.Name = "questCode";
        field.Type = TType.I32;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(QuestCode);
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
  /// Request under MOL and QUEST_WANTED_INFO_REQ whose only payload is the IsForceRefresh boolean.
  /// </summary>
  [Serializable]
  public class QuestWantedInfoRequest : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    /// <summary>
    /// Defaults to false. Whether false is actually sent depends on __isset.isForceRefresh.
    /// </summary>
    private bool _isForceRefresh;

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

    public bool IsForceRefresh
    {
      get
      {
        return _isForceRefresh;
      }
      set
      {
        __isset.isForceRefresh = true;
        this._isForceRefresh = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool majorId;
      public bool minorId;
      public bool isForceRefresh;
    }

    /// <summary>
    /// IsForceRefresh is left unset, so id 3 is absent unless assigned. Assigning false sends an
    /// explicit false, which a receiver can tell apart from absence by its flag.
    /// </summary>
    public QuestWantedInfoRequest() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.QUEST_WANTED_INFO_REQ;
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
            // Accepted only with wire type Bool. A field with id 3 and any other type is skipped,
            // and IsForceRefresh keeps its prior value and flag.
            if (field.Type == TType.Bool) {
              IsForceRefresh = iprot.ReadBool();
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
      TStruct struc = new TStruct("QuestWantedInfoRequest");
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
      // Written with WriteBool under wire type Bool, which is the only type the Read above accepts
      // for id 3.
      if (__isset.isForceRefresh) {
        field.Name = "isForceRefresh";
        field.Type = TType.Bool;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(IsForceRefresh);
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
  /// Response under MOL and QUEST_WANTED_INFO_RES with an error code, the acceptable quests, the
  /// accepted quest, two counts and a remaining refresh time as ids 3 to 8.
  /// </summary>
  [Serializable]
  public class QuestWantedInfoResponse : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    private QuestWantedInfoErrorCode _errorCode;
    /// <summary>
    /// The two reference fields start null and unflagged, and each is written only when it has been
    /// given a non-null value.
    /// </summary>
    private List<QuestWantedInfo> _acceptableQuests;
    private QuestWantedInfo _acceptedQuest;
    private int _finishedCount;
    private int _freeRefreshCount;
    /// <summary>
    /// The only 64-bit field in this message; the two counts above it are 32-bit.
    /// </summary>
    private long _remainingRefreshTime;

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

    public QuestWantedInfoErrorCode ErrorCode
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

    public List<QuestWantedInfo> AcceptableQuests
    {
      get
      {
        return _acceptableQuests;
      }
      set
      {
        __isset.acceptableQuests = true;
        this._acceptableQuests = value;
      }
    }

    public QuestWantedInfo AcceptedQuest
    {
      get
      {
        return _acceptedQuest;
      }
      set
      {
        __isset.acceptedQuest = true;
        this._acceptedQuest = value;
      }
    }

    public int FinishedCount
    {
      get
      {
        return _finishedCount;
      }
      set
      {
        __isset.finishedCount = true;
        this._finishedCount = value;
      }
    }

    public int FreeRefreshCount
    {
      get
      {
        return _freeRefreshCount;
      }
      set
      {
        __isset.freeRefreshCount = true;
        this._freeRefreshCount = value;
      }
    }

    public long RemainingRefreshTime
    {
      get
      {
        return _remainingRefreshTime;
      }
      set
      {
        __isset.remainingRefreshTime = true;
        this._remainingRefreshTime = value;
      }
    }


    /// <summary>
    /// Eight presence flags. After construction, only majorId, minorId and errorCode are true.
    /// </summary>
    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool majorId;
      public bool minorId;
      public bool errorCode;
      public bool acceptableQuests;
      public bool acceptedQuest;
      public bool finishedCount;
      public bool freeRefreshCount;
      public bool remainingRefreshTime;
    }

    /// <summary>
    /// Presets the routing ids and an INTERNAL_FAIL error code. All payload fields are left
    /// unflagged, so an untouched response carries just those three fields.
    /// </summary>
    public QuestWantedInfoResponse() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.QUEST_WANTED_INFO_RES;
      this.__isset.minorId = true;
      this._errorCode = QuestWantedInfoErrorCode.INTERNAL_FAIL;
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
              // An unchecked cast into QuestWantedInfoErrorCode, the same as for the other error
              // codes.
              ErrorCode = (QuestWantedInfoErrorCode)iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.List) {
              {
                // A new list is allocated on each occurrence of id 4, replacing any earlier list
                // instead of extending it.
                AcceptableQuests = new List<QuestWantedInfo>();
                // The element count comes from the list header. For example, a header of (Struct,
                // 2) makes the loop read exactly two QuestWantedInfo structs before ReadListEnd.
                TList _list4 = iprot.ReadListBegin();
                for( int _i5 = 0; _i5 < _list4.Count; ++_i5)
                {
                  QuestWantedInfo _elem6 = new QuestWantedInfo();
                  _elem6.Read(iprot);
                  AcceptableQuests.Add(_elem6);
                }
                iprot.ReadListEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == TType.Struct) {
              // A fresh QuestWantedInfo is created for each occurrence of id 5. If id 5 is absent,
              // AcceptedQuest keeps its current value, which is null on a fresh instance.
              AcceptedQuest = new QuestWantedInfo();
              AcceptedQuest.Read(iprot);
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 6:
            if (field.Type == TType.I32) {
              FinishedCount = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 7:
            if (field.Type == TType.I32) {
              FreeRefreshCount = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 8:
            // Only wire type I64 is accepted here. An I32 value sent under id 8 is skipped rather
            // than widened, leaving RemainingRefreshTime at 0 on a fresh instance.
            if (field.Type == TType.I64) {
              RemainingRefreshTime = iprot.ReadI64();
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
    /// Writes up to eight fields in id order. The preset three are always present, and each payload
    /// field is written only after it has been assigned.
    /// </summary>
    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("QuestWantedInfoResponse");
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
      // As in QuestNotify, the null check guards the Count access and the loop, and the flag shows
      // the list was assigned.
      if (AcceptableQuests != null && __isset.acceptableQuests) {
        field.Name = "acceptableQuests";
        field.Type = TType.List;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        {
          // The count is taken when the header is written, so the list must keep the same length
          // until the loop has written every element.
          oprot.WriteListBegin(new TList(TType.Struct, AcceptableQuests.Count));
          foreach (QuestWantedInfo _iter7 in AcceptableQuests)
          {
            _iter7.Write(oprot);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      // A null AcceptedQuest is left out even when flagged, so a receiver sees null and never-set
      // the same way: id 5 is absent.
      if (AcceptedQuest != null && __isset.acceptedQuest) {
        field.Name = "acceptedQuest";
        field.Type = TType.Struct;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        AcceptedQuest.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (__isset.finishedCount) {
        field.Name = "finishedCount";
        field.Type = TType.I32;
        field.ID = 6;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(FinishedCount);
        oprot.WriteFieldEnd();
      }
      if (__isset.freeRefreshCount) {
        field.Name = "freeRefreshCount";
        field.Type = TType.I32;
        field.ID = 7;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(FreeRefreshCount);
        oprot.WriteFieldEnd();
      }
      if (__isset.remainingRefreshTime) {
        field.Name = "remainingRefreshTime";
        field.Type = TType.I64;
        field.ID = 8;
        oprot.WriteFieldBegin(field);
        // Written with WriteI64, matching the I64 type that Read requires for id 8.
        oprot.WriteI64(RemainingRefreshTime);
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
  /// Record for one wanted quest, holding an integer quest code and an integer quality as ids 1 and
  /// 2. In this file it is used as both the list element and the single nested struct of
  /// QuestWantedInfoResponse.
  /// </summary>
  [Serializable]
  public class QuestWantedInfo : TBase
  {
    private int _questCode;
    private int _quality;

    public int QuestCode
    {
      get
      {
        return _questCode;
      }
      set
      {
        __isset.questCode = true;
        this._questCode = value;
      }
    }

    public int Quality
    {
      get
      {
        return _quality;
      }
      set
      {
        __isset.quality = true;
        this._quality = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool questCode;
      public bool quality;
    }

    /// <summary>
    /// Presets nothing, so an unassigned instance writes as an empty struct and reads back with
    /// QuestCode and Quality at 0 and unflagged.
    /// </summary>
    public QuestWantedInfo() {
    }

    /// <summary>
    /// Reads ids 1 and 2 as 32-bit integers and skips everything else, including fields of the
    /// wrong wire type.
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
              QuestCode = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.I32) {
              Quality = iprot.ReadI32();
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
    /// Writes QuestCode and Quality only if each was assigned; a flagged 0 is still sent.
    /// </summary>
    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("QuestWantedInfo");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      if (__isset.questCode) {
        field.Name = "questCode";
        field.Type = TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(QuestCode);
        oprot.WriteFieldEnd();
      }
      if (__isset.quality) {
        field.Name = "quality";
        field.Type = TType.I32;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Quality);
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
  /// Request under MOL and QUEST_WANTED_ACCEPT_REQ naming the quest by QuestCode at id 3.
  /// </summary>
  [Serializable]
  public class QuestWantedAcceptRequest : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    private int _questCode;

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

    public int QuestCode
    {
      get
      {
        return _questCode;
      }
      set
      {
        __isset.questCode = true;
        this._questCode = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool majorId;
      public bool minorId;
      public bool questCode;
    }

    /// <summary>
    /// Only the routing ids are flagged. QuestCode must be assigned, or the request goes out
    /// without id 3.
    /// </summary>
    public QuestWantedAcceptRequest() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.QUEST_WANTED_ACCEPT_REQ;
      this.__isset.minorId = true;
    }

    /// <summary>
    /// Reads the same three ids as the other single-code requests; any other id is skipped without
    /// error.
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
              QuestCode = iprot.ReadI32();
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
    /// Writes ids 1 and 2 unconditionally after construction, and id 3 only once QuestCode has been
    /// assigned.
    /// </summary>
    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("QuestWantedAcceptRequest");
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
      if (__isset.questCode) {
        field.Name = "questCode";
        field.Type = TType.I32;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(QuestCode);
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
  /// Response under MOL and QUEST_WANTED_ACCEPT_RES with no payload beyond its error code.
  /// </summary>
  [Serializable]
  public class QuestWantedAcceptResponse : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    private QuestWantedAcceptErrorCode _errorCode;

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

    public QuestWantedAcceptErrorCode ErrorCode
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
    /// All three fields are preset and flagged, so an untouched instance is already complete and
    /// reports INTERNAL_FAIL.
    /// </summary>
    public QuestWantedAcceptResponse() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.QUEST_WANTED_ACCEPT_RES;
      this.__isset.minorId = true;
      this._errorCode = QuestWantedAcceptErrorCode.INTERNAL_FAIL;
      this.__isset.errorCode = true;
    }

    /// <summary>
    /// Every id above 3 is skipped. If id 3 is missing, a fresh instance keeps INTERNAL_FAIL.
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
              // An unchecked cast into QuestWantedAcceptErrorCode; undeclared numbers pass through
              // as they are.
              ErrorCode = (QuestWantedAcceptErrorCode)iprot.ReadI32();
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
    /// Because the constructor flags all three fields, this always writes ids 1 to 3 unless a
    /// caller clears a flag in __isset.
    /// </summary>
    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("QuestWantedAcceptResponse");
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
  /// Request under MOL and QUEST_WANTED_ABANDON_REQ naming a quest by QuestCode. Its layout matches
  /// QuestWantedAcceptRequest, and only the preset minor id differs.
  /// </summary>
  [Serializable]
  public class QuestWantedAbandonRequest : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    private int _questCode;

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

    public int QuestCode
    {
      get
      {
        return _questCode;
      }
      set
      {
        __isset.questCode = true;
        this._questCode = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool majorId;
      public bool minorId;
      public bool questCode;
    }

    /// <summary>
    /// QuestCode is left unflagged, so it must be assigned for id 3 to be sent.
    /// </summary>
    public QuestWantedAbandonRequest() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.QUEST_WANTED_ABANDON_REQ;
      this.__isset.minorId = true;
    }

    /// <summary>
    /// Reads ids 1 to 3 and skips the rest. A receiver distinguishes the abandon request from the
    /// accept request only by the value in MinorId.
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
              QuestCode = iprot.ReadI32();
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
    /// Writes the preset routing ids, then questCode if it was assigned.
    /// </summary>
    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("QuestWantedAbandonRequest");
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
      if (__isset.questCode) {
        field.Name = "questCode";
        field.Type = TType.I32;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(QuestCode);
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
  /// Response under MOL and QUEST_WANTED_ABANDON_RES carrying only an error code.
  /// </summary>
  [Serializable]
  public class QuestWantedAbandonResponse : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    private QuestWantedAbandonErrorCode _errorCode;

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

    public QuestWantedAbandonErrorCode ErrorCode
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
    /// The error code is preset and flagged, so INTERNAL_FAIL is reported unless it is replaced.
    /// </summary>
    public QuestWantedAbandonResponse() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.QUEST_WANTED_ABANDON_RES;
      this.__isset.minorId = true;
      this._errorCode = QuestWantedAbandonErrorCode.INTERNAL_FAIL;
      this.__isset.errorCode = true;
    }

    /// <summary>
    /// If the input lacks id 3, ErrorCode keeps whatever value the instance already held, which is
    /// INTERNAL_FAIL on a fresh one.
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
              ErrorCode = (QuestWantedAbandonErrorCode)iprot.ReadI32();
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
    /// Always writes the three preset fields and nothing more.
    /// </summary>
    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("QuestWantedAbandonResponse");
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
  /// Message under MOL and QUEST_ACHIEVEMENT_NTF holding a list of QuestAchievementInfo entries. It
  /// has the same shape as QuestNotify, with a different element type and minor id.
  /// </summary>
  [Serializable]
  public class QuestAchievementNotify : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    /// <summary>
    /// Null and unflagged until it is assigned or read; it is written only when both flagged and
    /// non-null.
    /// </summary>
    private List<QuestAchievementInfo> _achievements;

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

    public List<QuestAchievementInfo> Achievements
    {
      get
      {
        return _achievements;
      }
      set
      {
        __isset.achievements = true;
        this._achievements = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool majorId;
      public bool minorId;
      public bool achievements;
    }

    /// <summary>
    /// Presets only the routing ids, so Achievements must be assigned for any entries to be sent.
    /// </summary>
    public QuestAchievementNotify() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.QUEST_ACHIEVEMENT_NTF;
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
                // Each occurrence of id 3 starts a new list, so the later of two occurrences wins.
                Achievements = new List<QuestAchievementInfo>();
                // Reads exactly as many QuestAchievementInfo structs as the header count. A count
                // of 0 yields an empty, flagged, non-null list.
                TList _list8 = iprot.ReadListBegin();
                for( int _i9 = 0; _i9 < _list8.Count; ++_i9)
                {
                  QuestAchievementInfo _elem10 = new QuestAchievementInfo();
                  _elem10.Read(iprot);
                  Achievements.Add(_elem10);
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
      TStruct struc = new TStruct("QuestAchievementNotify");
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
      // The flag and null test together keep a null Achievements list off the wire, and keep its
      // Count from being read.
      if (Achievements != null && __isset.achievements) {
        field.Name = "achievements";
        field.Type = TType.List;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        {
          // For example, two achievements produce a (Struct, 2) header followed by two nested
          // structs, each ending with its own stop marker.
          oprot.WriteListBegin(new TList(TType.Struct, Achievements.Count));
          foreach (QuestAchievementInfo _iter11 in Achievements)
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
  /// Record for one achievement, holding an integer code and counter and two 64-bit time values as
  /// ids 1 to 4. No fields are preset.
  /// </summary>
  [Serializable]
  public class QuestAchievementInfo : TBase
  {
    private int _achievementCode;
    private int _counter;
    /// <summary>
    /// Both time fields travel as I64. The code and counter travel as I32.
    /// </summary>
    private long _rewardTime;
    private long _finishTime;

    public int AchievementCode
    {
      get
      {
        return _achievementCode;
      }
      set
      {
        __isset.achievementCode = true;
        this._achievementCode = value;
      }
    }

    public int Counter
    {
      get
      {
        return _counter;
      }
      set
      {
        __isset.counter = true;
        this._counter = value;
      }
    }

    public long RewardTime
    {
      get
      {
        return _rewardTime;
      }
      set
      {
        __isset.rewardTime = true;
        this._rewardTime = value;
      }
    }

    public long FinishTime
    {
      get
      {
        return _finishTime;
      }
      set
      {
        __isset.finishTime = true;
        this._finishTime = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool achievementCode;
      public bool counter;
      public bool rewardTime;
      public bool finishTime;
    }

    /// <summary>
    /// Leaves every flag clear, so an unassigned instance writes as an empty struct.
    /// </summary>
    public QuestAchievementInfo() {
    }

    /// <summary>
    /// Reads ids 1 and 2 as I32 and ids 3 and 4 as I64. A value sent under a mismatched type is
    /// skipped rather than converted.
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
              AchievementCode = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.I32) {
              Counter = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.I64) {
              // A 32-bit value sent under id 3 is skipped by the type check above, so RewardTime
              // stays 0 on a fresh instance.
              RewardTime = iprot.ReadI64();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.I64) {
              FinishTime = iprot.ReadI64();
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
    /// Writes each of the four fields only if it is flagged, in id order, then a stop marker.
    /// </summary>
    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("QuestAchievementInfo");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      if (__isset.achievementCode) {
        field.Name = "achievementCode";
        field.Type = TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(AchievementCode);
        oprot.WriteFieldEnd();
      }
      if (__isset.counter) {
        field.Name = "counter";
        field.Type = TType.I32;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Counter);
        oprot.WriteFieldEnd();
      }
      // A flagged RewardTime of 0 is still sent; only the flag decides.
      if (__isset.rewardTime) {
        field.Name = "rewardTime";
        field.Type = TType.I64;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(RewardTime);
        oprot.WriteFieldEnd();
      }
      if (__isset.finishTime) {
        field.Name = "finishTime";
        field.Type = TType.I64;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(FinishTime);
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
  /// Request under MOL and QUEST_ACHIEVEMENT_INFO_REQ with no payload. A default-constructed
  /// instance is already complete.
  /// </summary>
  [Serializable]
  public class QuestAchievementInfoRequest : TBase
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
    /// Both fields are preset and flagged, so Write emits ids 1 and 2 without any further setup.
    /// </summary>
    public QuestAchievementInfoRequest() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.QUEST_ACHIEVEMENT_INFO_REQ;
      this.__isset.minorId = true;
    }

    /// <summary>
    /// Only ids 1 and 2 are read; every other id is skipped, so extra fields from a sender are
    /// tolerated.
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
    /// Always writes exactly the two routing ids unless a caller clears their flags.
    /// </summary>
    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("QuestAchievementInfoRequest");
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
  /// Response under MOL and QUEST_ACHIEVEMENT_INFO_RES carrying only an error code.
  /// </summary>
  [Serializable]
  public class QuestAchievementInfoResponse : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    private QuestAchievementInfoErrorCode _errorCode;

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

    public QuestAchievementInfoErrorCode ErrorCode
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
    /// Presets the error code to INTERNAL_FAIL with its flag raised, the same as the other
    /// responses.
    /// </summary>
    public QuestAchievementInfoResponse() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.QUEST_ACHIEVEMENT_INFO_RES;
      this.__isset.minorId = true;
      this._errorCode = QuestAchievementInfoErrorCode.INTERNAL_FAIL;
      this.__isset.errorCode = true;
    }

    /// <summary>
    /// A missing id 3 keeps the constructor's INTERNAL_FAIL on a fresh instance.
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
              // An unchecked cast into QuestAchievementInfoErrorCode.
              ErrorCode = (QuestAchievementInfoErrorCode)iprot.ReadI32();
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
    /// Writes the three preset fields, each gated by its flag.
    /// </summary>
    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("QuestAchievementInfoResponse");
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
  /// Request under MOL and QUEST_ACHIEVEMENT_GET_REWARD_REQ naming one achievement by
  /// AchievementCode at id 3.
  /// </summary>
  [Serializable]
  public class QuestAchievementGetRewardRequest : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    private int _achievementCode;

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

    public int AchievementCode
    {
      get
      {
        return _achievementCode;
      }
      set
      {
        __isset.achievementCode = true;
        this._achievementCode = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool majorId;
      public bool minorId;
      public bool achievementCode;
    }

    /// <summary>
    /// AchievementCode is not preset, so a request sent without assigning it carries only the
    /// routing ids.
    /// </summary>
    public QuestAchievementGetRewardRequest() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.QUEST_ACHIEVEMENT_GET_REWARD_REQ;
      this.__isset.minorId = true;
    }

    /// <summary>
    /// Reads ids 1 to 3 and skips anything else. A 0 read from the wire sets the flag, unlike the
    /// unassigned default.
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
              AchievementCode = iprot.ReadI32();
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
    /// Writes achievementCode only after it has been assigned or read, even when its value is 0.
    /// </summary>
    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("QuestAchievementGetRewardRequest");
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
      if (__isset.achievementCode) {
        field.Name = "achievementCode";
        field.Type = TType.I32;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(AchievementCode);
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
  /// Response under MOL and QUEST_ACHIEVEMENT_GET_REWARD_RES with an error code at id 3 and an
  /// achievement code at id 4.
  /// </summary>
  [Serializable]
  public class QuestAchievementGetRewardResponse : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    private QuestAchievementGetRewardErrorCode _errorCode;
    private int _achievementCode;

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

    public QuestAchievementGetRewardErrorCode ErrorCode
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

    public int AchievementCode
    {
      get
      {
        return _achievementCode;
      }
      set
      {
        __isset.achievementCode = true;
        this._achievementCode = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool majorId;
      public bool minorId;
      public bool errorCode;
      public bool achievementCode;
    }

    /// <summary>
    /// The routing ids and an INTERNAL_FAIL error code are preset and flagged. AchievementCode is
    /// left unflagged until assigned.
    /// </summary>
    public QuestAchievementGetRewardResponse() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.QUEST_ACHIEVEMENT_GET_REWARD_RES;
      this.__isset.minorId = true;
      this._errorCode = QuestAchievementGetRewardErrorCode.INTERNAL_FAIL;
      this.__isset.errorCode = true;
    }

    /// <summary>
    /// As in the other responses, an absent id 3 leaves ErrorCode at INTERNAL_FAIL on a fresh
    /// instance. An absent id 4 leaves AchievementCode at 0 with its flag clear.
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
              // An unchecked cast into QuestAchievementGetRewardErrorCode; undeclared numbers are
              // kept as they are.
              ErrorCode = (QuestAchievementGetRewardErrorCode)iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.I32) {
              AchievementCode = iprot.ReadI32();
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
    /// Writes ids 1 to 3 as preset, then id 4 once AchievementCode has been set, and closes with
    /// the stop marker the reader's loop waits for.
    /// </summary>
    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("QuestAchievementGetRewardResponse");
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
      if (__isset.achievementCode) {
        field.Name = "achievementCode";
        field.Type = TType.I32;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(AchievementCode);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

  }
}
