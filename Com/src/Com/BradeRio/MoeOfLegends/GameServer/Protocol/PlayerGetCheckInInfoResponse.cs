/*
 * Holds a seven-field reply message and converts it to and from a Thrift protocol stream. The
 * fields are two routing ids, an error code, an int count and three booleans. Each setter raises a
 * matching flag in __isset, and Write and ToString include only flagged fields. Read fills fields
 * through those setters, so decoded fields are flagged. The constructor flags every field except
 * the count. As a result, a response whose CheckedCount is never assigned omits field 4 entirely,
 * while the three booleans always go out as false until changed.
 */
using Thrift.Protocol;

namespace Com.BradeRio.MoeOfLegends.GameServer.Protocol {
  [global::System.SerializableAttribute]
  public class PlayerGetCheckInInfoResponse : TBase {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    private PlayerGetCheckInInfoErrorCode _errorCode;
    /// <summary>
    /// Plain int with no enum cast. Its flag is not raised by the constructor, so it is absent from
    /// output until assigned or decoded.
    /// </summary>
    private int _checkedCount;
    /// <summary>
    /// The three booleans are independent fields 5, 6 and 7. Each has its own flag and none depends
    /// on another.
    /// </summary>
    private bool _isTodayChecked;
    private bool _isTodayChecked2;
    private bool _isTodayChecked3;
    
    /// <summary>
    /// One presence flag per field. Write and ToString look only at these flags to decide which
    /// fields exist.
    /// </summary>
    [global::System.SerializableAttribute]
    public struct Isset {
      public bool majorId;
      public bool minorId;
      public bool errorCode;
      public bool checkedCount;
      public bool isTodayChecked;
      public bool isTodayChecked2;
      public bool isTodayChecked3;
    }
    
    public GameServerMajorId MajorId {
      get {
        return this._majorId;
      }
      // Every setter raises its flag first, so assigning any value, even 0 or false, makes the
      // field appear in output.
      set {
        this.__isset.majorId = true;
        this._majorId = value;
      }
    }
    
    public GameServerMinorId MinorId {
      get {
        return this._minorId;
      }
      set {
        this.__isset.minorId = true;
        this._minorId = value;
      }
    }
    
    public PlayerGetCheckInInfoErrorCode ErrorCode {
      get {
        return this._errorCode;
      }
      set {
        this.__isset.errorCode = true;
        this._errorCode = value;
      }
    }
    
    public int CheckedCount {
      get {
        return this._checkedCount;
      }
      set {
        this.__isset.checkedCount = true;
        this._checkedCount = value;
      }
    }
    
    public bool IsTodayChecked {
      get {
        return this._isTodayChecked;
      }
      set {
        this.__isset.isTodayChecked = true;
        this._isTodayChecked = value;
      }
    }
    
    public bool IsTodayChecked2 {
      get {
        return this._isTodayChecked2;
      }
      set {
        this.__isset.isTodayChecked2 = true;
        this._isTodayChecked2 = value;
      }
    }
    
    public bool IsTodayChecked3 {
      get {
        return this._isTodayChecked3;
      }
      set {
        this.__isset.isTodayChecked3 = true;
        this._isTodayChecked3 = value;
      }
    }
    
    /// <summary>
    /// Public and mutable. For example, __isset.isTodayChecked2 = false removes field 6 from Write
    /// and ToString while the stored bool remains.
    /// </summary>
    public Isset __isset;
    
    /// <summary>
    /// Reads fields until Stop. Each ID is accepted only with its expected type: I32 for IDs 1 to 4
    /// and Bool for IDs 5 to 7. Other fields are skipped. Flags are not cleared beforehand, so a
    /// field missing from the stream keeps the value and flag it already had.
    /// </summary>
    public void Read (TProtocol iprot) {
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
              // Converted to the enum without a range check, so an unnamed number is kept
              // unchanged.
              ErrorCode = (PlayerGetCheckInInfoErrorCode)iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          // Stored as a raw int, so any 32-bit value, negative or zero included, is accepted.
          case 4:
            if (field.Type == TType.I32) {
              CheckedCount = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          // Expects a Bool field. An I32 sent under ID 5 is skipped, and the property keeps its
          // prior value.
          case 5:
            if (field.Type == TType.Bool) {
              IsTodayChecked = iprot.ReadBool();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 6:
            if (field.Type == TType.Bool) {
              IsTodayChecked2 = iprot.ReadBool();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 7:
            if (field.Type == TType.Bool) {
              IsTodayChecked3 = iprot.ReadBool();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          // Unknown IDs are skipped by type so the stream stays aligned on the next field header.
          default: 
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }
    
    /// <summary>
    /// Writes the flagged fields in ID order 1 to 7, reusing one TField and resetting its name,
    /// type and ID each time.
    /// </summary>
    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("PlayerGetCheckInInfoResponse");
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
      // This block runs only after CheckedCount has been assigned or read, because the constructor
      // leaves this flag down.
      if (__isset.checkedCount) {
        field.Name = "checkedCount";
        field.Type = TType.I32;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(CheckedCount);
        oprot.WriteFieldEnd();
      }
      // Booleans are written with the Bool wire type, matching the type check in Read.
      if (__isset.isTodayChecked) {
        field.Name = "isTodayChecked";
        field.Type = TType.Bool;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(IsTodayChecked);
        oprot.WriteFieldEnd();
      }
      if (__isset.isTodayChecked2) {
        field.Name = "isTodayChecked2";
        field.Type = TType.Bool;
        field.ID = 6;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(IsTodayChecked2);
        oprot.WriteFieldEnd();
      }
      if (__isset.isTodayChecked3) {
        field.Name = "isTodayChecked3";
        field.Type = TType.Bool;
        field.ID = 7;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(IsTodayChecked3);
        oprot.WriteFieldEnd();
      }
      // The stop marker closes the struct so the receiving Read loop ends.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }
    
    /// <summary>
    /// Builds a comma-separated list of flagged fields. On a fresh instance it yields
    /// "PlayerGetCheckInInfoResponse(MajorId: MOL, MinorId: PLAYER_GET_CHECK_IN_INFO_RES,
    /// ErrorCode: INTERNAL_FAIL, IsTodayChecked: False, IsTodayChecked2: False, IsTodayChecked3:
    /// False)", with no CheckedCount entry.
    /// </summary>
    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("PlayerGetCheckInInfoResponse(");
      bool __first = true;
      if (__isset.majorId) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("MajorId: ");
        __sb.Append(this.MajorId);
      }
      if (__isset.minorId) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("MinorId: ");
        __sb.Append(this.MinorId);
      }
      if (__isset.errorCode) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("ErrorCode: ");
        __sb.Append(this.ErrorCode);
      }
      if (__isset.checkedCount) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("CheckedCount: ");
        __sb.Append(this.CheckedCount);
      }
      if (__isset.isTodayChecked) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("IsTodayChecked: ");
        __sb.Append(this.IsTodayChecked);
      }
      if (__isset.isTodayChecked2) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("IsTodayChecked2: ");
        __sb.Append(this.IsTodayChecked2);
      }
      if (__isset.isTodayChecked3) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("IsTodayChecked3: ");
        __sb.Append(this.IsTodayChecked3);
      }
      __sb.Append(")");
      return __sb.ToString();
    }
    
    /// <summary>
    /// Flags every field but checkedCount. Write on a new instance therefore emits fields 1, 2, 3,
    /// 5, 6 and 7, and setting CheckedCount = 0 is what adds field 4.
    /// </summary>
    public PlayerGetCheckInInfoResponse() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.PLAYER_GET_CHECK_IN_INFO_RES;
      this.__isset.minorId = true;
      this._errorCode = PlayerGetCheckInInfoErrorCode.INTERNAL_FAIL;
      this.__isset.errorCode = true;
      this._isTodayChecked = false;
      this.__isset.isTodayChecked = true;
      this._isTodayChecked2 = false;
      this.__isset.isTodayChecked2 = true;
      this._isTodayChecked3 = false;
      this.__isset.isTodayChecked3 = true;
    }
  }

}
