/*
 * Holds a two-field request message and converts it to and from a Thrift protocol stream. Its only
 * content is the pair of routing ids. Setters flag each field in __isset, and Write and ToString
 * emit only flagged fields. Read decodes through the setters. The constructor sets and flags both
 * ids, so a new request serializes completely as built.
 */
using Thrift.Protocol;

namespace Com.BradeRio.MoeOfLegends.GameServer.Protocol {
  [global::System.SerializableAttribute]
  public class PlayerGetCheckInInfoRequest : TBase {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    
    /// <summary>
    /// Presence flags that decide output. A value whose flag is down is neither written nor
    /// printed.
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
      // Assigning always raises the flag, even when the value equals the default.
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
    /// Public and mutable. Lowering a flag removes that field from Write and ToString.
    /// </summary>
    public Isset __isset;
    
    /// <summary>
    /// Consumes fields until Stop. IDs 1 and 2 are taken only as I32, and everything else is
    /// skipped. No flag is reset, so an id missing from the stream keeps its constructor default.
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
              // Cast without validation, so an unlisted number is stored as is.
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
    /// Writes field 1 and field 2 when flagged, reusing a single TField.
    /// </summary>
    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("PlayerGetCheckInInfoRequest");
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
      // Ends the struct so the peer's Read loop meets its Stop marker.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }
    
    /// <summary>
    /// With defaults the output is "PlayerGetCheckInInfoRequest(MajorId: MOL, MinorId:
    /// PLAYER_GET_CHECK_IN_INFO_REQ)". Separators go only between present fields.
    /// </summary>
    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("PlayerGetCheckInInfoRequest(");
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
    /// Both ids are flagged here, so they are written without any setter call.
    /// </summary>
    public PlayerGetCheckInInfoRequest() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.PLAYER_GET_CHECK_IN_INFO_REQ;
      this.__isset.minorId = true;
    }
  }

}
