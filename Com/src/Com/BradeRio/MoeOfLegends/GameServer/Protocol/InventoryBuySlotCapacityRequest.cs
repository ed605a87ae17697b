/*
 * Carries a request to buy more inventory capacity as a Thrift struct: a routing header of major
 * and minor ids, then the slot kind and the number of slots to add. Each property setter also
 * raises a matching flag in __isset, and Write sends only flagged fields, so a member that was
 * never assigned is left out of the message rather than sent as zero. Read walks the incoming
 * fields until the stop marker and routes each one by its numeric id, skipping unknown ids and
 * mismatched wire types. The constructor flags the header in advance, so a new instance always
 * serializes its routing ids.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

// Buys Count more slots of the bag or of the pets with gold coins (sent by MOLStorage).
namespace Com.BradeRio.MoeOfLegends.GameServer.Protocol
{
  [Serializable]
  public class InventoryBuySlotCapacityRequest : TBase
  {
    /// <summary>
    /// Header fields, ids 1 and 2 on the wire; the constructor fills both, so a caller normally
    /// assigns only SlotType and Count.
    /// </summary>
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    private InventoryBuySlotType _slotType;
    private int _count;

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

    public InventoryBuySlotType SlotType
    {
      get
      {
        return _slotType;
      }
      set
      {
        __isset.slotType = true;
        this._slotType = value;
      }
    }

    public int Count
    {
      get
      {
        return _count;
      }
      set
      {
        __isset.count = true;
        this._count = value;
      }
    }


    /// <summary>
    /// One flag per member. A setter raises its flag even when the value equals the type default,
    /// so assigning Count = 0 still puts field 4 on the wire, while an unassigned Count is not sent
    /// at all.
    /// </summary>
    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool majorId;
      public bool minorId;
      public bool slotType;
      public bool count;
    }

    /// <summary>
    /// Only the header is flagged here; SlotType and Count stay unflagged and unsent until they are
    /// assigned.
    /// </summary>
    public InventoryBuySlotCapacityRequest() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.INVENTORY_BUY_SLOT_CAPACITY_REQ;
      this.__isset.minorId = true;
    }

    /// <summary>
    /// Flags are not cleared before reading, so reading into an instance that was used before keeps
    /// the earlier values for any fields the new message lacks.
    /// </summary>
    public void Read (TProtocol iprot)
    {
      TField field;
      iprot.ReadStructBegin();
      while (true)
      {
        field = iprot.ReadFieldBegin();
        // ReadFieldBegin reports a field of type Stop at the end of the struct, and this is the
        // only way out of the loop.
        if (field.Type == TType.Stop) { 
          break;
        }
        switch (field.ID)
        {
          case 1:
            if (field.Type == TType.I32) {
              // The cast does not check the number against the enum, so an id with no matching
              // member is kept as its raw value.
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
              SlotType = (InventoryBuySlotType)iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.I32) {
              Count = iprot.ReadI32();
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
      TStruct struc = new TStruct("InventoryBuySlotCapacityRequest");
      oprot.WriteStructBegin(struc);
      // One TField instance is reused for every field; each block sets Name, Type and ID again
      // before WriteFieldBegin.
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
      if (__isset.slotType) {
        field.Name = "slotType";
        field.Type = TType.I32;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32((int)SlotType);
        oprot.WriteFieldEnd();
      }
      if (__isset.count) {
        field.Name = "count";
        field.Type = TType.I32;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Count);
        oprot.WriteFieldEnd();
      }
      // The stop marker ends the field list, and that is what ends the reader's loop on the other
      // side.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

  }
}
