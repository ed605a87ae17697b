/*
 * Holds the Thrift-serializable messages the game server uses for the shop: a stock-list request
 * and response, a buy request and response, and a per-goods stock struct that both responses
 * carry. Each class keeps private fields behind properties. Every setter raises a matching flag in
 * the class's Isset struct, and Write emits only flagged fields, so assigning through a property
 * is what puts a value on the wire. Read walks incoming field headers until the Stop marker,
 * dispatches on field id and wire type, and skips anything it does not know or that has the wrong
 * type. ShopGoodsStockInfo is nested: the list response reads and writes it once per element, and
 * the buy response reads and writes it once as a single struct.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

// Shop messages and structs, laid out as the Thrift 0.9 C# generator writes them.
// No .thrift source is in the repository, so field ids follow the convention of the classes
// already present: 1 majorId, 2 minorId, 3 errorCode (responses only), then the payload fields
// in order; plain structs number their fields from 1.
namespace Com.BradeRio.MoeOfLegends.GameServer.Protocol
{
  /// <summary>
  /// Message that names one shop by an integer ShopType in field 3. Apart from that it carries only
  /// the routing pair of major and minor ids, which the constructor presets.
  /// </summary>
  [Serializable]
  public class ShopListGoodsStockRequest : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    /// <summary>
    /// _shopType starts at 0 with its flag clear. Until it is assigned or read, Write leaves field
    /// 3 out entirely rather than sending 0.
    /// </summary>
    private int _shopType;

    /// <summary>
    /// Every setter in these classes raises its __isset flag, including the setters Read calls.
    /// Assigning a backing field directly would change the value but leave it off the wire.
    /// </summary>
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

    public int ShopType
    {
      get
      {
        return _shopType;
      }
      set
      {
        __isset.shopType = true;
        this._shopType = value;
      }
    }


    /// <summary>
    /// __isset is a public mutable field. Clearing one of its flags drops that field from the next
    /// Write, while the stored value can still be read through the property.
    /// </summary>
    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool majorId;
      public bool minorId;
      public bool shopType;
    }

    /// <summary>
    /// The routing pair is preset and flagged, so a fresh request always serializes fields 1 and 2
    /// even when the caller sets only ShopType.
    /// </summary>
    public ShopListGoodsStockRequest() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.SHOP_LIST_GOODS_STOCK_REQ;
      this.__isset.minorId = true;
    }

    /// <summary>
    /// Read fills this instance in place and never resets it. Fields absent from the stream keep
    /// what they held, including the constructor's presets. For example, a stream holding only
    /// field 3 still yields MOL and SHOP_LIST_GOODS_STOCK_REQ for the routing pair.
    /// </summary>
    public void Read (TProtocol iprot)
    {
      TField field;
      iprot.ReadStructBegin();
      while (true)
      {
        // Each pass consumes one field header. A Stop type ends the struct and is the only way out
        // of the loop.
        field = iprot.ReadFieldBegin();
        if (field.Type == TType.Stop) { 
          break;
        }
        switch (field.ID)
        {
          case 1:
            // The wire type is checked before reading. A field 1 sent as anything but I32 is
            // skipped, and MajorId keeps its preset value.
            if (field.Type == TType.I32) {
              // The C# enum cast accepts any int. A number with no named GameServerMajorId member
              // is stored as that raw value.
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
              ShopType = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          // Unknown ids are skipped whole, with nested content included, so a peer may send extra
          // fields without breaking this reader.
          default: 
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        // ReadFieldEnd follows every field, whether it was read or skipped, which keeps the
        // protocol's field framing in step.
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    /// <summary>
    /// Fields are written in ascending id order and always closed with WriteFieldStop, which is the
    /// marker Read's loop waits for.
    /// </summary>
    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("ShopListGoodsStockRequest");
      oprot.WriteStructBegin(struc);
      // A single TField is reused for every field, with its Name, Type and ID overwritten before
      // each WriteFieldBegin.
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
      if (__isset.shopType) {
        field.Name = "shopType";
        field.Type = TType.I32;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(ShopType);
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
  /// Answer to the stock-list request. It carries an error code in field 3 and a list of
  /// ShopGoodsStockInfo entries in field 4.
  /// </summary>
  [Serializable]
  public class ShopListGoodsStockResponse : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    private ShopListGoodsStockErrorCode _errorCode;
    /// <summary>
    /// _goodsStock starts null. Field 4 is written only when the list is both non-null and flagged.
    /// </summary>
    private List<ShopGoodsStockInfo> _goodsStock;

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

    public ShopListGoodsStockErrorCode ErrorCode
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

    /// <summary>
    /// Assigning null still raises the flag, which is why Write tests for null as well as the flag
    /// before touching Count.
    /// </summary>
    public List<ShopGoodsStockInfo> GoodsStock
    {
      get
      {
        return _goodsStock;
      }
      set
      {
        __isset.goodsStock = true;
        this._goodsStock = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool majorId;
      public bool minorId;
      public bool errorCode;
      public bool goodsStock;
    }

    /// <summary>
    /// errorCode is preset to INTERNAL_FAIL and flagged. A response sent without an explicit
    /// ErrorCode therefore reports INTERNAL_FAIL.
    /// </summary>
    public ShopListGoodsStockResponse() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.SHOP_LIST_GOODS_STOCK_RES;
      this.__isset.minorId = true;
      this._errorCode = ShopListGoodsStockErrorCode.INTERNAL_FAIL;
      this.__isset.errorCode = true;
    }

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
              ErrorCode = (ShopListGoodsStockErrorCode)iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.List) {
              {
                // A fresh list replaces any previous one before elements are added. If field 4
                // appears twice in one stream, only the last list survives. A count of 0 yields an
                // empty list, not null.
                GoodsStock = new List<ShopGoodsStockInfo>();
                TList _list0 = iprot.ReadListBegin();
                for( int _i1 = 0; _i1 < _list0.Count; ++_i1)
                {
                  // Each element is a complete nested struct. ShopGoodsStockInfo.Read consumes it
                  // up to its own Stop marker before the next element begins.
                  ShopGoodsStockInfo _elem2 = new ShopGoodsStockInfo();
                  _elem2.Read(iprot);
                  GoodsStock.Add(_elem2);
                }
                iprot.ReadListEnd();
              }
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
      TStruct struc = new TStruct("ShopListGoodsStockResponse");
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
      // The flag records that a caller assigned the list, and the null check keeps Count from
      // being read off a null list.
      if (GoodsStock != null && __isset.goodsStock) {
        field.Name = "goodsStock";
        field.Type = TType.List;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        {
          // The list header records element type and count up front. With three entries, the
          // stream holds a Struct header with count 3, followed by three nested bodies that each
          // end in their own Stop.
          oprot.WriteListBegin(new TList(TType.Struct, GoodsStock.Count));
          foreach (ShopGoodsStockInfo _iter3 in GoodsStock)
          {
            _iter3.Write(oprot);
          }
          oprot.WriteListEnd();
        }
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
  /// Stock entry for one item: a goods code, a list of int counts and a 64-bit time value. It has
  /// no routing ids and, in this file, travels only nested inside the two shop responses.
  /// </summary>
  [Serializable]
  public class ShopGoodsStockInfo : TBase
  {
    private int _goodsCode;
    /// <summary>
    /// _remainingCount starts null. A reader whose stream lacks field 2 leaves it null, so callers
    /// must check it before iterating.
    /// </summary>
    private List<int> _remainingCount;
    private long _remainingTime;

    public int GoodsCode
    {
      get
      {
        return _goodsCode;
      }
      set
      {
        __isset.goodsCode = true;
        this._goodsCode = value;
      }
    }

    public List<int> RemainingCount
    {
      get
      {
        return _remainingCount;
      }
      set
      {
        __isset.remainingCount = true;
        this._remainingCount = value;
      }
    }

    public long RemainingTime
    {
      get
      {
        return _remainingTime;
      }
      set
      {
        __isset.remainingTime = true;
        this._remainingTime = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool goodsCode;
      public bool remainingCount;
      public bool remainingTime;
    }

    /// <summary>
    /// The constructor leaves every flag false. A new instance writes nothing but the Stop marker
    /// until a property is set.
    /// </summary>
    public ShopGoodsStockInfo() {
    }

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
              GoodsCode = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.List) {
              {
                // Elements are bare I32 values with no per-element headers. The count from
                // ReadListBegin alone decides how many are consumed.
                RemainingCount = new List<int>();
                TList _list4 = iprot.ReadListBegin();
                for( int _i5 = 0; _i5 < _list4.Count; ++_i5)
                {
                  int _elem6 = 0;
                  _elem6 = iprot.ReadI32();
                  RemainingCount.Add(_elem6);
                }
                iprot.ReadListEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            // RemainingTime must arrive as I64. An I32 sent in field 3 is skipped rather than
            // widened, and the old value stays.
            if (field.Type == TType.I64) {
              RemainingTime = iprot.ReadI64();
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
      TStruct struc = new TStruct("ShopGoodsStockInfo");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      if (__isset.goodsCode) {
        field.Name = "goodsCode";
        field.Type = TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(GoodsCode);
        oprot.WriteFieldEnd();
      }
      if (RemainingCount != null && __isset.remainingCount) {
        field.Name = "remainingCount";
        field.Type = TType.List;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        {
          // For RemainingCount [5, 0], this writes an I32 list header with count 2, then 5 and 0.
          oprot.WriteListBegin(new TList(TType.I32, RemainingCount.Count));
          foreach (int _iter7 in RemainingCount)
          {
            oprot.WriteI32(_iter7);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (__isset.remainingTime) {
        field.Name = "remainingTime";
        field.Type = TType.I64;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(RemainingTime);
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
  /// Purchase request that identifies one item by GoodsCode in field 3. Otherwise it is laid out
  /// like the stock-list request.
  /// </summary>
  [Serializable]
  public class ShopBuyGoodsRequest : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    private int _goodsCode;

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

    public int GoodsCode
    {
      get
      {
        return _goodsCode;
      }
      set
      {
        __isset.goodsCode = true;
        this._goodsCode = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool majorId;
      public bool minorId;
      public bool goodsCode;
    }

    /// <summary>
    /// Only the routing pair is preset. GoodsCode stays 0 and unflagged until set, so a request
    /// built without it carries no field 3.
    /// </summary>
    public ShopBuyGoodsRequest() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.SHOP_BUY_GOODS_REQ;
      this.__isset.minorId = true;
    }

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
              GoodsCode = iprot.ReadI32();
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
      TStruct struc = new TStruct("ShopBuyGoodsRequest");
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
      if (__isset.goodsCode) {
        field.Name = "goodsCode";
        field.Type = TType.I32;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(GoodsCode);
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
  /// Purchase result with an error code in field 3 and, in field 4, a single ShopGoodsStockInfo
  /// rather than a list.
  /// </summary>
  [Serializable]
  public class ShopBuyGoodsResponse : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    private ShopBuyGoodsErrorCode _errorCode;
    /// <summary>
    /// _goodsInfo starts null. If field 4 is absent, a reader sees null even when ErrorCode has
    /// been set.
    /// </summary>
    private ShopGoodsStockInfo _goodsInfo;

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

    public ShopBuyGoodsErrorCode ErrorCode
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

    public ShopGoodsStockInfo GoodsInfo
    {
      get
      {
        return _goodsInfo;
      }
      set
      {
        __isset.goodsInfo = true;
        this._goodsInfo = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool majorId;
      public bool minorId;
      public bool errorCode;
      public bool goodsInfo;
    }

    public ShopBuyGoodsResponse() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.SHOP_BUY_GOODS_RES;
      this.__isset.minorId = true;
      // As with the other responses, INTERNAL_FAIL is preset and flagged, so it is sent unless a
      // caller overwrites ErrorCode.
      this._errorCode = ShopBuyGoodsErrorCode.INTERNAL_FAIL;
      this.__isset.errorCode = true;
    }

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
              ErrorCode = (ShopBuyGoodsErrorCode)iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.Struct) {
              // A new ShopGoodsStockInfo is created for each field 4, so a repeated struct
              // replaces the earlier one instead of merging into it.
              GoodsInfo = new ShopGoodsStockInfo();
              GoodsInfo.Read(iprot);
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
      TStruct struc = new TStruct("ShopBuyGoodsResponse");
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
      // GoodsInfo.Write nests the struct's own fields and Stop marker between this field's begin
      // and end.
      if (GoodsInfo != null && __isset.goodsInfo) {
        field.Name = "goodsInfo";
        field.Type = TType.Struct;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        GoodsInfo.Write(oprot);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

  }
}
