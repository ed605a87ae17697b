// Generated from: roc_protocol.proto (the protobuf half of the Roc session messages; the enums are in roc_protocol.enums_and_structs.cs)
namespace org.valvolix.roc.protocol.protobuf
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"UserSession")]
  public partial class UserSession : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// protobuf-net needs this parameterless constructor to create an instance when reading, after
    /// which every field holds its initializer until the wire overwrites it.
    /// </summary>
    public UserSession() {}

    /// <summary>
    /// The initializer matches the DefaultValue, so protobuf-net leaves an empty userId off the
    /// wire, and a message without field 1 reads back as "".
    /// </summary>
    private string _userId = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"userId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string userId
    {
      get { return _userId; }
      set { _userId = value; }
    }
    /// <summary>
    /// Field 2 follows the same rule: an empty sessionId is not sent and an absent one reads as "".
    /// </summary>
    private string _sessionId = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"sessionId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string sessionId
    {
      get { return _sessionId; }
      set { _sessionId = value; }
    }
    /// <summary>
    /// Holds fields on the wire that this contract does not declare, so they are kept when a
    /// message is read and written again.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Reached only through IExtensible; the shared helper creates the store on first use when
    /// createIfMissing is true.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Ping")]
  public partial class Ping : global::ProtoBuf.IExtensible
  {
    public Ping() {}

    /// <summary>
    /// Response has the value 1, the same as MAJOR_ID_ROC, so every message here carries the ROC
    /// major id by default.
    /// </summary>
    private MajorId _majorId = MajorId.Response;
    /// <summary>
    /// Because the value equals the DefaultValue, protobuf-net writes nothing for field 1, and a
    /// reader gets Response back from the initializer.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"majorId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(MajorId.Response)]
    public MajorId majorId
    {
      get { return _majorId; }
      set { _majorId = value; }
    }
    /// <summary>
    /// With both ids left at their defaults, a new Ping serializes to zero bytes; only the
    /// receiving type tells what the message is.
    /// </summary>
    private RocMinorId _minorId = RocMinorId.Ping;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"minorId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(RocMinorId.Ping)]
    public RocMinorId minorId
    {
      get { return _minorId; }
      set { _minorId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Pong")]
  public partial class Pong : global::ProtoBuf.IExtensible
  {
    public Pong() {}

    /// <summary>
    /// Same header as Ping: major id Response, left off the wire while it is unchanged.
    /// </summary>
    private MajorId _majorId = MajorId.Response;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"majorId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(MajorId.Response)]
    public MajorId majorId
    {
      get { return _majorId; }
      set { _majorId = value; }
    }
    /// <summary>
    /// Pong is 2; as with Ping, an unchanged Pong writes no fields at all.
    /// </summary>
    private RocMinorId _minorId = RocMinorId.Pong;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"minorId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(RocMinorId.Pong)]
    public RocMinorId minorId
    {
      get { return _minorId; }
      set { _minorId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"LoginRequest")]
  public partial class LoginRequest : global::ProtoBuf.IExtensible
  {
    public LoginRequest() {}

    private MajorId _majorId = MajorId.Response;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"majorId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(MajorId.Response)]
    public MajorId majorId
    {
      get { return _majorId; }
      set { _majorId = value; }
    }
    /// <summary>
    /// LoginRequest has the value 3, matching MINOR_ID_ROC_LOGIN_REQ.
    /// </summary>
    private RocMinorId _minorId = RocMinorId.LoginRequest;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"minorId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(RocMinorId.LoginRequest)]
    public RocMinorId minorId
    {
      get { return _minorId; }
      set { _minorId = value; }
    }
    /// <summary>
    /// Fields 3 and up follow the two header fields and carry the request's content.
    /// </summary>
    private string _username = "";
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"username", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string username
    {
      get { return _username; }
      set { _username = value; }
    }
    /// <summary>
    /// An empty data string is not written, and a missing one reads as "".
    /// </summary>
    private string _data = "";
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"data", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string data
    {
      get { return _data; }
      set { _data = value; }
    }
    /// <summary>
    /// The default here is the text "default", not "": a zone left as "default" is not sent and the
    /// reader fills it back in, while any other zone goes out as field 5.
    /// </summary>
    private string _zone = @"default";
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"zone", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(@"default")]
    public string zone
    {
      get { return _zone; }
      set { _zone = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"LoginResponse")]
  public partial class LoginResponse : global::ProtoBuf.IExtensible
  {
    public LoginResponse() {}

    private MajorId _majorId = MajorId.Response;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"majorId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(MajorId.Response)]
    public MajorId majorId
    {
      get { return _majorId; }
      set { _majorId = value; }
    }
    private RocMinorId _minorId = RocMinorId.LoginResponse;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"minorId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(RocMinorId.LoginResponse)]
    public RocMinorId minorId
    {
      get { return _minorId; }
      set { _minorId = value; }
    }
    /// <summary>
    /// The default is Failed, so a response whose field 3 is missing reads as Failed, and setting
    /// Failed sends nothing. Only Success, value 0, appears on the wire.
    /// </summary>
    private ErrorCode _errorCode = ErrorCode.Failed;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"errorCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(ErrorCode.Failed)]
    public ErrorCode errorCode
    {
      get { return _errorCode; }
      set { _errorCode = value; }
    }
    /// <summary>
    /// The same user and session strings as UserSession, but numbered 4 and 5 here after the header
    /// and error code.
    /// </summary>
    private string _userId = "";
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"userId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string userId
    {
      get { return _userId; }
      set { _userId = value; }
    }
    private string _sessionId = "";
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"sessionId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string sessionId
    {
      get { return _sessionId; }
      set { _sessionId = value; }
    }
    /// <summary>
    /// Nested in this message, so LoginResponse.ErrorCode is its own type even though the other
    /// responses declare the same names and values.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"ErrorCode")]
    public enum ErrorCode
    {
      [global::ProtoBuf.ProtoEnum(Name=@"Success", Value=0)]
      Success = 0,
      [global::ProtoBuf.ProtoEnum(Name=@"Failed", Value=1)]
      Failed = 1
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"LogoutRequest")]
  public partial class LogoutRequest : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Carries only the two header fields, so an unchanged LogoutRequest also serializes to zero
    /// bytes.
    /// </summary>
    public LogoutRequest() {}

    private MajorId _majorId = MajorId.Response;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"majorId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(MajorId.Response)]
    public MajorId majorId
    {
      get { return _majorId; }
      set { _majorId = value; }
    }
    private RocMinorId _minorId = RocMinorId.LogoutRequest;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"minorId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(RocMinorId.LogoutRequest)]
    public RocMinorId minorId
    {
      get { return _minorId; }
      set { _minorId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"LogoutResponse")]
  public partial class LogoutResponse : global::ProtoBuf.IExtensible
  {
    public LogoutResponse() {}

    private MajorId _majorId = MajorId.Response;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"majorId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(MajorId.Response)]
    public MajorId majorId
    {
      get { return _majorId; }
      set { _majorId = value; }
    }
    private RocMinorId _minorId = RocMinorId.LogoutResponse;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"minorId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(RocMinorId.LogoutResponse)]
    public RocMinorId minorId
    {
      get { return _minorId; }
      set { _minorId = value; }
    }
    /// <summary>
    /// As in LoginResponse, a missing field 3 reads as Failed, and only Success is written.
    /// </summary>
    private ErrorCode _errorCode = ErrorCode.Failed;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"errorCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(ErrorCode.Failed)]
    public ErrorCode errorCode
    {
      get { return _errorCode; }
      set { _errorCode = value; }
    }
    /// <summary>
    /// Has the same values as the login enum, but is a separate nested type, so the two are not
    /// interchangeable without a cast.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"ErrorCode")]
    public enum ErrorCode
    {
      [global::ProtoBuf.ProtoEnum(Name=@"Success", Value=0)]
      Success = 0,
      [global::ProtoBuf.ProtoEnum(Name=@"Failed", Value=1)]
      Failed = 1
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetOnlineUsersRequest")]
  public partial class GetOnlineUsersRequest : global::ProtoBuf.IExtensible
  {
    public GetOnlineUsersRequest() {}

    /// <summary>
    /// Like the other requests, it sends no body and is only header fields.
    /// </summary>
    private MajorId _majorId = MajorId.Response;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"majorId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(MajorId.Response)]
    public MajorId majorId
    {
      get { return _majorId; }
      set { _majorId = value; }
    }
    private RocMinorId _minorId = RocMinorId.GetOnlineUsersRequest;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"minorId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(RocMinorId.GetOnlineUsersRequest)]
    public RocMinorId minorId
    {
      get { return _minorId; }
      set { _minorId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetOnlineUsersResponse")]
  public partial class GetOnlineUsersResponse : global::ProtoBuf.IExtensible
  {
    public GetOnlineUsersResponse() {}

    private MajorId _majorId = MajorId.Response;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"majorId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(MajorId.Response)]
    public MajorId majorId
    {
      get { return _majorId; }
      set { _majorId = value; }
    }
    private RocMinorId _minorId = RocMinorId.GetOnlineUsersResponse;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"minorId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(RocMinorId.GetOnlineUsersResponse)]
    public RocMinorId minorId
    {
      get { return _minorId; }
      set { _minorId = value; }
    }
    /// <summary>
    /// Failed by default, so the receiver sees Success only when the sender set it explicitly.
    /// </summary>
    private ErrorCode _errorCode = ErrorCode.Failed;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"errorCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(ErrorCode.Failed)]
    public ErrorCode errorCode
    {
      get { return _errorCode; }
      set { _errorCode = value; }
    }
    /// <summary>
    /// Readonly with no setter: protobuf-net adds each incoming name to this existing list, and the
    /// list starts empty on every new instance.
    /// </summary>
    private readonly global::System.Collections.Generic.List<string> _users = new global::System.Collections.Generic.List<string>();
    /// <summary>
    /// Repeated field 4 has no DefaultValue. Each name is written as its own field 4 entry, so an
    /// empty list adds nothing to the output.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, Name=@"users", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<string> users
    {
      get { return _users; }
    }
    [global::ProtoBuf.ProtoContract(Name=@"ErrorCode")]
    public enum ErrorCode
    {
      /// <summary>
      /// Success is 0, the same value as LoginResponse.ErrorCode.Success and
      /// LogoutResponse.ErrorCode.Success.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"Success", Value=0)]
      Success = 0,
      [global::ProtoBuf.ProtoEnum(Name=@"Failed", Value=1)]
      Failed = 1
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GlobalChatRequest")]
  public partial class GlobalChatRequest : global::ProtoBuf.IExtensible
  {
    public GlobalChatRequest() {}

    private MajorId _majorId = MajorId.Response;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"majorId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(MajorId.Response)]
    public MajorId majorId
    {
      get { return _majorId; }
      set { _majorId = value; }
    }
    /// <summary>
    /// GlobalChatRequest has the value 9, one below the notify id.
    /// </summary>
    private RocMinorId _minorId = RocMinorId.GlobalChatRequest;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"minorId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(RocMinorId.GlobalChatRequest)]
    public RocMinorId minorId
    {
      get { return _minorId; }
      set { _minorId = value; }
    }
    /// <summary>
    /// The chat text goes in field 3; an empty message is not sent.
    /// </summary>
    private string _message = "";
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"message", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string message
    {
      get { return _message; }
      set { _message = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GlobalChatNotify")]
  public partial class GlobalChatNotify : global::ProtoBuf.IExtensible
  {
    public GlobalChatNotify() {}

    private MajorId _majorId = MajorId.Response;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"majorId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(MajorId.Response)]
    public MajorId majorId
    {
      get { return _majorId; }
      set { _majorId = value; }
    }
    /// <summary>
    /// The request and the notify have the same field layout, and with default ids they write the
    /// same bytes for the same message, so only the type chosen for reading separates them.
    /// </summary>
    private RocMinorId _minorId = RocMinorId.GlobalChatNotify;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"minorId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(RocMinorId.GlobalChatNotify)]
    public RocMinorId minorId
    {
      get { return _minorId; }
      set { _minorId = value; }
    }
    /// <summary>
    /// Same field number and default as the request's message, so text copied from a request to a
    /// notify keeps its wire form.
    /// </summary>
    private string _message = "";
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"message", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string message
    {
      get { return _message; }
      set { _message = value; }
    }
    /// <summary>
    /// Unknown fields of a notify are kept here, as in the other messages.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}
