/*
 * Carries the end-of-fight result from client to server as a Thrift struct: the constructor stamps
 * the MOL major id and the FIGHT_END_REQ2 minor id, callers set IsWin and TotalDamage, and Write
 * serializes each field whose __isset flag is on. Every property setter raises its own flag, so
 * those flags are the state that Read, Write and ToString all consult. Read works the other way,
 * filling fields by id until the Stop marker.
 */
using System;
using System.Text;
using Thrift;
using Thrift.Protocol;
using Thrift.Transport;

namespace Com.BradeRio.MoeOfLegends.GameServer.Protocol {
  /// <summary>
  /// Client request that ends the fight begun by FightBeginNotify2: whether the red team won, and
  /// the damage it dealt to the blue team. Sent once by FightScene2.
  /// </summary>
  [System.Serializable]
  public class FightEndRequest2 : Thrift.Protocol.TBase {

    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    private bool _isWin;
    private long _totalDamage;

    /// <summary>
    /// One flag per field, raised by the setters and so by Read too; Write and ToString skip any
    /// field whose flag is false, so an IsWin of false is still sent once it has been assigned.
    /// </summary>
    [System.Serializable]
    public struct Isset {
      public bool majorId;
      public bool minorId;
      public bool isWin;
      public bool totalDamage;
    }
    public Isset __isset;

    public GameServerMajorId MajorId {
      get {
        return _majorId;
      }
      set {
        __isset.majorId = true;
        this._majorId = value;
      }
    }

    public GameServerMinorId MinorId {
      get {
        return _minorId;
      }
      set {
        __isset.minorId = true;
        this._minorId = value;
      }
    }

    public bool IsWin {
      get {
        return _isWin;
      }
      set {
        __isset.isWin = true;
        this._isWin = value;
      }
    }

    public long TotalDamage {
      get {
        return _totalDamage;
      }
      set {
        __isset.totalDamage = true;
        this._totalDamage = value;
      }
    }


    /// <summary>
    /// Only the routing ids are preset, so a request sent without setting IsWin or TotalDamage
    /// carries neither field at all, rather than a loss with zero damage.
    /// </summary>
    public FightEndRequest2() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.FIGHT_END_REQ2;
      this.__isset.minorId = true;
    }

    /// <summary>
    /// Fields may arrive in any order; an unknown id or an unexpected wire type is skipped whole,
    /// leaving that property and its flag as they were.
    /// </summary>
    public void Read (Thrift.Protocol.TProtocol iprot) {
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
              // The cast accepts any 32-bit value, so an id outside the enum's named members is
              // kept as a bare number, not rejected.
              MajorId = (GameServerMajorId)iprot.ReadI32();
            }
            else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.I32) {
              MinorId = (GameServerMinorId)iprot.ReadI32();
            }
            else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.Bool) {
              IsWin = iprot.ReadBool();
            }
            else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.I64) {
              TotalDamage = iprot.ReadI64();
            }
            else { 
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

    public void Write(Thrift.Protocol.TProtocol oprot) {
      TStruct struc = new TStruct("FightEndRequest2");
      oprot.WriteStructBegin(struc);
      // One TField is reused for every field; each block sets Name, Type and ID before
      // WriteFieldBegin, so nothing carries over from the previous field.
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
      if (__isset.isWin) {
        field.Name = "isWin";
        field.Type = TType.Bool;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(IsWin);
        oprot.WriteFieldEnd();
      }
      if (__isset.totalDamage) {
        field.Name = "totalDamage";
        field.Type = TType.I64;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(TotalDamage);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      // Example: a fresh request with IsWin true and TotalDamage 1500 prints
      // FightEndRequest2(MajorId: MOL, MinorId: FIGHT_END_REQ2, IsWin: True, TotalDamage: 1500);
      // __first keeps the separator off the first entry.
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("FightEndRequest2(");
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
      if (__isset.isWin) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("IsWin: ");
        __sb.Append(IsWin);
      }
      if (__isset.totalDamage) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("TotalDamage: ");
        __sb.Append(TotalDamage);
      }
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
