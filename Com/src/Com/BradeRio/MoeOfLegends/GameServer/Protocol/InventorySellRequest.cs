/*
 * Carries one sell order as a Thrift struct: the constructor stamps the routing pair (MajorId MOL,
 * MinorId INVENTORY_SELL_REQ), and InvId and Count only travel once they have been assigned. Write
 * emits each field whose __isset flag is up and ends with a Stop marker. Read loops over incoming
 * fields until that marker, matching by id and wire type and assigning through the properties, so
 * every received value also raises its flag.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

// Sells Count of the inventory InvId from the bag (sent by MOLStorage.sellInventory).
namespace Com.BradeRio.MoeOfLegends.GameServer.Protocol
{
  [Serializable]
  public class InventorySellRequest : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    private PID _invId;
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

    public PID InvId
    {
      get
      {
        return _invId;
      }
      set
      {
        __isset.invId = true;
        this._invId = value;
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
    /// Write consults only these flags, never the values; the struct is public, so clearing a flag
    /// drops that field from the output while the stored value stays.
    /// </summary>
    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool majorId;
      public bool minorId;
      public bool invId;
      public bool count;
    }

    /// <summary>
    /// Only the routing ids are preset; InvId stays null and Count 0 with their flags down, so a
    /// request written before either is assigned carries fields 1 and 2 alone.
    /// </summary>
    public InventorySellRequest() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.INVENTORY_SELL_REQ;
      this.__isset.minorId = true;
    }

    public void Read (TProtocol iprot)
    {
      TField field;
      iprot.ReadStructBegin();
      while (true)
      {
        // Fields may arrive in any order; the loop ends only at the Stop marker that
        // WriteFieldStop produces on the sending side.
        field = iprot.ReadFieldBegin();
        if (field.Type == TType.Stop) { 
          break;
        }
        switch (field.ID)
        {
          case 1:
            // A matching id with a different wire type is skipped rather than misread, leaving the
            // earlier value and flag untouched.
            if (field.Type == TType.I32) {
              // A C# enum cast accepts any int, so a number with no GameServerMajorId member still
              // lands in MajorId as is.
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
            if (field.Type == TType.Struct) {
              // A fresh PID is built for each field 3, so any InvId object held before Read is
              // replaced, not filled in.
              InvId = new PID();
              InvId.Read(iprot);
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
          // Unknown ids are skipped so a peer that sends extra fields can still be read.
          default: 
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("InventorySellRequest");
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
      // InvId needs both a non-null value and its flag; assigning null raises the flag, yet the
      // field is left out.
      if (InvId != null && __isset.invId) {
        field.Name = "invId";
        field.Type = TType.Struct;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        InvId.Write(oprot);
        oprot.WriteFieldEnd();
      }
      // Count goes out whenever its flag is up, with no range check here, so 0 or a negative
      // number is sent unchanged.
      if (__isset.count) {
        field.Name = "count";
        field.Type = TType.I32;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Count);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

  }
}
