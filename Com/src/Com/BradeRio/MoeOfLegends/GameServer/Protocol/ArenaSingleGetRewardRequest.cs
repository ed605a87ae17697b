/*
 * Serializes and parses ArenaSingleGetRewardRequest, a Thrift struct holding only the majorId and
 * minorId routing enums, sent as 32-bit ints with IDs 1 and 2. The constructor presets both and
 * raises their __isset flags, and the setters keep the flags raised. Write and ToString emit only
 * flagged fields, so an untouched instance writes both. Read fills the same two properties from a
 * stream.
 */
using System;
using System.Text;
using Thrift.Protocol;

namespace Com.BradeRio.MoeOfLegends.GameServer.Protocol
{
    [Serializable]
    public class ArenaSingleGetRewardRequest : TBase
    {
        private GameServerMajorId _majorId;
        private GameServerMinorId _minorId;

        /// <summary>
        /// Public presence flags. The constructor and setters only ever set them true, so clearing
        /// one directly is the only way to drop a field from Write.
        /// </summary>
        public Isset __isset;
        [Serializable]
        public struct Isset
        {
            public bool majorId;
            public bool minorId;
        }

        /// <summary>
        /// The preset values let a caller send the request without assigning anything.
        /// </summary>
        public ArenaSingleGetRewardRequest()
        {
            this._majorId = GameServerMajorId.MOL;
            this.__isset.majorId = true;
            this._minorId = GameServerMinorId.ARENA_SINGLE_GET_REWARD_REQ;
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

        /// <summary>
        /// Reads headers until the Stop marker. Values already in the object stay when the stream
        /// omits them, e.g. MinorId remains ARENA_SINGLE_GET_REWARD_REQ.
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
                        // The cast does not check the int, so unnamed enum values are kept as raw
                        // numbers.
                        MajorId = (GameServerMajorId)iprot.ReadI32();
                      } else { 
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
                    default: 
                      // Every ID other than 1 and 2 is passed over with TProtocolUtil.Skip, so the
                      // stream stays aligned for the next header.
                      Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                      break;
                }
                iprot.ReadFieldEnd();
            }
            iprot.ReadStructEnd();
        }

        /// <summary>
        /// Writes the flagged fields in ID order and ends with WriteFieldStop, the marker Read
        /// waits for.
        /// </summary>
        public void Write(Thrift.Protocol.TProtocol oprot) {
            Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("ArenaSingleGetRewardRequest");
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
            oprot.WriteFieldStop();
            oprot.WriteStructEnd();
        }

        /// <summary>
        /// An untouched request prints as ArenaSingleGetRewardRequest(MajorId: MOL, MinorId:
        /// ARENA_SINGLE_GET_REWARD_REQ).
        /// </summary>
        public override string ToString() {
          StringBuilder __sb = new StringBuilder("ArenaSingleGetRewardRequest(");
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
          __sb.Append(")");
          return __sb.ToString();
        }
    }
}
