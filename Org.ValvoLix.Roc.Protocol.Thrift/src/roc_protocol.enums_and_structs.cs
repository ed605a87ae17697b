// This is generated file. Do not edit.

namespace Org.ValvoLix.Roc.Protocol.Thrift
{
#region Enums

  #region MajorId

  /**
   * MajorId 定义实体的大类。
   *
   * 实体是 ROC 内部的概念，譬如 Session、Ping 等，这些使用在 Roc Server 和 Roc Client 之间通信，
   * 可以扩展。每个实体都归类到一个大类，相当于 namespace。
   */
  public enum MajorId
  {
    INVALID = 0,
    ROC = 1,
    USER = 10,
  }

  #endregion

  #region RocMinorId

  /**
   * RocMinorId 是 Roc 内部实体的编码，用来标识广泛通用的实体。
   */
  public enum RocMinorId
  {
    INVALID = 0,

    /**
     *  直接回复 {@link Pong}
     */
    PING = 1,

    /**
     * 回复 {@link Ping}
     */
    PONG = 2,

    /**
     *  客户端通过提供用户 ID 请求登录服务端。
     */
    LOGIN_REQ = 3,

    /**
     *  给登录请求的回复：{}
     */
    LOGIN_RES = 4,

    LOGOUT_REQ = 5,

    LOGOUT_RES = 6,

    /**
     * 获取同线用户。
     */
    GET_ONLINE_USERS_REQ = 7,

    GET_ONLINE_USERS_RES = 8,

    /**
     * 向其他客户端发送通知。
     */
    GLOBAL_CHAT_REQ = 9,

    GLOBAL_CHAT_NTF = 10,
  }

  #endregion

  #region LoginErrorCode

  public enum LoginErrorCode
  {
    OK = 0,

    INTERNAL_FAIL = 1,
  }

  #endregion

  #region LogoutErrorCode

  public enum LogoutErrorCode
  {
    OK = 0,

    INTERNAL_FAIL = 1,
  }

  #endregion

  #region GetOnlineUsersErrorCode

  public enum GetOnlineUsersErrorCode
  {
    OK = 0,

    INTERNAL_FAIL = 1,
  }

  #endregion

#endregion

  #region Structs

  #region Pong

  /**
   * Pong 是 Ping 的回复。
   */
  [System.Serializable]
  public class Pong : global::Thrift.Protocol.TBase
  {
    MajorId _majorId;
    RocMinorId _minorId;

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


    public Isset __isset;
    [System.Serializable]
    public struct Isset {
      public bool majorId;
      public bool minorId;
    }

    public Pong() {
      this._majorId = Org.ValvoLix.Roc.Protocol.Thrift.MajorId.ROC;
      this.__isset.majorId = true;
      this._minorId = Org.ValvoLix.Roc.Protocol.Thrift.RocMinorId.PONG;
      this.__isset.minorId = true;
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
          default: 
            global::Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

  public void Write(global::Thrift.Protocol.TProtocol oprot) {
    global::Thrift.Protocol.TStruct struc = new global::Thrift.Protocol.TStruct("Pong");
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

    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("Pong(");
      __sb.Append("MajorId: ");
      __sb.Append(this.MajorId);
      __sb.Append(",MinorId: ");
      __sb.Append(this.MinorId);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

  #endregion

  #region UserSession

  /**
   * User Info
   */
  [System.Serializable]
  public class UserSession : global::Thrift.Protocol.TBase
  {
    string _userId;
    string _sessionId;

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


    public Isset __isset;
    [System.Serializable]
    public struct Isset {
      public bool userId;
      public bool sessionId;
    }

    public UserSession() {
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
            if (field.Type == global::Thrift.Protocol.TType.String) {
              UserId = iprot.ReadString();
            } else { 
              global::Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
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

  public void Write(global::Thrift.Protocol.TProtocol oprot) {
    global::Thrift.Protocol.TStruct struc = new global::Thrift.Protocol.TStruct("UserSession");
    oprot.WriteStructBegin(struc);
    global::Thrift.Protocol.TField field = new global::Thrift.Protocol.TField();
      if (UserId != null && __isset.userId) {
        field.Name = "userId";
        field.Type = global::Thrift.Protocol.TType.String;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(UserId);
        oprot.WriteFieldEnd();
      }
      if (SessionId != null && __isset.sessionId) {
        field.Name = "sessionId";
        field.Type = global::Thrift.Protocol.TType.String;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(SessionId);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("UserSession(");
      __sb.Append("UserId: ");
      __sb.Append(this.UserId);
      __sb.Append(",SessionId: ");
      __sb.Append(this.SessionId);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

  #endregion

  #endregion
}

namespace org.valvolix.roc.protocol.protobuf
{
  /**
   * MajorId 定义实体的大类。
   *
   * 实体是 ROC 内部的概念，譬如 Session、Ping 等，这些使用在 Roc Server 和 Roc Client 之间通信，
   * 可以扩展。每个实体都归类到一个大类，相当于 namespace。
   */
  [global::ProtoBuf.ProtoContract(Name=@"MajorId")]
  public enum MajorId
  {
    [global::ProtoBuf.ProtoEnum(Name=@"MAJOR_ID_INVALID", Value=0)]
    MAJOR_ID_INVALID = 0,
    [global::ProtoBuf.ProtoEnum(Name=@"MAJOR_ID_ROC", Value=1)]
    MAJOR_ID_ROC = 1,
    [global::ProtoBuf.ProtoEnum(Name=@"MAJOR_ID_USER", Value=10)]
    MAJOR_ID_USER = 10,
    // The names RocSerializer reads and writes; Response is the Roc major id a message starts with.
    [global::ProtoBuf.ProtoEnum(Name=@"Response", Value=1)]
    Response = 1,
    [global::ProtoBuf.ProtoEnum(Name=@"Request", Value=2)]
    Request = 2,
    [global::ProtoBuf.ProtoEnum(Name=@"Notify", Value=3)]
    Notify = 3,
  }

  /**
   * RocMinorId 是 Roc 内部实体的编码，用来标识广泛通用的实体。
   */
  [global::ProtoBuf.ProtoContract(Name=@"RocMinorId")]
  public enum RocMinorId
  {
    [global::ProtoBuf.ProtoEnum(Name=@"MINOR_ID_ROC_INVALID", Value=0)]
    MINOR_ID_ROC_INVALID = 0,
    /// <summary>
    ///  直接回复 {@link Pong}
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"MINOR_ID_ROC_PING", Value=1)]
    MINOR_ID_ROC_PING = 1,
    /// <summary>
    /// 回复 {@link Ping}
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"MINOR_ID_ROC_PONG", Value=2)]
    MINOR_ID_ROC_PONG = 2,
    /// <summary>
    ///  客户端通过提供用户 ID 请求登录服务端。
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"MINOR_ID_ROC_LOGIN_REQ", Value=3)]
    MINOR_ID_ROC_LOGIN_REQ = 3,
    /// <summary>
    ///  给登录请求的回复：{}
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"MINOR_ID_ROC_LOGIN_RES", Value=4)]
    MINOR_ID_ROC_LOGIN_RES = 4,
    [global::ProtoBuf.ProtoEnum(Name=@"MINOR_ID_ROC_LOGOUT_REQ", Value=5)]
    MINOR_ID_ROC_LOGOUT_REQ = 5,
    [global::ProtoBuf.ProtoEnum(Name=@"MINOR_ID_ROC_LOGOUT_RES", Value=6)]
    MINOR_ID_ROC_LOGOUT_RES = 6,
    /// <summary>
    /// 获取同线用户。
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"MINOR_ID_ROC_GET_ONLINE_USERS_REQ", Value=7)]
    MINOR_ID_ROC_GET_ONLINE_USERS_REQ = 7,
    [global::ProtoBuf.ProtoEnum(Name=@"MINOR_ID_ROC_GET_ONLINE_USERS_RES", Value=8)]
    MINOR_ID_ROC_GET_ONLINE_USERS_RES = 8,
    /// <summary>
    /// 向其他客户端发送通知。
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"MINOR_ID_ROC_GLOBAL_CHAT_REQ", Value=9)]
    MINOR_ID_ROC_GLOBAL_CHAT_REQ = 9,
    [global::ProtoBuf.ProtoEnum(Name=@"MINOR_ID_ROC_GLOBAL_CHAT_NTF", Value=10)]
    MINOR_ID_ROC_GLOBAL_CHAT_NTF = 10,
    // The names RocSerializer reads and writes, one for each id above.
    [global::ProtoBuf.ProtoEnum(Name=@"None", Value=0)]
    None = 0,
    [global::ProtoBuf.ProtoEnum(Name=@"Ping", Value=1)]
    Ping = 1,
    [global::ProtoBuf.ProtoEnum(Name=@"Pong", Value=2)]
    Pong = 2,
    [global::ProtoBuf.ProtoEnum(Name=@"LoginRequest", Value=3)]
    LoginRequest = 3,
    [global::ProtoBuf.ProtoEnum(Name=@"LoginResponse", Value=4)]
    LoginResponse = 4,
    [global::ProtoBuf.ProtoEnum(Name=@"LogoutRequest", Value=5)]
    LogoutRequest = 5,
    [global::ProtoBuf.ProtoEnum(Name=@"LogoutResponse", Value=6)]
    LogoutResponse = 6,
    [global::ProtoBuf.ProtoEnum(Name=@"GetOnlineUsersRequest", Value=7)]
    GetOnlineUsersRequest = 7,
    [global::ProtoBuf.ProtoEnum(Name=@"GetOnlineUsersResponse", Value=8)]
    GetOnlineUsersResponse = 8,
    [global::ProtoBuf.ProtoEnum(Name=@"GlobalChatRequest", Value=9)]
    GlobalChatRequest = 9,
    [global::ProtoBuf.ProtoEnum(Name=@"GlobalChatNotify", Value=10)]
    GlobalChatNotify = 10,
  }

}
