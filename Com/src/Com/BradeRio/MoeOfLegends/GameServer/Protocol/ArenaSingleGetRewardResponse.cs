/*
 * Serializes and parses ArenaSingleGetRewardResponse, a Thrift struct of three 32-bit enum fields:
 * majorId and minorId for routing, and an ArenaSingleGetRewardErrorCode with ID 3. The constructor
 * presets all three and raises their __isset flags, setters keep the flags raised, and Write and
 * ToString include only flagged fields. Read runs the same setters over whatever fields the stream
 * carries, so fields that were not sent keep the constructor defaults.
 */
using System;
using System.Text;
using Thrift.Protocol;

namespace Com.BradeRio.MoeOfLegends.GameServer.Protocol
{
    [Serializable]
    public class ArenaSingleGetRewardResponse : TBase
    {
        private GameServerMajorId _majorId;
        private GameServerMinorId _minorId;
        private ArenaSingleGetRewardErrorCode _errorCode;

        /// <summary>
        /// Public presence flags. All start true, so only a caller clearing one directly removes
        /// that field from the output.
        /// </summary>
        public Isset __isset;
        [Serializable]
        public struct Isset
        {
            public bool majorId;
            public bool minorId;
            public bool errorCode;
        }

        /// <summary>
        /// errorCode defaults to INTERNAL_FAIL. A response sent without assigning ErrorCode carries
        /// that code, and so does one parsed from a stream that lacked field 3.
        /// </summary>
        public ArenaSingleGetRewardResponse()
        {
            this._majorId = GameServerMajorId.MOL;
            this.__isset.majorId = true;
            this._minorId = GameServerMinorId.ARENA_SINGLE_GET_REWARD_RES;
            this.__isset.minorId = true;
            this._errorCode = ArenaSingleGetRewardErrorCode.INTERNAL_FAIL;
            this.__isset.errorCode = true;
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

        public ArenaSingleGetRewardErrorCode ErrorCode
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

        /// <summary>
        /// Reads field headers until Stop, in any order. A field repeated in the stream is applied
        /// twice, and the later value wins.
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
                    case 3:
                      if (field.Type == Thrift.Protocol.TType.I32) {
                        // The int is cast unchecked, so an error number without a named member is
                        // kept as that raw number.
                        ErrorCode = (ArenaSingleGetRewardErrorCode)iprot.ReadI32();
                      } else { 
                        // A field 3 with another wire type is skipped, leaving ErrorCode as it
                        // was.
                        Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                      }
                      break;
                    default: 
                      // Unrecognised IDs are skipped whole, so the next ReadFieldBegin starts at
                      // the right place.
                      Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                      break;
                }
                iprot.ReadFieldEnd();
            }
            iprot.ReadStructEnd();
        }

        /// <summary>
        /// Writes fields 1 to 3 in order when flagged, reusing one TField header, and closes with
        /// WriteFieldStop so a reader's loop can end.
        /// </summary>
        public void Write(Thrift.Protocol.TProtocol oprot) {
            Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("ArenaSingleGetRewardResponse");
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
            // This check is the only gate on field 3, since ErrorCode is a value type and cannot
            // be null.
            if (__isset.errorCode) {
              field.Name = "errorCode";
              field.Type = Thrift.Protocol.TType.I32;
              field.ID = 3;
              oprot.WriteFieldBegin(field);
              oprot.WriteI32((int)ErrorCode);
              oprot.WriteFieldEnd();
            }
            oprot.WriteFieldStop();
            oprot.WriteStructEnd();
        }

        /// <summary>
        /// With all defaults the result is ArenaSingleGetRewardResponse(MajorId: MOL, MinorId:
        /// ARENA_SINGLE_GET_REWARD_RES, ErrorCode: INTERNAL_FAIL). __first keeps the comma off the
        /// first entry.
        /// </summary>
        public override string ToString() {
          StringBuilder __sb = new StringBuilder("ArenaSingleGetRewardResponse(");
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
          if (__isset.errorCode) {
            if(!__first) { __sb.Append(", "); }
            __first = false;
            __sb.Append("ErrorCode: ");
            __sb.Append(ErrorCode);
          }
          __sb.Append(")");
          return __sb.ToString();
        }
    }
}
