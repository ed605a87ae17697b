/*
 * Holds a three-field reply message and converts it to and from a Thrift protocol stream. The
 * fields are two routing ids and an error code. Setters mark each field in __isset, and Write and
 * ToString skip any field whose mark is down. Read fills the fields through the same setters, so
 * decoded fields stay marked. The constructor marks all three and sets the error code to
 * INTERNAL_FAIL, so a reply that is never filled in still reports that code.
 */
using Thrift.Protocol;

namespace Com.BradeRio.MoeOfLegends.GameServer.Protocol {
  [global::System.SerializableAttribute]
  public class PlayerFirstRechargeRewardResponse : TBase {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    private PlayerFirstRechargeRewardErrorCode _errorCode;
    
    /// <summary>
    /// Presence flags. Serialization and ToString check these, not whether a value differs from its
    /// default.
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
      // Marks the field present before storing it, so any assigned value is serialized.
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
    
    public PlayerFirstRechargeRewardErrorCode ErrorCode {
      get {
        return this._errorCode;
      }
      set {
        this.__isset.errorCode = true;
        this._errorCode = value;
      }
    }
    
    /// <summary>
    /// Clearing a flag here hides the field from Write and ToString while keeping its stored value.
    /// </summary>
    public Isset __isset;
    
    /// <summary>
    /// Reads until the Stop marker. Each recognised ID is accepted only with type I32, and
    /// mismatched or unknown fields are skipped. Flags are not cleared first, so missing fields
    /// keep their earlier values.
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
              // The int is converted to the enum without a range check, so a number that has no
              // named member passes through unchanged.
              ErrorCode = (PlayerFirstRechargeRewardErrorCode)iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          // Skips the value of an unrecognised field so the stream stays aligned on the next field
          // header.
          default: 
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }
    
    /// <summary>
    /// Writes the flagged fields in ID order, overwriting the same TField's name, type and ID for
    /// each.
    /// </summary>
    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("PlayerFirstRechargeRewardResponse");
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
      // The stop marker closes the field list and lets the reader's loop in Read exit.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }
    
    /// <summary>
    /// A fresh instance gives "PlayerFirstRechargeRewardResponse(MajorId: MOL, MinorId:
    /// PLAYER_FIRST_RECHARGE_REWARD_RES, ErrorCode: INTERNAL_FAIL)".
    /// </summary>
    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("PlayerFirstRechargeRewardResponse(");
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
    /// All three flags start raised, so a new response writes every field, including the
    /// INTERNAL_FAIL code.
    /// </summary>
    public PlayerFirstRechargeRewardResponse() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.PLAYER_FIRST_RECHARGE_REWARD_RES;
      this.__isset.minorId = true;
      this._errorCode = PlayerFirstRechargeRewardErrorCode.INTERNAL_FAIL;
      this.__isset.errorCode = true;
    }
  }

}
