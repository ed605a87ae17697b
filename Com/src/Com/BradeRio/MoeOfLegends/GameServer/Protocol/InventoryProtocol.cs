/*
 * Defines the inventory message set exchanged with the game server. It has notifications that push
 * item lists and capacity lists, request and response pairs for moving items, strengthening them,
 * setting and removing gems, punching slots, synthesis and gift bags, and the item and capacity
 * structs those messages carry. Every message class begins with major and minor ids that its
 * constructor fills in and flags, and responses also begin with error code INTERNAL_FAIL. Each
 * class keeps a field per member with a setter that raises the matching __isset flag, a Read that
 * routes wire fields by id until the stop marker, and a Write that emits flagged fields in id
 * order. Nested structs and list elements are read by creating a new instance and calling its own
 * Read, so the two notifications depend on InventoryInfo and InventoryCapacityInfo keeping their
 * field ids stable.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

// Inventory messages and structs, laid out as the Thrift 0.9 C# generator writes them.
// No .thrift source is in the repository, so field ids follow the convention of the classes
// already present: 1 majorId, 2 minorId, 3 errorCode (responses only), then the payload fields
// in order; plain structs number their fields from 1.
namespace Com.BradeRio.MoeOfLegends.GameServer.Protocol
{
  /// <summary>
  /// Pushes a batch of item records together with a cause. The ids are 1 majorId, 2 minorId, 3
  /// causeType and 4 inventories, a list of InventoryInfo structs.
  /// </summary>
  [Serializable]
  public class InventoryNotify : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    /// <summary>
    /// Cast from the wire int without any check against the InventoryCauseType members, so an
    /// unknown cause is kept as its number.
    /// </summary>
    private InventoryCauseType _causeType;
    private List<InventoryInfo> _inventories;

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

    public InventoryCauseType CauseType
    {
      get
      {
        return _causeType;
      }
      set
      {
        __isset.causeType = true;
        this._causeType = value;
      }
    }

    /// <summary>
    /// Assigning null still raises the flag, but Write leaves the field out because it also tests
    /// for null. An empty list, by contrast, is written as a list of length zero, so a receiver can
    /// tell the two apart.
    /// </summary>
    public List<InventoryInfo> Inventories
    {
      get
      {
        return _inventories;
      }
      set
      {
        __isset.inventories = true;
        this._inventories = value;
      }
    }


    /// <summary>
    /// Flags separate an absent member from a zero or null one; readers of this message should
    /// check __isset.causeType before trusting CauseType.
    /// </summary>
    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool majorId;
      public bool minorId;
      public bool causeType;
      public bool inventories;
    }

    /// <summary>
    /// Only the header is flagged. A notification that never gets CauseType or Inventories sends
    /// just ids 1 and 2.
    /// </summary>
    public InventoryNotify() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.INVENTORY_NTF;
      this.__isset.minorId = true;
    }

    /// <summary>
    /// Fields may arrive in any order because each is routed by its id, and a repeated id
    /// overwrites the value read before it.
    /// </summary>
    public void Read (TProtocol iprot)
    {
      TField field;
      iprot.ReadStructBegin();
      while (true)
      {
        // A Stop-typed field is the only exit from the loop, so a stream that ends without a stop
        // marker leaves the error to the protocol's read calls.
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
              CauseType = (InventoryCauseType)iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            // Only the outer List tag is checked here. The elements are then read as InventoryInfo
            // structs without comparing them with the element type in the list header.
            if (field.Type == TType.List) {
              {
                // A new list is built on every read, so a reader instance reused across
                // notifications never mixes items from two messages.
                Inventories = new List<InventoryInfo>();
                TList _list0 = iprot.ReadListBegin();
                // The loop count comes from the list header. For a header count of 3 it reads
                // exactly three InventoryInfo structs, and each struct consumes its own fields up
                // to its own stop marker before the next one starts.
                for( int _i1 = 0; _i1 < _list0.Count; ++_i1)
                {
                  InventoryInfo _elem2 = new InventoryInfo();
                  _elem2.Read(iprot);
                  Inventories.Add(_elem2);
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
        // ReadFieldEnd is paired with every ReadFieldBegin, including fields that were skipped, so
        // protocols that frame each field stay aligned.
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("InventoryNotify");
      oprot.WriteStructBegin(struc);
      // A single TField is reused; every block below overwrites Name, Type and ID before calling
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
      if (__isset.causeType) {
        field.Name = "causeType";
        field.Type = TType.I32;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32((int)CauseType);
        oprot.WriteFieldEnd();
      }
      // Both checks are needed: the flag shows that the member was assigned, and the null test
      // keeps Write from walking a list that was assigned null.
      if (Inventories != null && __isset.inventories) {
        field.Name = "inventories";
        field.Type = TType.List;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        {
          // The list header records the Struct element type and the current count, then each
          // element writes itself in list order.
          oprot.WriteListBegin(new TList(TType.Struct, Inventories.Count));
          foreach (InventoryInfo _iter3 in Inventories)
          {
            _iter3.Write(oprot);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      // The stop marker closes the notification after the last flagged field.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

  }
}

namespace Com.BradeRio.MoeOfLegends.GameServer.Protocol
{
  /// <summary>
  /// Describes one inventory item as a plain struct with no header and no constructor defaults. Its
  /// ids are 1 id (PID), 2 invCode, 3 count (I64), 4 op, 5 slotType as a plain int, 6 star, 7 exp
  /// (I64), 8 equippedId (PID), 9 gemInvCodes, 10 randStar and 11 skillLvList, the last three being
  /// lists of I32. On a new instance every flag is false, so Write emits only the stop marker.
  /// </summary>
  [Serializable]
  public class InventoryInfo : TBase
  {
    private PID _id;
    private int _invCode;
    /// <summary>
    /// Count and Exp use 64-bit I64 on the wire. A sender that writes either one as I32 has it
    /// skipped by Read, which leaves 0 with the flag unset.
    /// </summary>
    private long _count;
    private InventoryOperation _op;
    /// <summary>
    /// Kept as an int rather than an enum, so Read stores whatever number arrives without a cast.
    /// </summary>
    private int _slotType;
    private int _star;
    private long _exp;
    /// <summary>
    /// A second PID, field 8. Like Id, it is written only when it is both flagged and non-null.
    /// </summary>
    private PID _equippedId;
    /// <summary>
    /// The three int lists are separate fields 9, 10 and 11; each is replaced wholesale on read and
    /// never merged.
    /// </summary>
    private List<int> _gemInvCodes;
    private List<int> _randStar;
    private List<int> _skillLvList;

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

    public int InvCode
    {
      get
      {
        return _invCode;
      }
      set
      {
        __isset.invCode = true;
        this._invCode = value;
      }
    }

    public long Count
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

    public InventoryOperation Op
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

    public int SlotType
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

    public int Star
    {
      get
      {
        return _star;
      }
      set
      {
        __isset.star = true;
        this._star = value;
      }
    }

    public long Exp
    {
      get
      {
        return _exp;
      }
      set
      {
        __isset.exp = true;
        this._exp = value;
      }
    }

    public PID EquippedId
    {
      get
      {
        return _equippedId;
      }
      set
      {
        __isset.equippedId = true;
        this._equippedId = value;
      }
    }

    public List<int> GemInvCodes
    {
      get
      {
        return _gemInvCodes;
      }
      set
      {
        __isset.gemInvCodes = true;
        this._gemInvCodes = value;
      }
    }

    public List<int> RandStar
    {
      get
      {
        return _randStar;
      }
      set
      {
        __isset.randStar = true;
        this._randStar = value;
      }
    }

    public List<int> SkillLvList
    {
      get
      {
        return _skillLvList;
      }
      set
      {
        __isset.skillLvList = true;
        this._skillLvList = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool id;
      public bool invCode;
      public bool count;
      public bool op;
      public bool slotType;
      public bool star;
      public bool exp;
      public bool equippedId;
      public bool gemInvCodes;
      public bool randStar;
      public bool skillLvList;
    }

    /// <summary>
    /// Nothing is flagged here, unlike in the message classes, so every member must be assigned
    /// before Write will send it.
    /// </summary>
    public InventoryInfo() {
    }

    /// <summary>
    /// Each PID member gets a new instance before PID.Read fills it, so a PID object held elsewhere
    /// from an earlier read is not changed by a later read.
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
            // Field 1 is accepted only as a nested struct; any other tag is skipped and Id keeps
            // its previous value.
            if (field.Type == TType.Struct) {
              Id = new PID();
              Id.Read(iprot);
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.I32) {
              InvCode = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            // Only I64 is accepted for count; an I32 count is skipped, not widened.
            if (field.Type == TType.I64) {
              Count = iprot.ReadI64();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.I32) {
              Op = (InventoryOperation)iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == TType.I32) {
              SlotType = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 6:
            if (field.Type == TType.I32) {
              Star = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 7:
            if (field.Type == TType.I64) {
              Exp = iprot.ReadI64();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 8:
            if (field.Type == TType.Struct) {
              EquippedId = new PID();
              EquippedId.Read(iprot);
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 9:
            // Field 9 arrives as a list of I32. The list is rebuilt, so a header count of 2 with
            // values 101 and 102 leaves GemInvCodes as exactly [101, 102], whatever it held
            // before.
            if (field.Type == TType.List) {
              {
                GemInvCodes = new List<int>();
                TList _list4 = iprot.ReadListBegin();
                for( int _i5 = 0; _i5 < _list4.Count; ++_i5)
                {
                  // Each element is read into a local and then appended, which keeps the wire
                  // order.
                  int _elem6 = 0;
                  _elem6 = iprot.ReadI32();
                  GemInvCodes.Add(_elem6);
                }
                iprot.ReadListEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 10:
            if (field.Type == TType.List) {
              {
                // RandStar and, below it, SkillLvList follow the same rebuild-and-append pattern
                // as GemInvCodes, each with its own list header and count.
                RandStar = new List<int>();
                TList _list7 = iprot.ReadListBegin();
                for( int _i8 = 0; _i8 < _list7.Count; ++_i8)
                {
                  int _elem9 = 0;
                  _elem9 = iprot.ReadI32();
                  RandStar.Add(_elem9);
                }
                iprot.ReadListEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 11:
            if (field.Type == TType.List) {
              {
                SkillLvList = new List<int>();
                TList _list10 = iprot.ReadListBegin();
                for( int _i11 = 0; _i11 < _list10.Count; ++_i11)
                {
                  int _elem12 = 0;
                  _elem12 = iprot.ReadI32();
                  SkillLvList.Add(_elem12);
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

    /// <summary>
    /// Fields go out in id order 1 to 11. The reference members (the two PIDs and the three lists)
    /// also need a non-null value, while the value members need only their flags.
    /// </summary>
    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("InventoryInfo");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      // Id is written as a nested struct: PID.Write emits its own fields and stop marker inside
      // field 1.
      if (Id != null && __isset.id) {
        field.Name = "id";
        field.Type = TType.Struct;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        Id.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (__isset.invCode) {
        field.Name = "invCode";
        field.Type = TType.I32;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(InvCode);
        oprot.WriteFieldEnd();
      }
      // Written with WriteI64, which matches the I64 tag that Read expects for field 3.
      if (__isset.count) {
        field.Name = "count";
        field.Type = TType.I64;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(Count);
        oprot.WriteFieldEnd();
      }
      if (__isset.op) {
        field.Name = "op";
        field.Type = TType.I32;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32((int)Op);
        oprot.WriteFieldEnd();
      }
      if (__isset.slotType) {
        field.Name = "slotType";
        field.Type = TType.I32;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(SlotType);
        oprot.WriteFieldEnd();
      }
      if (__isset.star) {
        field.Name = "star";
        field.Type = TType.I32;
        field.ID = 6;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Star);
        oprot.WriteFieldEnd();
      }
      if (__isset.exp) {
        field.Name = "exp";
        field.Type = TType.I64;
        field.ID = 7;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(Exp);
        oprot.WriteFieldEnd();
      }
      if (EquippedId != null && __isset.equippedId) {
        field.Name = "equippedId";
        field.Type = TType.Struct;
        field.ID = 8;
        oprot.WriteFieldBegin(field);
        EquippedId.Write(oprot);
        oprot.WriteFieldEnd();
      }
      // A flagged but null list is left out. An empty list is written with count 0.
      if (GemInvCodes != null && __isset.gemInvCodes) {
        field.Name = "gemInvCodes";
        field.Type = TType.List;
        field.ID = 9;
        oprot.WriteFieldBegin(field);
        {
          // The header gives element type I32 and the current count, and one WriteI32 follows for
          // each element.
          oprot.WriteListBegin(new TList(TType.I32, GemInvCodes.Count));
          foreach (int _iter13 in GemInvCodes)
          {
            oprot.WriteI32(_iter13);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (RandStar != null && __isset.randStar) {
        field.Name = "randStar";
        field.Type = TType.List;
        field.ID = 10;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteListBegin(new TList(TType.I32, RandStar.Count));
          foreach (int _iter14 in RandStar)
          {
            oprot.WriteI32(_iter14);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      if (SkillLvList != null && __isset.skillLvList) {
        field.Name = "skillLvList";
        field.Type = TType.List;
        field.ID = 11;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteListBegin(new TList(TType.I32, SkillLvList.Count));
          foreach (int _iter15 in SkillLvList)
          {
            oprot.WriteI32(_iter15);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Builds a one-line description from the flagged members only, so an instance with nothing
    /// assigned prints InventoryInfo().
    /// </summary>
    public override string ToString() {
      StringBuilder __sb = new StringBuilder("InventoryInfo(");
      // __first suppresses the comma before the first member printed. With only InvCode 7 and
      // Count 2 set, the text is InventoryInfo(InvCode: 7, Count: 2).
      bool __first = true;
      if (Id != null && __isset.id) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Id: ");
        __sb.Append(Id== null ? "<null>" : Id.ToString());
      }
      if (__isset.invCode) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("InvCode: ");
        __sb.Append(InvCode);
      }
      if (__isset.count) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Count: ");
        __sb.Append(Count);
      }
      if (__isset.op) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Op: ");
        // Op is appended as an enum, which prints the member name when the value matches a member
        // and the number otherwise.
        __sb.Append(Op);
      }
      if (__isset.slotType) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("SlotType: ");
        __sb.Append(SlotType);
      }
      if (__isset.star) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Star: ");
        __sb.Append(Star);
      }
      if (__isset.exp) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Exp: ");
        __sb.Append(Exp);
      }
      if (EquippedId != null && __isset.equippedId) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("EquippedId: ");
        __sb.Append(EquippedId== null ? "<null>" : EquippedId.ToString());
      }
      if (GemInvCodes != null && __isset.gemInvCodes) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("GemInvCodes: ");
        // The lists go through StringBuilder.Append(object), which uses List<int>.ToString, so the
        // text does not list the element values.
        __sb.Append(GemInvCodes);
      }
      if (RandStar != null && __isset.randStar) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("RandStar: ");
        __sb.Append(RandStar);
      }
      if (SkillLvList != null && __isset.skillLvList) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("SkillLvList: ");
        __sb.Append(SkillLvList);
      }
      // The closing parenthesis is added even when no member was printed.
      __sb.Append(")");
      return __sb.ToString();
    }

  }
}

namespace Com.BradeRio.MoeOfLegends.GameServer.Protocol
{
  /// <summary>
  /// Pushes the current capacity of one or more slot kinds. Its ids are 1 majorId, 2 minorId and 3
  /// capacities, a list of InventoryCapacityInfo. It carries no cause field, so the list sits at id
  /// 3 rather than 4.
  /// </summary>
  [Serializable]
  public class InventoryCapacityNotify : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    private List<InventoryCapacityInfo> _capacities;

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

    public List<InventoryCapacityInfo> Capacities
    {
      get
      {
        return _capacities;
      }
      set
      {
        __isset.capacities = true;
        this._capacities = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool majorId;
      public bool minorId;
      public bool capacities;
    }

    /// <summary>
    /// Only the header is flagged; a notification with no Capacities assigned sends ids 1 and 2 and
    /// the stop marker.
    /// </summary>
    public InventoryCapacityNotify() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.INVENTORY_CAPACITY_NTF;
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
            if (field.Type == TType.List) {
              {
                // A new list per read, so capacities from an earlier notification do not remain in
                // a reused instance.
                Capacities = new List<InventoryCapacityInfo>();
                TList _list16 = iprot.ReadListBegin();
                // For a header count of 2, two InventoryCapacityInfo structs are read back to
                // back, in wire order.
                for( int _i17 = 0; _i17 < _list16.Count; ++_i17)
                {
                  InventoryCapacityInfo _elem18 = new InventoryCapacityInfo();
                  _elem18.Read(iprot);
                  Capacities.Add(_elem18);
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
      TStruct struc = new TStruct("InventoryCapacityNotify");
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
      // A null list is skipped even when flagged; an empty list is sent with count 0.
      if (Capacities != null && __isset.capacities) {
        field.Name = "capacities";
        field.Type = TType.List;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteListBegin(new TList(TType.Struct, Capacities.Count));
          foreach (InventoryCapacityInfo _iter19 in Capacities)
          {
            _iter19.Write(oprot);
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
  /// Pairs a slot kind with its capacity, as ids 1 and 2, both I32. SlotType is a plain int here,
  /// whereas the purchase request uses the InventoryBuySlotType enum, so moving a value between the
  /// two needs an explicit cast.
  /// </summary>
  [Serializable]
  public class InventoryCapacityInfo : TBase
  {
    private int _slotType;
    private int _capacity;

    /// <summary>
    /// Stored without any range check, so any int from the wire is kept.
    /// </summary>
    public int SlotType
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

    public int Capacity
    {
      get
      {
        return _capacity;
      }
      set
      {
        __isset.capacity = true;
        this._capacity = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool slotType;
      public bool capacity;
    }

    /// <summary>
    /// No defaults are flagged, so a new instance writes neither field until each is assigned. A
    /// capacity of 0 and a missing capacity read back the same unless __isset.capacity is checked.
    /// </summary>
    public InventoryCapacityInfo() {
    }

    /// <summary>
    /// Wrong wire types are skipped. For example, a capacity sent as I64 leaves Capacity at 0 with
    /// its flag false.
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
              SlotType = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.I32) {
              Capacity = iprot.ReadI32();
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
      TStruct struc = new TStruct("InventoryCapacityInfo");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      if (__isset.slotType) {
        field.Name = "slotType";
        field.Type = TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(SlotType);
        oprot.WriteFieldEnd();
      }
      // A capacity of 0 is still sent once it has been assigned, because only the flag is tested.
      if (__isset.capacity) {
        field.Name = "capacity";
        field.Type = TType.I32;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Capacity);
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
  /// Asks to move an item. Its ids are 1 majorId, 2 minorId, 3 invId (PID of the item), 4 isHero as
  /// Bool, 5 targetUnitId (PID) and 6 targetSlot. It is the only message here with a Bool field.
  /// </summary>
  [Serializable]
  public class InventoryMoveRequest : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    private PID _invId;
    /// <summary>
    /// Bool on the wire. A value sent with any other type is skipped and IsHero stays false with
    /// its flag unset, which looks the same as an explicit false unless __isset.isHero is checked.
    /// </summary>
    private bool _isHero;
    private PID _targetUnitId;
    private int _targetSlot;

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

    public bool IsHero
    {
      get
      {
        return _isHero;
      }
      set
      {
        __isset.isHero = true;
        this._isHero = value;
      }
    }

    public PID TargetUnitId
    {
      get
      {
        return _targetUnitId;
      }
      set
      {
        __isset.targetUnitId = true;
        this._targetUnitId = value;
      }
    }

    public int TargetSlot
    {
      get
      {
        return _targetSlot;
      }
      set
      {
        __isset.targetSlot = true;
        this._targetSlot = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool majorId;
      public bool minorId;
      public bool invId;
      public bool isHero;
      public bool targetUnitId;
      public bool targetSlot;
    }

    /// <summary>
    /// Only the header is flagged, so each of the four payload members must be assigned to reach
    /// the server.
    /// </summary>
    public InventoryMoveRequest() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.INVENTORY_MOVE_REQ;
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
            // invId and, further on, targetUnitId each get a new PID, so the two never share one
            // instance after a read.
            if (field.Type == TType.Struct) {
              InvId = new PID();
              InvId.Read(iprot);
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            // Read only when the field is tagged Bool, matching the Bool tag used by Write.
            if (field.Type == TType.Bool) {
              IsHero = iprot.ReadBool();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == TType.Struct) {
              TargetUnitId = new PID();
              TargetUnitId.Read(iprot);
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 6:
            if (field.Type == TType.I32) {
              TargetSlot = iprot.ReadI32();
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
      TStruct struc = new TStruct("InventoryMoveRequest");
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
      // invId and targetUnitId are left out when null, even if flagged. isHero and targetSlot need
      // only their flags, so IsHero = false and TargetSlot = 0 are still sent once assigned.
      if (InvId != null && __isset.invId) {
        field.Name = "invId";
        field.Type = TType.Struct;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        InvId.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (__isset.isHero) {
        field.Name = "isHero";
        field.Type = TType.Bool;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(IsHero);
        oprot.WriteFieldEnd();
      }
      if (TargetUnitId != null && __isset.targetUnitId) {
        field.Name = "targetUnitId";
        field.Type = TType.Struct;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        TargetUnitId.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (__isset.targetSlot) {
        field.Name = "targetSlot";
        field.Type = TType.I32;
        field.ID = 6;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(TargetSlot);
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
  /// Reply to a move request, with ids 1 to 3.
  /// </summary>
  [Serializable]
  public class InventoryMoveResponse : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    private InventoryMoveErrorCode _errorCode;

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

    public InventoryMoveErrorCode ErrorCode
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

    /// <summary>
    /// ErrorCode starts as INTERNAL_FAIL and is already flagged, so a reply built without assigning
    /// it reports that value.
    /// </summary>
    public InventoryMoveResponse() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.INVENTORY_MOVE_RES;
      this.__isset.minorId = true;
      this._errorCode = InventoryMoveErrorCode.INTERNAL_FAIL;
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
              // Any int is cast without a range check, so a code with no InventoryMoveErrorCode
              // member is kept as its raw number.
              ErrorCode = (InventoryMoveErrorCode)iprot.ReadI32();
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
      TStruct struc = new TStruct("InventoryMoveResponse");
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
      // Always reached with the flag set unless it is cleared by hand, so every move reply carries
      // field 3.
      if (__isset.errorCode) {
        field.Name = "errorCode";
        field.Type = TType.I32;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32((int)ErrorCode);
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
  /// Reply to selling an item, laid out like the other responses: ids 1 to 3, with INTERNAL_FAIL as
  /// the starting error code.
  /// </summary>
  [Serializable]
  public class InventorySellResponse : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    private InventorySellErrorCode _errorCode;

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

    public InventorySellErrorCode ErrorCode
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

    public InventorySellResponse() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.INVENTORY_SELL_RES;
      this.__isset.minorId = true;
      // The error code is flagged from construction, so a received sell reply that lacks field 3
      // still reports INTERNAL_FAIL.
      this._errorCode = InventorySellErrorCode.INTERNAL_FAIL;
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
              ErrorCode = (InventorySellErrorCode)iprot.ReadI32();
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
      TStruct struc = new TStruct("InventorySellResponse");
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
      // Written whenever flagged; only the flag is tested, since the error code is a value type
      // that cannot be null.
      if (__isset.errorCode) {
        field.Name = "errorCode";
        field.Type = TType.I32;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32((int)ErrorCode);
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
  /// Asks to strengthen an item, with 3 invId (PID) and 4 times after the header.
  /// </summary>
  [Serializable]
  public class InventoryStrengthenRequest : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    private PID _invId;
    private int _times;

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

    /// <summary>
    /// An I32 with no range check in this class, so 0 or a negative count is carried as it is.
    /// </summary>
    public int Times
    {
      get
      {
        return _times;
      }
      set
      {
        __isset.times = true;
        this._times = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool majorId;
      public bool minorId;
      public bool invId;
      public bool times;
    }

    /// <summary>
    /// Only the header is flagged; InvId and Times must both be assigned to be sent.
    /// </summary>
    public InventoryStrengthenRequest() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.INVENTORY_STRENGTHEN_REQ;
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
            if (field.Type == TType.Struct) {
              InvId = new PID();
              InvId.Read(iprot);
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.I32) {
              Times = iprot.ReadI32();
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
      TStruct struc = new TStruct("InventoryStrengthenRequest");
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
      // A null InvId is left out even when flagged, and the message then carries only the header
      // and times.
      if (InvId != null && __isset.invId) {
        field.Name = "invId";
        field.Type = TType.Struct;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        InvId.Write(oprot);
        oprot.WriteFieldEnd();
      }
      // times is written whenever flagged, including a value of 0.
      if (__isset.times) {
        field.Name = "times";
        field.Type = TType.I32;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Times);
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
  /// Reply to strengthening: the header, 3 errorCode, then 4 times, 5 isSuccess and 6 costPrice.
  /// Only errorCode has a default; times, isSuccess and costPrice stay off the wire until they are
  /// assigned.
  /// </summary>
  [Serializable]
  public class InventoryStrengthenResponse : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    private InventoryStrengthenErrorCode _errorCode;
    private int _times;
    /// <summary>
    /// An int on the wire, not a Bool, so Read accepts it only when it is tagged I32.
    /// </summary>
    private int _isSuccess;
    /// <summary>
    /// Sent as I64; a sender writing it as I32 would have it skipped, leaving 0 with the flag
    /// unset.
    /// </summary>
    private long _costPrice;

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

    public InventoryStrengthenErrorCode ErrorCode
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

    public int Times
    {
      get
      {
        return _times;
      }
      set
      {
        __isset.times = true;
        this._times = value;
      }
    }

    public int IsSuccess
    {
      get
      {
        return _isSuccess;
      }
      set
      {
        __isset.isSuccess = true;
        this._isSuccess = value;
      }
    }

    public long CostPrice
    {
      get
      {
        return _costPrice;
      }
      set
      {
        __isset.costPrice = true;
        this._costPrice = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool majorId;
      public bool minorId;
      public bool errorCode;
      public bool times;
      public bool isSuccess;
      public bool costPrice;
    }

    /// <summary>
    /// The three payload flags stay false here, so a failure reply can be sent with the error code
    /// alone.
    /// </summary>
    public InventoryStrengthenResponse() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.INVENTORY_STRENGTHEN_RES;
      this.__isset.minorId = true;
      this._errorCode = InventoryStrengthenErrorCode.INTERNAL_FAIL;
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
              ErrorCode = (InventoryStrengthenErrorCode)iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.I32) {
              Times = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == TType.I32) {
              IsSuccess = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 6:
            // Field 6 is accepted only as I64, matching WriteI64 below.
            if (field.Type == TType.I64) {
              CostPrice = iprot.ReadI64();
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
      TStruct struc = new TStruct("InventoryStrengthenResponse");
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
      // times, isSuccess and costPrice are each written only when flagged, so a receiver must
      // check their flags before reading them.
      if (__isset.times) {
        field.Name = "times";
        field.Type = TType.I32;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Times);
        oprot.WriteFieldEnd();
      }
      if (__isset.isSuccess) {
        field.Name = "isSuccess";
        field.Type = TType.I32;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(IsSuccess);
        oprot.WriteFieldEnd();
      }
      if (__isset.costPrice) {
        field.Name = "costPrice";
        field.Type = TType.I64;
        field.ID = 6;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(CostPrice);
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
  /// Asks to set a gem into an item: 3 invId and 4 gemId, both PIDs, then 5 slotIndex.
  /// </summary>
  [Serializable]
  public class InventorySettingGemRequest : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    private PID _invId;
    private PID _gemId;
    private int _slotIndex;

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

    public PID GemId
    {
      get
      {
        return _gemId;
      }
      set
      {
        __isset.gemId = true;
        this._gemId = value;
      }
    }

    /// <summary>
    /// Carried as a plain I32 with no range check here.
    /// </summary>
    public int SlotIndex
    {
      get
      {
        return _slotIndex;
      }
      set
      {
        __isset.slotIndex = true;
        this._slotIndex = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool majorId;
      public bool minorId;
      public bool invId;
      public bool gemId;
      public bool slotIndex;
    }

    public InventorySettingGemRequest() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.INVENTORY_SETTING_GEM_REQ;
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
            if (field.Type == TType.Struct) {
              InvId = new PID();
              InvId.Read(iprot);
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            // gemId gets its own new PID, separate from the one made for invId.
            if (field.Type == TType.Struct) {
              GemId = new PID();
              GemId.Read(iprot);
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == TType.I32) {
              SlotIndex = iprot.ReadI32();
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
      TStruct struc = new TStruct("InventorySettingGemRequest");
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
      if (InvId != null && __isset.invId) {
        field.Name = "invId";
        field.Type = TType.Struct;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        InvId.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (GemId != null && __isset.gemId) {
        field.Name = "gemId";
        field.Type = TType.Struct;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        GemId.Write(oprot);
        oprot.WriteFieldEnd();
      }
      // slotIndex is sent whenever flagged, including an index of 0.
      if (__isset.slotIndex) {
        field.Name = "slotIndex";
        field.Type = TType.I32;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(SlotIndex);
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
  /// Reply to setting a gem, with ids 1 to 3.
  /// </summary>
  [Serializable]
  public class InventorySettingGemResponse : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    private InventorySettingGemErrorCode _errorCode;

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

    public InventorySettingGemErrorCode ErrorCode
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

    public InventorySettingGemResponse() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.INVENTORY_SETTING_GEM_RES;
      this.__isset.minorId = true;
      // INTERNAL_FAIL is both the starting value and what a received reply without field 3
      // reports.
      this._errorCode = InventorySettingGemErrorCode.INTERNAL_FAIL;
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
              // Cast without a range check; an unknown code is kept as its number.
              ErrorCode = (InventorySettingGemErrorCode)iprot.ReadI32();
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
      TStruct struc = new TStruct("InventorySettingGemResponse");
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
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

  }
}

namespace Com.BradeRio.MoeOfLegends.GameServer.Protocol
{
  /// <summary>
  /// Asks to remove a gem from an item. It carries 3 invId and 4 slotIndex, and no gem PID.
  /// </summary>
  [Serializable]
  public class InventoryUnsettingGemRequest : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    private PID _invId;
    private int _slotIndex;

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

    /// <summary>
    /// An I32 stored as received; an unassigned SlotIndex is not sent, while SlotIndex = 0 is.
    /// </summary>
    public int SlotIndex
    {
      get
      {
        return _slotIndex;
      }
      set
      {
        __isset.slotIndex = true;
        this._slotIndex = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool majorId;
      public bool minorId;
      public bool invId;
      public bool slotIndex;
    }

    public InventoryUnsettingGemRequest() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      // Only the header is flagged; the item and slot must be assigned.
      this._minorId = GameServerMinorId.INVENTORY_UNSETTING_GEM_REQ;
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
            if (field.Type == TType.Struct) {
              InvId = new PID();
              InvId.Read(iprot);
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
          default: 
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("InventoryUnsettingGemRequest");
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
      if (InvId != null && __isset.invId) {
        field.Name = "invId";
        field.Type = TType.Struct;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        InvId.Write(oprot);
        oprot.WriteFieldEnd();
      }
      // slotIndex is written only when flagged, so an unassigned index never reaches the wire as
      // 0.
      if (__isset.slotIndex) {
        field.Name = "slotIndex";
        field.Type = TType.I32;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(SlotIndex);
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
  /// Reply to removing a gem, with ids 1 to 3.
  /// </summary>
  [Serializable]
  public class InventoryUnsettingGemResponse : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    private InventoryUnsettingGemErrorCode _errorCode;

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

    public InventoryUnsettingGemErrorCode ErrorCode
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

    public InventoryUnsettingGemResponse() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.INVENTORY_UNSETTING_GEM_RES;
      this.__isset.minorId = true;
      this._errorCode = InventoryUnsettingGemErrorCode.INTERNAL_FAIL;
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
              // Accepted only as I32; any other type is skipped, leaving INTERNAL_FAIL.
              ErrorCode = (InventoryUnsettingGemErrorCode)iprot.ReadI32();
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
      TStruct struc = new TStruct("InventoryUnsettingGemResponse");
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
      // Sent on every reply while the flag set by the constructor remains.
      if (__isset.errorCode) {
        field.Name = "errorCode";
        field.Type = TType.I32;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32((int)ErrorCode);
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
  /// Asks to punch a slot in an item, with 3 invId, 4 slotIndex and 5 diamantineId. Struct and int
  /// fields alternate in id order: PID, I32, PID.
  /// </summary>
  [Serializable]
  public class InventoryPunchRequest : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    private PID _invId;
    private int _slotIndex;
    /// <summary>
    /// A third PID member, field 5. It is read into a new instance and written only when flagged
    /// and non-null.
    /// </summary>
    private PID _diamantineId;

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

    public int SlotIndex
    {
      get
      {
        return _slotIndex;
      }
      set
      {
        __isset.slotIndex = true;
        this._slotIndex = value;
      }
    }

    public PID DiamantineId
    {
      get
      {
        return _diamantineId;
      }
      set
      {
        __isset.diamantineId = true;
        this._diamantineId = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool majorId;
      public bool minorId;
      public bool invId;
      public bool slotIndex;
      public bool diamantineId;
    }

    public InventoryPunchRequest() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.INVENTORY_PUNCH_REQ;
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
            if (field.Type == TType.Struct) {
              InvId = new PID();
              InvId.Read(iprot);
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
              // Each PID member is rebuilt on read, so DiamantineId never shares an instance with
              // InvId.
              DiamantineId = new PID();
              DiamantineId.Read(iprot);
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
      TStruct struc = new TStruct("InventoryPunchRequest");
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
      if (InvId != null && __isset.invId) {
        field.Name = "invId";
        field.Type = TType.Struct;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        InvId.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (__isset.slotIndex) {
        field.Name = "slotIndex";
        field.Type = TType.I32;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(SlotIndex);
        oprot.WriteFieldEnd();
      }
      // When DiamantineId is null or never assigned, field 5 is left out and the message ends
      // after slotIndex.
      if (DiamantineId != null && __isset.diamantineId) {
        field.Name = "diamantineId";
        field.Type = TType.Struct;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        DiamantineId.Write(oprot);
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
  /// Reply to a punch request, with ids 1 to 3.
  /// </summary>
  [Serializable]
  public class InventoryPunchResponse : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    private InventoryPunchErrorCode _errorCode;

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

    public InventoryPunchErrorCode ErrorCode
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

    public InventoryPunchResponse() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.INVENTORY_PUNCH_RES;
      this.__isset.minorId = true;
      // The error code is flagged from construction, so it is sent even when it is never assigned.
      this._errorCode = InventoryPunchErrorCode.INTERNAL_FAIL;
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
              // Cast without a range check, so an unknown error number survives the read
              // unchanged.
              ErrorCode = (InventoryPunchErrorCode)iprot.ReadI32();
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
      TStruct struc = new TStruct("InventoryPunchResponse");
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
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

  }
}

namespace Com.BradeRio.MoeOfLegends.GameServer.Protocol
{
  /// <summary>
  /// Asks for a synthesis: 3 formulaCode, 4 materials as a list of PIDs, then 5 count.
  /// </summary>
  [Serializable]
  public class InventorySynthesisRequest : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    /// <summary>
    /// A plain I32 code stored as received, with no lookup in this class.
    /// </summary>
    private int _formulaCode;
    /// <summary>
    /// Replaced wholesale on read; each element is a new PID that reads its own fields.
    /// </summary>
    private List<PID> _materials;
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

    public int FormulaCode
    {
      get
      {
        return _formulaCode;
      }
      set
      {
        __isset.formulaCode = true;
        this._formulaCode = value;
      }
    }

    public List<PID> Materials
    {
      get
      {
        return _materials;
      }
      set
      {
        __isset.materials = true;
        this._materials = value;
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


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool majorId;
      public bool minorId;
      public bool formulaCode;
      public bool materials;
      public bool count;
    }

    public InventorySynthesisRequest() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.INVENTORY_SYNTHESIS_REQ;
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
            if (field.Type == TType.I32) {
              FormulaCode = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.List) {
              {
                // Each material is a new PID read in place, so for a header count of 2 the list
                // ends with two PIDs in wire order.
                Materials = new List<PID>();
                TList _list20 = iprot.ReadListBegin();
                for( int _i21 = 0; _i21 < _list20.Count; ++_i21)
                {
                  PID _elem22 = new PID();
                  _elem22.Read(iprot);
                  Materials.Add(_elem22);
                }
                iprot.ReadListEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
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
      TStruct struc = new TStruct("InventorySynthesisRequest");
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
      if (__isset.formulaCode) {
        field.Name = "formulaCode";
        field.Type = TType.I32;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(FormulaCode);
        oprot.WriteFieldEnd();
      }
      // A null Materials is left out, while an empty list is sent with count 0; the receiver tells
      // "no list" from "empty list" through __isset.materials.
      if (Materials != null && __isset.materials) {
        field.Name = "materials";
        field.Type = TType.List;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteListBegin(new TList(TType.Struct, Materials.Count));
          foreach (PID _iter23 in Materials)
          {
            _iter23.Write(oprot);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      // count follows the list on the wire, matching id 5.
      if (__isset.count) {
        field.Name = "count";
        field.Type = TType.I32;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Count);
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
  /// Reply to a synthesis request, with ids 1 to 3.
  /// </summary>
  [Serializable]
  public class InventorySynthesisResponse : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    private InventorySynthesisErrorCode _errorCode;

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

    public InventorySynthesisErrorCode ErrorCode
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

    public InventorySynthesisResponse() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.INVENTORY_SYNTHESIS_RES;
      this.__isset.minorId = true;
      // INTERNAL_FAIL is already in place and flagged before any field is read or assigned.
      this._errorCode = InventorySynthesisErrorCode.INTERNAL_FAIL;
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
              ErrorCode = (InventorySynthesisErrorCode)iprot.ReadI32();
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
      TStruct struc = new TStruct("InventorySynthesisResponse");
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
      // Written whenever flagged, and the constructor leaves it flagged.
      if (__isset.errorCode) {
        field.Name = "errorCode";
        field.Type = TType.I32;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32((int)ErrorCode);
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
  /// Reply to using an item, with ids 1 to 3 and INTERNAL_FAIL as the starting error code.
  /// </summary>
  [Serializable]
  public class InventoryUseResponse : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    private InventoryUseErrorCode _errorCode;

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

    public InventoryUseErrorCode ErrorCode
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

    public InventoryUseResponse() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.INVENTORY_USE_RES;
      this.__isset.minorId = true;
      // A received use reply without field 3 therefore reports INTERNAL_FAIL.
      this._errorCode = InventoryUseErrorCode.INTERNAL_FAIL;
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
              ErrorCode = (InventoryUseErrorCode)iprot.ReadI32();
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
      TStruct struc = new TStruct("InventoryUseResponse");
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
      // Sent on every reply while the flag raised in the constructor remains.
      if (__isset.errorCode) {
        field.Name = "errorCode";
        field.Type = TType.I32;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32((int)ErrorCode);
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
  /// Carries only the header, ids 1 and 2. The body is empty, so Write emits the two ids and the
  /// stop marker.
  /// </summary>
  [Serializable]
  public class InventoryGetDurationGiftbagRequest : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;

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


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool majorId;
      public bool minorId;
    }

    /// <summary>
    /// Both header flags are raised here, so a new instance is complete as soon as it is built.
    /// </summary>
    public InventoryGetDurationGiftbagRequest() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.INVENTORY_GET_DURATION_GIFTBAG_REQ;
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
          // Every field other than the header is skipped, so extra fields from a sender are read
          // past without error.
          default: 
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("InventoryGetDurationGiftbagRequest");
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
      // The stop marker follows directly after the header fields.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

  }
}

namespace Com.BradeRio.MoeOfLegends.GameServer.Protocol
{
  /// <summary>
  /// Reply to a duration gift bag request, with 3 errorCode and 4 durationGiftbagCode.
  /// </summary>
  [Serializable]
  public class InventoryGetDurationGiftbagResponse : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    private InventoryGetDurationGiftbagErrorCode _errorCode;
    /// <summary>
    /// A plain I32 with no default; it is sent only after it has been assigned.
    /// </summary>
    private int _durationGiftbagCode;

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

    public InventoryGetDurationGiftbagErrorCode ErrorCode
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

    public int DurationGiftbagCode
    {
      get
      {
        return _durationGiftbagCode;
      }
      set
      {
        __isset.durationGiftbagCode = true;
        this._durationGiftbagCode = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool majorId;
      public bool minorId;
      public bool errorCode;
      public bool durationGiftbagCode;
    }

    public InventoryGetDurationGiftbagResponse() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.INVENTORY_GET_DURATION_GIFTBAG_RES;
      this.__isset.minorId = true;
      // Only the error code is preset. A failure reply can leave DurationGiftbagCode unassigned
      // and send ids 1 to 3 only.
      this._errorCode = InventoryGetDurationGiftbagErrorCode.INTERNAL_FAIL;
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
              ErrorCode = (InventoryGetDurationGiftbagErrorCode)iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.I32) {
              DurationGiftbagCode = iprot.ReadI32();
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
      TStruct struc = new TStruct("InventoryGetDurationGiftbagResponse");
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
      // The gift bag code is written only when flagged, so a receiver should check
      // __isset.durationGiftbagCode before using it.
      if (__isset.durationGiftbagCode) {
        field.Name = "durationGiftbagCode";
        field.Type = TType.I32;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(DurationGiftbagCode);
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
  /// Carries an exchange code string as field 3, after the header.
  /// </summary>
  [Serializable]
  public class InventoryGetExchangeGiftbagRequest : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    /// <summary>
    /// Held as a .NET string; the protocol handles its encoding on the wire.
    /// </summary>
    private string _exchangeCode;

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

    public string ExchangeCode
    {
      get
      {
        return _exchangeCode;
      }
      set
      {
        __isset.exchangeCode = true;
        this._exchangeCode = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool majorId;
      public bool minorId;
      public bool exchangeCode;
    }

    public InventoryGetExchangeGiftbagRequest() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.INVENTORY_GET_EXCHANGE_GIFTBAG_REQ;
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
            if (field.Type == TType.String) {
              // Read only when tagged String. Another type is skipped, leaving ExchangeCode null
              // with its flag false.
              ExchangeCode = iprot.ReadString();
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
      TStruct struc = new TStruct("InventoryGetExchangeGiftbagRequest");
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
      // A null code is left out even when flagged, and the request then carries only the header.
      if (ExchangeCode != null && __isset.exchangeCode) {
        field.Name = "exchangeCode";
        field.Type = TType.String;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(ExchangeCode);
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
  /// Reply to an exchange gift bag request, with ids 1 to 3.
  /// </summary>
  [Serializable]
  public class InventoryGetExchangeGiftbagResponse : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    private InventoryGetExchangeGiftbagErrorCode _errorCode;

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

    public InventoryGetExchangeGiftbagErrorCode ErrorCode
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

    public InventoryGetExchangeGiftbagResponse() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.INVENTORY_GET_EXCHANGE_GIFTBAG_RES;
      this.__isset.minorId = true;
      // Starts as INTERNAL_FAIL and flagged, like the other responses.
      this._errorCode = InventoryGetExchangeGiftbagErrorCode.INTERNAL_FAIL;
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
              // Cast without a range check; an unknown number is kept as it is.
              ErrorCode = (InventoryGetExchangeGiftbagErrorCode)iprot.ReadI32();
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
      TStruct struc = new TStruct("InventoryGetExchangeGiftbagResponse");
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
      // Sent on every reply while the flag from the constructor remains raised.
      if (__isset.errorCode) {
        field.Name = "errorCode";
        field.Type = TType.I32;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32((int)ErrorCode);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

  }
}
