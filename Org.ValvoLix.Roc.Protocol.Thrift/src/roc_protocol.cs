/*
 * Seven Thrift message classes that share one layout: every message starts with an I32 major ID
 * (field 1) and an I32 minor ID (field 2), and some carry extra string or error-code fields. Each
 * class's constructor presets the major ID to ROC and a minor ID specific to that class, and marks
 * both as set, so a fresh instance already identifies its message kind. Read walks the incoming
 * fields until the Stop marker and keeps only those whose ID and wire type both match; everything
 * else is skipped. Write emits only fields whose isset flag is true, and string fields only when
 * they are also non-null, then closes with a stop marker.
 */
namespace Org.ValvoLix.Roc.Protocol.Thrift {
  /// <summary>
  /// Carries a chat message together with the ROC / GLOBAL_CHAT_NTF identifiers that tag it on the
  /// wire.
  /// </summary>
  [global::System.Serializable] public class GlobalChatNotify : global::Thrift.Protocol.TBase,global::Thrift.Protocol.TAbstractBase {
    private MajorId _majorId;
    private RocMinorId _minorId;
    private string _message;

    /// <summary>
    /// One flag per field, raised by each property setter and consulted by Write to decide whether
    /// a field goes on the wire. No code in these classes ever lowers a flag.
    /// </summary>
    [global::System.Serializable]
    public struct Isset {
      public bool majorId;
      public bool minorId;
      public bool message;
    }
    /// <summary>
    /// Public and mutable, so callers can clear a flag directly to keep a field off the wire
    /// without changing its stored value.
    /// </summary>
    public Isset __isset;
    
    public MajorId MajorId
    {
      get
      {
        return _majorId;
      }
      set
      {
        // Setting the property marks the field as present, even when the value is null or equal to
        // the current one; assigning the private field directly would skip this flag.
        __isset.majorId = true;
        this._majorId = value;
      }
    }

    public RocMinorId MinorId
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

    public string Message
    {
      get
      {
        return _message;
      }
      set
      {
        __isset.message = true;
        this._message = value;
      }
    }

    /// <summary>
    /// Presets the two identifying fields and flags them, so `new GlobalChatNotify()` written
    /// immediately produces fields 1 and 2 and then stop. Message stays null and unflagged until
    /// assigned.
    /// </summary>
    public GlobalChatNotify()
    {
      this._majorId = Org.ValvoLix.Roc.Protocol.Thrift.MajorId.ROC;
      this.__isset.majorId = true;
      this._minorId = RocMinorId.GLOBAL_CHAT_NTF;
      this.__isset.minorId = true;
    }

    /// <summary>
    /// Fills this instance from the protocol stream and does not reset it first. A field absent
    /// from the input keeps whatever value the object already held, such as the constructor
    /// defaults or values from an earlier Read.
    /// </summary>
    public void Read (global::Thrift.Protocol.TProtocol iprot)
    {
      iprot.ReadStructBegin();
      // Loops once per encoded field. Only the Stop field ends the loop, so the stream must be
      // well formed for Read to return.
      while (true)
      {
        global::Thrift.Protocol.TField field = iprot.ReadFieldBegin();
        // A Stop field has no ReadFieldEnd partner, so the loop breaks before reaching that call.
        if (field.Type == global::Thrift.Protocol.TType.Stop) { 
          break;
        }
        // Fields are matched by numeric ID, not by name. Their order on the wire does not matter,
        // and a repeated ID simply overwrites the earlier value.
        switch (field.ID)
        {
          case 1:
            // Both the ID and the wire type must match. An I32 sent under ID 1 is accepted, while
            // a string under ID 1 is skipped, leaving MajorId unchanged.
            if (field.Type == global::Thrift.Protocol.TType.I32) {
              // The integer is cast straight to the enum, so a number with no named member is
              // stored as that raw number rather than rejected. The setter flags the field.
              MajorId = (MajorId)iprot.ReadI32();
            } else { 
              // Skip consumes the mismatched value so the next ReadFieldBegin starts at a field
              // header. Without it, the remaining bytes would be misparsed.
              global::Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == global::Thrift.Protocol.TType.I32) {
              MinorId = (RocMinorId)iprot.ReadI32();
            } else { 
              global::Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == global::Thrift.Protocol.TType.String) {
              Message = iprot.ReadString();
            } else { 
              global::Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          // Unknown IDs are consumed and dropped, so messages carrying extra fields still decode.
          default: 
            global::Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        // Runs after every non-stop field, whether it was stored or skipped, to keep the begin/end
        // calls paired.
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    /// <summary>
    /// Serializes in ascending field-ID order, wrapped in begin and end calls for the struct. The
    /// struct name passed here may or may not appear in the output, depending on the protocol in
    /// use.
    /// </summary>
    public void Write(global::Thrift.Protocol.TProtocol oprot) {
      global::Thrift.Protocol.TStruct struc = new global::Thrift.Protocol.TStruct("GlobalChatNotify");
      oprot.WriteStructBegin(struc);
      // One field descriptor is reused. Each block below overwrites its name, type and ID before
      // WriteFieldBegin, so the blocks do not depend on each other.
      global::Thrift.Protocol.TField field = new global::Thrift.Protocol.TField();
      // The enum fields are tested only by their flag, since a value type is never null.
      if (__isset.majorId) {
        field.Name = "majorId";
        field.Type = global::Thrift.Protocol.TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32((int)MajorId);
        oprot.WriteFieldEnd();
      }
      if (__isset.minorId) {
        field.Name = "minorId";
        field.Type = global::Thrift.Protocol.TType.I32;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32((int)MinorId);
        oprot.WriteFieldEnd();
      }
      // A string field needs both its flag and a non-null value. Setting Message = null raises the
      // flag, but the field is still left out.
      if (Message != null && __isset.message) {
        field.Name = "message";
        field.Type = global::Thrift.Protocol.TType.String;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Message);
        oprot.WriteFieldEnd();
      }
      // The stop marker is what ends Read's loop on the receiving side; leaving it out would make
      // the reader run on into the following bytes.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Builds a one-line debug form, e.g. "GlobalChatNotify(MajorId: ROC,MinorId:
    /// GLOBAL_CHAT_NTF,Message: hi)". Enum values appear by member name, or as a number when
    /// undefined.
    /// </summary>
    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("GlobalChatNotify(");
      __sb.Append("MajorId: ");
      __sb.Append(MajorId);
      __sb.Append(",MinorId: ");
      __sb.Append(MinorId);
      __sb.Append(",Message: ");
      // StringBuilder.Append with a null string appends nothing, so an unset Message shows as an
      // empty value rather than throwing.
      __sb.Append(Message);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
namespace Org.ValvoLix.Roc.Protocol.Thrift {
  /// <summary>
  /// Field-for-field the same layout as GlobalChatNotify, including its IDs and types. Only the
  /// struct name and the default minor ID differ.
  /// </summary>
  [global::System.Serializable] public class GlobalChatRequest : global::Thrift.Protocol.TBase,global::Thrift.Protocol.TAbstractBase {
    private MajorId _majorId;
    private RocMinorId _minorId;
    private string _message;

    [global::System.Serializable]
    public struct Isset {
      public bool majorId;
      public bool minorId;
      public bool message;
    }
    public Isset __isset;
    
    public MajorId MajorId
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

    public RocMinorId MinorId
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

    public string Message
    {
      get
      {
        return _message;
      }
      set
      {
        __isset.message = true;
        this._message = value;
      }
    }

    /// <summary>
    /// The minor ID defaults to GLOBAL_CHAT_REQ, which is what separates this message from the
    /// notify form when both are otherwise identical.
    /// </summary>
    public GlobalChatRequest()
    {
      this._majorId = Org.ValvoLix.Roc.Protocol.Thrift.MajorId.ROC;
      this.__isset.majorId = true;
      this._minorId = RocMinorId.GLOBAL_CHAT_REQ;
      this.__isset.minorId = true;
    }

    /// <summary>
    /// Applies the same ID-and-type matching as the other Read methods. A received minor ID
    /// overwrites the constructor default, so after reading, MinorId reflects the sender's value,
    /// whatever it was.
    /// </summary>
    public void Read (global::Thrift.Protocol.TProtocol iprot)
    {
      iprot.ReadStructBegin();
      while (true)
      {
        global::Thrift.Protocol.TField field = iprot.ReadFieldBegin();
        if (field.Type == global::Thrift.Protocol.TType.Stop) { 
          break;
        }
        switch (field.ID)
        {
          case 1:
            if (field.Type == global::Thrift.Protocol.TType.I32) {
              MajorId = (MajorId)iprot.ReadI32();
            } else { 
              global::Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == global::Thrift.Protocol.TType.I32) {
              MinorId = (RocMinorId)iprot.ReadI32();
            } else { 
              global::Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == global::Thrift.Protocol.TType.String) {
              // The chat text is accepted only when sent as a Thrift string. Any other type under
              // ID 3 leaves Message at its prior value.
              Message = iprot.ReadString();
            } else { 
              global::Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          default: 
            global::Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    /// <summary>
    /// A request written without assigning Message carries only fields 1 and 2, because Message
    /// starts null and unflagged.
    /// </summary>
    public void Write(global::Thrift.Protocol.TProtocol oprot) {
      global::Thrift.Protocol.TStruct struc = new global::Thrift.Protocol.TStruct("GlobalChatRequest");
      oprot.WriteStructBegin(struc);
      global::Thrift.Protocol.TField field = new global::Thrift.Protocol.TField();
      if (__isset.majorId) {
        field.Name = "majorId";
        field.Type = global::Thrift.Protocol.TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32((int)MajorId);
        oprot.WriteFieldEnd();
      }
      if (__isset.minorId) {
        field.Name = "minorId";
        field.Type = global::Thrift.Protocol.TType.I32;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32((int)MinorId);
        oprot.WriteFieldEnd();
      }
      // Same presence rule as the other string fields: the flag must be set and the value
      // non-null.
      if (Message != null && __isset.message) {
        field.Name = "message";
        field.Type = global::Thrift.Protocol.TType.String;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Message);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Prints the fields in declaration order; a null Message shows as empty text.
    /// </summary>
    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("GlobalChatRequest(");
      __sb.Append("MajorId: ");
      __sb.Append(MajorId);
      __sb.Append(",MinorId: ");
      __sb.Append(MinorId);
      __sb.Append(",Message: ");
      __sb.Append(Message);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
namespace Org.ValvoLix.Roc.Protocol.Thrift {
  /// <summary>
  /// Login message with three string fields after the identifiers: username (ID 3), data (ID 4) and
  /// zone (ID 5).
  /// </summary>
  [global::System.Serializable] public class LoginRequest : global::Thrift.Protocol.TBase,global::Thrift.Protocol.TAbstractBase {
    private MajorId _majorId;
    private RocMinorId _minorId;
    /// <summary>
    /// Username and Data start null and unflagged, so they are written only once assigned a
    /// non-null value.
    /// </summary>
    private string _username;
    private string _data;
    private string _zone;

    [global::System.Serializable]
    public struct Isset {
      public bool majorId;
      public bool minorId;
      public bool username;
      public bool data;
      public bool zone;
    }
    public Isset __isset;
    
    public MajorId MajorId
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

    public RocMinorId MinorId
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

    public string Username
    {
      get
      {
        return _username;
      }
      set
      {
        __isset.username = true;
        this._username = value;
      }
    }

    public string Data
    {
      get
      {
        return _data;
      }
      set
      {
        __isset.data = true;
        this._data = value;
      }
    }

    public string Zone
    {
      get
      {
        return _zone;
      }
      set
      {
        __isset.zone = true;
        this._zone = value;
      }
    }

    /// <summary>
    /// Besides the identifiers, the constructor flags Zone with the value "default". A fresh
    /// request therefore writes fields 1, 2 and 5 even before Username or Data is set.
    /// </summary>
    public LoginRequest()
    {
      this._majorId = Org.ValvoLix.Roc.Protocol.Thrift.MajorId.ROC;
      this.__isset.majorId = true;
      this._minorId = RocMinorId.LOGIN_REQ;
      this.__isset.minorId = true;
      // Because Zone is prefilled, a reader receiving no field 5 keeps "default" too, since Read
      // does not clear values. Assigning null suppresses the field on write.
      this._zone = "default";
      this.__isset.zone = true;
    }

    public void Read (global::Thrift.Protocol.TProtocol iprot)
    {
      iprot.ReadStructBegin();
      while (true)
      {
        global::Thrift.Protocol.TField field = iprot.ReadFieldBegin();
        if (field.Type == global::Thrift.Protocol.TType.Stop) { 
          break;
        }
        switch (field.ID)
        {
          case 1:
            if (field.Type == global::Thrift.Protocol.TType.I32) {
              MajorId = (MajorId)iprot.ReadI32();
            } else { 
              global::Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == global::Thrift.Protocol.TType.I32) {
              MinorId = (RocMinorId)iprot.ReadI32();
            } else { 
              global::Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          // IDs 3 to 5 are all strings, so each case tests for TType.String. A field sent with
          // another type is skipped and keeps its previous value.
          case 3:
            if (field.Type == global::Thrift.Protocol.TType.String) {
              Username = iprot.ReadString();
            } else { 
              global::Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == global::Thrift.Protocol.TType.String) {
              Data = iprot.ReadString();
            } else { 
              global::Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == global::Thrift.Protocol.TType.String) {
              Zone = iprot.ReadString();
            } else { 
              global::Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          default: 
            global::Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    /// <summary>
    /// Emits up to five fields in ID order. With only Username assigned, the output holds fields 1,
    /// 2, 3 and 5, and then stop.
    /// </summary>
    public void Write(global::Thrift.Protocol.TProtocol oprot) {
      global::Thrift.Protocol.TStruct struc = new global::Thrift.Protocol.TStruct("LoginRequest");
      oprot.WriteStructBegin(struc);
      global::Thrift.Protocol.TField field = new global::Thrift.Protocol.TField();
      if (__isset.majorId) {
        field.Name = "majorId";
        field.Type = global::Thrift.Protocol.TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32((int)MajorId);
        oprot.WriteFieldEnd();
      }
      if (__isset.minorId) {
        field.Name = "minorId";
        field.Type = global::Thrift.Protocol.TType.I32;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32((int)MinorId);
        oprot.WriteFieldEnd();
      }
      // Username and Data are tested for null before writing, so a null assigned through the
      // setter raises the flag but still drops the field.
      if (Username != null && __isset.username) {
        field.Name = "username";
        field.Type = global::Thrift.Protocol.TType.String;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Username);
        oprot.WriteFieldEnd();
      }
      if (Data != null && __isset.data) {
        field.Name = "data";
        field.Type = global::Thrift.Protocol.TType.String;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Data);
        oprot.WriteFieldEnd();
      }
      // Zone passes this test by default because the constructor set it to a non-null value and
      // raised its flag.
      if (Zone != null && __isset.zone) {
        field.Name = "zone";
        field.Type = global::Thrift.Protocol.TType.String;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Zone);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Includes all five fields. Data and Username are printed as stored, so whatever Data holds
    /// appears in full in the debug text.
    /// </summary>
    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("LoginRequest(");
      __sb.Append("MajorId: ");
      __sb.Append(MajorId);
      __sb.Append(",MinorId: ");
      __sb.Append(MinorId);
      __sb.Append(",Username: ");
      __sb.Append(Username);
      __sb.Append(",Data: ");
      __sb.Append(Data);
      __sb.Append(",Zone: ");
      __sb.Append(Zone);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
namespace Org.ValvoLix.Roc.Protocol.Thrift {
  /// <summary>
  /// Login result carrying an error code (I32, ID 3) plus string user and session IDs (IDs 4 and
  /// 5).
  /// </summary>
  [global::System.Serializable] public class LoginResponse : global::Thrift.Protocol.TBase,global::Thrift.Protocol.TAbstractBase {
    private MajorId _majorId;
    private RocMinorId _minorId;
    /// <summary>
    /// An enum stored and sent as a 32-bit integer. It is always written, since the constructor
    /// flags it and nothing here clears it.
    /// </summary>
    private LoginErrorCode _errorCode;
    private string _userId;
    private string _sessionId;

    [global::System.Serializable]
    public struct Isset {
      public bool majorId;
      public bool minorId;
      public bool errorCode;
      public bool userId;
      public bool sessionId;
    }
    public Isset __isset;
    
    public MajorId MajorId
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

    public RocMinorId MinorId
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

    public LoginErrorCode ErrorCode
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

    public string UserId
    {
      get
      {
        return _userId;
      }
      set
      {
        __isset.userId = true;
        this._userId = value;
      }
    }

    public string SessionId
    {
      get
      {
        return _sessionId;
      }
      set
      {
        __isset.sessionId = true;
        this._sessionId = value;
      }
    }

    /// <summary>
    /// Flags all five fields at construction, so a default response writes all of them:
    /// INTERNAL_FAIL as the code and empty strings for both IDs.
    /// </summary>
    public LoginResponse()
    {
      this._majorId = Org.ValvoLix.Roc.Protocol.Thrift.MajorId.ROC;
      this.__isset.majorId = true;
      this._minorId = RocMinorId.LOGIN_RES;
      this.__isset.minorId = true;
      // INTERNAL_FAIL is the starting code; a sender must assign ErrorCode to report any other
      // outcome.
      this._errorCode = LoginErrorCode.INTERNAL_FAIL;
      this.__isset.errorCode = true;
      // An empty string is non-null, so Write still sends fields 4 and 5 when the IDs were never
      // assigned. Only null keeps them off the wire.
      this._userId = string.Empty;
      this.__isset.userId = true;
      this._sessionId = string.Empty;
      this.__isset.sessionId = true;
    }

    public void Read (global::Thrift.Protocol.TProtocol iprot)
    {
      iprot.ReadStructBegin();
      while (true)
      {
        global::Thrift.Protocol.TField field = iprot.ReadFieldBegin();
        if (field.Type == global::Thrift.Protocol.TType.Stop) { 
          break;
        }
        switch (field.ID)
        {
          case 1:
            if (field.Type == global::Thrift.Protocol.TType.I32) {
              MajorId = (MajorId)iprot.ReadI32();
            } else { 
              global::Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == global::Thrift.Protocol.TType.I32) {
              MinorId = (RocMinorId)iprot.ReadI32();
            } else { 
              global::Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == global::Thrift.Protocol.TType.I32) {
              // The error code is an I32 on the wire and is cast to LoginErrorCode without range
              // checking.
              ErrorCode = (LoginErrorCode)iprot.ReadI32();
            } else { 
              global::Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == global::Thrift.Protocol.TType.String) {
              UserId = iprot.ReadString();
            } else { 
              global::Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == global::Thrift.Protocol.TType.String) {
              SessionId = iprot.ReadString();
            } else { 
              global::Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          default: 
            global::Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    /// <summary>
    /// Writes the two identifiers, then the error code, then the two string IDs, each gated by its
    /// flag and, for strings, a null check.
    /// </summary>
    public void Write(global::Thrift.Protocol.TProtocol oprot) {
      global::Thrift.Protocol.TStruct struc = new global::Thrift.Protocol.TStruct("LoginResponse");
      oprot.WriteStructBegin(struc);
      global::Thrift.Protocol.TField field = new global::Thrift.Protocol.TField();
      if (__isset.majorId) {
        field.Name = "majorId";
        field.Type = global::Thrift.Protocol.TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32((int)MajorId);
        oprot.WriteFieldEnd();
      }
      if (__isset.minorId) {
        field.Name = "minorId";
        field.Type = global::Thrift.Protocol.TType.I32;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32((int)MinorId);
        oprot.WriteFieldEnd();
      }
      // Guarded only by its flag, as with the other enum fields.
      if (__isset.errorCode) {
        field.Name = "errorCode";
        field.Type = global::Thrift.Protocol.TType.I32;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32((int)ErrorCode);
        oprot.WriteFieldEnd();
      }
      // Reached with an empty UserId on a default instance, which produces a zero-length string
      // field rather than omitting it.
      if (UserId != null && __isset.userId) {
        field.Name = "userId";
        field.Type = global::Thrift.Protocol.TType.String;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(UserId);
        oprot.WriteFieldEnd();
      }
      if (SessionId != null && __isset.sessionId) {
        field.Name = "sessionId";
        field.Type = global::Thrift.Protocol.TType.String;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(SessionId);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Shows ErrorCode by enum name, and shows a null UserId or SessionId as empty text.
    /// </summary>
    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("LoginResponse(");
      __sb.Append("MajorId: ");
      __sb.Append(MajorId);
      __sb.Append(",MinorId: ");
      __sb.Append(MinorId);
      __sb.Append(",ErrorCode: ");
      __sb.Append(ErrorCode);
      __sb.Append(",UserId: ");
      __sb.Append(UserId);
      __sb.Append(",SessionId: ");
      __sb.Append(SessionId);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
namespace Org.ValvoLix.Roc.Protocol.Thrift {
  /// <summary>
  /// Logout request with no payload: it has only the major and minor ID fields, preset to ROC and
  /// LOGOUT_REQ.
  /// </summary>
  [global::System.Serializable] public class LogoutRequest : global::Thrift.Protocol.TBase,global::Thrift.Protocol.TAbstractBase {
    private MajorId _majorId;
    private RocMinorId _minorId;

    [global::System.Serializable]
    public struct Isset {
      public bool majorId;
      public bool minorId;
    }
    public Isset __isset;
    
    public MajorId MajorId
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

    public RocMinorId MinorId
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
    /// Both fields are preset and flagged, so the request is ready to write as soon as it is
    /// constructed.
    /// </summary>
    public LogoutRequest()
    {
      this._majorId = Org.ValvoLix.Roc.Protocol.Thrift.MajorId.ROC;
      this.__isset.majorId = true;
      this._minorId = RocMinorId.LOGOUT_REQ;
      this.__isset.minorId = true;
    }

    /// <summary>
    /// Only IDs 1 and 2 are recognized; any other field sent to this type is consumed by the
    /// default branch and discarded.
    /// </summary>
    public void Read (global::Thrift.Protocol.TProtocol iprot)
    {
      iprot.ReadStructBegin();
      while (true)
      {
        global::Thrift.Protocol.TField field = iprot.ReadFieldBegin();
        if (field.Type == global::Thrift.Protocol.TType.Stop) { 
          break;
        }
        switch (field.ID)
        {
          case 1:
            if (field.Type == global::Thrift.Protocol.TType.I32) {
              MajorId = (MajorId)iprot.ReadI32();
            } else { 
              global::Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == global::Thrift.Protocol.TType.I32) {
              MinorId = (RocMinorId)iprot.ReadI32();
            } else { 
              global::Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          // Also handles IDs 1 and 2 when they arrive with a non-I32 type, routed through the
          // case-level skips above.
          default: 
            global::Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    /// <summary>
    /// Output is always the same two-field shape unless a caller lowers an isset flag directly.
    /// </summary>
    public void Write(global::Thrift.Protocol.TProtocol oprot) {
      global::Thrift.Protocol.TStruct struc = new global::Thrift.Protocol.TStruct("LogoutRequest");
      oprot.WriteStructBegin(struc);
      global::Thrift.Protocol.TField field = new global::Thrift.Protocol.TField();
      if (__isset.majorId) {
        field.Name = "majorId";
        field.Type = global::Thrift.Protocol.TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32((int)MajorId);
        oprot.WriteFieldEnd();
      }
      if (__isset.minorId) {
        field.Name = "minorId";
        field.Type = global::Thrift.Protocol.TType.I32;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32((int)MinorId);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Prints just the two identifiers.
    /// </summary>
    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("LogoutRequest(");
      __sb.Append("MajorId: ");
      __sb.Append(MajorId);
      __sb.Append(",MinorId: ");
      __sb.Append(MinorId);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
namespace Org.ValvoLix.Roc.Protocol.Thrift {
  /// <summary>
  /// Logout result: the identifiers plus an I32 error code under ID 3.
  /// </summary>
  [global::System.Serializable] public class LogoutResponse : global::Thrift.Protocol.TBase,global::Thrift.Protocol.TAbstractBase {
    private MajorId _majorId;
    private RocMinorId _minorId;
    private LogoutErrorCode _errorCode;

    [global::System.Serializable]
    public struct Isset {
      public bool majorId;
      public bool minorId;
      public bool errorCode;
    }
    public Isset __isset;
    
    public MajorId MajorId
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

    public RocMinorId MinorId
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

    public LogoutErrorCode ErrorCode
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
    /// Presets the minor ID to LOGOUT_RES and flags all three fields, so a default response writes
    /// three fields.
    /// </summary>
    public LogoutResponse()
    {
      this._majorId = Org.ValvoLix.Roc.Protocol.Thrift.MajorId.ROC;
      this.__isset.majorId = true;
      this._minorId = RocMinorId.LOGOUT_RES;
      this.__isset.minorId = true;
      // Starts as INTERNAL_FAIL, as in LoginResponse; any other result has to be assigned
      // explicitly.
      this._errorCode = LogoutErrorCode.INTERNAL_FAIL;
      this.__isset.errorCode = true;
    }

    public void Read (global::Thrift.Protocol.TProtocol iprot)
    {
      iprot.ReadStructBegin();
      while (true)
      {
        global::Thrift.Protocol.TField field = iprot.ReadFieldBegin();
        if (field.Type == global::Thrift.Protocol.TType.Stop) { 
          break;
        }
        switch (field.ID)
        {
          case 1:
            if (field.Type == global::Thrift.Protocol.TType.I32) {
              MajorId = (MajorId)iprot.ReadI32();
            } else { 
              global::Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == global::Thrift.Protocol.TType.I32) {
              MinorId = (RocMinorId)iprot.ReadI32();
            } else { 
              global::Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == global::Thrift.Protocol.TType.I32) {
              // Casts the received integer to LogoutErrorCode. An undefined number is kept as is,
              // and ToString then prints it numerically.
              ErrorCode = (LogoutErrorCode)iprot.ReadI32();
            } else { 
              global::Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          default: 
            global::Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    public void Write(global::Thrift.Protocol.TProtocol oprot) {
      global::Thrift.Protocol.TStruct struc = new global::Thrift.Protocol.TStruct("LogoutResponse");
      oprot.WriteStructBegin(struc);
      global::Thrift.Protocol.TField field = new global::Thrift.Protocol.TField();
      if (__isset.majorId) {
        field.Name = "majorId";
        field.Type = global::Thrift.Protocol.TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32((int)MajorId);
        oprot.WriteFieldEnd();
      }
      if (__isset.minorId) {
        field.Name = "minorId";
        field.Type = global::Thrift.Protocol.TType.I32;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32((int)MinorId);
        oprot.WriteFieldEnd();
      }
      // The error code is written whenever its flag is set, which is from construction onward.
      if (__isset.errorCode) {
        field.Name = "errorCode";
        field.Type = global::Thrift.Protocol.TType.I32;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32((int)ErrorCode);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("LogoutResponse(");
      __sb.Append("MajorId: ");
      __sb.Append(MajorId);
      __sb.Append(",MinorId: ");
      __sb.Append(MinorId);
      __sb.Append(",ErrorCode: ");
      __sb.Append(ErrorCode);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
namespace Org.ValvoLix.Roc.Protocol.Thrift {
  /// <summary>
  /// Minimal message with only the identifier fields, defaulting to ROC and PING.
  /// </summary>
  [global::System.Serializable] public class Ping : global::Thrift.Protocol.TBase,global::Thrift.Protocol.TAbstractBase {
    private MajorId _majorId;
    private RocMinorId _minorId;

    [global::System.Serializable]
    public struct Isset {
      public bool majorId;
      public bool minorId;
    }
    public Isset __isset;
    
    public MajorId MajorId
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

    public RocMinorId MinorId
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
    /// Presets and flags both identifiers, so a new Ping written at once yields fields 1 and 2 and
    /// then stop.
    /// </summary>
    public Ping()
    {
      this._majorId = Org.ValvoLix.Roc.Protocol.Thrift.MajorId.ROC;
      this.__isset.majorId = true;
      this._minorId = RocMinorId.PING;
      this.__isset.minorId = true;
    }

    /// <summary>
    /// Uses the same loop as the other Read methods. Receiving a different minor ID silently
    /// replaces PING, since nothing checks the value.
    /// </summary>
    public void Read (global::Thrift.Protocol.TProtocol iprot)
    {
      iprot.ReadStructBegin();
      while (true)
      {
        global::Thrift.Protocol.TField field = iprot.ReadFieldBegin();
        if (field.Type == global::Thrift.Protocol.TType.Stop) { 
          break;
        }
        switch (field.ID)
        {
          case 1:
            if (field.Type == global::Thrift.Protocol.TType.I32) {
              MajorId = (MajorId)iprot.ReadI32();
            } else { 
              global::Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == global::Thrift.Protocol.TType.I32) {
              MinorId = (RocMinorId)iprot.ReadI32();
            } else { 
              global::Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          default: 
            global::Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    /// <summary>
    /// Writes at most two I32 fields; with both flags set, the output is majorId, minorId and then
    /// the stop marker.
    /// </summary>
    public void Write(global::Thrift.Protocol.TProtocol oprot) {
      global::Thrift.Protocol.TStruct struc = new global::Thrift.Protocol.TStruct("Ping");
      oprot.WriteStructBegin(struc);
      global::Thrift.Protocol.TField field = new global::Thrift.Protocol.TField();
      if (__isset.majorId) {
        field.Name = "majorId";
        field.Type = global::Thrift.Protocol.TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32((int)MajorId);
        oprot.WriteFieldEnd();
      }
      if (__isset.minorId) {
        field.Name = "minorId";
        field.Type = global::Thrift.Protocol.TType.I32;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32((int)MinorId);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Prints "Ping(MajorId: ..., MinorId: ...)" using enum member names where defined.
    /// </summary>
    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("Ping(");
      __sb.Append("MajorId: ");
      __sb.Append(MajorId);
      __sb.Append(",MinorId: ");
      __sb.Append(MinorId);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
