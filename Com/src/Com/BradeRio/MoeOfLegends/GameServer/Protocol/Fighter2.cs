/*
 * Carries one fighter's data (a list of 64-bit attribute values, buffs, appearance, slot index,
 * unit and player identifiers, and three skill levels) to and from a Thrift protocol. Setters mark
 * presence in __isset, and Read fills the object through those setters. Write and ToString include
 * a field only when its flag is set and, for lists and nested structs, only when the value is also
 * non-null. Read and Write share field IDs 1 to 9.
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
  /// Implements TBase; nested FighterBuff2, FighterAppearance2 and PID values are read and written
  /// through their own Read and Write, so this class only frames them as fields.
  /// </summary>
  [Serializable]
  public class Fighter2 : TBase
  {
    /// <summary>
    /// Attributes is a positional list of longs with no names attached here, so any meaning comes
    /// from index order, which Read and Write both preserve.
    /// </summary>
    private List<long> _attributes;
    private List<FighterBuff2> _buffs;
    private FighterAppearance2 _appearance;
    private int _slotIndex;
    /// <summary>
    /// Read creates a separate PID for UnitId and for PlayerId, so after a read the two never share
    /// an object.
    /// </summary>
    private PID _unitId;
    private int _normalSkillLv;
    private int _specialSkillLv;
    private int _passiveSkillLv;
    private PID _playerId;

    public List<long> Attributes
    {
      get
      {
        return _attributes;
      }
      set
      {
        __isset.attributes = true;
        this._attributes = value;
      }
    }

    public List<FighterBuff2> Buffs
    {
      get
      {
        return _buffs;
      }
      set
      {
        __isset.buffs = true;
        this._buffs = value;
      }
    }

    public FighterAppearance2 Appearance
    {
      get
      {
        return _appearance;
      }
      set
      {
        __isset.appearance = true;
        this._appearance = value;
      }
    }

    public int SlotIndex
    {
      get
      {
        return _slotIndex;
      }
      set
      {
        // Setting SlotIndex to 0 still marks it set, so Write sends 0 rather than omitting field
        // 4.
        __isset.slotIndex = true;
        this._slotIndex = value;
      }
    }

    public PID UnitId
    {
      get
      {
        return _unitId;
      }
      set
      {
        // Assigning null marks unitId as set, but Write and ToString skip it because they also
        // require a non-null value.
        __isset.unitId = true;
        this._unitId = value;
      }
    }

    public int NormalSkillLv
    {
      get
      {
        return _normalSkillLv;
      }
      set
      {
        __isset.normalSkillLv = true;
        this._normalSkillLv = value;
      }
    }

    public int SpecialSkillLv
    {
      get
      {
        return _specialSkillLv;
      }
      set
      {
        __isset.specialSkillLv = true;
        this._specialSkillLv = value;
      }
    }

    public int PassiveSkillLv
    {
      get
      {
        return _passiveSkillLv;
      }
      set
      {
        __isset.passiveSkillLv = true;
        this._passiveSkillLv = value;
      }
    }

    public PID PlayerId
    {
      get
      {
        return _playerId;
      }
      set
      {
        __isset.playerId = true;
        this._playerId = value;
      }
    }


    /// <summary>
    /// Flags start false and are set true only by the setters; nothing in this class clears them.
    /// </summary>
    [Serializable]
    public struct Isset {
      public bool attributes;
      public bool buffs;
      public bool appearance;
      public bool slotIndex;
      public bool unitId;
      public bool normalSkillLv;
      public bool specialSkillLv;
      public bool passiveSkillLv;
      public bool playerId;
    }
    public Isset __isset;

    /// <summary>
    /// Loops field by field until Stop. A known ID read with the wrong wire type, and any unknown
    /// ID, goes to TProtocolUtil.Skip, which consumes that value so the next ReadFieldBegin starts
    /// at a field boundary. Fields missing from the input keep their earlier values.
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
            if (field.Type == TType.List) {
              {
                // Each occurrence of field 1 replaces Attributes with a new list. A header count
                // of 0 yields an empty list that is marked set, which Write then sends as an empty
                // list.
                Attributes = new List<long>();
                TList _list0 = iprot.ReadListBegin();
                for( int _i1 = 0; _i1 < _list0.Count; ++_i1)
                {
                  long _elem2 = 0;
                  _elem2 = iprot.ReadI64();
                  Attributes.Add(_elem2);
                }
                iprot.ReadListEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.List) {
              {
                Buffs = new List<FighterBuff2>();
                TList _list3 = iprot.ReadListBegin();
                // The header count drives the loop: a count of 2 reads exactly two FighterBuff2
                // structs, each consuming its fields through its own Stop marker.
                for( int _i4 = 0; _i4 < _list3.Count; ++_i4)
                {
                  FighterBuff2 _elem5 = new FighterBuff2();
                  _elem5 = new FighterBuff2();
                  _elem5.Read(iprot);
                  Buffs.Add(_elem5);
                }
                iprot.ReadListEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.Struct) {
              Appearance = new FighterAppearance2();
              Appearance.Read(iprot);
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.I32) {
              SlotIndex = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == TType.Struct) {
              // A new PID is built before reading, so a previously held UnitId object is not
              // modified, and any other holder of the old reference keeps its old content.
              UnitId = new PID();
              UnitId.Read(iprot);
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 6:
            if (field.Type == TType.I32) {
              NormalSkillLv = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 7:
            if (field.Type == TType.I32) {
              SpecialSkillLv = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 8:
            if (field.Type == TType.I32) {
              PassiveSkillLv = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 9:
            if (field.Type == TType.Struct) {
              PlayerId = new PID();
              PlayerId.Read(iprot);
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          // Skipping keeps the reader working on input that carries IDs beyond 9.
          default: 
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    /// <summary>
    /// Emits fields in ID order 1 to 9 and then WriteFieldStop; the Stop is what ends the field
    /// loop in Read on the receiving side.
    /// </summary>
    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("Fighter2");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      if (Attributes != null && __isset.attributes) {
        field.Name = "attributes";
        field.Type = TType.List;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        {
          // For example, three attributes write a header of (I64, 3) followed by three WriteI64
          // calls.
          oprot.WriteListBegin(new TList(TType.I64, Attributes.Count));
          foreach (long _iter6 in Attributes)
          {
            oprot.WriteI64(_iter6);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (Buffs != null && __isset.buffs) {
        field.Name = "buffs";
        field.Type = TType.List;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteListBegin(new TList(TType.Struct, Buffs.Count));
          foreach (FighterBuff2 _iter7 in Buffs)
          {
            _iter7.Write(oprot);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (Appearance != null && __isset.appearance) {
        field.Name = "appearance";
        field.Type = TType.Struct;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        Appearance.Write(oprot);
        oprot.WriteFieldEnd();
      }
      // Plain int fields depend on the flag only, since they cannot be null.
      if (__isset.slotIndex) {
        field.Name = "slotIndex";
        field.Type = TType.I32;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(SlotIndex);
        oprot.WriteFieldEnd();
      }
      if (UnitId != null && __isset.unitId) {
        field.Name = "unitId";
        field.Type = TType.Struct;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        UnitId.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (__isset.normalSkillLv) {
        field.Name = "normalSkillLv";
        field.Type = TType.I32;
        field.ID = 6;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(NormalSkillLv);
        oprot.WriteFieldEnd();
      }
      if (__isset.specialSkillLv) {
        field.Name = "specialSkillLv";
        field.Type = TType.I32;
        field.ID = 7;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(SpecialSkillLv);
        oprot.WriteFieldEnd();
      }
      if (__isset.passiveSkillLv) {
        field.Name = "passiveSkillLv";
        field.Type = TType.I32;
        field.ID = 8;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(PassiveSkillLv);
        oprot.WriteFieldEnd();
      }
      if (PlayerId != null && __isset.playerId) {
        field.Name = "playerId";
        field.Type = TType.Struct;
        field.ID = 9;
        oprot.WriteFieldBegin(field);
        PlayerId.Write(oprot);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Debug text in the same field order as Write, listing exactly the fields Write would send.
    /// Appearance, UnitId and PlayerId use their own ToString, while Attributes and Buffs go
    /// through Append(object), which prints the list's type name rather than its values.
    /// </summary>
    public override string ToString() {
      StringBuilder __sb = new StringBuilder("Fighter2(");
      bool __first = true;
      if (Attributes != null && __isset.attributes) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Attributes: ");
        __sb.Append(Attributes);
      }
      if (Buffs != null && __isset.buffs) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Buffs: ");
        __sb.Append(Buffs);
      }
      if (Appearance != null && __isset.appearance) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Appearance: ");
        __sb.Append(Appearance== null ? "<null>" : Appearance.ToString());
      }
      if (__isset.slotIndex) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("SlotIndex: ");
        __sb.Append(SlotIndex);
      }
      if (UnitId != null && __isset.unitId) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("UnitId: ");
        __sb.Append(UnitId== null ? "<null>" : UnitId.ToString());
      }
      if (__isset.normalSkillLv) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("NormalSkillLv: ");
        __sb.Append(NormalSkillLv);
      }
      if (__isset.specialSkillLv) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("SpecialSkillLv: ");
        __sb.Append(SpecialSkillLv);
      }
      if (__isset.passiveSkillLv) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("PassiveSkillLv: ");
        __sb.Append(PassiveSkillLv);
      }
      if (PlayerId != null && __isset.playerId) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("PlayerId: ");
        __sb.Append(PlayerId== null ? "<null>" : PlayerId.ToString());
      }
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
