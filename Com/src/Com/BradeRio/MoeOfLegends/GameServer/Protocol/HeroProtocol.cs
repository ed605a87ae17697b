/*
 * Hero state is exchanged as these Thrift structs: three notify messages (full hero data, name and
 * level only, and a list of buff changes) and the two nested structs they carry, HeroAttribute and
 * HeroBuffInfo. Every class follows one contract. A property setter stores the value and raises
 * its __isset flag, and Write emits only flagged fields (reference fields must also be non-null)
 * in field-id order and then a stop marker. Read loops over incoming fields until that marker and
 * assigns them through the same setters. Nested structs are read and written by calling their own
 * Read and Write in the middle of the outer stream, so each must consume exactly its own fields
 * and its own stop marker.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

// Hero messages and structs, laid out as the Thrift 0.9 C# generator writes them.
// No .thrift source is in the repository, so field ids follow the convention of the classes
// already present: 1 majorId, 2 minorId, 3 errorCode (responses only), then the payload fields
// in order; plain structs number their fields from 1.
namespace Com.BradeRio.MoeOfLegends.GameServer.Protocol
{
  /// <summary>
  /// Full hero message: ids 1 and 2 route it, 3 to 6 are name, level, sex and clazz, and 7 to 9 are
  /// three HeroAttribute blocks. Read and Write must agree on every id and type, or the receiver
  /// skips the field.
  /// </summary>
  [Serializable]
  public class HeroNotify : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    private string _name;
    private int _level;
    private int _sex;
    private int _clazz;
    private HeroAttribute _baseAttr;
    private HeroAttribute _perLevelAttr;
    private HeroAttribute _per10LevelAttr;

    public GameServerMajorId MajorId
    {
      get
      {
        return _majorId;
      }
      set
      {
        // The flag is raised on every assignment, even of 0 or null, so an explicit zero is
        // written and told apart from an absent field. Reference fields are still left out by
        // Write when null.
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

    public string Name
    {
      get
      {
        return _name;
      }
      set
      {
        __isset.name = true;
        this._name = value;
      }
    }

    public int Level
    {
      get
      {
        return _level;
      }
      set
      {
        __isset.level = true;
        this._level = value;
      }
    }

    public int Sex
    {
      get
      {
        return _sex;
      }
      set
      {
        __isset.sex = true;
        this._sex = value;
      }
    }

    public int Clazz
    {
      get
      {
        return _clazz;
      }
      set
      {
        __isset.clazz = true;
        this._clazz = value;
      }
    }

    public HeroAttribute BaseAttr
    {
      get
      {
        return _baseAttr;
      }
      set
      {
        __isset.baseAttr = true;
        this._baseAttr = value;
      }
    }

    public HeroAttribute PerLevelAttr
    {
      get
      {
        return _perLevelAttr;
      }
      set
      {
        __isset.perLevelAttr = true;
        this._perLevelAttr = value;
      }
    }

    public HeroAttribute Per10LevelAttr
    {
      get
      {
        return _per10LevelAttr;
      }
      set
      {
        __isset.per10LevelAttr = true;
        this._per10LevelAttr = value;
      }
    }


    /// <summary>
    /// A public mutable struct field, so a caller can clear a flag in place to keep a field out of
    /// Write without touching its value. Copying __isset copies all flags at once.
    /// </summary>
    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool majorId;
      public bool minorId;
      public bool name;
      public bool level;
      public bool sex;
      public bool clazz;
      public bool baseAttr;
      public bool perLevelAttr;
      public bool per10LevelAttr;
    }

    /// <summary>
    /// Presets and flags the routing ids, so a freshly built message always writes fields 1 and 2
    /// even if nothing else is assigned. Every other field starts at 0 or null and unflagged.
    /// </summary>
    public HeroNotify() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.HERO_NTF;
      this.__isset.minorId = true;
    }

    /// <summary>
    /// Reads into the existing instance without resetting it. Fields absent from the input keep
    /// their earlier values and flags, so a reused object can mix data from two messages. On a
    /// fresh object the constructor's ids stay unless the input carries its own.
    /// </summary>
    public void Read (TProtocol iprot)
    {
      TField field;
      iprot.ReadStructBegin();
      while (true)
      {
        field = iprot.ReadFieldBegin();
        // The stop marker written by Write ends the loop; a stream cut short before it surfaces as
        // an exception from the protocol rather than a partial return.
        if (field.Type == TType.Stop) { 
          break;
        }
        // Dispatch is by id, then by type. An unknown id, or a known id with an unexpected type,
        // is skipped, so older and newer peers can exchange messages with extra fields.
        switch (field.ID)
        {
          case 1:
            if (field.Type == TType.I32) {
              // The cast does not check the number; for example, a 7 arriving here is kept as an
              // unnamed GameServerMajorId.
              MajorId = (GameServerMajorId)iprot.ReadI32();
            } else { 
              // Skip consumes exactly the bytes of the mismatched value so the next ReadFieldBegin
              // starts on a field header; breaking without it would misalign the rest of the
              // struct.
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
            if (field.Type == TType.String) {
              Name = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.I32) {
              Level = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == TType.I32) {
              Sex = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 6:
            if (field.Type == TType.I32) {
              Clazz = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 7:
            if (field.Type == TType.Struct) {
              // A new HeroAttribute replaces any earlier one, and its own Read consumes its fields
              // and its inner stop marker. The outer loop then resumes on the next outer field.
              BaseAttr = new HeroAttribute();
              BaseAttr.Read(iprot);
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 8:
            if (field.Type == TType.Struct) {
              PerLevelAttr = new HeroAttribute();
              PerLevelAttr.Read(iprot);
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 9:
            if (field.Type == TType.Struct) {
              Per10LevelAttr = new HeroAttribute();
              Per10LevelAttr.Read(iprot);
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          default: 
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        // Paired with every ReadFieldBegin, including skipped fields, so protocols that track
        // nesting stay balanced.
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    /// <summary>
    /// Writes in id order, reusing a single TField. Unflagged fields are left out entirely, so the
    /// reader keeps its own default for them.
    /// </summary>
    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("HeroNotify");
      oprot.WriteStructBegin(struc);
      // One TField serves all fields, so each block must set Name, Type and ID before
      // WriteFieldBegin, or it would inherit the previous field's settings.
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
      // A null Name is left out even when flagged, so the receiver sees no field 3 rather than an
      // empty string.
      if (Name != null && __isset.name) {
        field.Name = "name";
        field.Type = TType.String;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Name);
        oprot.WriteFieldEnd();
      }
      if (__isset.level) {
        field.Name = "level";
        field.Type = TType.I32;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Level);
        oprot.WriteFieldEnd();
      }
      if (__isset.sex) {
        field.Name = "sex";
        field.Type = TType.I32;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Sex);
        oprot.WriteFieldEnd();
      }
      if (__isset.clazz) {
        field.Name = "clazz";
        field.Type = TType.I32;
        field.ID = 6;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Clazz);
        oprot.WriteFieldEnd();
      }
      // The nested struct writes its own fields and stop marker between this field's begin and
      // end. Its contents follow its own flags, not this object's.
      if (BaseAttr != null && __isset.baseAttr) {
        field.Name = "baseAttr";
        field.Type = TType.Struct;
        field.ID = 7;
        oprot.WriteFieldBegin(field);
        BaseAttr.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (PerLevelAttr != null && __isset.perLevelAttr) {
        field.Name = "perLevelAttr";
        field.Type = TType.Struct;
        field.ID = 8;
        oprot.WriteFieldBegin(field);
        PerLevelAttr.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (Per10LevelAttr != null && __isset.per10LevelAttr) {
        field.Name = "per10LevelAttr";
        field.Type = TType.Struct;
        field.ID = 9;
        oprot.WriteFieldBegin(field);
        Per10LevelAttr.Write(oprot);
        oprot.WriteFieldEnd();
      }
      // The stop marker is what ends the reader's loop; without it the peer would read the
      // following bytes as more fields of this struct.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

  }
}

namespace Com.BradeRio.MoeOfLegends.GameServer.Protocol
{
  /// <summary>
  /// Seven double stats with ids 1 to 7, carried inside HeroNotify three times. No routing ids are
  /// preset, so a fresh instance writes only the stop marker.
  /// </summary>
  [Serializable]
  public class HeroAttribute : TBase
  {
    private double _hP;
    private double _physicalDamage;
    private double _physicalDefense;
    private double _magicalDamage;
    private double _magicalDefense;
    private double _critRating;
    private double _parryRating;

    public double HP
    {
      get
      {
        return _hP;
      }
      set
      {
        __isset.hP = true;
        this._hP = value;
      }
    }

    public double PhysicalDamage
    {
      get
      {
        return _physicalDamage;
      }
      set
      {
        __isset.physicalDamage = true;
        this._physicalDamage = value;
      }
    }

    public double PhysicalDefense
    {
      get
      {
        return _physicalDefense;
      }
      set
      {
        __isset.physicalDefense = true;
        this._physicalDefense = value;
      }
    }

    public double MagicalDamage
    {
      get
      {
        return _magicalDamage;
      }
      set
      {
        __isset.magicalDamage = true;
        this._magicalDamage = value;
      }
    }

    public double MagicalDefense
    {
      get
      {
        return _magicalDefense;
      }
      set
      {
        __isset.magicalDefense = true;
        this._magicalDefense = value;
      }
    }

    public double CritRating
    {
      get
      {
        return _critRating;
      }
      set
      {
        __isset.critRating = true;
        this._critRating = value;
      }
    }

    public double ParryRating
    {
      get
      {
        return _parryRating;
      }
      set
      {
        __isset.parryRating = true;
        this._parryRating = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool hP;
      public bool physicalDamage;
      public bool physicalDefense;
      public bool magicalDamage;
      public bool magicalDefense;
      public bool critRating;
      public bool parryRating;
    }

    /// <summary>
    /// Empty: all stats start at 0 and unflagged, and only the setters raise flags.
    /// </summary>
    public HeroAttribute() {
    }

    /// <summary>
    /// Same loop as the messages: every field must carry the Double type or it is skipped, leaving
    /// that stat at its earlier value, 0 on a fresh object.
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
            if (field.Type == TType.Double) {
              HP = iprot.ReadDouble();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.Double) {
              PhysicalDamage = iprot.ReadDouble();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.Double) {
              PhysicalDefense = iprot.ReadDouble();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.Double) {
              MagicalDamage = iprot.ReadDouble();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == TType.Double) {
              MagicalDefense = iprot.ReadDouble();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 6:
            if (field.Type == TType.Double) {
              CritRating = iprot.ReadDouble();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 7:
            if (field.Type == TType.Double) {
              ParryRating = iprot.ReadDouble();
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
      TStruct struc = new TStruct("HeroAttribute");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      // A stat is written only once its setter has run, so an explicitly set 0.0 is sent, while a
      // never-set stat is absent and the reader keeps its own value.
      if (__isset.hP) {
        field.Name = "hP";
        field.Type = TType.Double;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        // The Thrift stand-in has no WriteDouble. The binary protocol sends a double as
        // the 8 big-endian bytes of its IEEE 754 bits, which ReadDouble reads back.
        oprot.WriteI64(BitConverter.DoubleToInt64Bits(HP));
        oprot.WriteFieldEnd();
      }
      if (__isset.physicalDamage) {
        field.Name = "physicalDamage";
        field.Type = TType.Double;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(BitConverter.DoubleToInt64Bits(PhysicalDamage));
        oprot.WriteFieldEnd();
      }
      if (__isset.physicalDefense) {
        field.Name = "physicalDefense";
        field.Type = TType.Double;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(BitConverter.DoubleToInt64Bits(PhysicalDefense));
        oprot.WriteFieldEnd();
      }
      if (__isset.magicalDamage) {
        field.Name = "magicalDamage";
        field.Type = TType.Double;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(BitConverter.DoubleToInt64Bits(MagicalDamage));
        oprot.WriteFieldEnd();
      }
      if (__isset.magicalDefense) {
        field.Name = "magicalDefense";
        field.Type = TType.Double;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(BitConverter.DoubleToInt64Bits(MagicalDefense));
        oprot.WriteFieldEnd();
      }
      if (__isset.critRating) {
        field.Name = "critRating";
        field.Type = TType.Double;
        field.ID = 6;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(BitConverter.DoubleToInt64Bits(CritRating));
        oprot.WriteFieldEnd();
      }
      if (__isset.parryRating) {
        field.Name = "parryRating";
        field.Type = TType.Double;
        field.ID = 7;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(BitConverter.DoubleToInt64Bits(ParryRating));
        oprot.WriteFieldEnd();
      }
      // Ends only this nested struct; the enclosing message continues writing its next field
      // afterwards.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

  }
}

namespace Com.BradeRio.MoeOfLegends.GameServer.Protocol
{
  /// <summary>
  /// Name and level only, with the same ids and types as fields 1 to 4 of HeroNotify but routed by
  /// a different minor id, so a receiver tells the two apart by MinorId alone.
  /// </summary>
  [Serializable]
  public class HeroInfoNotify : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    private string _name;
    private int _level;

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

    public string Name
    {
      get
      {
        return _name;
      }
      set
      {
        __isset.name = true;
        this._name = value;
      }
    }

    public int Level
    {
      get
      {
        return _level;
      }
      set
      {
        __isset.level = true;
        this._level = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool majorId;
      public bool minorId;
      public bool name;
      public bool level;
    }

    /// <summary>
    /// Presets MOL and HERO_INFO_NTF as flagged, so they are written even when only Name or Level
    /// is assigned.
    /// </summary>
    public HeroInfoNotify() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.HERO_INFO_NTF;
      this.__isset.minorId = true;
    }

    /// <summary>
    /// Fields 3 and 4 need String and I32 types; anything else, including HeroNotify's fields 5 to
    /// 9, is skipped by the default branch.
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
            if (field.Type == TType.String) {
              Name = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.I32) {
              Level = iprot.ReadI32();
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
    /// Writes at most ids 1 to 4, then the stop marker; a null Name leaves out field 3 even if
    /// flagged.
    /// </summary>
    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("HeroInfoNotify");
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
      if (Name != null && __isset.name) {
        field.Name = "name";
        field.Type = TType.String;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Name);
        oprot.WriteFieldEnd();
      }
      if (__isset.level) {
        field.Name = "level";
        field.Type = TType.I32;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Level);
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
  /// Carries a list of HeroBuffInfo changes at id 3, each entry describing one buff with its own
  /// operation.
  /// </summary>
  [Serializable]
  public class HeroBuffNotify : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    /// <summary>
    /// The setter flags the list reference itself, so later Add calls on the same list need no
    /// further flagging.
    /// </summary>
    private List<HeroBuffInfo> _buffs;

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

    public List<HeroBuffInfo> Buffs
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


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool majorId;
      public bool minorId;
      public bool buffs;
    }

    /// <summary>
    /// Presets MOL and HERO_BUFF_NTF as flagged; Buffs stays null and unflagged until assigned or
    /// read.
    /// </summary>
    public HeroBuffNotify() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.HERO_BUFF_NTF;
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
            // The whole list is skipped if field 3 is not typed List, leaving Buffs as it was.
            if (field.Type == TType.List) {
              {
                // A new list replaces any earlier one, so entries never accumulate across reads. A
                // header count of 0 yields an empty list that is flagged, not null.
                Buffs = new List<HeroBuffInfo>();
                TList _list0 = iprot.ReadListBegin();
                // The loop runs exactly the header's count, and each entry is read as a
                // HeroBuffInfo without checking the element type in the header. For a count of 3,
                // three structs are read in order, each ending at its own stop marker.
                for( int _i1 = 0; _i1 < _list0.Count; ++_i1)
                {
                  HeroBuffInfo _elem2 = new HeroBuffInfo();
                  _elem2.Read(iprot);
                  Buffs.Add(_elem2);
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
      TStruct struc = new TStruct("HeroBuffNotify");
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
      // A null list is left out even when flagged; an empty list is still written as a header with
      // count 0 and no elements.
      if (Buffs != null && __isset.buffs) {
        field.Name = "buffs";
        field.Type = TType.List;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        {
          // The count is taken before the loop, so the list must not change during Write; it must
          // match the number of elements written, or the reader loses alignment. Each element must
          // be non-null, because Write is called on it.
          oprot.WriteListBegin(new TList(TType.Struct, Buffs.Count));
          foreach (HeroBuffInfo _iter3 in Buffs)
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
  /// One buff entry inside HeroBuffNotify: id 1 is a PID struct, 2 the operation, 3 and 4 buffCode
  /// and count as I32, and 5 remainingTime as I64. It has no routing ids, and a fresh instance
  /// writes only the stop marker.
  /// </summary>
  [Serializable]
  public class HeroBuffInfo : TBase
  {
    private PID _id;
    private HeroBuffOperation _op;
    private int _buffCode;
    private int _count;
    /// <summary>
    /// Held as a 64-bit value and sent as I64, so field 5 must arrive typed I64 or Read skips it.
    /// </summary>
    private long _remainingTime;

    public PID Id
    {
      get
      {
        return _id;
      }
      set
      {
        __isset.id = true;
        this._id = value;
      }
    }

    public HeroBuffOperation Op
    {
      get
      {
        return _op;
      }
      set
      {
        __isset.op = true;
        this._op = value;
      }
    }

    public int BuffCode
    {
      get
      {
        return _buffCode;
      }
      set
      {
        __isset.buffCode = true;
        this._buffCode = value;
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
      public bool id;
      public bool op;
      public bool buffCode;
      public bool count;
      public bool remainingTime;
    }

    /// <summary>
    /// Empty: all fields start at 0 or null and unflagged.
    /// </summary>
    public HeroBuffInfo() {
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
            if (field.Type == TType.Struct) {
              // A new PID replaces any earlier one and reads its own nested fields up to its stop
              // marker before this loop continues.
              Id = new PID();
              Id.Read(iprot);
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.I32) {
              // Cast without checking, so an operation number unknown to HeroBuffOperation is kept
              // as an unnamed value.
              Op = (HeroBuffOperation)iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.I32) {
              BuffCode = iprot.ReadI32();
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
          case 5:
            // An I32-typed field 5 is skipped rather than widened, so a value sent with the wrong
            // type leaves RemainingTime unchanged.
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
      TStruct struc = new TStruct("HeroBuffInfo");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      // A null Id is left out even when flagged, and the PID writes its own fields and stop marker
      // inside field 1.
      if (Id != null && __isset.id) {
        field.Name = "id";
        field.Type = TType.Struct;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        Id.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (__isset.op) {
        field.Name = "op";
        field.Type = TType.I32;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32((int)Op);
        oprot.WriteFieldEnd();
      }
      if (__isset.buffCode) {
        field.Name = "buffCode";
        field.Type = TType.I32;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(BuffCode);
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
      if (__isset.remainingTime) {
        field.Name = "remainingTime";
        field.Type = TType.I64;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        // Written as a 64-bit integer, matching the I64 type Read requires for field 5.
        oprot.WriteI64(RemainingTime);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

  }
}
