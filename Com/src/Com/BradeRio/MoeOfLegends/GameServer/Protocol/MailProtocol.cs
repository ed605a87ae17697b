/*
 * Defines the mail feature's wire messages: list, delete and read request and response pairs, a
 * new-mail notification, and the MailInfo entry carried inside list responses. Each class keeps
 * private fields behind properties whose setters raise a matching flag in its public __isset
 * struct. Write emits only flagged fields, and reference fields only when they are also non-null,
 * in ascending id order, closed by a stop marker. Read walks the incoming fields until that
 * marker, stores each one whose id and wire type both match through its property, and skips
 * everything else. Constructors preset the majorId/minorId pair, and responses also preset
 * errorCode to INTERNAL_FAIL. Nested MailInfo and PID values go through their own Read and Write
 * on the same protocol object.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

// Mail messages and structs, laid out as the Thrift 0.9 C# generator writes them.
// No .thrift source is in the repository, so field ids follow the convention of the classes
// already present: 1 majorId, 2 minorId, 3 errorCode (responses only), then the payload fields
// in order; plain structs number their fields from 1.
namespace Com.BradeRio.MoeOfLegends.GameServer.Protocol
{
  /// <summary>
  /// Request for one page of mail. Only the id pair is preset. MailType, PageNum and PageCount read
  /// as 0 on a fresh object but stay unflagged, so they are left off the wire until something
  /// assigns them.
  /// </summary>
  [Serializable]
  public class MailGetListRequest : TBase
  {
    /// <summary>
    /// The backing fields carry no flag of their own. Code that sets them directly, as the
    /// constructor does, must also raise the matching __isset member, or Write drops the value.
    /// </summary>
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    private int _mailType;
    private int _pageNum;
    private int _pageCount;

    /// <summary>
    /// MajorId and MinorId start as (MOL, MAIL_GET_LIST_REQ) and always go out as fields 1 and 2
    /// unless a caller clears their flags.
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

    public int MailType
    {
      get
      {
        return _mailType;
      }
      // Any assignment marks the field present, including 0 or the value it already holds. Setting
      // MailType = 0 therefore sends an explicit 0 instead of omitting field 3.
      set
      {
        __isset.mailType = true;
        this._mailType = value;
      }
    }

    public int PageNum
    {
      get
      {
        return _pageNum;
      }
      set
      {
        __isset.pageNum = true;
        this._pageNum = value;
      }
    }

    public int PageCount
    {
      get
      {
        return _pageCount;
      }
      set
      {
        __isset.pageCount = true;
        this._pageCount = value;
      }
    }


    /// <summary>
    /// __isset is a public field of struct type, so a caller can clear one flag in place, for
    /// example req.__isset.pageCount = false. That keeps the value off the wire without changing
    /// PageCount.
    /// </summary>
    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool majorId;
      public bool minorId;
      public bool mailType;
      public bool pageNum;
      public bool pageCount;
    }

    /// <summary>
    /// The constructor writes the backing fields and raises their flags itself instead of calling
    /// the setters, with the same result: fields 1 and 2 are present from the start.
    /// </summary>
    public MailGetListRequest() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.MAIL_GET_LIST_REQ;
      this.__isset.minorId = true;
    }

    /// <summary>
    /// Fields are applied in the order they arrive and nothing is reset first. A field missing from
    /// the input keeps its current value, which on a fresh object is the preset id or an unflagged
    /// 0. If the same id appears twice, the later value wins.
    /// </summary>
    public void Read (TProtocol iprot)
    {
      TField field;
      iprot.ReadStructBegin();
      while (true)
      {
        field = iprot.ReadFieldBegin();
        // The stop marker is the loop's only normal exit; otherwise the loop ends only if the
        // protocol throws.
        if (field.Type == TType.Stop) { 
          break;
        }
        switch (field.ID)
        {
          case 1:
            // Both id and wire type must match. An id-1 field sent as, for example, a string is
            // consumed whole by TProtocolUtil.Skip, and MajorId keeps whatever it held before.
            if (field.Type == TType.I32) {
              // A C# enum cast does not check the range, so any received int is stored, even one
              // with no named GameServerMajorId member.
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
              // Assigning through the property raises __isset.mailType, so a request that is read
              // and then written again keeps field 3.
              MailType = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.I32) {
              PageNum = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == TType.I32) {
              PageCount = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          // Ids this class does not know are consumed and dropped. Skipping the whole value keeps
          // the stream aligned on the next field header.
          default: 
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        // ReadFieldEnd runs after every field, skipped ones included, to pair with the
        // ReadFieldBegin at the top of the loop.
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    /// <summary>
    /// Fields are emitted in ascending id order, then the stop marker. A request where only PageNum
    /// = 2 was assigned sends fields 1, 2 and 4 and nothing for 3 or 5.
    /// </summary>
    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("MailGetListRequest");
      oprot.WriteStructBegin(struc);
      // One TField instance is reused for every field. Each block overwrites Name, Type and ID
      // before WriteFieldBegin, so any new block must set all three.
      TField field = new TField();
      if (__isset.majorId) {
        field.Name = "majorId";
        field.Type = TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        // Enum values travel as their underlying int, the same I32 type that Read expects for ids
        // 1 and 2.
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
      if (__isset.mailType) {
        field.Name = "mailType";
        field.Type = TType.I32;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(MailType);
        oprot.WriteFieldEnd();
      }
      if (__isset.pageNum) {
        field.Name = "pageNum";
        field.Type = TType.I32;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(PageNum);
        oprot.WriteFieldEnd();
      }
      if (__isset.pageCount) {
        field.Name = "pageCount";
        field.Type = TType.I32;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(PageCount);
        oprot.WriteFieldEnd();
      }
      // The stop marker must be written last, because the receiver's Read loop runs until it sees
      // this marker.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

  }
}

namespace Com.BradeRio.MoeOfLegends.GameServer.Protocol
{
  /// <summary>
  /// Reply to the list request: a page of MailInfo entries plus pageNum and totalCount, with
  /// errorCode at field 3 shifting the payload ids to 4, 5 and 6.
  /// </summary>
  [Serializable]
  public class MailGetListResponse : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    private MailGetListErrorCode _errorCode;
    /// <summary>
    /// Holds null until MailList is assigned or Read meets field 4; Write checks for null before
    /// touching it.
    /// </summary>
    private List<MailInfo> _mailList;
    private int _pageNum;
    private int _totalCount;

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

    public MailGetListErrorCode ErrorCode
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

    /// <summary>
    /// The setter stores the caller's list reference as is. Later changes to that list before Write
    /// are reflected in what gets sent.
    /// </summary>
    public List<MailInfo> MailList
    {
      get
      {
        return _mailList;
      }
      set
      {
        __isset.mailList = true;
        this._mailList = value;
      }
    }

    public int PageNum
    {
      get
      {
        return _pageNum;
      }
      set
      {
        __isset.pageNum = true;
        this._pageNum = value;
      }
    }

    public int TotalCount
    {
      get
      {
        return _totalCount;
      }
      set
      {
        __isset.totalCount = true;
        this._totalCount = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool majorId;
      public bool minorId;
      public bool errorCode;
      public bool mailList;
      public bool pageNum;
      public bool totalCount;
    }

    /// <summary>
    /// errorCode is preset and flagged along with the ids. A handler that fills MailList but never
    /// assigns ErrorCode still sends INTERNAL_FAIL; any other result must be assigned explicitly.
    /// </summary>
    public MailGetListResponse() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.MAIL_GET_LIST_RES;
      this.__isset.minorId = true;
      this._errorCode = MailGetListErrorCode.INTERNAL_FAIL;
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
              // The received code replaces the INTERNAL_FAIL preset. If field 3 is absent or
              // mistyped, the preset stays.
              ErrorCode = (MailGetListErrorCode)iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            // The list header's count drives the loop. A header count of 0 still produces an
            // empty, flagged MailList rather than null.
            if (field.Type == TType.List) {
              {
                // A fresh list replaces any earlier one, so a repeated field 4 discards the
                // entries read before it instead of appending to them.
                MailList = new List<MailInfo>();
                TList _list0 = iprot.ReadListBegin();
                for( int _i1 = 0; _i1 < _list0.Count; ++_i1)
                {
                  // Each element gets its own MailInfo. Its Read consumes that struct through its
                  // own stop marker, which leaves the protocol at the next element.
                  MailInfo _elem2 = new MailInfo();
                  _elem2.Read(iprot);
                  MailList.Add(_elem2);
                }
                iprot.ReadListEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == TType.I32) {
              PageNum = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 6:
            if (field.Type == TType.I32) {
              TotalCount = iprot.ReadI32();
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
      TStruct struc = new TStruct("MailGetListResponse");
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
      // MailList must be non-null as well as flagged. Assigning null raises the flag, but field 4
      // is then omitted, and a fresh receiving object keeps MailList as null instead of getting an
      // empty list.
      if (MailList != null && __isset.mailList) {
        field.Name = "mailList";
        field.Type = TType.List;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        {
          // The header states struct elements and the count before any element. With three entries
          // it writes (Struct, 3) followed by three MailInfo bodies, so the list must not change
          // during the loop.
          oprot.WriteListBegin(new TList(TType.Struct, MailList.Count));
          foreach (MailInfo _iter3 in MailList)
          {
            // Each MailInfo writes its own begin, fields and stop marker, nested inside the list.
            _iter3.Write(oprot);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (__isset.pageNum) {
        field.Name = "pageNum";
        field.Type = TType.I32;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(PageNum);
        oprot.WriteFieldEnd();
      }
      // TotalCount and PageNum are plain ints with no null check. They are sent whenever flagged,
      // which on a fresh response means only after assignment.
      if (__isset.totalCount) {
        field.Name = "totalCount";
        field.Type = TType.I32;
        field.ID = 6;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(TotalCount);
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
  /// One mail entry: a PID id, title, content text, and a list of PID values under invIds. Nothing
  /// is preset, so a fresh instance writes only the stop marker until its properties are assigned.
  /// </summary>
  [Serializable]
  public class MailInfo : TBase
  {
    private PID _mailId;
    private string _title;
    private string _content;
    /// <summary>
    /// InvIds stays null until assigned or read; an empty list and null go out differently in
    /// Write.
    /// </summary>
    private List<PID> _invIds;

    public PID MailId
    {
      get
      {
        return _mailId;
      }
      set
      {
        __isset.mailId = true;
        this._mailId = value;
      }
    }

    public string Title
    {
      get
      {
        return _title;
      }
      set
      {
        __isset.title = true;
        this._title = value;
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

    public List<PID> InvIds
    {
      get
      {
        return _invIds;
      }
      set
      {
        __isset.invIds = true;
        this._invIds = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool mailId;
      public bool title;
      public bool content;
      public bool invIds;
    }

    /// <summary>
    /// All four flags start false, so MailInfo carries no routing ids and no defaults.
    /// </summary>
    public MailInfo() {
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
            // MailId is replaced with a new PID before its body is read. The flag is raised even
            // if the nested struct turns out to have no fields.
            if (field.Type == TType.Struct) {
              MailId = new PID();
              MailId.Read(iprot);
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.String) {
              // Title and Content are read as protocol strings. A mismatched type leaves the
              // previous value and flag untouched.
              Title = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.String) {
              Content = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.List) {
              {
                // The same pattern as MailGetListResponse.MailList: a new list replaces any
                // previous one, and each element is a fresh PID filled by its own Read.
                InvIds = new List<PID>();
                TList _list4 = iprot.ReadListBegin();
                for( int _i5 = 0; _i5 < _list4.Count; ++_i5)
                {
                  PID _elem6 = new PID();
                  _elem6.Read(iprot);
                  InvIds.Add(_elem6);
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
      TStruct struc = new TStruct("MailInfo");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      // Reference-typed fields need both a non-null value and the flag. Setting Title = null
      // raises __isset.title yet omits field 2, and the same holds for MailId, Content and InvIds.
      if (MailId != null && __isset.mailId) {
        field.Name = "mailId";
        field.Type = TType.Struct;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        MailId.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (Title != null && __isset.title) {
        field.Name = "title";
        field.Type = TType.String;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Title);
        oprot.WriteFieldEnd();
      }
      if (Content != null && __isset.content) {
        field.Name = "content";
        field.Type = TType.String;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Content);
        oprot.WriteFieldEnd();
      }
      // An empty InvIds list is written as a header with count 0 and no elements, unlike null,
      // which writes no field 4 at all.
      if (InvIds != null && __isset.invIds) {
        field.Name = "invIds";
        field.Type = TType.List;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteListBegin(new TList(TType.Struct, InvIds.Count));
          foreach (PID _iter7 in InvIds)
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
  /// Names the mails to delete as a list of PID values in field 3, the first payload id for a
  /// request since requests have no errorCode.
  /// </summary>
  [Serializable]
  public class MailDeleteRequest : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    private List<PID> _mailIds;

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

    public List<PID> MailIds
    {
      get
      {
        return _mailIds;
      }
      set
      {
        __isset.mailIds = true;
        this._mailIds = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool majorId;
      public bool minorId;
      public bool mailIds;
    }

    /// <summary>
    /// Only the id pair is preset. MailIds stays null and unflagged, so a request sent without
    /// assigning it carries no field 3.
    /// </summary>
    public MailDeleteRequest() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.MAIL_DELETE_REQ;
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
                // A new list is built per read. Duplicate PIDs in the input are all kept, because
                // List<PID> does not deduplicate.
                MailIds = new List<PID>();
                TList _list8 = iprot.ReadListBegin();
                for( int _i9 = 0; _i9 < _list8.Count; ++_i9)
                {
                  PID _elem10 = new PID();
                  _elem10.Read(iprot);
                  MailIds.Add(_elem10);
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
      TStruct struc = new TStruct("MailDeleteRequest");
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
      // Same null-and-flag rule as the other lists. An empty MailIds sends a zero-count list,
      // while null sends nothing for field 3.
      if (MailIds != null && __isset.mailIds) {
        field.Name = "mailIds";
        field.Type = TType.List;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteListBegin(new TList(TType.Struct, MailIds.Count));
          foreach (PID _iter11 in MailIds)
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
  /// Reply to the delete request. It carries only the id pair and a result code, with no echo of
  /// which ids were deleted.
  /// </summary>
  [Serializable]
  public class MailDeleteResponse : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    private MailDeleteErrorCode _errorCode;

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

    public MailDeleteErrorCode ErrorCode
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
    /// errorCode is preset to INTERNAL_FAIL and flagged, so all three fields are written even when
    /// the handler never touches the response.
    /// </summary>
    public MailDeleteResponse() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.MAIL_DELETE_RES;
      this.__isset.minorId = true;
      this._errorCode = MailDeleteErrorCode.INTERNAL_FAIL;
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
              // Same unchecked enum cast as the ids: any int becomes a MailDeleteErrorCode value.
              ErrorCode = (MailDeleteErrorCode)iprot.ReadI32();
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
      TStruct struc = new TStruct("MailDeleteResponse");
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
  /// Has no payload fields. The (MOL, MAIL_NEW_NTF) id pair alone makes up its body.
  /// </summary>
  [Serializable]
  public class MailNewNotify : TBase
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
    /// With both ids preset, a new MailNewNotify is ready to write without further setup.
    /// </summary>
    public MailNewNotify() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.MAIL_NEW_NTF;
      this.__isset.minorId = true;
    }

    /// <summary>
    /// Only ids 1 and 2 are recognised. Any other field a sender includes is skipped and lost.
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
      TStruct struc = new TStruct("MailNewNotify");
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
  /// Asks for one mail, identified by a single PID in field 3.
  /// </summary>
  [Serializable]
  public class MailReadRequest : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    /// <summary>
    /// Null until assigned or read; Write omits field 3 while it is null.
    /// </summary>
    private PID _mailId;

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

    public PID MailId
    {
      get
      {
        return _mailId;
      }
      set
      {
        __isset.mailId = true;
        this._mailId = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool majorId;
      public bool minorId;
      public bool mailId;
    }

    /// <summary>
    /// MailId is not preset, so the caller must assign it before Write, or field 3 is left out.
    /// </summary>
    public MailReadRequest() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.MAIL_READ_REQ;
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
            // As in MailInfo, a new PID is created and flagged before its body is read, replacing
            // any earlier MailId.
            if (field.Type == TType.Struct) {
              MailId = new PID();
              MailId.Read(iprot);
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
      TStruct struc = new TStruct("MailReadRequest");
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
      // A flagged but null MailId is skipped instead of writing an empty struct.
      if (MailId != null && __isset.mailId) {
        field.Name = "mailId";
        field.Type = TType.Struct;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        MailId.Write(oprot);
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
  /// Reply to the read request. Unlike MailGetListResponse, it carries only the result code and no
  /// mail content.
  /// </summary>
  [Serializable]
  public class MailReadResponse : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    private MailReadErrorCode _errorCode;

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

    public MailReadErrorCode ErrorCode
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
    /// The ids and an INTERNAL_FAIL errorCode are preset and flagged, so a fresh instance writes
    /// fields 1, 2 and 3.
    /// </summary>
    public MailReadResponse() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.MAIL_READ_RES;
      this.__isset.minorId = true;
      this._errorCode = MailReadErrorCode.INTERNAL_FAIL;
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
              // Replaces the preset code. A response whose field 3 is missing from the input keeps
              // INTERNAL_FAIL after Read.
              ErrorCode = (MailReadErrorCode)iprot.ReadI32();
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
    /// For a fresh instance all three flags are already set, so this always writes three I32 fields
    /// and then the stop marker unless a caller clears a flag through __isset.
    /// </summary>
    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("MailReadResponse");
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
