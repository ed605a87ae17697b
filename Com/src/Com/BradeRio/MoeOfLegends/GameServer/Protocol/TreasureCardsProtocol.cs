/*
 * Holds the wire form of the treasure card loot reply: a Thrift struct with the two routing ids,
 * an error code and an optional card. Each property setter raises its flag in __isset, and Write
 * emits only flagged fields, so the flags decide what is sent. Read walks incoming fields until
 * the stop marker and fills the same properties, which raises the flags again, so a decoded reply
 * can be written back unchanged. The card is nested, and both directions hand the stream to
 * TreasureCardInfo's own Read or Write partway through this struct.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

// Treasure cards messages and structs, laid out as the Thrift 0.9 C# generator writes them.
// No .thrift source is in the repository, so field ids follow the convention of the classes
// already present: 1 majorId, 2 minorId, 3 errorCode (responses only), then the payload fields
// in order; plain structs number their fields from 1.
namespace Com.BradeRio.MoeOfLegends.GameServer.Protocol
{
  /// <summary>
  /// Loot reply in which ids 1 to 3 are the header shared by every reply and id 4 is the optional
  /// card.
  /// </summary>
  [Serializable]
  public class TreasureCardsLootResponse : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    private TreasureCardsLootErrorCode _errorCode;
    private TreasureCardInfo _card;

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

    public TreasureCardsLootErrorCode ErrorCode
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

    public TreasureCardInfo Card
    {
      get
      {
        return _card;
      }
      set
      {
        __isset.card = true;
        this._card = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool majorId;
      public bool minorId;
      public bool errorCode;
      public bool card;
    }

    public TreasureCardsLootResponse() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.TREASURE_CARDS_LOOT_RES;
      this.__isset.minorId = true;
      // The error code starts at INTERNAL_FAIL with its flag raised, so a reply sent without
      // assigning ErrorCode reports that failure, and a decoded reply that lacks field 3 keeps it
      // as well.
      this._errorCode = TreasureCardsLootErrorCode.INTERNAL_FAIL;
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
        // Fields are matched first by id and then by type. A known id with the wrong type, or an
        // unknown id, is skipped whole, so extra fields from a peer do not upset the read.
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
              ErrorCode = (TreasureCardsLootErrorCode)iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.Struct) {
              // A new TreasureCardInfo is created for each field 4 seen, so if field 4 repeats,
              // only the last card is kept.
              Card = new TreasureCardInfo();
              Card.Read(iprot);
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
      TStruct struc = new TStruct("TreasureCardsLootResponse");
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
      // Both checks matter: assigning null to Card still raises its flag, and the null test keeps
      // Write from calling into a missing object, so that card is simply left off.
      if (Card != null && __isset.card) {
        field.Name = "card";
        field.Type = TType.Struct;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        Card.Write(oprot);
        oprot.WriteFieldEnd();
      }
      // The stop marker is what ends Read's loop on the receiving side, so it must follow the last
      // field.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

  }
}
