/*
 * Defines three chat wire messages: a send request, its response and a delivered notification,
 * each able to read itself from and write itself to a Thrift TProtocol. Every property setter
 * stores its value and raises a matching flag in the class's Isset struct, and Write emits only
 * flagged fields, in ascending id order, followed by a Stop marker. Constructors pre-flag the
 * major and minor ids so a freshly built message always identifies itself, and the response also
 * pre-flags a failure error code. Read walks field headers until Stop, assigns through the same
 * setters, and skips any id or type it does not expect.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

// Chat messages and structs, laid out as the Thrift 0.9 C# generator writes them.
// No .thrift source is in the repository, so field ids follow the convention of the classes
// already present: 1 majorId, 2 minorId, 3 errorCode (responses only), then the payload fields
// in order; plain structs number their fields from 1.
namespace Com.BradeRio.MoeOfLegends.GameServer.Protocol
{
  /// <summary>
  /// Client-to-server chat message with majorId and minorId at ids 1 and 2, then channelType (3),
  /// message (4) and receiverRoleName (5). Only the two ids are flagged by the constructor, so the
  /// channel, text and receiver go on the wire only after their setters run.
  /// </summary>
  [Serializable]
  public class ChatSendRequest : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    private ChatChannelType _channelType;
    private string _message;
    private string _receiverRoleName;

    public GameServerMajorId MajorId
    {
      get
      {
        return _majorId;
      }
      set
      {
        // Every setter flags its field as present, even when the value equals the default or is
        // null; Write checks the flag, not the value.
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

    public ChatChannelType ChannelType
    {
      get
      {
        return _channelType;
      }
      set
      {
        __isset.channelType = true;
        this._channelType = value;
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

    public string ReceiverRoleName
    {
      get
      {
        return _receiverRoleName;
      }
      set
      {
        __isset.receiverRoleName = true;
        this._receiverRoleName = value;
      }
    }


    /// <summary>
    /// Presence flags, one per field, public and mutable: clearing one by hand, such as
    /// __isset.majorId = false, drops that field from the next Write without touching the stored
    /// value.
    /// </summary>
    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool majorId;
      public bool minorId;
      public bool channelType;
      public bool message;
      public bool receiverRoleName;
    }

    /// <summary>
    /// Pre-flags the routing ids so Write emits them even if the caller never touches them;
    /// ChannelType stays at the enum's zero value and unflagged.
    /// </summary>
    public ChatSendRequest() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.CHAT_SEND_REQ;
      this.__isset.minorId = true;
    }

    /// <summary>
    /// Fills this instance from the protocol, reading field headers until a Stop header arrives.
    /// Fields absent from the input keep whatever this object already held, so a fresh instance
    /// still reports the constructor's ids, and nothing here checks that the channel or message
    /// actually arrived.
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
        // A known id with the wrong wire type is skipped rather than cast, so the property keeps
        // its previous value and flag.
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
              ChannelType = (ChatChannelType)iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.String) {
              Message = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == TType.String) {
              ReceiverRoleName = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          // Unknown ids are consumed with TProtocolUtil.Skip so the stream stays aligned on the
          // next field header.
          default: 
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        // ReadFieldEnd follows every field, read or skipped, before the next ReadFieldBegin.
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    /// <summary>
    /// Writes flagged fields in ascending id order, then Stop and the struct end; Read relies on
    /// that Stop to leave its loop. Example: with ChannelType set and Message = "hi", the output
    /// holds ids 1, 2, 3 and 4, then Stop; id 5 is left out because receiverRoleName was never
    /// flagged.
    /// </summary>
    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("ChatSendRequest");
      oprot.WriteStructBegin(struc);
      // One TField is reused for every header; each block overwrites Name, Type and ID before
      // WriteFieldBegin, so a new block must set all three.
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
      if (__isset.channelType) {
        field.Name = "channelType";
        field.Type = TType.I32;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32((int)ChannelType);
        oprot.WriteFieldEnd();
      }
      // String fields need both the flag and a non-null value, so assigning null through the
      // setter flags the field yet still keeps it off the wire.
      if (Message != null && __isset.message) {
        field.Name = "message";
        field.Type = TType.String;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Message);
        oprot.WriteFieldEnd();
      }
      if (ReceiverRoleName != null && __isset.receiverRoleName) {
        field.Name = "receiverRoleName";
        field.Type = TType.String;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(ReceiverRoleName);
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
  /// Server reply to a send, with ids 1 and 2 plus errorCode at 3. All three are flagged from
  /// construction, so even an untouched response serializes completely.
  /// </summary>
  [Serializable]
  public class ChatSendResponse : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    private ChatSendErrorCode _errorCode;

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

    public ChatSendErrorCode ErrorCode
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

    public ChatSendResponse() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.CHAT_SEND_RES;
      this.__isset.minorId = true;
      // Defaults to INTERNAL_FAIL, so a response whose ErrorCode is never assigned, or read input
      // that lacks id 3, reports failure rather than success.
      this._errorCode = ChatSendErrorCode.INTERNAL_FAIL;
      this.__isset.errorCode = true;
    }

    /// <summary>
    /// Same loop as the request's Read, recognising only ids 1 to 3. The number at id 3 is cast
    /// straight to ChatSendErrorCode, so values without a named member are kept as unnamed enum
    /// values.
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
              ErrorCode = (ChatSendErrorCode)iprot.ReadI32();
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
    /// All three fields are numeric and flagged by default, so no null checks appear here.
    /// </summary>
    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("ChatSendResponse");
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
  /// Server-to-client delivery of a chat line: ids 1 and 2, channelType (3), senderRoleName (4),
  /// receiverRoleName (5) and message (6). The text sits at id 6 here but at id 4 in
  /// ChatSendRequest, so copying between the two goes through the properties, not by id.
  /// </summary>
  [Serializable]
  public class ChatNotify : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    private ChatChannelType _channelType;
    private string _senderRoleName;
    private string _receiverRoleName;
    private string _message;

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

    public ChatChannelType ChannelType
    {
      get
      {
        return _channelType;
      }
      set
      {
        __isset.channelType = true;
        this._channelType = value;
      }
    }

    public string SenderRoleName
    {
      get
      {
        return _senderRoleName;
      }
      set
      {
        __isset.senderRoleName = true;
        this._senderRoleName = value;
      }
    }

    public string ReceiverRoleName
    {
      get
      {
        return _receiverRoleName;
      }
      set
      {
        __isset.receiverRoleName = true;
        this._receiverRoleName = value;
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


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool majorId;
      public bool minorId;
      public bool channelType;
      public bool senderRoleName;
      public bool receiverRoleName;
      public bool message;
    }

    /// <summary>
    /// Only the routing ids start flagged; sender, receiver, channel and text each need an explicit
    /// assignment before Write includes them.
    /// </summary>
    public ChatNotify() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.CHAT_NTF;
      this.__isset.minorId = true;
    }

    /// <summary>
    /// Read assigns through the setters, so every field that arrives is also flagged and will be
    /// written again if this object is re-sent.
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
              ChannelType = (ChatChannelType)iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.String) {
              SenderRoleName = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == TType.String) {
              ReceiverRoleName = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          // Id 6 carries the message in this struct; a string at any other unlisted id falls to
          // the default branch and is skipped.
          case 6:
            if (field.Type == TType.String) {
              Message = iprot.ReadString();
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
      TStruct struc = new TStruct("ChatNotify");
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
      if (__isset.channelType) {
        field.Name = "channelType";
        field.Type = TType.I32;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32((int)ChannelType);
        oprot.WriteFieldEnd();
      }
      if (SenderRoleName != null && __isset.senderRoleName) {
        field.Name = "senderRoleName";
        field.Type = TType.String;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(SenderRoleName);
        oprot.WriteFieldEnd();
      }
      if (ReceiverRoleName != null && __isset.receiverRoleName) {
        field.Name = "receiverRoleName";
        field.Type = TType.String;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(ReceiverRoleName);
        oprot.WriteFieldEnd();
      }
      if (Message != null && __isset.message) {
        field.Name = "message";
        field.Type = TType.String;
        field.ID = 6;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Message);
        oprot.WriteFieldEnd();
      }
      // Stop is written unconditionally, so a notification with only its ids set still forms a
      // complete struct.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

  }
}
