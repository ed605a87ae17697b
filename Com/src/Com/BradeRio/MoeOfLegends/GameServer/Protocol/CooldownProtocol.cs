/*
 * Defines the cooldown wire messages: a server notification carrying a list of per-type cooldown
 * entries, the entry struct itself, and a client request to clear one cooldown type. Setters flag
 * presence, message constructors pre-flag majorId and minorId, Write emits flagged fields in id
 * order and ends with a Stop marker, and Read skips unexpected ids or types. The notification
 * nests its entries, so its Read and Write hand the protocol to each CooldownInfo in turn, and
 * entries come back in the order they were written.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

// Cooldown messages and structs, laid out as the Thrift 0.9 C# generator writes them.
// No .thrift source is in the repository, so field ids follow the convention of the classes
// already present: 1 majorId, 2 minorId, 3 errorCode (responses only), then the payload fields
// in order; plain structs number their fields from 1.
namespace Com.BradeRio.MoeOfLegends.GameServer.Protocol
{
  /// <summary>
  /// Notification holding the routing ids and a list of CooldownInfo entries at id 3. The list is
  /// unflagged at construction, so a notify sent without assigning Cooldowns carries no entries
  /// field at all.
  /// </summary>
  [Serializable]
  public class CooldownNotify : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    private List<CooldownInfo> _cooldowns;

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

    /// <summary>
    /// Assigning the list flags it and keeps the caller's reference, so changes made to that list
    /// before Write are serialized.
    /// </summary>
    public List<CooldownInfo> Cooldowns
    {
      get
      {
        return _cooldowns;
      }
      set
      {
        __isset.cooldowns = true;
        this._cooldowns = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool majorId;
      public bool minorId;
      public bool cooldowns;
    }

    public CooldownNotify() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.COOLDOWN_NTF;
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
            // A list header is expected at id 3; any other type there is skipped and Cooldowns
            // keeps its earlier value.
            if (field.Type == TType.List) {
              {
                // A new list replaces any previous one, so reading into a reused instance does not
                // append to old entries.
                Cooldowns = new List<CooldownInfo>();
                TList _list0 = iprot.ReadListBegin();
                // The count comes from the list header; with a count of zero the loop never runs
                // and Cooldowns ends up as an empty, flagged list rather than null.
                for( int _i1 = 0; _i1 < _list0.Count; ++_i1)
                {
                  // Each element is a fresh CooldownInfo that consumes its own struct, including
                  // its Stop marker, before the next element begins.
                  CooldownInfo _elem2 = new CooldownInfo();
                  _elem2.Read(iprot);
                  Cooldowns.Add(_elem2);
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
      TStruct struc = new TStruct("CooldownNotify");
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
      // A null list is left out even when flagged; an empty non-null list is written as a header
      // with count 0.
      if (Cooldowns != null && __isset.cooldowns) {
        field.Name = "cooldowns";
        field.Type = TType.List;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        {
          // The header declares Struct elements and the current Count, then entries follow in list
          // order, each through its own Write, so the count matches the number written. Example:
          // two entries produce a header with count 2 followed by two complete structs.
          oprot.WriteListBegin(new TList(TType.Struct, Cooldowns.Count));
          foreach (CooldownInfo _iter3 in Cooldowns)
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
  /// Plain nested struct, not a message: it has no routing ids, so type is field 1 and
  /// remainingTime field 2.
  /// </summary>
  [Serializable]
  public class CooldownInfo : TBase
  {
    private CooldownType _type;
    /// <summary>
    /// Held as a 64-bit value and sent as I64; Read accepts it only when the header type is I64.
    /// </summary>
    private long _remainingTime;

    public CooldownType Type
    {
      get
      {
        return _type;
      }
      set
      {
        __isset.type = true;
        this._type = value;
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
      public bool type;
      public bool remainingTime;
    }

    /// <summary>
    /// Flags nothing, so a fresh CooldownInfo serializes to an empty struct holding only Stop until
    /// Type and RemainingTime are assigned.
    /// </summary>
    public CooldownInfo() {
    }

    /// <summary>
    /// Reads exactly one struct up to its Stop marker, which lets the list loop in
    /// CooldownNotify.Read call it once per element.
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
              Type = (CooldownType)iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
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
      TStruct struc = new TStruct("CooldownInfo");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      if (__isset.type) {
        field.Name = "type";
        field.Type = TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32((int)Type);
        oprot.WriteFieldEnd();
      }
      if (__isset.remainingTime) {
        field.Name = "remainingTime";
        field.Type = TType.I64;
        field.ID = 2;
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
  /// Client request naming one CooldownType to clear, at id 3 after the routing ids.
  /// </summary>
  [Serializable]
  public class CooldownClearRequest : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    private CooldownType _type;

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

    public CooldownType Type
    {
      get
      {
        return _type;
      }
      set
      {
        __isset.type = true;
        this._type = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool majorId;
      public bool minorId;
      public bool type;
    }

    /// <summary>
    /// Type starts unflagged, so a request sent without assigning it carries only ids 1 and 2.
    /// </summary>
    public CooldownClearRequest() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.COOLDOWN_CLEAR_REQ;
      this.__isset.minorId = true;
    }

    /// <summary>
    /// Unrecognised ids and mismatched types are skipped; Type keeps its previous value if id 3 is
    /// absent.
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
            if (field.Type == TType.I32) {
              Type = (CooldownType)iprot.ReadI32();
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
      TStruct struc = new TStruct("CooldownClearRequest");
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
      // Written only when flagged, so when Type was never set the receiver sees no type field
      // rather than the enum's zero value.
      if (__isset.type) {
        field.Name = "type";
        field.Type = TType.I32;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32((int)Type);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

  }
}
