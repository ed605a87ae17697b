/*
 * Holds the single-arena info response: a header of major id, minor id and error code, then the
 * player's own ArenaSingleInfo, a list of other ArenaSingleInfo entries, two int counters and two
 * 64-bit values. Each property setter raises the matching flag in __isset, and Write emits only
 * flagged fields, in id order 1 to 9, followed by a stop marker. Read loops over incoming fields
 * until that stop marker and dispatches on the field id. A field with an unknown id or an
 * unexpected wire type is skipped rather than failing the message. The constructor flags the three
 * header fields, so a new response always carries them.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

// Single arena messages and structs, laid out as the Thrift 0.9 C# generator writes them.
// No .thrift source is in the repository, so field ids follow the convention of the classes
// already present: 1 majorId, 2 minorId, 3 errorCode (responses only), then the payload fields
// in order; plain structs number their fields from 1.
namespace Com.BradeRio.MoeOfLegends.GameServer.Protocol
{
  [Serializable]
  public class ArenaSingleInfoResponse : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    private ArenaSingleInfoErrorCode _errorCode;
    /// <summary>
    /// Reference-typed, so it is null until assigned or read; Write leaves it out while null, even
    /// if its flag is set.
    /// </summary>
    private ArenaSingleInfo _selfInfo;
    /// <summary>
    /// Null until assigned or read. An empty list is still sent, while a null list is not sent at
    /// all.
    /// </summary>
    private List<ArenaSingleInfo> _othersInfo;
    private int _winCombo;
    private int _rewardRank;
    /// <summary>
    /// Both long fields go on the wire as I64, and Read accepts them only under that type. A value
    /// sent as I32 under id 8 or 9 is skipped, and the field stays at 0 with its flag unset.
    /// </summary>
    private long _rewardRankCalculatedTime;
    private long _lastGetRewardTime;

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

    public ArenaSingleInfoErrorCode ErrorCode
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

    public ArenaSingleInfo SelfInfo
    {
      get
      {
        return _selfInfo;
      }
      set
      {
        __isset.selfInfo = true;
        this._selfInfo = value;
      }
    }

    public List<ArenaSingleInfo> OthersInfo
    {
      get
      {
        return _othersInfo;
      }
      set
      {
        __isset.othersInfo = true;
        this._othersInfo = value;
      }
    }

    public int WinCombo
    {
      get
      {
        return _winCombo;
      }
      set
      {
        __isset.winCombo = true;
        this._winCombo = value;
      }
    }

    public int RewardRank
    {
      get
      {
        return _rewardRank;
      }
      set
      {
        __isset.rewardRank = true;
        this._rewardRank = value;
      }
    }

    public long RewardRankCalculatedTime
    {
      get
      {
        return _rewardRankCalculatedTime;
      }
      set
      {
        __isset.rewardRankCalculatedTime = true;
        this._rewardRankCalculatedTime = value;
      }
    }

    public long LastGetRewardTime
    {
      get
      {
        return _lastGetRewardTime;
      }
      set
      {
        __isset.lastGetRewardTime = true;
        this._lastGetRewardTime = value;
      }
    }


    /// <summary>
    /// Public, so callers can clear a flag by hand to keep a field out of Write without changing
    /// its value. Setters only ever set flags to true.
    /// </summary>
    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool majorId;
      public bool minorId;
      public bool errorCode;
      public bool selfInfo;
      public bool othersInfo;
      public bool winCombo;
      public bool rewardRank;
      public bool rewardRankCalculatedTime;
      public bool lastGetRewardTime;
    }

    /// <summary>
    /// Presetting errorCode to INTERNAL_FAIL means a response whose handler never assigns an error
    /// code reports failure. On Read, a message that omits ids 1 to 3 keeps these defaults.
    /// </summary>
    public ArenaSingleInfoResponse() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.ARENA_SINGLE_INFO_RES;
      this.__isset.minorId = true;
      this._errorCode = ArenaSingleInfoErrorCode.INTERNAL_FAIL;
      this.__isset.errorCode = true;
    }

    /// <summary>
    /// Fields may arrive in any order, and each match goes through its property setter, which also
    /// raises the flag. Fields absent from the input are neither reset nor unflagged, so an
    /// instance that is read twice keeps values from the first read.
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
              // An enum cast from int accepts any value, including numbers that no member names;
              // the value is kept as read.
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
              ErrorCode = (ArenaSingleInfoErrorCode)iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.Struct) {
              SelfInfo = new ArenaSingleInfo();
              SelfInfo.Read(iprot);
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == TType.List) {
              {
                // The old list is always replaced, never appended to. The element count comes from
                // the list header: a header count of 2 means two ArenaSingleInfo.Read calls, each
                // consuming one nested struct through its own stop marker.
                OthersInfo = new List<ArenaSingleInfo>();
                TList _list0 = iprot.ReadListBegin();
                for( int _i1 = 0; _i1 < _list0.Count; ++_i1)
                {
                  ArenaSingleInfo _elem2 = new ArenaSingleInfo();
                  _elem2.Read(iprot);
                  OthersInfo.Add(_elem2);
                }
                iprot.ReadListEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 6:
            if (field.Type == TType.I32) {
              WinCombo = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 7:
            if (field.Type == TType.I32) {
              RewardRank = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 8:
            if (field.Type == TType.I64) {
              RewardRankCalculatedTime = iprot.ReadI64();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 9:
            if (field.Type == TType.I64) {
              LastGetRewardTime = iprot.ReadI64();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          // Unknown ids are consumed whole by Skip, including nested structs and lists, so the
          // next ReadFieldBegin starts at a field boundary.
          default: 
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    /// <summary>
    /// The stop marker written at the end is what ends the reader's field loop. Leaving it out
    /// would make Read consume whatever bytes follow as further fields.
    /// </summary>
    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("ArenaSingleInfoResponse");
      oprot.WriteStructBegin(struc);
      // A single descriptor is reused for every field. Each block sets its name, type and id
      // before WriteFieldBegin, so no value from the previous field carries over.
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
      if (SelfInfo != null && __isset.selfInfo) {
        field.Name = "selfInfo";
        field.Type = TType.Struct;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        SelfInfo.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (OthersInfo != null && __isset.othersInfo) {
        field.Name = "othersInfo";
        field.Type = TType.List;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        {
          // The header count is taken from OthersInfo.Count before any element is written. With
          // Count 0, only the empty list header is sent.
          oprot.WriteListBegin(new TList(TType.Struct, OthersInfo.Count));
          foreach (ArenaSingleInfo _iter3 in OthersInfo)
          {
            _iter3.Write(oprot);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (__isset.winCombo) {
        field.Name = "winCombo";
        field.Type = TType.I32;
        field.ID = 6;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(WinCombo);
        oprot.WriteFieldEnd();
      }
      if (__isset.rewardRank) {
        field.Name = "rewardRank";
        field.Type = TType.I32;
        field.ID = 7;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(RewardRank);
        oprot.WriteFieldEnd();
      }
      if (__isset.rewardRankCalculatedTime) {
        field.Name = "rewardRankCalculatedTime";
        field.Type = TType.I64;
        field.ID = 8;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(RewardRankCalculatedTime);
        oprot.WriteFieldEnd();
      }
      if (__isset.lastGetRewardTime) {
        field.Name = "lastGetRewardTime";
        field.Type = TType.I64;
        field.ID = 9;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(LastGetRewardTime);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

  }
}
