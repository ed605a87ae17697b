/*
 * Holds a two-field request message made only of numeric routing ids, and converts it to and from
 * a Thrift protocol stream. Property setters flag each field in __isset. Write and ToString
 * include only flagged fields, and Read assigns through the setters. The constructor flags both
 * ids, so a new instance is ready to write with no further setup.
 */
using Thrift.Protocol;

namespace Com.BradeRio.MoeOfLegends.GameServer.Protocol {
  [global::System.SerializableAttribute]
  public class PlayerFirstRechargeRewardRequest : TBase {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    
    /// <summary>
    /// Presence flags consulted by Write and ToString in place of the values themselves.
    /// </summary>
    [global::System.SerializableAttribute]
    public struct Isset {
      public bool majorId;
      public bool minorId;
    }
    
    public GameServerMajorId MajorId {
      get {
        return this._majorId;
      }
      // Setting a value always marks it present, so it will be written even if it equals the
      // default.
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
    
    /// <summary>
    /// Public and mutable. Clearing a flag removes that field from output without changing its
    /// value.
    /// </summary>
    public Isset __isset;
    
    /// <summary>
    /// Loops until the Stop marker. A field is taken only when both its ID and its I32 type match,
    /// and everything else is skipped. Existing flags are not reset, so ids absent from the stream
    /// keep their constructor values.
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
              // Cast straight to the enum with no membership check.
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
    
    /// <summary>
    /// Emits field 1 and then field 2 when flagged, reusing one TField for both.
    /// </summary>
    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("PlayerFirstRechargeRewardRequest");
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
      // Terminates the struct so the receiving Read loop can stop.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }
    
    /// <summary>
    /// With the constructor defaults the result is "PlayerFirstRechargeRewardRequest(MajorId: MOL,
    /// MinorId: PLAYER_FIRST_RECHARGE_REWARD_REQ)", with a comma added only between present fields.
    /// </summary>
    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("PlayerFirstRechargeRewardRequest(");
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
      __sb.Append(")");
      return __sb.ToString();
    }
    
    /// <summary>
    /// Both flags are raised here, so the ids go out on the wire even though no setter has run.
    /// </summary>
    public PlayerFirstRechargeRewardRequest() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.PLAYER_FIRST_RECHARGE_REWARD_REQ;
      this.__isset.minorId = true;
    }
  }

}
