/*
 * Converts the pet request and response messages to and from a Thrift protocol stream: level up,
 * upgrade, draw, skill learn and skill reset, each as a request class and a response class. Each
 * class keeps private fields behind properties whose setters also raise a matching flag in a
 * nested Isset struct. Write emits only flagged fields, in ascending id order, and ends with a
 * stop marker. Read loops over incoming field headers until that marker, dispatching on id and
 * wire type and skipping anything it does not expect. Constructors preset the routing ids, and
 * responses also preset an error code, so a freshly built message is already addressable before
 * any payload is assigned.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

// Pet messages and structs, laid out as the Thrift 0.9 C# generator writes them.
// No .thrift source is in the repository, so field ids follow the convention of the classes
// already present: 1 majorId, 2 minorId, 3 errorCode (responses only), then the payload fields
// in order; plain structs number their fields from 1.
namespace Com.BradeRio.MoeOfLegends.GameServer.Protocol
{
  /// <summary>
  /// Request carrying one PID under id 3 after the two routing ids. Only majorId and minorId are
  /// flagged at construction, so InvId must be assigned before Write or the message goes out
  /// without it.
  /// </summary>
  [Serializable]
  public class PetLevelupRequest : TBase
  {
    /// <summary>
    /// The backing fields are never read by Write directly; it goes through the properties, and
    /// what gets serialized is decided by the __isset flags, not by whether a field holds a
    /// non-default value.
    /// </summary>
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    /// <summary>
    /// Reference-typed payload that stays null until InvId is assigned or Read meets a struct-typed
    /// field 3.
    /// </summary>
    private PID _invId;

    public GameServerMajorId MajorId
    {
      get
      {
        return _majorId;
      }
      set
      {
        // Raising the flag before storing the value is what makes Write include the field;
        // assigning even the default value marks it as present.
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
    /// Public value-type flag set, one bool per field; assigning the whole struct copies all flags
    /// at once. A flag stays true once raised, since nothing in the class ever clears it.
    /// </summary>
    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool majorId;
      public bool minorId;
      public bool invId;
    }

    /// <summary>
    /// Presets the routing pair so the outgoing header is always complete. For example, new
    /// PetLevelupRequest().Write writes ids 1 and 2 and then the stop marker, with nothing under id
    /// 3 until InvId is set.
    /// </summary>
    public PetLevelupRequest() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.PET_LEVELUP_REQ;
      this.__isset.minorId = true;
    }

    /// <summary>
    /// Fills this instance from the stream without resetting it first, so any field absent from the
    /// input keeps its constructor or earlier value. Callers normally read into a fresh instance.
    /// </summary>
    public void Read (TProtocol iprot)
    {
      TField field;
      iprot.ReadStructBegin();
      while (true)
      {
        field = iprot.ReadFieldBegin();
        // A Stop-typed header ends the field list, and fields may arrive in any order before it.
        // Without this exit the loop would keep reading headers past the struct.
        if (field.Type == TType.Stop) { 
          break;
        }
        // Dispatch is by numeric id only; the names written by Write play no part in matching
        // here.
        switch (field.ID)
        {
          case 1:
            // A known id with an unexpected wire type is not treated as an error; the value is
            // skipped and the property and its flag stay untouched.
            if (field.Type == TType.I32) {
              // The int-to-enum cast does no range check, so a number with no named member is
              // stored as an unnamed GameServerMajorId value rather than rejected.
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
              // A new PID is built for every struct-typed field 3, so a repeated field 3 in one
              // stream replaces the earlier object rather than merging into it.
              InvId = new PID();
              InvId.Read(iprot);
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          // Unknown ids are consumed with TProtocolUtil.Skip so the stream stays aligned on the
          // next header; this lets a newer sender add fields without breaking this reader.
          default: 
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        // Every dispatched field, skipped or read, is closed before the next header is read;
        // protocols that track nesting rely on this pairing.
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    /// <summary>
    /// Serializes in a fixed order of ascending ids, opening with a struct header named after the
    /// class and closing with a stop marker, which is what Read on the other side scans for.
    /// </summary>
    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("PetLevelupRequest");
      oprot.WriteStructBegin(struc);
      // One field header value is reused for every field; Name, Type and ID are all reassigned
      // before each WriteFieldBegin, so no setting carries over from the previous field.
      TField field = new TField();
      // Value-typed fields need only their flag; a zero or default enum value is still written
      // when flagged.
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
      // Reference fields need both checks: setting InvId to null raises the flag, but the null
      // test keeps Write from calling Write on a missing object, so the field is silently left
      // out.
      if (InvId != null && __isset.invId) {
        field.Name = "invId";
        field.Type = TType.Struct;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        InvId.Write(oprot);
        oprot.WriteFieldEnd();
      }
      // The stop marker is written even when no payload field was flagged, so an empty message is
      // still a well-formed struct.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

  }
}

namespace Com.BradeRio.MoeOfLegends.GameServer.Protocol
{
  /// <summary>
  /// Response with the routing pair plus a single enum status under id 3. Read and Write follow the
  /// same per-field pattern as the request, with an i32 in place of the struct.
  /// </summary>
  [Serializable]
  public class PetLevelupResponse : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    private PetLevelupErrorCode _errorCode;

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

    public PetLevelupErrorCode ErrorCode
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
    /// Unlike the request, the response also flags errorCode up front, so every instance serializes
    /// three fields even if the sender never touches ErrorCode.
    /// </summary>
    public PetLevelupResponse() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.PET_LEVELUP_RES;
      this.__isset.minorId = true;
      // INTERNAL_FAIL is the fallback status: a response written without an explicit ErrorCode
      // carries it, and a response read from a stream lacking field 3 also reports it.
      this._errorCode = PetLevelupErrorCode.INTERNAL_FAIL;
      this.__isset.errorCode = true;
    }

    /// <summary>
    /// Since the constructor has already flagged all three fields, the only visible effect of a
    /// missing field here is that its preset value survives.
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
              // As with the routing ids, the status cast accepts any i32, so codes unknown to
              // PetLevelupErrorCode pass through as unnamed values.
              ErrorCode = (PetLevelupErrorCode)iprot.ReadI32();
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
    /// All three fields are value types, so there is no null check here; with the constructor
    /// defaults this writes ids 1, 2 and 3 every time.
    /// </summary>
    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("PetLevelupResponse");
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
      // Because the flag is preset, this branch is always taken unless a caller clears
      // __isset.errorCode by hand.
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
  /// Request naming one pet by PID under id 3 and a list of material PIDs under id 4; neither
  /// payload field is flagged until assigned.
  /// </summary>
  [Serializable]
  public class PetUpgradeRequest : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    private PID _petInvId;
    /// <summary>
    /// May be null, empty or non-empty, and Write handles each differently: null drops field 4,
    /// empty writes a zero-length list, otherwise one struct per element.
    /// </summary>
    private List<PID> _materialInvIds;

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

    public PID PetInvId
    {
      get
      {
        return _petInvId;
      }
      set
      {
        __isset.petInvId = true;
        this._petInvId = value;
      }
    }

    /// <summary>
    /// The setter stores the caller's list reference itself, so later changes to that list before
    /// Write still show up in the output.
    /// </summary>
    public List<PID> MaterialInvIds
    {
      get
      {
        return _materialInvIds;
      }
      set
      {
        __isset.materialInvIds = true;
        this._materialInvIds = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool majorId;
      public bool minorId;
      public bool petInvId;
      public bool materialInvIds;
    }

    /// <summary>
    /// Only the routing pair is preset; PetInvId and MaterialInvIds must be set explicitly to be
    /// sent.
    /// </summary>
    public PetUpgradeRequest() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.PET_UPGRADE_REQ;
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
              PetInvId = new PID();
              PetInvId.Read(iprot);
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          // The list branch builds a new List for every list-typed field 4 and marks it present
          // even when the stream holds zero elements, so after Read the property is an empty list
          // rather than null.
          case 4:
            if (field.Type == TType.List) {
              {
                MaterialInvIds = new List<PID>();
                TList _list0 = iprot.ReadListBegin();
                // The element count comes from the list header, and each element is read as a PID
                // struct in order. For example, a header with count 3 yields exactly three Read
                // calls and three Add calls.
                for( int _i1 = 0; _i1 < _list0.Count; ++_i1)
                {
                  PID _elem2 = new PID();
                  _elem2.Read(iprot);
                  MaterialInvIds.Add(_elem2);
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
      TStruct struc = new TStruct("PetUpgradeRequest");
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
      if (PetInvId != null && __isset.petInvId) {
        field.Name = "petInvId";
        field.Type = TType.Struct;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        PetInvId.Write(oprot);
        oprot.WriteFieldEnd();
      }
      // An empty list passes this test and is written with a zero count; only null, or an
      // unflagged list, leaves field 4 out entirely.
      if (MaterialInvIds != null && __isset.materialInvIds) {
        field.Name = "materialInvIds";
        field.Type = TType.List;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        {
          // The header declares the element type as Struct and the count from the list before any
          // element is written, so the list must not change while being serialized or the count
          // and the written elements will disagree.
          oprot.WriteListBegin(new TList(TType.Struct, MaterialInvIds.Count));
          foreach (PID _iter3 in MaterialInvIds)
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
  /// Status-only response for the upgrade request, structured like the level-up response but typed
  /// with PetUpgradeErrorCode.
  /// </summary>
  [Serializable]
  public class PetUpgradeResponse : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    private PetUpgradeErrorCode _errorCode;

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

    public PetUpgradeErrorCode ErrorCode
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
    /// Presets routing ids and a fallback status of INTERNAL_FAIL, all flagged, so an otherwise
    /// untouched instance writes three fields.
    /// </summary>
    public PetUpgradeResponse() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.PET_UPGRADE_RES;
      this.__isset.minorId = true;
      this._errorCode = PetUpgradeErrorCode.INTERNAL_FAIL;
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
              // A type mismatch on id 3 leaves the preset INTERNAL_FAIL in place, since Skip
              // consumes the value without touching the property.
              ErrorCode = (PetUpgradeErrorCode)iprot.ReadI32();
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
      TStruct struc = new TStruct("PetUpgradeResponse");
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
      // No null guard is needed because the status is an enum value; it is written whenever
      // flagged, which by default is always.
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
  /// Request carrying two plain ints, drawType under id 3 and countType under id 4; their values
  /// are passed through as raw numbers with no enum or range applied.
  /// </summary>
  [Serializable]
  public class PetDrawRequest : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    /// <summary>
    /// Plain int fields default to 0, but 0 is only sent if the property was assigned, because
    /// Write checks the flag and not the value.
    /// </summary>
    private int _drawType;
    private int _countType;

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

    public int DrawType
    {
      get
      {
        return _drawType;
      }
      set
      {
        __isset.drawType = true;
        this._drawType = value;
      }
    }

    public int CountType
    {
      get
      {
        return _countType;
      }
      set
      {
        __isset.countType = true;
        this._countType = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool majorId;
      public bool minorId;
      public bool drawType;
      public bool countType;
    }

    /// <summary>
    /// Neither DrawType nor CountType is flagged here, so a request built without setting them
    /// writes only the routing ids.
    /// </summary>
    public PetDrawRequest() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.PET_DRAW_REQ;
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
            // The int is stored as read; negative or out-of-range numbers are accepted.
            if (field.Type == TType.I32) {
              DrawType = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.I32) {
              CountType = iprot.ReadI32();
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
      TStruct struc = new TStruct("PetDrawRequest");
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
      // Same flag-only rule as the routing ids; for example, setting DrawType = 0 still writes
      // field 3 with value 0.
      if (__isset.drawType) {
        field.Name = "drawType";
        field.Type = TType.I32;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(DrawType);
        oprot.WriteFieldEnd();
      }
      if (__isset.countType) {
        field.Name = "countType";
        field.Type = TType.I32;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(CountType);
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
  /// Draw result with a status, the echoed draw and count types, a list of int codes and an i64
  /// time value. Its ids differ from the request's because errorCode takes id 3 here.
  /// </summary>
  [Serializable]
  public class PetDrawResponse : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    private PetDrawErrorCode _errorCode;
    private int _drawType;
    private int _countType;
    private List<int> _invCodes;
    /// <summary>
    /// Read from and written to the wire as a 64-bit integer; no unit or conversion is applied by
    /// this class.
    /// </summary>
    private long _nowToFreeDrawPetTime;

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

    public PetDrawErrorCode ErrorCode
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

    public int DrawType
    {
      get
      {
        return _drawType;
      }
      set
      {
        __isset.drawType = true;
        this._drawType = value;
      }
    }

    public int CountType
    {
      get
      {
        return _countType;
      }
      set
      {
        __isset.countType = true;
        this._countType = value;
      }
    }

    public List<int> InvCodes
    {
      get
      {
        return _invCodes;
      }
      set
      {
        __isset.invCodes = true;
        this._invCodes = value;
      }
    }

    public long NowToFreeDrawPetTime
    {
      get
      {
        return _nowToFreeDrawPetTime;
      }
      set
      {
        __isset.nowToFreeDrawPetTime = true;
        this._nowToFreeDrawPetTime = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool majorId;
      public bool minorId;
      public bool errorCode;
      public bool drawType;
      public bool countType;
      public bool invCodes;
      public bool nowToFreeDrawPetTime;
    }

    /// <summary>
    /// Only the routing ids and the INTERNAL_FAIL status are preset; the four payload fields appear
    /// on the wire only once assigned or read.
    /// </summary>
    public PetDrawResponse() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.PET_DRAW_RES;
      this.__isset.minorId = true;
      this._errorCode = PetDrawErrorCode.INTERNAL_FAIL;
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
              ErrorCode = (PetDrawErrorCode)iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          // drawType is id 4 in this response but id 3 in PetDrawRequest, so the two classes
          // cannot share field ids even for the same-named value; an id-3 i32 here is parsed as
          // the error code.
          case 4:
            if (field.Type == TType.I32) {
              DrawType = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == TType.I32) {
              CountType = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 6:
            // As in the upgrade request, a list-typed field 6 always yields a fresh, flagged list,
            // empty when the header count is 0, and a repeated field 6 replaces the earlier list.
            if (field.Type == TType.List) {
              {
                InvCodes = new List<int>();
                TList _list4 = iprot.ReadListBegin();
                for( int _i5 = 0; _i5 < _list4.Count; ++_i5)
                {
                  int _elem6 = 0;
                  // Each element is read as one i32 regardless of the element type the list header
                  // declares.
                  _elem6 = iprot.ReadI32();
                  InvCodes.Add(_elem6);
                }
                iprot.ReadListEnd();
              }
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 7:
            // Field 7 must arrive typed I64; an I32 value under id 7 is skipped, not widened.
            if (field.Type == TType.I64) {
              NowToFreeDrawPetTime = iprot.ReadI64();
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
      TStruct struc = new TStruct("PetDrawResponse");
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
      if (__isset.drawType) {
        field.Name = "drawType";
        field.Type = TType.I32;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(DrawType);
        oprot.WriteFieldEnd();
      }
      if (__isset.countType) {
        field.Name = "countType";
        field.Type = TType.I32;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(CountType);
        oprot.WriteFieldEnd();
      }
      // Written only when flagged and non-null; the header declares I32 elements and the list's
      // current Count.
      if (InvCodes != null && __isset.invCodes) {
        field.Name = "invCodes";
        field.Type = TType.List;
        field.ID = 6;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteListBegin(new TList(TType.I32, InvCodes.Count));
          foreach (int _iter7 in InvCodes)
          {
            oprot.WriteI32(_iter7);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      // The time value is a value type, so only the flag decides whether field 7 goes out.
      if (__isset.nowToFreeDrawPetTime) {
        field.Name = "nowToFreeDrawPetTime";
        field.Type = TType.I64;
        field.ID = 7;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(NowToFreeDrawPetTime);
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
  /// Request pairing a pet PID (id 3) with an int slot (id 4); both must be assigned to be sent.
  /// </summary>
  [Serializable]
  public class PetSkillLearnRequest : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    private PID _petId;
    /// <summary>
    /// The slot number is carried as a raw int with no bounds applied in this class.
    /// </summary>
    private int _slot;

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

    public PID PetId
    {
      get
      {
        return _petId;
      }
      set
      {
        __isset.petId = true;
        this._petId = value;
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


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool majorId;
      public bool minorId;
      public bool petId;
      public bool slot;
    }

    /// <summary>
    /// Presets the routing ids only; PetId and Slot start unflagged.
    /// </summary>
    public PetSkillLearnRequest() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.PET_SKILL_LEARN_REQ;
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
              PetId = new PID();
              PetId.Read(iprot);
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          // Slot is read only from an I32-typed field 4; any other type is skipped and Slot keeps
          // its previous value.
          case 4:
            if (field.Type == TType.I32) {
              Slot = iprot.ReadI32();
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
      TStruct struc = new TStruct("PetSkillLearnRequest");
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
      if (PetId != null && __isset.petId) {
        field.Name = "petId";
        field.Type = TType.Struct;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        PetId.Write(oprot);
        oprot.WriteFieldEnd();
      }
      // A slot of 0 is written if it was assigned, and omitted if it never was, which lets the
      // receiver tell "slot 0" from "no slot" through its own isset flag.
      if (__isset.slot) {
        field.Name = "slot";
        field.Type = TType.I32;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Slot);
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
  /// Status response for skill learning that also returns a slot number under id 4 after the error
  /// code.
  /// </summary>
  [Serializable]
  public class PetSkillLearnResponse : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    private PetSkillLearnErrorCode _errorCode;
    /// <summary>
    /// Not preset by the constructor, so a response that never sets Slot leaves field 4 out, and a
    /// reader then sees the default 0 with its slot flag false.
    /// </summary>
    private int _slot;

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

    public PetSkillLearnErrorCode ErrorCode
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


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool majorId;
      public bool minorId;
      public bool errorCode;
      public bool slot;
    }

    /// <summary>
    /// Presets routing ids and the INTERNAL_FAIL status, leaving only Slot for the sender to fill
    /// in.
    /// </summary>
    public PetSkillLearnResponse() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.PET_SKILL_LEARN_RES;
      this.__isset.minorId = true;
      this._errorCode = PetSkillLearnErrorCode.INTERNAL_FAIL;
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
              ErrorCode = (PetSkillLearnErrorCode)iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          // Same id and type as the request's slot field, though this class reads it
          // independently.
          case 4:
            if (field.Type == TType.I32) {
              Slot = iprot.ReadI32();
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
      TStruct struc = new TStruct("PetSkillLearnResponse");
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
      // Written last, after the status, keeping the ascending id order used throughout.
      if (__isset.slot) {
        field.Name = "slot";
        field.Type = TType.I32;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Slot);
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
  /// Request naming a single pet by PID under id 3, structured like the level-up request apart from
  /// the field name.
  /// </summary>
  [Serializable]
  public class PetSkillResetRequest : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    private PID _petId;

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

    public PID PetId
    {
      get
      {
        return _petId;
      }
      set
      {
        __isset.petId = true;
        this._petId = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool majorId;
      public bool minorId;
      public bool petId;
    }

    /// <summary>
    /// Routing ids are preset; PetId must be assigned, and non-null, for the pet to appear on the
    /// wire.
    /// </summary>
    public PetSkillResetRequest() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.PET_SKILL_RESET_REQ;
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
          // Replaces any earlier PetId with a freshly read PID whenever a struct-typed field 3 is
          // met.
          case 3:
            if (field.Type == TType.Struct) {
              PetId = new PID();
              PetId.Read(iprot);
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
      TStruct struc = new TStruct("PetSkillResetRequest");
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
      // A flagged but null PetId is dropped here, producing a message with only the routing ids.
      if (PetId != null && __isset.petId) {
        field.Name = "petId";
        field.Type = TType.Struct;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        PetId.Write(oprot);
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
  /// Status-only response for skill reset, typed with PetSkillResetErrorCode and otherwise matching
  /// the other status-only responses.
  /// </summary>
  [Serializable]
  public class PetSkillResetResponse : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    private PetSkillResetErrorCode _errorCode;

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

    public PetSkillResetErrorCode ErrorCode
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
    /// With all three fields preset and flagged, a default-constructed instance serializes as
    /// routing ids plus INTERNAL_FAIL.
    /// </summary>
    public PetSkillResetResponse() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.PET_SKILL_RESET_RES;
      this.__isset.minorId = true;
      this._errorCode = PetSkillResetErrorCode.INTERNAL_FAIL;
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
          // Any i32 under id 3 is cast into PetSkillResetErrorCode without validation.
          case 3:
            if (field.Type == TType.I32) {
              ErrorCode = (PetSkillResetErrorCode)iprot.ReadI32();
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
      TStruct struc = new TStruct("PetSkillResetResponse");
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
      // Flagged from construction, so the status is always emitted unless the flag is cleared
      // directly.
      if (__isset.errorCode) {
        field.Name = "errorCode";
        field.Type = TType.I32;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32((int)ErrorCode);
        oprot.WriteFieldEnd();
      }
      // Closes the field list so a reader's loop meets its Stop header and ends.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

  }
}
