/*
 * Holds a three-field response message for the Thrift protocol: a major id, a minor id and an
 * error code, each an enum carried as a 32-bit integer. Each property setter also raises its flag
 * in __isset, and Write and ToString emit only flagged fields, so a field can be left off the wire
 * by clearing its flag. The constructor fills and flags all three, so a new instance serializes
 * with the MOL / WORLD_BOSS_REBORN_RES header and INTERNAL_FAIL until ErrorCode is assigned. Read
 * fills an instance from a protocol by field id, going through the same setters.
 */
namespace Com.BradeRio.MoeOfLegends.GameServer.Protocol
{

  [System.Serializable]
  public class WorldBossRebornResponse : Thrift.Protocol.TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    private WorldBossRebornErrorCode _errorCode;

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

    public WorldBossRebornErrorCode ErrorCode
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

    public WorldBossRebornResponse()
    {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.WORLD_BOSS_REBORN_RES;
      this.__isset.minorId = true;
      // Because of this default, a response whose error code is never assigned still carries
      // INTERNAL_FAIL rather than the enum's zero value.
      this._errorCode = WorldBossRebornErrorCode.INTERNAL_FAIL;
      this.__isset.errorCode = true;
    }

    public void Read(Thrift.Protocol.TProtocol iprot)
    {
      iprot.ReadStructBegin();
      // Fields are read until the Stop marker, in whatever order they arrive; if an id repeats,
      // the later value overwrites the earlier one.
      while (true)
      {
        Thrift.Protocol.TField field = iprot.ReadFieldBegin();
        if (field.Type == Thrift.Protocol.TType.Stop)
        { 
          break;
        }
        switch (field.ID)
        {
          case 1:
            // When a known id arrives with a wire type other than I32, it is skipped rather than
            // misread, and the constructor default stays in place.
            if (field.Type == Thrift.Protocol.TType.I32) {
              // The cast does not check the number, so an integer with no matching enum member is
              // stored as it is.
              MajorId = (GameServerMajorId)iprot.ReadI32();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == Thrift.Protocol.TType.I32) {
              MinorId = (GameServerMinorId)iprot.ReadI32();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == Thrift.Protocol.TType.I32) {
              ErrorCode = (WorldBossRebornErrorCode)iprot.ReadI32();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          // Unknown ids are skipped, so a message carrying extra fields can still be read.
          default: 
            Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    public void Write(Thrift.Protocol.TProtocol oprot) {
      Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("WorldBossRebornResponse");
      oprot.WriteStructBegin(struc);
      // This one TField is reused for all three fields, with name, type and id reassigned before
      // each WriteFieldBegin.
      Thrift.Protocol.TField field = new Thrift.Protocol.TField();
      if (__isset.majorId) {
        field.Name = "majorId";
        field.Type = Thrift.Protocol.TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32((int)MajorId);
        oprot.WriteFieldEnd();
      }
      if (__isset.minorId) {
        field.Name = "minorId";
        field.Type = Thrift.Protocol.TType.I32;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32((int)MinorId);
        oprot.WriteFieldEnd();
      }
      if (__isset.errorCode) {
        field.Name = "errorCode";
        field.Type = Thrift.Protocol.TType.I32;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32((int)ErrorCode);
        oprot.WriteFieldEnd();
      }
      // The Stop marker is what ends the loop in Read; without it a reader would keep reading past
      // the struct.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString()
    {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("WorldBossRebornResponse(");
      // __first decides whether a separator is needed; with all three flags set on a new instance
      // the result is "WorldBossRebornResponse(MajorId: MOL, MinorId: WORLD_BOSS_REBORN_RES,
      // ErrorCode: INTERNAL_FAIL)".
      bool __first = true;
      if (__isset.majorId) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("MajorId: ");
        __sb.Append(MajorId);
      }
      if (__isset.minorId) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("MinorId: ");
        __sb.Append(MinorId);
      }
      if (__isset.errorCode) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("ErrorCode: ");
        __sb.Append(ErrorCode);
      }
      __sb.Append(")");
      return __sb.ToString();
    }


    /// <summary>
    /// These are presence flags for the three fields; since __isset is a public field, they can be
    /// changed directly without going through the setters.
    /// </summary>
    [System.Serializable]
    public struct Isset {
      public bool majorId;
      public bool minorId;
      public bool errorCode;
    }
    public WorldBossRebornResponse.Isset __isset;
  }

}
