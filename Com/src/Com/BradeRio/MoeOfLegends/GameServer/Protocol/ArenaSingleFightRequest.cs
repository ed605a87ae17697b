/*
 * Serializes and parses the ArenaSingleFightRequest Thrift struct. Its three fields are the
 * majorId and minorId routing enums, sent as 32-bit ints, and targetPlayerId, a nested PID struct.
 * Every property setter raises the matching __isset flag, and Write and ToString emit only flagged
 * fields, so a field counts as present once it has been assigned. Read drives the same setters
 * from a protocol stream and gives the nested PID its own Read call.
 */
using System;
using System.Text;
using Thrift.Protocol;

namespace Com.BradeRio.MoeOfLegends.GameServer.Protocol
{
    [Serializable]
    public class ArenaSingleFightRequest : TBase
    {
        private GameServerMajorId _majorId;
        private GameServerMinorId _minorId;
        private PID _targetPlayerId;

        /// <summary>
        /// Public presence flags. Clearing one keeps that field out of Write and ToString, while
        /// its value stays in the backing field.
        /// </summary>
        public Isset __isset;
        [Serializable]
        public struct Isset
        {
            public bool majorId;
            public bool minorId;
            public bool targetPlayerId;
        }

        /// <summary>
        /// Presets the routing pair and marks both present, so a new request already writes fields
        /// 1 and 2. targetPlayerId stays null and unflagged until it is assigned.
        /// </summary>
        public ArenaSingleFightRequest()
        {
            this._majorId = GameServerMajorId.MOL;
            this.__isset.majorId = true;
            this._minorId = GameServerMinorId.ARENA_SINGLE_FIGHT_REQ;
            this.__isset.minorId = true;
        }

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

        public PID TargetPlayerId
        {
            get
            {
                return _targetPlayerId;
            }
            set
            {
                // Assigning null still raises the flag, but Write and ToString also check for null
                // and leave the field out.
                __isset.targetPlayerId = true;
                this._targetPlayerId = value;
            }
        }

        /// <summary>
        /// Loops over field headers, in whatever order they arrive, until the Stop marker. Nothing
        /// is cleared first, so a field missing from the stream keeps its prior value, e.g. the
        /// constructor's MOL.
        /// </summary>
        public void Read (Thrift.Protocol.TProtocol iprot)
        {
            iprot.ReadStructBegin();
            while (true)
            {
                Thrift.Protocol.TField field = iprot.ReadFieldBegin();
                if (field.Type == Thrift.Protocol.TType.Stop) { 
                    break;
                }
                switch (field.ID)
                {
                    case 1:
                      if (field.Type == Thrift.Protocol.TType.I32) {
                        // The cast has no range check, so an int with no matching enum member is
                        // stored as that raw number.
                        MajorId = (GameServerMajorId)iprot.ReadI32();
                      } else { 
                        // A known ID with an unexpected wire type is skipped, leaving the property
                        // and its flag as they were.
                        Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                      }
                      break;
                    case 2:
                      if (field.Type == Thrift.Protocol.TType.I32) {
                        MinorId = (GameServerMinorId)iprot.ReadI32();
                      } else { 
                        Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                      }
                      break;
                    case 3:
                      if (field.Type == Thrift.Protocol.TType.Struct) {
                        // A new PID is created and assigned before its Read runs, so a repeated
                        // field 3 replaces the earlier target rather than merging into it.
                        TargetPlayerId = new PID();
                        TargetPlayerId.Read(iprot);
                      } else { 
                        Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                      }
                      break;
                    default: 
                      Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                      break;
                }
                iprot.ReadFieldEnd();
            }
            iprot.ReadStructEnd();
        }

        /// <summary>
        /// Writes present fields in ascending ID order, reusing one TField header. The closing
        /// WriteFieldStop is what ends the loop in Read.
        /// </summary>
        public void Write(Thrift.Protocol.TProtocol oprot) {
            Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("ArenaSingleFightRequest");
            oprot.WriteStructBegin(struc);
            Thrift.Protocol.TField field = new Thrift.Protocol.TField();
            if (__isset.majorId) {
              field.Name = "majorId";
              field.Type = Thrift.Protocol.TType.I32;
              field.ID = 1;
              oprot.WriteFieldBegin(field);
              oprot.WriteI32((int)MajorId);
              oprot.WriteFieldEnd();
            }
            if (__isset.minorId) {
              field.Name = "minorId";
              field.Type = Thrift.Protocol.TType.I32;
              field.ID = 2;
              oprot.WriteFieldBegin(field);
              oprot.WriteI32((int)MinorId);
              oprot.WriteFieldEnd();
            }
            if (TargetPlayerId != null && __isset.targetPlayerId) {
              field.Name = "targetPlayerId";
              field.Type = Thrift.Protocol.TType.Struct;
              field.ID = 3;
              oprot.WriteFieldBegin(field);
              TargetPlayerId.Write(oprot);
              oprot.WriteFieldEnd();
            }
            oprot.WriteFieldStop();
            oprot.WriteStructEnd();
        }

        /// <summary>
        /// Joins present fields with commas, using __first to leave the comma off the first one. A
        /// new request prints as ArenaSingleFightRequest(MajorId: MOL, MinorId:
        /// ARENA_SINGLE_FIGHT_REQ).
        /// </summary>
        public override string ToString() {
          StringBuilder __sb = new StringBuilder("ArenaSingleFightRequest(");
          bool __first = true;
          if (__isset.majorId) {
            if(!__first) { __sb.Append(", "); }
            __first = false;
            __sb.Append("MajorId: ");
            __sb.Append(MajorId);
          }
          if (__isset.minorId) {
            if(!__first) { __sb.Append(", "); }
            __first = false;
            __sb.Append("MinorId: ");
            __sb.Append(MinorId);
          }
          if (TargetPlayerId != null && __isset.targetPlayerId) {
            if(!__first) { __sb.Append(", "); }
            __first = false;
            __sb.Append("TargetPlayerId: ");
            __sb.Append(TargetPlayerId== null ? "<null>" : TargetPlayerId.ToString());
          }
          __sb.Append(")");
          return __sb.ToString();
        }
    }
}
