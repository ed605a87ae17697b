/*
 * Holds a two-field request message and converts it to and from a Thrift protocol stream. The
 * message carries only the two routing ids. Setters raise flags in __isset, and Write and ToString
 * include only flagged fields. Read assigns through the setters. The constructor sets and flags
 * both ids, so a new request is complete as built.
 */
using Thrift.Protocol;

namespace Com.BradeRio.MoeOfLegends.GameServer.Protocol {
  [global::System.SerializableAttribute]
  public class PlayerGetOnlineRoleListRequest : TBase {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    
    /// <summary>
    /// Presence flags. Output depends on these, not on whether the values differ from their
    /// defaults.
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
      // The flag is raised on every assignment, so a set value is always written.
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
    /// Public and mutable. Lowering a flag omits that field from Write and ToString.
    /// </summary>
    public Isset __isset;
    
    /// <summary>
    /// Reads until Stop. IDs 1 and 2 are accepted only as I32, and other fields are skipped. Flags
    /// are never reset, so absent ids keep their constructor values.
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
              // The int is cast to the enum with no membership check.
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
    /// Writes the flagged ids in ID order, reusing one TField for both.
    /// </summary>
    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("PlayerGetOnlineRoleListRequest");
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
      // Closing stop marker that lets the peer's Read loop terminate.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }
    
    /// <summary>
    /// Defaults give "PlayerGetOnlineRoleListRequest(MajorId: MOL, MinorId:
    /// PLAYER_GET_ONLINE_ROLE_LIST_REQ)". A comma is added only between present fields.
    /// </summary>
    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("PlayerGetOnlineRoleListRequest(");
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
    /// Both ids are flagged here, so they are serialized without any setter call.
    /// </summary>
    public PlayerGetOnlineRoleListRequest() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.PLAYER_GET_ONLINE_ROLE_LIST_REQ;
      this.__isset.minorId = true;
    }
  }

}
