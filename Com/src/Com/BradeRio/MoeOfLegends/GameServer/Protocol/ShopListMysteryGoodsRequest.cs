/*
 * Holds a request with two routing ids and a force-refresh flag, and moves it to and from a Thrift
 * protocol. Each property setter also sets the matching flag in __isset. Write and ToString check
 * only those flags, so a field goes out only once it has been set. The constructor presets all
 * three fields and flags them, so a new instance writes all three. Read walks the incoming fields
 * by numeric id until a Stop marker and assigns through the setters, so the flags follow what
 * arrived.
 */
using System;
using System.Text;
using Thrift;
using Thrift.Protocol;
using Thrift.Transport;

namespace Com.BradeRio.MoeOfLegends.GameServer.Protocol {
  [System.Serializable]
  public class ShopListMysteryGoodsRequest : Thrift.Protocol.TBase {

    /// <summary>
    /// These two ids together label the message kind; the constructor fixes them to MOL and
    /// SHOP_LIST_MYSTERY_GOODS_REQ.
    /// </summary>
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    private bool _forceRefresh;

    [System.Serializable]
    public struct Isset {
      public bool majorId;
      public bool minorId;
      public bool forceRefresh;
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

    public bool ForceRefresh {
      get {
        return _forceRefresh;
      }
      set {
        __isset.forceRefresh = true;
        this._forceRefresh = value;
      }
    }


    /// <summary>
    /// Every field is preset and flagged here, so a default instance still writes field 3 with the
    /// value false rather than leaving it out.
    /// </summary>
    public ShopListMysteryGoodsRequest() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.SHOP_LIST_MYSTERY_GOODS_REQ;
      this.__isset.minorId = true;
      this._forceRefresh = false;
      this.__isset.forceRefresh = true;
    }

    /// <summary>
    /// Read does not reset anything first. A field missing from the stream keeps its constructor
    /// value and its flag, so a decoded request always reports all three fields as set.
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
        // An unknown id, or a known id with an unexpected wire type, is skipped instead of
        // failing. A message with extra or retyped fields therefore still parses, and the affected
        // field keeps its earlier value.
        switch (field.ID)
        {
          case 1:
            if (field.Type == TType.I32) {
              // A C# cast from int to an enum does not check the range, so a number with no
              // declared member is stored as that raw number.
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
              ForceRefresh = iprot.ReadBool();
            }
            else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          default: 
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        // ReadFieldEnd runs after every field, skipped ones included, so the protocol stays in
        // step for the next ReadFieldBegin.
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    /// <summary>
    /// The ids (1–3) and wire types here must match those Read expects; changing one side alone
    /// breaks the round trip.
    /// </summary>
    public void Write(Thrift.Protocol.TProtocol oprot) {
      TStruct struc = new TStruct("ShopListMysteryGoodsRequest");
      oprot.WriteStructBegin(struc);
      // A single TField is reused, and its name, type and id are overwritten before each
      // WriteFieldBegin.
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
      if (__isset.forceRefresh) {
        field.Name = "forceRefresh";
        field.Type = TType.Bool;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(ForceRefresh);
        oprot.WriteFieldEnd();
      }
      // Read's loop ends only when it sees this Stop marker.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// For a new instance the result is "ShopListMysteryGoodsRequest(MajorId: MOL, MinorId:
    /// SHOP_LIST_MYSTERY_GOODS_REQ, ForceRefresh: False)".
    /// </summary>
    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("ShopListMysteryGoodsRequest(");
      // This flag keeps the ", " separator from appearing before the first printed field.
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
      if (__isset.forceRefresh) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("ForceRefresh: ");
        __sb.Append(ForceRefresh);
      }
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
