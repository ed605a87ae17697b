/*
 * Holds one unit's battle state (wave, slot, team, appearance, buffs, role flags and hero code)
 * and moves it to and from a Thrift protocol. Each property setter records in __isset that the
 * value was assigned. Read fills the object through those setters. Write and ToString emit only
 * the fields whose flag is set, so an unassigned field is left off the wire rather than sent as
 * its default. Read and Write use the same field IDs, 1 to 11, and those IDs are what a peer must
 * agree on.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace Com.BradeRio.MoeOfLegends.GameServer.Protocol
{
  /// <summary>
  /// Implements TBase, so the object can be passed wherever the Thrift library reads or writes a
  /// struct; nested MobAppearance and FightBuff values are framed here but read and written by
  /// their own Read and Write.
  /// </summary>
  [Serializable]
  public class FightUnitInfo : TBase
  {
    /// <summary>
    /// A zero or false in these backing fields cannot be told apart from a field that was never
    /// set, except through __isset.
    /// </summary>
    private int _wave;
    private int _slot;
    private int _team;
    private MobAppearance _appearance;
    private List<FightBuff> _buffs;
    private bool _isSelf;
    private bool _isSummon;
    private bool _isBoss;
    private bool _isPlayer;
    private bool _isPet;
    private int _heroCode;

    public int Wave
    {
      get
      {
        return _wave;
      }
      set
      {
        // The flag stays true whatever value is assigned, so Wave = 0 still makes Write send field
        // 1 with the value 0.
        __isset.wave = true;
        this._wave = value;
      }
    }

    public int Slot
    {
      get
      {
        return _slot;
      }
      set
      {
        __isset.slot = true;
        this._slot = value;
      }
    }

    public int Team
    {
      get
      {
        return _team;
      }
      set
      {
        __isset.team = true;
        this._team = value;
      }
    }

    public MobAppearance Appearance
    {
      get
      {
        return _appearance;
      }
      set
      {
        // Assigning null still sets the flag, but Write and ToString also test for null, so a null
        // Appearance is left out.
        __isset.appearance = true;
        this._appearance = value;
      }
    }

    public List<FightBuff> Buffs
    {
      get
      {
        return _buffs;
      }
      set
      {
        // Stores the caller's list reference, so later changes to that list show up in what Write
        // sends.
        __isset.buffs = true;
        this._buffs = value;
      }
    }

    public bool IsSelf
    {
      get
      {
        return _isSelf;
      }
      set
      {
        // For the bool fields, __isset is what separates an explicit false from an absent field:
        // IsSelf = false makes Write emit field 6 as false, while never assigning it omits the
        // field.
        __isset.isSelf = true;
        this._isSelf = value;
      }
    }

    public bool IsSummon
    {
      get
      {
        return _isSummon;
      }
      set
      {
        __isset.isSummon = true;
        this._isSummon = value;
      }
    }

    public bool IsBoss
    {
      get
      {
        return _isBoss;
      }
      set
      {
        __isset.isBoss = true;
        this._isBoss = value;
      }
    }

    public bool IsPlayer
    {
      get
      {
        return _isPlayer;
      }
      set
      {
        __isset.isPlayer = true;
        this._isPlayer = value;
      }
    }

    public bool IsPet
    {
      get
      {
        return _isPet;
      }
      set
      {
        __isset.isPet = true;
        this._isPet = value;
      }
    }

    public int HeroCode
    {
      get
      {
        return _heroCode;
      }
      set
      {
        __isset.heroCode = true;
        this._heroCode = value;
      }
    }


    /// <summary>
    /// One flag per field, all false on a new instance; this is a value type, so a copy of __isset
    /// taken out of the object does not change the object's flags.
    /// </summary>
    [Serializable]
    public struct Isset {
      public bool wave;
      public bool slot;
      public bool team;
      public bool appearance;
      public bool buffs;
      public bool isSelf;
      public bool isSummon;
      public bool isBoss;
      public bool isPlayer;
      public bool isPet;
      public bool heroCode;
    }
    /// <summary>
    /// Public, so callers can test whether a field is present, or clear a flag to keep a field out
    /// of Write without touching its value.
    /// </summary>
    public Isset __isset;

    /// <summary>
    /// Reads fields until the Stop marker, in whatever order they arrive. A known ID is accepted
    /// only with its expected wire type; an ID with any other type, or an unknown ID, is skipped so
    /// the stream stays aligned. Fields absent from the input keep their previous values and flags,
    /// so reading into a used instance merges the input rather than replacing the object's state.
    /// </summary>
    public void Read (TProtocol iprot)
    {
      TField field;
      iprot.ReadStructBegin();
      while (true)
      {
        field = iprot.ReadFieldBegin();
        // Stop ends the struct; ReadStructEnd after the loop consumes the closing marker.
        if (field.Type == TType.Stop) { 
          break;
        }
        switch (field.ID)
        {
          case 1:
            if (field.Type == TType.I32) {
              Wave = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.I32) {
              Slot = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.I32) {
              Team = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            // A fresh MobAppearance reads its own fields up to its own Stop marker before control
            // returns to this loop.
            if (field.Type == TType.Struct) {
              Appearance = new MobAppearance();
              Appearance.Read(iprot);
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == TType.List) {
              {
                // A new list replaces any previous Buffs. The loop count comes from the list
                // header: a header count of 3 reads exactly three FightBuff structs.
                Buffs = new List<FightBuff>();
                TList _list32 = iprot.ReadListBegin();
                for( int _i33 = 0; _i33 < _list32.Count; ++_i33)
                {
                  FightBuff _elem34 = new FightBuff();
                  _elem34 = new FightBuff();
                  _elem34.Read(iprot);
                  Buffs.Add(_elem34);
                }
                iprot.ReadListEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 6:
            if (field.Type == TType.Bool) {
              IsSelf = iprot.ReadBool();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 7:
            if (field.Type == TType.Bool) {
              IsSummon = iprot.ReadBool();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 8:
            if (field.Type == TType.Bool) {
              IsBoss = iprot.ReadBool();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 9:
            if (field.Type == TType.Bool) {
              IsPlayer = iprot.ReadBool();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 10:
            if (field.Type == TType.Bool) {
              IsPet = iprot.ReadBool();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 11:
            if (field.Type == TType.I32) {
              HeroCode = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          // Unknown IDs are skipped, so input that carries extra fields still reads.
          default: 
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        // ReadFieldEnd runs after every field, including skipped ones, and pairs with the
        // ReadFieldBegin at the top of the loop.
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    /// <summary>
    /// Writes set fields in ascending ID order and ends with a Stop field, which is what Read's
    /// loop waits for. One TField is reused, with its name, type and ID overwritten before each
    /// WriteFieldBegin.
    /// </summary>
    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("FightUnitInfo");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      if (__isset.wave) {
        field.Name = "wave";
        field.Type = TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Wave);
        oprot.WriteFieldEnd();
      }
      if (__isset.slot) {
        field.Name = "slot";
        field.Type = TType.I32;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Slot);
        oprot.WriteFieldEnd();
      }
      if (__isset.team) {
        field.Name = "team";
        field.Type = TType.I32;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Team);
        oprot.WriteFieldEnd();
      }
      // Reference fields need both a non-null value and the flag; int and bool fields need only
      // the flag.
      if (Appearance != null && __isset.appearance) {
        field.Name = "appearance";
        field.Type = TType.Struct;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        Appearance.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (Buffs != null && __isset.buffs) {
        field.Name = "buffs";
        field.Type = TType.List;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        {
          // The header records Struct as the element type along with the current count, and then
          // each buff writes itself in turn.
          oprot.WriteListBegin(new TList(TType.Struct, Buffs.Count));
          foreach (FightBuff _iter35 in Buffs)
          {
            _iter35.Write(oprot);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (__isset.isSelf) {
        field.Name = "isSelf";
        field.Type = TType.Bool;
        field.ID = 6;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(IsSelf);
        oprot.WriteFieldEnd();
      }
      if (__isset.isSummon) {
        field.Name = "isSummon";
        field.Type = TType.Bool;
        field.ID = 7;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(IsSummon);
        oprot.WriteFieldEnd();
      }
      if (__isset.isBoss) {
        field.Name = "isBoss";
        field.Type = TType.Bool;
        field.ID = 8;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(IsBoss);
        oprot.WriteFieldEnd();
      }
      if (__isset.isPlayer) {
        field.Name = "isPlayer";
        field.Type = TType.Bool;
        field.ID = 9;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(IsPlayer);
        oprot.WriteFieldEnd();
      }
      if (__isset.isPet) {
        field.Name = "isPet";
        field.Type = TType.Bool;
        field.ID = 10;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(IsPet);
        oprot.WriteFieldEnd();
      }
      if (__isset.heroCode) {
        field.Name = "heroCode";
        field.Type = TType.I32;
        field.ID = 11;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(HeroCode);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Builds debug text such as FightUnitInfo(Wave: 2, IsBoss: True) from the set fields only;
    /// __first keeps the separator off the first entry.
    /// </summary>
    public override string ToString() {
      StringBuilder __sb = new StringBuilder("FightUnitInfo(");
      bool __first = true;
      if (__isset.wave) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Wave: ");
        __sb.Append(Wave);
      }
      if (__isset.slot) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Slot: ");
        __sb.Append(Slot);
      }
      if (__isset.team) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Team: ");
        __sb.Append(Team);
      }
      if (Appearance != null && __isset.appearance) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Appearance: ");
        __sb.Append(Appearance== null ? "<null>" : Appearance.ToString());
      }
      if (Buffs != null && __isset.buffs) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Buffs: ");
        // Append(object) uses List<T>.ToString, which yields the list's type name, not its
        // elements.
        __sb.Append(Buffs);
      }
      if (__isset.isSelf) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("IsSelf: ");
        __sb.Append(IsSelf);
      }
      if (__isset.isSummon) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("IsSummon: ");
        __sb.Append(IsSummon);
      }
      if (__isset.isBoss) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("IsBoss: ");
        __sb.Append(IsBoss);
      }
      if (__isset.isPlayer) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("IsPlayer: ");
        __sb.Append(IsPlayer);
      }
      if (__isset.isPet) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("IsPet: ");
        __sb.Append(IsPet);
      }
      if (__isset.heroCode) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("HeroCode: ");
        __sb.Append(HeroCode);
      }
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
