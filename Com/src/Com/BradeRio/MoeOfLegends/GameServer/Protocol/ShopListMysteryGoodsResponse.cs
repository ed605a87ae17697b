/*
 * Holds the reply to the mystery-goods listing: two routing ids, an error code, a list of int
 * codes, a remaining refresh count and a remaining refresh time. It is read from and written to a
 * Thrift protocol, and printed for debugging. As in the request, each setter sets a flag in
 * __isset, and Write and ToString emit only flagged fields. The constructor flags only the ids and
 * an error code of INTERNAL_FAIL, so a reply that is never filled in still reports failure. The
 * list, the count and the time go out only after being assigned. Read walks fields by id until
 * Stop and sets them through the properties.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Thrift;
using Thrift.Protocol;
using Thrift.Transport;

namespace Com.BradeRio.MoeOfLegends.GameServer.Protocol {
  [System.Serializable]
  public class ShopListMysteryGoodsResponse : Thrift.Protocol.TBase {

    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    /// <summary>
    /// This field starts as INTERNAL_FAIL. A reader decoding into a new instance keeps that value
    /// whenever field 3 is absent from the stream.
    /// </summary>
    private ShopListMysteryGoodsErrorCode _errorCode;
    /// <summary>
    /// This list stays null until assigned or read. Write and ToString check it for null as well as
    /// checking its flag.
    /// </summary>
    private List<int> _invCodes;
    private int _remainingRefreshCount;
    /// <summary>
    /// The count goes on the wire as a 32-bit integer and this time as a 64-bit one.
    /// </summary>
    private long _remainingRefreshTime;

    [System.Serializable]
    public struct Isset {
      public bool majorId;
      public bool minorId;
      public bool errorCode;
      public bool invCodes;
      public bool remainingRefreshCount;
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

    public ShopListMysteryGoodsErrorCode ErrorCode {
      get {
        return _errorCode;
      }
      set {
        __isset.errorCode = true;
        this._errorCode = value;
      }
    }

    /// <summary>
    /// The setter stores the caller's list reference, not a copy, so later edits to that list show
    /// up in the next Write. Assigning null still sets the flag, but Write then leaves field 4 out.
    /// </summary>
    public List<int> InvCodes {
      get {
        return _invCodes;
      }
      set {
        __isset.invCodes = true;
        this._invCodes = value;
      }
    }

    public int RemainingRefreshCount {
      get {
        return _remainingRefreshCount;
      }
      set {
        __isset.remainingRefreshCount = true;
        this._remainingRefreshCount = value;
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
    /// The list, the count and the time stay unflagged here, so a new instance writes only fields
    /// 1–3.
    /// </summary>
    public ShopListMysteryGoodsResponse() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.SHOP_LIST_MYSTERY_GOODS_RES;
      this.__isset.minorId = true;
      this._errorCode = ShopListMysteryGoodsErrorCode.INTERNAL_FAIL;
      this.__isset.errorCode = true;
    }

    /// <summary>
    /// Fields absent from the stream keep their current values and flags. For example, a reply
    /// carrying only field 5 leaves InvCodes null and RemainingRefreshTime at 0, both unflagged.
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
        // Ids 1–6 map to the six fields. Any other id, or a listed id arriving with a different
        // wire type, is skipped.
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
              ErrorCode = (ShopListMysteryGoodsErrorCode)iprot.ReadI32();
            }
            else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            // The element count in the list header drives the loop, and each element is read as
            // one 32-bit integer. A header with count 0 leaves InvCodes as an empty, non-null,
            // flagged list, so Write sends it back as an empty list.
            if (field.Type == TType.List) {
              {
                // Assigning through the property before filling sets the flag. A repeated field 4
                // replaces the earlier list rather than appending to it.
                InvCodes = new List<int>();
                TList _list52 = iprot.ReadListBegin();
                for( int _i53 = 0; _i53 < _list52.Count; ++_i53)
                {
                  int _elem54;
                  _elem54 = iprot.ReadI32();
                  InvCodes.Add(_elem54);
                }
                iprot.ReadListEnd();
              }
            }
            else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == TType.I32) {
              RemainingRefreshCount = iprot.ReadI32();
            }
            else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 6:
            if (field.Type == TType.I64) {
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
    /// Fields go out in id order 1–6, each only if flagged, then a Stop marker. The ids and types
    /// must stay in line with Read.
    /// </summary>
    public void Write(Thrift.Protocol.TProtocol oprot) {
      TStruct struc = new TStruct("ShopListMysteryGoodsResponse");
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
      // If the flag is set but the list is null, field 4 is left out entirely rather than sent as
      // an empty list.
      if (InvCodes != null && __isset.invCodes) {
        field.Name = "invCodes";
        field.Type = TType.List;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        {
          // The header declares the element type as I32 and the list's current Count, and then
          // exactly that many integers follow.
          oprot.WriteListBegin(new TList(TType.I32, InvCodes.Count));
          foreach (int _iter55 in InvCodes)
          {
            oprot.WriteI32(_iter55);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      // The count and the time are value types, so only their flags decide whether they are
      // written; a flagged 0 is still sent.
      if (__isset.remainingRefreshCount) {
        field.Name = "remainingRefreshCount";
        field.Type = TType.I32;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(RemainingRefreshCount);
        oprot.WriteFieldEnd();
      }
      if (__isset.remainingRefreshTime) {
        field.Name = "remainingRefreshTime";
        field.Type = TType.I64;
        field.ID = 6;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(RemainingRefreshTime);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Fields print in id order, each only if flagged. InvCodes goes through List's own ToString,
    /// which gives the type name, not the elements.
    /// </summary>
    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("ShopListMysteryGoodsResponse(");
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
      // The same null-and-flag test as in Write keeps an unset or null list out of the text.
      if (InvCodes != null && __isset.invCodes) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("InvCodes: ");
        __sb.Append(InvCodes);
      }
      if (__isset.remainingRefreshCount) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("RemainingRefreshCount: ");
        __sb.Append(RemainingRefreshCount);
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
