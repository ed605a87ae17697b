/*
 * Defines the messages for fetching battle reports and for listing and attacking area rob targets,
 * along with the item structs that two of the replies carry. Each type keeps one private field per
 * property and a public Isset struct whose flag is set by that property's setter. Write emits only
 * flagged fields, and for strings, structs and lists only non-null ones, in ascending id order,
 * then a field stop. Read walks field headers until the stop marker, dispatches by id and expected
 * wire type, skips everything else, and assigns through the setters so that decoded fields become
 * flagged. Request and response constructors preset the major and minor ids, responses also start
 * with an INTERNAL_FAIL error code, and the two list-carrying responses hand each element to
 * BattleReportInfo or AreaRobTargetInfo Read and Write.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

// Area rob and battle report messages and structs, laid out as the Thrift 0.9 C# generator writes them.
// No .thrift source is in the repository, so field ids follow the convention of the classes
// already present: 1 majorId, 2 minorId, 3 errorCode (responses only), then the payload fields
// in order; plain structs number their fields from 1.
namespace Com.BradeRio.MoeOfLegends.GameServer.Protocol
{
  /// <summary>
  /// Request that asks for battle reports of one category; the constructor fills in the routing
  /// ids, so a caller only assigns Category before calling Write.
  /// </summary>
  [Serializable]
  public class BattleReportGetRequest : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    /// <summary>
    /// Category has no constructor default and its flag starts false, so a request built without
    /// assigning it is written with no field 3 at all, and the receiver's Category stays unflagged.
    /// </summary>
    private BattleReportCategory _category;

    public GameServerMajorId MajorId
    {
      get
      {
        return _majorId;
      }
      set
      {
        // Only assignments made through the property mark the field for Write; a value stored
        // straight into _majorId would be held but not sent unless the flag is already on.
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

    public BattleReportCategory Category
    {
      get
      {
        return _category;
      }
      set
      {
        __isset.category = true;
        this._category = value;
      }
    }


    /// <summary>
    /// Public and mutable, so a caller can clear a flag to leave a field out of the next Write
    /// without touching the stored value.
    /// </summary>
    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool majorId;
      public bool minorId;
      public bool category;
    }

    /// <summary>
    /// Writes the backing fields and raises their flags directly, so a new request already
    /// serializes fields 1 and 2 without any setter call.
    /// </summary>
    public BattleReportGetRequest() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.BATTLE_REPORT_GET_REQ;
      this.__isset.minorId = true;
    }

    /// <summary>
    /// Consumes fields until the Stop marker and never resets the instance first, so anything
    /// absent from the wire keeps its prior value; read into a new instance, a message without
    /// field 2 still reports BATTLE_REPORT_GET_REQ from the constructor.
    /// </summary>
    public void Read (TProtocol iprot)
    {
      TField field;
      iprot.ReadStructBegin();
      while (true)
      {
        field = iprot.ReadFieldBegin();
        // A Stop header carries no id or payload, so the loop must leave here before the switch
        // tries to dispatch it.
        if (field.Type == TType.Stop) { 
          break;
        }
        switch (field.ID)
        {
          case 1:
            if (field.Type == TType.I32) {
              // The cast does no range check: a number outside GameServerMajorId becomes an
              // undefined enum value instead of causing a failure.
              MajorId = (GameServerMajorId)iprot.ReadI32();
            } else { 
              // A known id with the wrong wire type is skipped whole, so the stream stays aligned
              // on the next field header instead of misreading the payload as an I32.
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
              Category = (BattleReportCategory)iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          // Unknown ids are skipped rather than rejected, which lets a peer add fields this class
          // does not define without breaking decoding.
          default: 
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        // Runs after every branch, including skips, so each ReadFieldBegin is paired with exactly
        // one ReadFieldEnd.
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    public void Write(TProtocol oprot) {
      // The struct name is passed to the protocol; encodings that carry only field ids do not
      // depend on it.
      TStruct struc = new TStruct("BattleReportGetRequest");
      oprot.WriteStructBegin(struc);
      // One TField is reused for every field; each branch sets Name, Type and ID before
      // WriteFieldBegin, so nothing from the previous field carries over.
      TField field = new TField();
      if (__isset.majorId) {
        field.Name = "majorId";
        field.Type = TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        // Enums go on the wire as their underlying int, matching the I32 read and cast in Read.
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
      if (__isset.category) {
        field.Name = "category";
        field.Type = TType.I32;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32((int)Category);
        oprot.WriteFieldEnd();
      }
      // The stop marker is what ends the reader's loop on the other side; without it Read would go
      // on consuming whatever bytes follow.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

  }
}

namespace Com.BradeRio.MoeOfLegends.GameServer.Protocol
{
  /// <summary>
  /// Reply to BattleReportGetRequest holding a result code and a list of report entries, each
  /// encoded by BattleReportInfo.
  /// </summary>
  [Serializable]
  public class BattleReportGetResponse : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    private BattleReportGetErrorCode _errorCode;
    /// <summary>
    /// Left null by the constructor with its flag off, so a response whose list is never assigned
    /// is written without field 4.
    /// </summary>
    private List<BattleReportInfo> _battleReports;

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

    public BattleReportGetErrorCode ErrorCode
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

    public List<BattleReportInfo> BattleReports
    {
      get
      {
        return _battleReports;
      }
      set
      {
        __isset.battleReports = true;
        this._battleReports = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool majorId;
      public bool minorId;
      public bool errorCode;
      public bool battleReports;
    }

    /// <summary>
    /// Starts with INTERNAL_FAIL already flagged, so a response sent before the handler assigns
    /// ErrorCode reports failure rather than an arbitrary zero code.
    /// </summary>
    public BattleReportGetResponse() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.BATTLE_REPORT_GET_RES;
      this.__isset.minorId = true;
      this._errorCode = BattleReportGetErrorCode.INTERNAL_FAIL;
      this.__isset.errorCode = true;
    }

    /// <summary>
    /// Example: a message holding fields 1, 2 and 4 with two reports and no field 3, read into a
    /// new instance, gives BattleReports two items while ErrorCode stays at INTERNAL_FAIL from the
    /// constructor.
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
              ErrorCode = (BattleReportGetErrorCode)iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            // Only a List header is accepted for id 4; a field of any other type with that id is
            // skipped and BattleReports keeps its previous value.
            if (field.Type == TType.List) {
              {
                // A fresh list replaces any earlier one, so reading twice into the same instance
                // does not append; a zero-count list yields an empty list, not null.
                BattleReports = new List<BattleReportInfo>();
                TList _list0 = iprot.ReadListBegin();
                // The loop runs exactly the count given in the list header; the element type in
                // that header is not compared with Struct before each element is decoded.
                for( int _i1 = 0; _i1 < _list0.Count; ++_i1)
                {
                  BattleReportInfo _elem2 = new BattleReportInfo();
                  // Each element reads its own nested struct up to its own stop marker, which
                  // leaves the stream positioned at the start of the next element.
                  _elem2.Read(iprot);
                  BattleReports.Add(_elem2);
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
      TStruct struc = new TStruct("BattleReportGetResponse");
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
      // Both checks are needed: assigning null through the setter still raises the flag, yet
      // nothing is written, so the receiver sees BattleReports as null rather than an empty list.
      if (BattleReports != null && __isset.battleReports) {
        field.Name = "battleReports";
        field.Type = TType.List;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        {
          // The header records the element type and the count taken now; the list must stay
          // unchanged until the foreach finishes, or the enumeration throws.
          oprot.WriteListBegin(new TList(TType.Struct, BattleReports.Count));
          foreach (BattleReportInfo _iter3 in BattleReports)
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
  /// One battle report entry; its constructor sets nothing, so every field starts unflagged and an
  /// untouched instance writes only the stop marker.
  /// </summary>
  [Serializable]
  public class BattleReportInfo : TBase
  {
    private BattleReportCategory _category;
    private PID _attackerId;
    private string _attackerName;
    private string _defenderName;
    private string _content;
    /// <summary>
    /// Held as a raw 64-bit value and passed through unchanged in both directions; no unit or epoch
    /// conversion happens here.
    /// </summary>
    private long _time;

    public BattleReportCategory Category
    {
      get
      {
        return _category;
      }
      set
      {
        __isset.category = true;
        this._category = value;
      }
    }

    public PID AttackerId
    {
      get
      {
        return _attackerId;
      }
      set
      {
        __isset.attackerId = true;
        this._attackerId = value;
      }
    }

    public string AttackerName
    {
      get
      {
        return _attackerName;
      }
      set
      {
        __isset.attackerName = true;
        this._attackerName = value;
      }
    }

    public string DefenderName
    {
      get
      {
        return _defenderName;
      }
      set
      {
        __isset.defenderName = true;
        this._defenderName = value;
      }
    }

    public string Content
    {
      get
      {
        return _content;
      }
      set
      {
        __isset.content = true;
        this._content = value;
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


    /// <summary>
    /// With no constructor defaults, each flag here turns on only through a setter call or through
    /// Read finding a matching field.
    /// </summary>
    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool category;
      public bool attackerId;
      public bool attackerName;
      public bool defenderName;
      public bool content;
      public bool time;
    }

    public BattleReportInfo() {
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
              Category = (BattleReportCategory)iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            // A new PID replaces any existing AttackerId before reading, so an earlier object
            // shared elsewhere is not modified by this Read.
            if (field.Type == TType.Struct) {
              AttackerId = new PID();
              AttackerId.Read(iprot);
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            // A string field arriving with any type other than String is skipped, leaving
            // AttackerName unchanged and unflagged on a new instance.
            if (field.Type == TType.String) {
              AttackerName = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.String) {
              DefenderName = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == TType.String) {
              Content = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 6:
            // Only I64 is accepted here; a sender that encodes this field as I32 has it skipped,
            // and Time stays 0.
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

    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("BattleReportInfo");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      if (__isset.category) {
        field.Name = "category";
        field.Type = TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32((int)Category);
        oprot.WriteFieldEnd();
      }
      // An AttackerId set to null has its flag on but is left out; the receiver then keeps
      // AttackerId null and its flag false.
      if (AttackerId != null && __isset.attackerId) {
        field.Name = "attackerId";
        field.Type = TType.Struct;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        AttackerId.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (AttackerName != null && __isset.attackerName) {
        field.Name = "attackerName";
        field.Type = TType.String;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(AttackerName);
        oprot.WriteFieldEnd();
      }
      if (DefenderName != null && __isset.defenderName) {
        field.Name = "defenderName";
        field.Type = TType.String;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(DefenderName);
        oprot.WriteFieldEnd();
      }
      // Only null is filtered out: an empty Content string is still written and arrives as an
      // empty string, which a reader can tell apart from an absent field by its flag.
      if (Content != null && __isset.content) {
        field.Name = "content";
        field.Type = TType.String;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Content);
        oprot.WriteFieldEnd();
      }
      // Value-typed fields have no null check, so a flagged Time of 0 is written and the reader
      // gets both the 0 and a set flag.
      if (__isset.time) {
        field.Name = "time";
        field.Type = TType.I64;
        field.ID = 6;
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
  /// Request for the list of area rob targets, with an optional flag asking for a forced refresh.
  /// </summary>
  [Serializable]
  public class AreaRobListRequest : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    /// <summary>
    /// Defaults to false with its flag off, so a request that never assigns it carries no field 3,
    /// while an explicit false is written; the receiver can tell these apart by
    /// __isset.isForceRefresh.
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
    /// Routing ids are preset as in the other requests; IsForceRefresh is left unset.
    /// </summary>
    public AreaRobListRequest() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.AREA_ROB_LIST_REQ;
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
            // Only a Bool header is accepted for id 3; any other type is skipped and
            // IsForceRefresh keeps its value.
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
      TStruct struc = new TStruct("AreaRobListRequest");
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
  /// Reply to AreaRobListRequest holding a result code, the candidate targets and two
  /// remaining-time values.
  /// </summary>
  [Serializable]
  public class AreaRobListResponse : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    private AreaRobListErrorCode _errorCode;
    private List<AreaRobTargetInfo> _targets;
    /// <summary>
    /// Both time values are raw 64-bit numbers handed through without conversion; a value that is
    /// never assigned is left out of Write, not sent as 0.
    /// </summary>
    private long _remainRefreshTime;
    private long _selfRemainingProtectTime;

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

    public AreaRobListErrorCode ErrorCode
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

    public List<AreaRobTargetInfo> Targets
    {
      get
      {
        return _targets;
      }
      set
      {
        __isset.targets = true;
        this._targets = value;
      }
    }

    public long RemainRefreshTime
    {
      get
      {
        return _remainRefreshTime;
      }
      set
      {
        __isset.remainRefreshTime = true;
        this._remainRefreshTime = value;
      }
    }

    public long SelfRemainingProtectTime
    {
      get
      {
        return _selfRemainingProtectTime;
      }
      set
      {
        __isset.selfRemainingProtectTime = true;
        this._selfRemainingProtectTime = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool majorId;
      public bool minorId;
      public bool errorCode;
      public bool targets;
      public bool remainRefreshTime;
      public bool selfRemainingProtectTime;
    }

    /// <summary>
    /// Like the other responses, a new instance is flagged with INTERNAL_FAIL, so only an explicit
    /// ErrorCode assignment reports any other result.
    /// </summary>
    public AreaRobListResponse() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.AREA_ROB_LIST_RES;
      this.__isset.minorId = true;
      this._errorCode = AreaRobListErrorCode.INTERNAL_FAIL;
      this.__isset.errorCode = true;
    }

    /// <summary>
    /// Example: a message with fields 1, 2, 3 and 5 but no 4, read into a new instance, leaves
    /// Targets null with its flag false and SelfRemainingProtectTime 0 with its flag false.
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
              ErrorCode = (AreaRobListErrorCode)iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.List) {
              {
                // The list is rebuilt from nothing on each read, so its length always equals the
                // header count of the last field 4 decoded.
                Targets = new List<AreaRobTargetInfo>();
                TList _list4 = iprot.ReadListBegin();
                for( int _i5 = 0; _i5 < _list4.Count; ++_i5)
                {
                  // Each target is a new AreaRobTargetInfo that reads its own nested fields,
                  // including its PID, before the next element starts.
                  AreaRobTargetInfo _elem6 = new AreaRobTargetInfo();
                  _elem6.Read(iprot);
                  Targets.Add(_elem6);
                }
                iprot.ReadListEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == TType.I64) {
              RemainRefreshTime = iprot.ReadI64();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 6:
            if (field.Type == TType.I64) {
              SelfRemainingProtectTime = iprot.ReadI64();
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
      TStruct struc = new TStruct("AreaRobListResponse");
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
      // A Targets list that is null is left out even when flagged, so a receiver cannot tell an
      // unassigned list from a null one; an empty list is written with count 0.
      if (Targets != null && __isset.targets) {
        field.Name = "targets";
        field.Type = TType.List;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteListBegin(new TList(TType.Struct, Targets.Count));
          foreach (AreaRobTargetInfo _iter7 in Targets)
          {
            _iter7.Write(oprot);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      // Both time fields are written whenever flagged, even at 0, so only the flag decides whether
      // they appear.
      if (__isset.remainRefreshTime) {
        field.Name = "remainRefreshTime";
        field.Type = TType.I64;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(RemainRefreshTime);
        oprot.WriteFieldEnd();
      }
      if (__isset.selfRemainingProtectTime) {
        field.Name = "selfRemainingProtectTime";
        field.Type = TType.I64;
        field.ID = 6;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(SelfRemainingProtectTime);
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
  /// One target entry in AreaRobListResponse; it has no constructor defaults, so only the fields
  /// assigned by the sender are written.
  /// </summary>
  [Serializable]
  public class AreaRobTargetInfo : TBase
  {
    private PID _id;
    private string _roleName;
    /// <summary>
    /// Read accepts this field only as I32 and Write emits it as I32, both times with no cast,
    /// since the property is a plain int.
    /// </summary>
    private int _bodyResId;
    private long _cs;
    private long _silverCoins;
    private long _remainingProtectTime;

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

    public long Cs
    {
      get
      {
        return _cs;
      }
      set
      {
        __isset.cs = true;
        this._cs = value;
      }
    }

    public long SilverCoins
    {
      get
      {
        return _silverCoins;
      }
      set
      {
        __isset.silverCoins = true;
        this._silverCoins = value;
      }
    }

    public long RemainingProtectTime
    {
      get
      {
        return _remainingProtectTime;
      }
      set
      {
        __isset.remainingProtectTime = true;
        this._remainingProtectTime = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool id;
      public bool roleName;
      public bool bodyResId;
      public bool cs;
      public bool silverCoins;
      public bool remainingProtectTime;
    }

    public AreaRobTargetInfo() {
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
            // A fresh PID is created for every field 1 and reads its own nested struct, replacing
            // any Id already held.
            if (field.Type == TType.Struct) {
              Id = new PID();
              Id.Read(iprot);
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
              // Any I32 value is stored as is; the range is not checked here.
              BodyResId = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.I64) {
              Cs = iprot.ReadI64();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == TType.I64) {
              SilverCoins = iprot.ReadI64();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 6:
            if (field.Type == TType.I64) {
              RemainingProtectTime = iprot.ReadI64();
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
      TStruct struc = new TStruct("AreaRobTargetInfo");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      // Id is written only when it is both flagged and non-null; a target without an Id goes out
      // with no field 1.
      if (Id != null && __isset.id) {
        field.Name = "id";
        field.Type = TType.Struct;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        Id.Write(oprot);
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
      // The numeric fields from here on have no null check, so each one is written whenever its
      // flag is set, 0 included.
      if (__isset.bodyResId) {
        field.Name = "bodyResId";
        field.Type = TType.I32;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(BodyResId);
        oprot.WriteFieldEnd();
      }
      if (__isset.cs) {
        field.Name = "cs";
        field.Type = TType.I64;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(Cs);
        oprot.WriteFieldEnd();
      }
      if (__isset.silverCoins) {
        field.Name = "silverCoins";
        field.Type = TType.I64;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(SilverCoins);
        oprot.WriteFieldEnd();
      }
      if (__isset.remainingProtectTime) {
        field.Name = "remainingProtectTime";
        field.Type = TType.I64;
        field.ID = 6;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(RemainingProtectTime);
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
  /// Request to attack one target, named by the PID taken from an area rob list entry.
  /// </summary>
  [Serializable]
  public class AreaRobAttackRequest : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    /// <summary>
    /// Left null and unflagged by the constructor; until TargetId is assigned, the request is
    /// written with only the two routing ids.
    /// </summary>
    private PID _targetId;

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

    public PID TargetId
    {
      get
      {
        return _targetId;
      }
      set
      {
        __isset.targetId = true;
        this._targetId = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool majorId;
      public bool minorId;
      public bool targetId;
    }

    /// <summary>
    /// Presets the routing ids only; the target has to be set by the caller.
    /// </summary>
    public AreaRobAttackRequest() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.AREA_ROB_ATTACK_REQ;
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
            // The target is read into a new PID instance; a field with this id but another wire
            // type is skipped and TargetId stays as it was.
            if (field.Type == TType.Struct) {
              TargetId = new PID();
              TargetId.Read(iprot);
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
      TStruct struc = new TStruct("AreaRobAttackRequest");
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
      // As with the other struct fields, a TargetId set to null raises the flag but is not
      // written.
      if (TargetId != null && __isset.targetId) {
        field.Name = "targetId";
        field.Type = TType.Struct;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        TargetId.Write(oprot);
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
  /// Reply to AreaRobAttackRequest carrying nothing beyond the routing ids and a result code.
  /// </summary>
  [Serializable]
  public class AreaRobAttackResponse : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    private AreaRobAttackErrorCode _errorCode;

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

    public AreaRobAttackErrorCode ErrorCode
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
    /// ErrorCode starts at INTERNAL_FAIL and flagged, so a reply sent without an assigned result
    /// reports failure.
    /// </summary>
    public AreaRobAttackResponse() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.AREA_ROB_ATTACK_RES;
      this.__isset.minorId = true;
      this._errorCode = AreaRobAttackErrorCode.INTERNAL_FAIL;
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
            // An unknown result number is cast straight into AreaRobAttackErrorCode without any
            // check, so callers that switch on ErrorCode need a default branch.
            if (field.Type == TType.I32) {
              ErrorCode = (AreaRobAttackErrorCode)iprot.ReadI32();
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
      TStruct struc = new TStruct("AreaRobAttackResponse");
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
      // The stop marker closes the struct even when every flag has been cleared, so an empty reply
      // still ends the reader's loop cleanly.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

  }
}
