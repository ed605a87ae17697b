/*
 * Holds a request with two routing ids and a force-refresh flag, read from and written to a Thrift
 * protocol. Each setter records the field in __isset, and Write and ToString emit only flagged
 * fields. Unlike the mystery-goods request, the constructor flags only the ids. Field 3 is
 * therefore sent only after IsForceRefresh has been assigned, even if the value assigned is false.
 * Read walks fields by id until Stop.
 */
using System;
using System.Text;
using Thrift;
using Thrift.Protocol;
using Thrift.Transport;

namespace Com.BradeRio.MoeOfLegends.GameServer.Protocol {
  [System.Serializable]
  public class ShopListTimeLimitedGoodsRequest : Thrift.Protocol.TBase {

    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    /// <summary>
    /// This field is false and unflagged until assigned, so a request that never sets it carries no
    /// field 3 at all.
    /// </summary>
    private bool _isForceRefresh;

    [System.Serializable]
    public struct Isset {
      public bool majorId;
      public bool minorId;
      public bool isForceRefresh;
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

    public bool IsForceRefresh {
      get {
        return _isForceRefresh;
      }
      set {
        __isset.isForceRefresh = true;
        this._isForceRefresh = value;
      }
    }


    /// <summary>
    /// Only fields 1 and 2 are preset and flagged, so a new instance writes those two ids and then
    /// a Stop marker.
    /// </summary>
    public ShopListTimeLimitedGoodsRequest() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.SHOP_LIST_TIME_LIMITED_GOODS_REQ;
      this.__isset.minorId = true;
    }

    /// <summary>
    /// Read does not clear earlier state, so a stream without field 3 leaves IsForceRefresh and its
    /// flag as they were.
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
        // Unknown ids, or known ids with an unexpected wire type, are skipped rather than causing
        // an error.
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
            if (field.Type == TType.Bool) {
              // Reading field 3 flags it, so a decoded request that carried the field will send it
              // again on Write.
              IsForceRefresh = iprot.ReadBool();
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
    /// The field ids (1–3) and types must match those in Read, or the message will not decode the
    /// same way.
    /// </summary>
    public void Write(Thrift.Protocol.TProtocol oprot) {
      TStruct struc = new TStruct("ShopListTimeLimitedGoodsRequest");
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
      // An explicit false is written here only if the setter was called; an untouched instance
      // leaves the field off the wire.
      if (__isset.isForceRefresh) {
        field.Name = "isForceRefresh";
        field.Type = TType.Bool;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(IsForceRefresh);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// A new instance prints "ShopListTimeLimitedGoodsRequest(MajorId: MOL, MinorId:
    /// SHOP_LIST_TIME_LIMITED_GOODS_REQ)". IsForceRefresh appears only once it has been set.
    /// </summary>
    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("ShopListTimeLimitedGoodsRequest(");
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
      if (__isset.isForceRefresh) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("IsForceRefresh: ");
        __sb.Append(IsForceRefresh);
      }
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
