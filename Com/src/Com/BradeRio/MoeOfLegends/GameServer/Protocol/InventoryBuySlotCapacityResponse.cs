/*
 * Holds the server's reply to a slot-capacity purchase: the routing header plus an error code,
 * stored as a Thrift struct that keeps a set-flag per field. Read accepts fields by id in any
 * order and skips anything unknown or of the wrong wire type, and Write emits the flagged fields
 * in id order 1 to 3 followed by the stop marker.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

// Answer to InventoryBuySlotCapacityRequest; the new capacity comes in an InventoryCapacityNotify.
namespace Com.BradeRio.MoeOfLegends.GameServer.Protocol
{
  [Serializable]
  public class InventoryBuySlotCapacityResponse : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    private InventoryBuySlotCapacityErrorCode _errorCode;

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

    public InventoryBuySlotCapacityErrorCode ErrorCode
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


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool majorId;
      public bool minorId;
      public bool errorCode;
    }

    public InventoryBuySlotCapacityResponse() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.INVENTORY_BUY_SLOT_CAPACITY_RES;
      this.__isset.minorId = true;
      // The error code starts at INTERNAL_FAIL and is already flagged. A reply built without
      // assigning ErrorCode is therefore written with INTERNAL_FAIL, and a received message that
      // lacks field 3 also reads back as INTERNAL_FAIL.
      this._errorCode = InventoryBuySlotCapacityErrorCode.INTERNAL_FAIL;
      this.__isset.errorCode = true;
    }

    /// <summary>
    /// Flags are not reset first, so on a reused instance a field missing from the new message
    /// keeps its previous value.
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
            // Field 3 is taken only when it is tagged I32. Any other type is skipped, which leaves
            // the constructor's INTERNAL_FAIL in place.
            if (field.Type == TType.I32) {
              ErrorCode = (InventoryBuySlotCapacityErrorCode)iprot.ReadI32();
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
    /// All three flags are raised from construction, so every reply carries ids 1, 2 and 3 unless a
    /// flag is cleared by hand.
    /// </summary>
    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("InventoryBuySlotCapacityResponse");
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
      // The stop marker is written even when no field was emitted, so the reader always finds the
      // end of the struct.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

  }
}
