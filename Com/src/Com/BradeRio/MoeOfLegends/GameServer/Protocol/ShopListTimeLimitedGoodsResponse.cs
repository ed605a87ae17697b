/*
 * Holds the reply to the time-limited goods listing: two routing ids, an error code, a list of
 * stock entries and a remaining refresh time. It is read from and written to a Thrift protocol,
 * and printed for debugging. The setters flag fields in __isset, and only flagged fields are
 * written or printed. The constructor presets the ids and an INTERNAL_FAIL error code. Each stock
 * entry is a nested struct that reads and writes itself on the same protocol, in between this
 * struct's own field markers.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Thrift;
using Thrift.Protocol;
using Thrift.Transport;

namespace Com.BradeRio.MoeOfLegends.GameServer.Protocol {
  [System.Serializable]
  public class ShopListTimeLimitedGoodsResponse : Thrift.Protocol.TBase {

    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    /// <summary>
    /// This field starts as INTERNAL_FAIL, so a reply decoded without field 3 still reports that
    /// code.
    /// </summary>
    private ShopListTimeLimitedGoodsErrorCode _errorCode;
    /// <summary>
    /// This list is null until assigned or read, and each element handles its own wire format
    /// through its Read and Write.
    /// </summary>
    private List<ShopGoodsStockInfo> _goodsStock;
    private long _remainingRefreshTime;

    /// <summary>
    /// There are five flags; the constructor sets the first three.
    /// </summary>
    [System.Serializable]
    public struct Isset {
      public bool majorId;
      public bool minorId;
      public bool errorCode;
      public bool goodsStock;
      public bool remainingRefreshTime;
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

    public ShopListTimeLimitedGoodsErrorCode ErrorCode {
      get {
        return _errorCode;
      }
      set {
        __isset.errorCode = true;
        this._errorCode = value;
      }
    }

    /// <summary>
    /// The caller's list reference is stored as is, so changes made to it after assignment are
    /// written out. Setting null flags the field, but Write still leaves it out.
    /// </summary>
    public List<ShopGoodsStockInfo> GoodsStock {
      get {
        return _goodsStock;
      }
      set {
        __isset.goodsStock = true;
        this._goodsStock = value;
      }
    }

    public long RemainingRefreshTime {
      get {
        return _remainingRefreshTime;
      }
      set {
        __isset.remainingRefreshTime = true;
        this._remainingRefreshTime = value;
      }
    }


    /// <summary>
    /// The stock list and the refresh time stay unflagged, so a new instance writes fields 1–3
    /// only.
    /// </summary>
    public ShopListTimeLimitedGoodsResponse() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.SHOP_LIST_TIME_LIMITED_GOODS_RES;
      this.__isset.minorId = true;
      this._errorCode = ShopListTimeLimitedGoodsErrorCode.INTERNAL_FAIL;
      this.__isset.errorCode = true;
    }

    /// <summary>
    /// Read loops field by field until Stop, and fields missing from the stream keep their prior
    /// values and flags.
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
            if (field.Type == TType.I32) {
              ErrorCode = (ShopListTimeLimitedGoodsErrorCode)iprot.ReadI32();
            }
            else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            // The header count sets how many nested structs follow. An empty list still produces a
            // non-null, flagged GoodsStock. A repeated field 4 replaces the earlier list.
            if (field.Type == TType.List) {
              {
                GoodsStock = new List<ShopGoodsStockInfo>();
                TList _list50 = iprot.ReadListBegin();
                for( int _i51 = 0; _i51 < _list50.Count; ++_i51)
                {
                  // Each element is a new object that consumes exactly one nested struct from
                  // iprot, leaving the stream positioned at the next element or at ReadListEnd.
                  ShopGoodsStockInfo _elem52 = new ShopGoodsStockInfo();
                  _elem52.Read(iprot);
                  GoodsStock.Add(_elem52);
                }
                iprot.ReadListEnd();
              }
            }
            else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == TType.I64) {
              // The time is read as a 64-bit integer; any other wire type for id 5 is skipped, and
              // the old value remains.
              RemainingRefreshTime = iprot.ReadI64();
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

    /// <summary>
    /// Fields are written in id order (1–5) when flagged, and the ids and types must match Read.
    /// </summary>
    public void Write(Thrift.Protocol.TProtocol oprot) {
      TStruct struc = new TStruct("ShopListTimeLimitedGoodsResponse");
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
      // A list that is flagged but null is left out, not sent as an empty list.
      if (GoodsStock != null && __isset.goodsStock) {
        field.Name = "goodsStock";
        field.Type = TType.List;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        {
          // The header declares Struct elements and the current Count. Each element then writes
          // its own struct, including its own Stop marker.
          oprot.WriteListBegin(new TList(TType.Struct, GoodsStock.Count));
          foreach (ShopGoodsStockInfo _iter53 in GoodsStock)
          {
            _iter53.Write(oprot);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      // A flagged time of 0 is still written, because only the flag is checked.
      if (__isset.remainingRefreshTime) {
        field.Name = "remainingRefreshTime";
        field.Type = TType.I64;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(RemainingRefreshTime);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Output follows field order. GoodsStock goes through List's ToString, which prints the list's
    /// type name rather than each entry.
    /// </summary>
    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("ShopListTimeLimitedGoodsResponse(");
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
      if (GoodsStock != null && __isset.goodsStock) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("GoodsStock: ");
        __sb.Append(GoodsStock);
      }
      if (__isset.remainingRefreshTime) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("RemainingRefreshTime: ");
        __sb.Append(RemainingRefreshTime);
      }
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
