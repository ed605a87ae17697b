/*
 * Holds a three-field reply message and converts it to and from a Thrift protocol stream. The
 * fields are two numeric routing ids and an error code. Each property setter raises a matching
 * flag in __isset. Write and ToString emit only the fields whose flag is raised. Read assigns
 * through the setters, so every field it decodes is flagged for later writes. The constructor
 * raises all three flags, so a fresh instance writes all three fields without any property being
 * assigned.
 */
using Thrift.Protocol;

namespace Com.BradeRio.MoeOfLegends.GameServer.Protocol {
  [global::System.SerializableAttribute]
  public class PlayerFaqRewardResponse : TBase {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    private PlayerFaqRewardErrorCode _errorCode;
    
    /// <summary>
    /// One flag per field. Write and ToString test these flags, never the values, to decide whether
    /// a field is present.
    /// </summary>
    [global::System.SerializableAttribute]
    public struct Isset {
      public bool majorId;
      public bool minorId;
      public bool errorCode;
    }
    
    public GameServerMajorId MajorId {
      get {
        return this._majorId;
      }
      // Raising the flag before storing means an assigned value is always serialized, even when it
      // equals the default.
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
    
    public PlayerFaqRewardErrorCode ErrorCode {
      get {
        return this._errorCode;
      }
      set {
        this.__isset.errorCode = true;
        this._errorCode = value;
      }
    }
    
    /// <summary>
    /// A public mutable struct. Clearing a flag, for example __isset.errorCode = false, drops that
    /// field from Write and ToString while its stored value stays unchanged.
    /// </summary>
    public Isset __isset;
    
    /// <summary>
    /// Reads fields until the Stop marker, matching each one by ID and expected type. Anything else
    /// is skipped, so unknown IDs do not break parsing. Flags are never cleared, so a field missing
    /// from the stream keeps the value and flag it already had.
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
              // The int is cast without checking it against the enum's members, so an unlisted
              // number is kept as is.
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
              ErrorCode = (PlayerFaqRewardErrorCode)iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          // Skipping consumes the value of an unknown field so the next ReadFieldBegin lands on a
          // field header.
          default: 
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }
    
    /// <summary>
    /// Writes the flagged fields in ID order (1, 2, 3) and reuses one TField by overwriting its
    /// name, type and ID.
    /// </summary>
    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("PlayerFaqRewardResponse");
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
      // The stop marker is what ends the reader's loop in Read. Without it, a reader would run
      // past this struct.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }
    
    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("PlayerFaqRewardResponse(");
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
      __sb.Append(")");
      return __sb.ToString();
    }
    
    /// <summary>
    /// A new instance reports INTERNAL_FAIL until ErrorCode is assigned or read from a stream.
    /// </summary>
    public PlayerFaqRewardResponse() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.PLAYER_FAQ_REWARD_RES;
      this.__isset.minorId = true;
      this._errorCode = PlayerFaqRewardErrorCode.INTERNAL_FAIL;
      this.__isset.errorCode = true;
    }
  }

}
