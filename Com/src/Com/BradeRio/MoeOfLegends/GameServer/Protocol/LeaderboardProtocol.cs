/*
 * Defines the leaderboard exchange as three Thrift structs: LeaderboardRequest carries Type,
 * StartValue and EndValue under the LEADERBOARD_REQ routing pair, LeaderboardResponse returns an
 * ErrorCode, a Type and a list of LeaderboardInfo rows, and each row holds Name, Level, Clazz, Cs,
 * Value and Time. All three share one scheme: setters raise an __isset flag, Write emits only
 * flagged fields and closes with a Stop marker, and Read loops to that marker, matching by id and
 * wire type and skipping the rest. The response nests rows by calling LeaderboardInfo.Write and
 * LeaderboardInfo.Read once per list element.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

// Leaderboard messages and structs, laid out as the Thrift 0.9 C# generator writes them.
// No .thrift source is in the repository, so field ids follow the convention of the classes
// already present: 1 majorId, 2 minorId, 3 errorCode (responses only), then the payload fields
// in order; plain structs number their fields from 1.
namespace Com.BradeRio.MoeOfLegends.GameServer.Protocol
{
  [Serializable]
  public class LeaderboardRequest : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    private int _type;
    private int _startValue;
    private int _endValue;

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

    public int Type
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

    /// <summary>
    /// No check ties StartValue to EndValue; any pair of ints, a start above the end included, is
    /// stored and sent as given.
    /// </summary>
    public int StartValue
    {
      get
      {
        return _startValue;
      }
      set
      {
        __isset.startValue = true;
        this._startValue = value;
      }
    }

    public int EndValue
    {
      get
      {
        return _endValue;
      }
      set
      {
        __isset.endValue = true;
        this._endValue = value;
      }
    }


    /// <summary>
    /// Write consults only these flags, so code that must tell a field sent as 0 from one not sent
    /// at all, after Read, checks the flag rather than the value.
    /// </summary>
    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool majorId;
      public bool minorId;
      public bool type;
      public bool startValue;
      public bool endValue;
    }

    /// <summary>
    /// Only the routing pair is preset; Type, StartValue and EndValue keep 0 with their flags down,
    /// so a request sent before they are assigned carries fields 1 and 2 alone, and a reader sees 0
    /// with isset false for each.
    /// </summary>
    public LeaderboardRequest() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.LEADERBOARD_REQ;
      this.__isset.minorId = true;
    }

    public void Read (TProtocol iprot)
    {
      TField field;
      iprot.ReadStructBegin();
      while (true)
      {
        // Fields come in any order and are matched by id; the loop ends at the Stop marker Write
        // finishes with, and a repeated id overwrites the earlier value.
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
            // An id match with the wrong wire type is skipped, leaving Type and its flag as they
            // were before Read.
            if (field.Type == TType.I32) {
              Type = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.I32) {
              StartValue = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == TType.I32) {
              EndValue = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          // Ids outside 1 to 5 are skipped, so a peer that adds fields does not break this reader.
          default: 
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("LeaderboardRequest");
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
      // Fields 3 to 5 are emitted only once assigned; assigning 0 still sends 0.
      if (__isset.type) {
        field.Name = "type";
        field.Type = TType.I32;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Type);
        oprot.WriteFieldEnd();
      }
      if (__isset.startValue) {
        field.Name = "startValue";
        field.Type = TType.I32;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(StartValue);
        oprot.WriteFieldEnd();
      }
      if (__isset.endValue) {
        field.Name = "endValue";
        field.Type = TType.I32;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(EndValue);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

  }
}

namespace Com.BradeRio.MoeOfLegends.GameServer.Protocol
{
  [Serializable]
  public class LeaderboardResponse : TBase
  {
    private GameServerMajorId _majorId;
    private GameServerMinorId _minorId;
    /// <summary>
    /// Sent as I32 field 3; the cast in Read accepts any int, including values with no named
    /// LeaderboardErrorCode member.
    /// </summary>
    private LeaderboardErrorCode _errorCode;
    private int _type;
    private List<LeaderboardInfo> _records;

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

    public LeaderboardErrorCode ErrorCode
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

    public int Type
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

    public List<LeaderboardInfo> Records
    {
      get
      {
        return _records;
      }
      set
      {
        __isset.records = true;
        this._records = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool majorId;
      public bool minorId;
      public bool errorCode;
      public bool type;
      public bool records;
    }

    /// <summary>
    /// ErrorCode starts as INTERNAL_FAIL with its flag up, so a response sent without assigning
    /// ErrorCode reports INTERNAL_FAIL, and a reader whose message lacks field 3 keeps that same
    /// value.
    /// </summary>
    public LeaderboardResponse() {
      this._majorId = GameServerMajorId.MOL;
      this.__isset.majorId = true;
      this._minorId = GameServerMinorId.LEADERBOARD_RES;
      this.__isset.minorId = true;
      this._errorCode = LeaderboardErrorCode.INTERNAL_FAIL;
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
              ErrorCode = (LeaderboardErrorCode)iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.I32) {
              Type = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            // Each field 5 builds a new list, so a second field 5 would keep only its own rows; a
            // header count of 0 gives an empty, non-null Records, while a message with no field 5
            // leaves Records null.
            if (field.Type == TType.List) {
              {
                Records = new List<LeaderboardInfo>();
                // The row count comes from the list header, and each row is decoded by
                // LeaderboardInfo.Read in the order sent, so a count of 3 reads exactly three
                // nested structs before ReadListEnd.
                TList _list0 = iprot.ReadListBegin();
                for( int _i1 = 0; _i1 < _list0.Count; ++_i1)
                {
                  LeaderboardInfo _elem2 = new LeaderboardInfo();
                  _elem2.Read(iprot);
                  Records.Add(_elem2);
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
      TStruct struc = new TStruct("LeaderboardResponse");
      oprot.WriteStructBegin(struc);
      // One TField is reused for every field; each block sets Name, Type and ID before
      // WriteFieldBegin, so nothing carries over from the previous field.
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
      if (__isset.type) {
        field.Name = "type";
        field.Type = TType.I32;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Type);
        oprot.WriteFieldEnd();
      }
      // A null Records is omitted even when flagged and reads back as null, while an empty list is
      // written with count 0 and reads back as empty, so the two stay distinguishable.
      if (Records != null && __isset.records) {
        field.Name = "records";
        field.Type = TType.List;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        {
          // The header declares Struct elements and Records.Count entries; the reader relies on
          // that count to know how many rows follow.
          oprot.WriteListBegin(new TList(TType.Struct, Records.Count));
          foreach (LeaderboardInfo _iter3 in Records)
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
  [Serializable]
  public class LeaderboardInfo : TBase
  {
    private string _name;
    private int _level;
    private int _clazz;
    private long _cs;
    private long _value;
    private long _time;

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

    public long Cs
    {
      get
      {
        return _cs;
      }
      set
      {
        __isset.cs = true;
        this._cs = value;
      }
    }

    public long Value
    {
      get
      {
        return _value;
      }
      set
      {
        __isset.value = true;
        this._value = value;
      }
    }

    public long Time
    {
      get
      {
        return _time;
      }
      set
      {
        __isset.time = true;
        this._time = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool name;
      public bool level;
      public bool clazz;
      public bool cs;
      public bool value;
      public bool time;
    }

    /// <summary>
    /// No field is preset, so a new row writes only what is assigned afterwards, and a row with
    /// nothing assigned writes just the Stop marker.
    /// </summary>
    public LeaderboardInfo() {
    }

    /// <summary>
    /// Inside LeaderboardResponse.Read this runs once per list element and consumes exactly one
    /// row, up to its Stop marker.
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
            if (field.Type == TType.String) {
              Name = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.I32) {
              Level = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.I32) {
              Clazz = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            // Cs, Value and Time are 64-bit on the wire; if a sender writes one of them as I32,
            // the value is skipped and stays 0 with its flag down.
            if (field.Type == TType.I64) {
              Cs = iprot.ReadI64();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == TType.I64) {
              Value = iprot.ReadI64();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 6:
            if (field.Type == TType.I64) {
              Time = iprot.ReadI64();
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
      TStruct struc = new TStruct("LeaderboardInfo");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      // Name needs a non-null value as well as its flag; the numeric fields need only the flag.
      if (Name != null && __isset.name) {
        field.Name = "name";
        field.Type = TType.String;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Name);
        oprot.WriteFieldEnd();
      }
      if (__isset.level) {
        field.Name = "level";
        field.Type = TType.I32;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Level);
        oprot.WriteFieldEnd();
      }
      if (__isset.clazz) {
        field.Name = "clazz";
        field.Type = TType.I32;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Clazz);
        oprot.WriteFieldEnd();
      }
      if (__isset.cs) {
        field.Name = "cs";
        field.Type = TType.I64;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(Cs);
        oprot.WriteFieldEnd();
      }
      if (__isset.value) {
        field.Name = "value";
        field.Type = TType.I64;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(Value);
        oprot.WriteFieldEnd();
      }
      if (__isset.time) {
        field.Name = "time";
        field.Type = TType.I64;
        field.ID = 6;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(Time);
        oprot.WriteFieldEnd();
      }
      // The Stop marker ends the row, which lets LeaderboardResponse.Read move on to the next list
      // element.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

  }
}
