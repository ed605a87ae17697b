/*
 * Defines the activity messages and the plain structs nested inside them, each able to read and
 * write itself on a Thrift protocol. Every property setter raises a matching flag in its Isset
 * struct, and Write emits only flagged fields, so a value that was never assigned never reaches
 * the wire. Read walks the incoming field stream until the stop marker. It matches each field on
 * id and wire type and skips anything else. Lists are read and written by calling each element's
 * own Read and Write, so ActivityInfo holds SubActivityInfo, which holds ActivityConditionInfo.
 * Message classes preset their major and minor ids in the constructor, and responses also preset a
 * failure error code, so these fields are present on every fresh instance.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

// Activity messages and structs, laid out as the Thrift 0.9 C# generator writes them.
// No .thrift source is in the repository, so field ids follow the convention of the classes
// already present: 1 majorId, 2 minorId, 3 errorCode (responses only), then the payload fields
// in order; plain structs number their fields from 1.
namespace Com.BradeRio.MoeOfLegends.GameServer.Protocol
{
  /// <summary>
  /// Carries only the two header ids. The constructor flags both, so Write on a fresh instance
  /// always emits fields 1 and 2 and nothing else.
  /// </summary>
  [Serializable]
  public class ActivityInfoRequest : TBase
  {
    /// <summary>
    /// The header ids are held as enums but travel as I32. Read casts whatever integer arrives, so
    /// a number with no named enum member is kept as is rather than rejected.
    /// </summary>
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;

    public GameServerMajorId MajorId
    {
      get
      {
        return _majorId;
      }
      // Every setter raises the flag even when the new value equals the old one or is the enum
      // default; that flag, not the value, decides whether Write emits the field.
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
    /// This is a public field, not a property, so a caller can clear one flag in place (for example
    /// __isset.minorId = false) to keep that field out of Write without changing its stored value.
    /// </summary>
    public Isset __isset;
    /// <summary>
    /// Marked serializable along with the class, so .NET serialization carries the flags together
    /// with the values they guard.
    /// </summary>
    [Serializable]
    public struct Isset {
      public bool majorId;
      public bool minorId;
    }

    /// <summary>
    /// Presets and flags both header ids. Read overwrites them only when the stream carries field 1
    /// or 2 as I32, so a stream that lacks them leaves MOL and ACTIVITY_INFO_REQ in place.
    /// </summary>
    public ActivityInfoRequest() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.ACTIVITY_INFO_REQ;
      this.__isset.minorId = true;
    }

    /// <summary>
    /// Fills this instance in place and does not reset it first. It reads one field header at a
    /// time, dispatches on the id, and leaves the loop at the Stop marker that Write puts at the
    /// end of every struct.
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
        // A known id with an unexpected wire type goes to Skip, the same as an unknown id, so the
        // field keeps its earlier value and flag. For example, field 2 sent as a string leaves
        // MinorId at ACTIVITY_INFO_REQ.
        switch (field.ID)
        {
          case 1:
            if (field.Type == TType.I32) {
              // Assigning through the property rather than the backing field raises the flag
              // again, so a value that was read is written back out on the next Write.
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
          // Skip consumes the whole value of the unrecognised field, including nested structs and
          // lists, which keeps the stream aligned for the next ReadFieldBegin.
          default: 
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        // ReadFieldEnd is called once for every ReadFieldBegin, whether the field was read or
        // skipped, so begin and end calls stay balanced for protocols that track nesting.
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    /// <summary>
    /// Writes the flagged fields in ascending id order between struct begin and struct end, then
    /// the stop marker that the reading loop waits for.
    /// </summary>
    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("ActivityInfoRequest");
      oprot.WriteStructBegin(struc);
      // One TField is reused for every field. Name, Type and ID are all reassigned before each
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
      // Without this stop marker, a reader's loop would go on to treat the bytes that follow the
      // struct as further fields.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

  }
}

namespace Com.BradeRio.MoeOfLegends.GameServer.Protocol
{
  /// <summary>
  /// Holds the header ids, an error code and a list of activities. A fresh instance writes fields 1
  /// to 3 and reports INTERNAL_FAIL until ErrorCode is assigned.
  /// </summary>
  [Serializable]
  public class ActivityInfoResponse : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    private ActivityInfoErrorCode _errorCode;
    /// <summary>
    /// Stays null until it is assigned or read. While it is null, field 4 is left out of Write even
    /// if its flag is raised.
    /// </summary>
    private List<ActivityInfo> _activities;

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

    public ActivityInfoErrorCode ErrorCode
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

    public List<ActivityInfo> Activities
    {
      get
      {
        return _activities;
      }
      // The setter stores the caller's list reference, so changes made to that list later still
      // show up in the next Write.
      set
      {
        __isset.activities = true;
        this._activities = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool majorId;
      public bool minorId;
      public bool errorCode;
      public bool activities;
    }

    /// <summary>
    /// The error code starts as INTERNAL_FAIL and is flagged. A caller that fills Activities but
    /// never assigns ErrorCode therefore still sends the failure code.
    /// </summary>
    public ActivityInfoResponse() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.ACTIVITY_INFO_RES;
      this.__isset.minorId = true;
      this._errorCode = ActivityInfoErrorCode.INTERNAL_FAIL;
      this.__isset.errorCode = true;
    }

    /// <summary>
    /// Same loop as the request, plus an error-code case and a list case. Because nothing is reset,
    /// reading a stream that lacks field 3 keeps the INTERNAL_FAIL preset from the constructor.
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
              // As with the header ids, any integer is accepted and cast to ActivityInfoErrorCode
              // without checking it against the named members.
              ErrorCode = (ActivityInfoErrorCode)iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.List) {
              {
                // A fresh list replaces Activities before it is filled, so reading into a reused
                // instance drops the earlier entries instead of appending to them.
                Activities = new List<ActivityInfo>();
                // The list header supplies the element count, and the loop reads exactly that many
                // nested structs before ReadListEnd closes the list. On a fresh instance, an empty
                // list on the wire gives a non-null, empty, flagged Activities, while an absent
                // field leaves it null.
                TList _list0 = iprot.ReadListBegin();
                for( int _i1 = 0; _i1 < _list0.Count; ++_i1)
                {
                  // Each element is a new ActivityInfo. Its Read consumes the nested struct up to
                  // that struct's own stop marker, then control returns here for the next element.
                  ActivityInfo _elem2 = new ActivityInfo();
                  _elem2.Read(iprot);
                  Activities.Add(_elem2);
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
    /// Emits fields 1 to 3 whenever they are flagged, but the list needs both a flag and a non-null
    /// value, because it is a reference type.
    /// </summary>
    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("ActivityInfoResponse");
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
      // Both checks must pass. Setting Activities to null raises the flag but still writes
      // nothing, so a receiver sees field 4 as absent.
      if (Activities != null && __isset.activities) {
        field.Name = "activities";
        field.Type = TType.List;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        {
          // The element type and count go first so the reader knows how many structs follow. For
          // example, three activities write the header (Struct, 3) and then three ActivityInfo
          // bodies.
          oprot.WriteListBegin(new TList(TType.Struct, Activities.Count));
          foreach (ActivityInfo _iter3 in Activities)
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
  /// A nested struct with no header ids and an empty constructor. Nothing is flagged until a
  /// property is assigned, so a fresh instance writes only the stop marker.
  /// </summary>
  [Serializable]
  public class ActivityInfo : TBase
  {
    private string _id;
    private string _name;
    private string _desc;
    private string _icon;
    /// <summary>
    /// Both times travel as I64 and pass through unchanged; nothing here checks that BeginTime
    /// comes before EndTime.
    /// </summary>
    private long _beginTime;
    private long _endTime;
    private List<SubActivityInfo> _subActivities;

    public string Id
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

    public string Desc
    {
      get
      {
        return _desc;
      }
      set
      {
        __isset.desc = true;
        this._desc = value;
      }
    }

    public string Icon
    {
      get
      {
        return _icon;
      }
      set
      {
        __isset.icon = true;
        this._icon = value;
      }
    }

    public long BeginTime
    {
      get
      {
        return _beginTime;
      }
      set
      {
        __isset.beginTime = true;
        this._beginTime = value;
      }
    }

    public long EndTime
    {
      get
      {
        return _endTime;
      }
      set
      {
        __isset.endTime = true;
        this._endTime = value;
      }
    }

    public List<SubActivityInfo> SubActivities
    {
      get
      {
        return _subActivities;
      }
      set
      {
        __isset.subActivities = true;
        this._subActivities = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool id;
      public bool name;
      public bool desc;
      public bool icon;
      public bool beginTime;
      public bool endTime;
      public bool subActivities;
    }

    /// <summary>
    /// Every flag starts false. Each field that should be sent has to be assigned through its
    /// property first.
    /// </summary>
    public ActivityInfo() {
    }

    /// <summary>
    /// Reads ids 1 to 7. It is called once for each element of a parent's activity list, and it
    /// must stop exactly at its own Stop marker so the parent can continue with the next element.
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
            if (field.Type == TType.String) {
              Id = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.String) {
              Name = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.String) {
              Desc = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.String) {
              Icon = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == TType.I64) {
              BeginTime = iprot.ReadI64();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 6:
            if (field.Type == TType.I64) {
              EndTime = iprot.ReadI64();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 7:
            if (field.Type == TType.List) {
              {
                // As in ActivityInfoResponse, a new list replaces any earlier SubActivities
                // whenever field 7 is read.
                SubActivities = new List<SubActivityInfo>();
                TList _list4 = iprot.ReadListBegin();
                for( int _i5 = 0; _i5 < _list4.Count; ++_i5)
                {
                  SubActivityInfo _elem6 = new SubActivityInfo();
                  // SubActivityInfo.Read in turn reads its own Conditions list, so a single
                  // response can nest activities, sub-activities and conditions three levels deep
                  // on one stream.
                  _elem6.Read(iprot);
                  SubActivities.Add(_elem6);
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
    /// String and list fields are written only when they are flagged and non-null. The two I64
    /// times need only their flags.
    /// </summary>
    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("ActivityInfo");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      // An empty string is still written because it is not null, so empty and absent are different
      // on the wire. A null Id with a raised flag is omitted.
      if (Id != null && __isset.id) {
        field.Name = "id";
        field.Type = TType.String;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Id);
        oprot.WriteFieldEnd();
      }
      if (Name != null && __isset.name) {
        field.Name = "name";
        field.Type = TType.String;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Name);
        oprot.WriteFieldEnd();
      }
      if (Desc != null && __isset.desc) {
        field.Name = "desc";
        field.Type = TType.String;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Desc);
        oprot.WriteFieldEnd();
      }
      if (Icon != null && __isset.icon) {
        field.Name = "icon";
        field.Type = TType.String;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Icon);
        oprot.WriteFieldEnd();
      }
      // Value-type fields cannot be null, so the flag alone decides. A flagged BeginTime of 0 is
      // written as 0.
      if (__isset.beginTime) {
        field.Name = "beginTime";
        field.Type = TType.I64;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(BeginTime);
        oprot.WriteFieldEnd();
      }
      if (__isset.endTime) {
        field.Name = "endTime";
        field.Type = TType.I64;
        field.ID = 6;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(EndTime);
        oprot.WriteFieldEnd();
      }
      // The nested list is written only when it is non-null and flagged. Each SubActivityInfo then
      // writes its own conditions list inside this one.
      if (SubActivities != null && __isset.subActivities) {
        field.Name = "subActivities";
        field.Type = TType.List;
        field.ID = 7;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteListBegin(new TList(TType.Struct, SubActivities.Count));
          foreach (SubActivityInfo _iter7 in SubActivities)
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
  /// A nested struct for one sub-activity: paired begin and end times for counting and for rewards,
  /// two weekday masks, a reward count, three loot code-and-count pairs and a list of conditions.
  /// Like ActivityInfo, it starts with nothing flagged.
  /// </summary>
  [Serializable]
  public class SubActivityInfo : TBase
  {
    private int _subId;
    private string _name;
    private string _desc;
    private int _loopType;
    private long _countBeginTime;
    private long _countEndTime;
    private long _rewardBeginTime;
    private long _rewardEndTime;
    /// <summary>
    /// Both masks are plain I32 values that are read and written without any interpretation here.
    /// </summary>
    private int _countWeekDayMask;
    private int _rewardWeekDayMask;
    private int _rewardCount;
    /// <summary>
    /// Loot codes are I32 and their counts are I64, so field ids 12 to 17 alternate between the two
    /// wire types.
    /// </summary>
    private int _lootInvCode1;
    private long _lootInvCount1;
    private int _lootInvCode2;
    private long _lootInvCount2;
    private int _lootInvCode3;
    private long _lootInvCount3;
    /// <summary>
    /// Uses the same ActivityConditionInfo type as ActivityConditionNotify, so a change to that
    /// struct affects both messages.
    /// </summary>
    private List<ActivityConditionInfo> _conditions;

    public int SubId
    {
      get
      {
        return _subId;
      }
      set
      {
        __isset.subId = true;
        this._subId = value;
      }
    }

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

    public string Desc
    {
      get
      {
        return _desc;
      }
      set
      {
        __isset.desc = true;
        this._desc = value;
      }
    }

    public int LoopType
    {
      get
      {
        return _loopType;
      }
      set
      {
        __isset.loopType = true;
        this._loopType = value;
      }
    }

    public long CountBeginTime
    {
      get
      {
        return _countBeginTime;
      }
      set
      {
        __isset.countBeginTime = true;
        this._countBeginTime = value;
      }
    }

    public long CountEndTime
    {
      get
      {
        return _countEndTime;
      }
      set
      {
        __isset.countEndTime = true;
        this._countEndTime = value;
      }
    }

    public long RewardBeginTime
    {
      get
      {
        return _rewardBeginTime;
      }
      set
      {
        __isset.rewardBeginTime = true;
        this._rewardBeginTime = value;
      }
    }

    public long RewardEndTime
    {
      get
      {
        return _rewardEndTime;
      }
      set
      {
        __isset.rewardEndTime = true;
        this._rewardEndTime = value;
      }
    }

    public int CountWeekDayMask
    {
      get
      {
        return _countWeekDayMask;
      }
      set
      {
        __isset.countWeekDayMask = true;
        this._countWeekDayMask = value;
      }
    }

    public int RewardWeekDayMask
    {
      get
      {
        return _rewardWeekDayMask;
      }
      set
      {
        __isset.rewardWeekDayMask = true;
        this._rewardWeekDayMask = value;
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

    public int LootInvCode1
    {
      get
      {
        return _lootInvCode1;
      }
      set
      {
        __isset.lootInvCode1 = true;
        this._lootInvCode1 = value;
      }
    }

    public long LootInvCount1
    {
      get
      {
        return _lootInvCount1;
      }
      set
      {
        __isset.lootInvCount1 = true;
        this._lootInvCount1 = value;
      }
    }

    public int LootInvCode2
    {
      get
      {
        return _lootInvCode2;
      }
      set
      {
        __isset.lootInvCode2 = true;
        this._lootInvCode2 = value;
      }
    }

    public long LootInvCount2
    {
      get
      {
        return _lootInvCount2;
      }
      set
      {
        __isset.lootInvCount2 = true;
        this._lootInvCount2 = value;
      }
    }

    public int LootInvCode3
    {
      get
      {
        return _lootInvCode3;
      }
      set
      {
        __isset.lootInvCode3 = true;
        this._lootInvCode3 = value;
      }
    }

    public long LootInvCount3
    {
      get
      {
        return _lootInvCount3;
      }
      set
      {
        __isset.lootInvCount3 = true;
        this._lootInvCount3 = value;
      }
    }

    public List<ActivityConditionInfo> Conditions
    {
      get
      {
        return _conditions;
      }
      set
      {
        __isset.conditions = true;
        this._conditions = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool subId;
      public bool name;
      public bool desc;
      public bool loopType;
      public bool countBeginTime;
      public bool countEndTime;
      public bool rewardBeginTime;
      public bool rewardEndTime;
      public bool countWeekDayMask;
      public bool rewardWeekDayMask;
      public bool rewardCount;
      public bool lootInvCode1;
      public bool lootInvCount1;
      public bool lootInvCode2;
      public bool lootInvCount2;
      public bool lootInvCode3;
      public bool lootInvCount3;
      public bool conditions;
    }

    /// <summary>
    /// Leaves all eighteen flags false, so only the fields assigned afterwards are sent.
    /// </summary>
    public SubActivityInfo() {
    }

    /// <summary>
    /// Reads ids 1 to 18 with the same skip-on-mismatch rule. Field 18 recurses into
    /// ActivityConditionInfo.Read once for each element in the list.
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
              SubId = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.String) {
              Name = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.String) {
              Desc = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.I32) {
              LoopType = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == TType.I64) {
              CountBeginTime = iprot.ReadI64();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 6:
            if (field.Type == TType.I64) {
              CountEndTime = iprot.ReadI64();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 7:
            if (field.Type == TType.I64) {
              RewardBeginTime = iprot.ReadI64();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 8:
            if (field.Type == TType.I64) {
              RewardEndTime = iprot.ReadI64();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 9:
            if (field.Type == TType.I32) {
              CountWeekDayMask = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 10:
            if (field.Type == TType.I32) {
              RewardWeekDayMask = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 11:
            if (field.Type == TType.I32) {
              RewardCount = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 12:
            if (field.Type == TType.I32) {
              LootInvCode1 = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 13:
            // Field 13 must arrive as I64. If it arrives as I32, the type test fails, Skip
            // discards it, and LootInvCount1 keeps its previous value and flag.
            if (field.Type == TType.I64) {
              LootInvCount1 = iprot.ReadI64();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 14:
            if (field.Type == TType.I32) {
              LootInvCode2 = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 15:
            if (field.Type == TType.I64) {
              LootInvCount2 = iprot.ReadI64();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 16:
            if (field.Type == TType.I32) {
              LootInvCode3 = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 17:
            if (field.Type == TType.I64) {
              LootInvCount3 = iprot.ReadI64();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 18:
            if (field.Type == TType.List) {
              {
                // Conditions is rebuilt from scratch each time field 18 is read, so earlier
                // entries do not survive a second Read.
                Conditions = new List<ActivityConditionInfo>();
                TList _list8 = iprot.ReadListBegin();
                for( int _i9 = 0; _i9 < _list8.Count; ++_i9)
                {
                  ActivityConditionInfo _elem10 = new ActivityConditionInfo();
                  _elem10.Read(iprot);
                  Conditions.Add(_elem10);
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
    /// Writes the eighteen fields in id order. Every int and long needs only its flag, while Name,
    /// Desc and Conditions also have to be non-null.
    /// </summary>
    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("SubActivityInfo");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      if (__isset.subId) {
        field.Name = "subId";
        field.Type = TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(SubId);
        oprot.WriteFieldEnd();
      }
      if (Name != null && __isset.name) {
        field.Name = "name";
        field.Type = TType.String;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Name);
        oprot.WriteFieldEnd();
      }
      if (Desc != null && __isset.desc) {
        field.Name = "desc";
        field.Type = TType.String;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Desc);
        oprot.WriteFieldEnd();
      }
      if (__isset.loopType) {
        field.Name = "loopType";
        field.Type = TType.I32;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(LoopType);
        oprot.WriteFieldEnd();
      }
      if (__isset.countBeginTime) {
        field.Name = "countBeginTime";
        field.Type = TType.I64;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(CountBeginTime);
        oprot.WriteFieldEnd();
      }
      if (__isset.countEndTime) {
        field.Name = "countEndTime";
        field.Type = TType.I64;
        field.ID = 6;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(CountEndTime);
        oprot.WriteFieldEnd();
      }
      if (__isset.rewardBeginTime) {
        field.Name = "rewardBeginTime";
        field.Type = TType.I64;
        field.ID = 7;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(RewardBeginTime);
        oprot.WriteFieldEnd();
      }
      if (__isset.rewardEndTime) {
        field.Name = "rewardEndTime";
        field.Type = TType.I64;
        field.ID = 8;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(RewardEndTime);
        oprot.WriteFieldEnd();
      }
      if (__isset.countWeekDayMask) {
        field.Name = "countWeekDayMask";
        field.Type = TType.I32;
        field.ID = 9;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(CountWeekDayMask);
        oprot.WriteFieldEnd();
      }
      if (__isset.rewardWeekDayMask) {
        field.Name = "rewardWeekDayMask";
        field.Type = TType.I32;
        field.ID = 10;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(RewardWeekDayMask);
        oprot.WriteFieldEnd();
      }
      if (__isset.rewardCount) {
        field.Name = "rewardCount";
        field.Type = TType.I32;
        field.ID = 11;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(RewardCount);
        oprot.WriteFieldEnd();
      }
      // Each loot code and each count is flagged and written on its own. Setting only LootInvCode1
      // sends field 12 without the count in field 13, so a receiver sees a code with no count.
      if (__isset.lootInvCode1) {
        field.Name = "lootInvCode1";
        field.Type = TType.I32;
        field.ID = 12;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(LootInvCode1);
        oprot.WriteFieldEnd();
      }
      if (__isset.lootInvCount1) {
        field.Name = "lootInvCount1";
        field.Type = TType.I64;
        field.ID = 13;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(LootInvCount1);
        oprot.WriteFieldEnd();
      }
      if (__isset.lootInvCode2) {
        field.Name = "lootInvCode2";
        field.Type = TType.I32;
        field.ID = 14;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(LootInvCode2);
        oprot.WriteFieldEnd();
      }
      if (__isset.lootInvCount2) {
        field.Name = "lootInvCount2";
        field.Type = TType.I64;
        field.ID = 15;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(LootInvCount2);
        oprot.WriteFieldEnd();
      }
      if (__isset.lootInvCode3) {
        field.Name = "lootInvCode3";
        field.Type = TType.I32;
        field.ID = 16;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(LootInvCode3);
        oprot.WriteFieldEnd();
      }
      if (__isset.lootInvCount3) {
        field.Name = "lootInvCount3";
        field.Type = TType.I64;
        field.ID = 17;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(LootInvCount3);
        oprot.WriteFieldEnd();
      }
      // Writes the nested conditions list under id 18 with element type Struct, and each element
      // writes its four numeric fields.
      if (Conditions != null && __isset.conditions) {
        field.Name = "conditions";
        field.Type = TType.List;
        field.ID = 18;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteListBegin(new TList(TType.Struct, Conditions.Count));
          foreach (ActivityConditionInfo _iter11 in Conditions)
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
  /// The smallest nested struct: a condition type, a target count, a current count and a rewarded
  /// time, all plain numbers with no header ids. It appears inside SubActivityInfo and
  /// ActivityConditionNotify lists.
  /// </summary>
  [Serializable]
  public class ActivityConditionInfo : TBase
  {
    private int _condType;
    private int _condCount;
    /// <summary>
    /// No relation between CurrCondCount and CondCount is enforced here, so either one can be
    /// larger when written or read.
    /// </summary>
    private int _currCondCount;
    /// <summary>
    /// RewardedTime travels as I64. A flagged zero is still written, so zero and absent stay
    /// distinct on the wire.
    /// </summary>
    private long _rewardedTime;

    public int CondType
    {
      get
      {
        return _condType;
      }
      set
      {
        __isset.condType = true;
        this._condType = value;
      }
    }

    public int CondCount
    {
      get
      {
        return _condCount;
      }
      set
      {
        __isset.condCount = true;
        this._condCount = value;
      }
    }

    public int CurrCondCount
    {
      get
      {
        return _currCondCount;
      }
      set
      {
        __isset.currCondCount = true;
        this._currCondCount = value;
      }
    }

    public long RewardedTime
    {
      get
      {
        return _rewardedTime;
      }
      set
      {
        __isset.rewardedTime = true;
        this._rewardedTime = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool condType;
      public bool condCount;
      public bool currCondCount;
      public bool rewardedTime;
    }

    /// <summary>
    /// Empty constructor, so no fields are flagged and a fresh instance writes only the stop
    /// marker.
    /// </summary>
    public ActivityConditionInfo() {
    }

    /// <summary>
    /// Reads ids 1 to 4. As a list element it has to consume exactly its own fields and stop
    /// marker, otherwise the parent's count-driven loop would read out of step.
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
              CondType = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.I32) {
              CondCount = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.I32) {
              CurrCondCount = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.I64) {
              RewardedTime = iprot.ReadI64();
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
    /// All four fields are value types, so each flag alone decides whether that field is written.
    /// </summary>
    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("ActivityConditionInfo");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      if (__isset.condType) {
        field.Name = "condType";
        field.Type = TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(CondType);
        oprot.WriteFieldEnd();
      }
      if (__isset.condCount) {
        field.Name = "condCount";
        field.Type = TType.I32;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(CondCount);
        oprot.WriteFieldEnd();
      }
      if (__isset.currCondCount) {
        field.Name = "currCondCount";
        field.Type = TType.I32;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(CurrCondCount);
        oprot.WriteFieldEnd();
      }
      if (__isset.rewardedTime) {
        field.Name = "rewardedTime";
        field.Type = TType.I64;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(RewardedTime);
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
  /// Carries the preset header ids plus a string activity id and an int sub-activity id, using the
  /// same types as ActivityInfo.Id and SubActivityInfo.SubId.
  /// </summary>
  [Serializable]
  public class ActivityGetRewardRequest : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    private string _id;
    private int _subId;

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

    public string Id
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

    public int SubId
    {
      get
      {
        return _subId;
      }
      set
      {
        __isset.subId = true;
        this._subId = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool majorId;
      public bool minorId;
      public bool id;
      public bool subId;
    }

    /// <summary>
    /// Presets and flags MOL and ACTIVITY_GET_REWARD_REQ. Id and SubId stay unflagged until they
    /// are assigned.
    /// </summary>
    public ActivityGetRewardRequest() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.ACTIVITY_GET_REWARD_REQ;
      this.__isset.minorId = true;
    }

    /// <summary>
    /// The header cases cast to enums, while cases 3 and 4 read a string and an int. A type
    /// mismatch on either one leaves that property unchanged.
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
              Id = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.I32) {
              SubId = iprot.ReadI32();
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
      TStruct struc = new TStruct("ActivityGetRewardRequest");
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
      // A null Id is dropped even when its flag is set. SubId is an int, so it is written whenever
      // it is flagged, including a value of 0.
      if (Id != null && __isset.id) {
        field.Name = "id";
        field.Type = TType.String;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Id);
        oprot.WriteFieldEnd();
      }
      if (__isset.subId) {
        field.Name = "subId";
        field.Type = TType.I32;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(SubId);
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
  /// A result message holding the header ids, an error code and a sub id. A fresh instance writes
  /// fields 1 to 3 with INTERNAL_FAIL until ErrorCode is assigned, and SubId goes out only once it
  /// is set.
  /// </summary>
  [Serializable]
  public class ActivityGetRewardResponse : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    private ActivityGetRewardErrorCode _errorCode;
    private int _subId;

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

    public ActivityGetRewardErrorCode ErrorCode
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

    public int SubId
    {
      get
      {
        return _subId;
      }
      set
      {
        __isset.subId = true;
        this._subId = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool majorId;
      public bool minorId;
      public bool errorCode;
      public bool subId;
    }

    /// <summary>
    /// INTERNAL_FAIL is preset and flagged, so a reply sent without assigning ErrorCode still
    /// carries that code rather than leaving field 3 out.
    /// </summary>
    public ActivityGetRewardResponse() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.ACTIVITY_GET_REWARD_RES;
      this.__isset.minorId = true;
      this._errorCode = ActivityGetRewardErrorCode.INTERNAL_FAIL;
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
              // Any integer is accepted and cast to ActivityGetRewardErrorCode without checking it
              // against the named members.
              ErrorCode = (ActivityGetRewardErrorCode)iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.I32) {
              SubId = iprot.ReadI32();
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
    /// All four fields are value types, so each is written whenever its flag is set; no null checks
    /// are needed.
    /// </summary>
    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("ActivityGetRewardResponse");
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
      if (__isset.subId) {
        field.Name = "subId";
        field.Type = TType.I32;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(SubId);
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
  /// Carries the header ids and a list of condition structs, with no error code. Here the list uses
  /// field id 3, whereas SubActivityInfo uses 18.
  /// </summary>
  [Serializable]
  public class ActivityConditionNotify : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    private List<ActivityConditionInfo> _conditions;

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

    public List<ActivityConditionInfo> Conditions
    {
      get
      {
        return _conditions;
      }
      set
      {
        __isset.conditions = true;
        this._conditions = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool majorId;
      public bool minorId;
      public bool conditions;
    }

    /// <summary>
    /// Presets and flags MOL and ACTIVITY_NTF. Conditions stays null, so a fresh instance writes
    /// only fields 1 and 2.
    /// </summary>
    public ActivityConditionNotify() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.ACTIVITY_NTF;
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
                // A fresh list replaces any earlier Conditions, and each element is read by
                // ActivityConditionInfo.Read until the count from the list header is reached.
                Conditions = new List<ActivityConditionInfo>();
                TList _list12 = iprot.ReadListBegin();
                for( int _i13 = 0; _i13 < _list12.Count; ++_i13)
                {
                  ActivityConditionInfo _elem14 = new ActivityConditionInfo();
                  _elem14.Read(iprot);
                  Conditions.Add(_elem14);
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
      TStruct struc = new TStruct("ActivityConditionNotify");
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
      // Needs both a non-null list and a raised flag. An empty but assigned list still writes the
      // header (Struct, 0), which a reader turns into an empty, non-null list.
      if (Conditions != null && __isset.conditions) {
        field.Name = "conditions";
        field.Type = TType.List;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteListBegin(new TList(TType.Struct, Conditions.Count));
          foreach (ActivityConditionInfo _iter15 in Conditions)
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
