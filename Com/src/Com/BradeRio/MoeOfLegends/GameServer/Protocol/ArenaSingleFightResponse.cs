/*
 * Serializes and parses the ArenaSingleFightResponse Thrift struct: the majorId and minorId
 * routing enums plus an ArenaSingleFightErrorCode, all three sent as 32-bit ints with IDs 1 to 3.
 * The constructor presets and flags every field, setters keep the __isset flags raised, and Write
 * and ToString emit only flagged fields. Read fills the same properties from a stream. A parsed
 * response therefore holds the sender's values wherever the stream carried them, and the
 * constructor defaults elsewhere.
 */
using System;
using System.Text;
using Thrift.Protocol;

namespace Com.BradeRio.MoeOfLegends.GameServer.Protocol
{
    [Serializable]
    public class ArenaSingleFightResponse : TBase
    {
        private GameServerMajorId _majorId;
        private GameServerMinorId _minorId;
        private ArenaSingleFightErrorCode _errorCode;

        /// <summary>
        /// Public presence flags. All three start true, so a field is omitted from Write only if a
        /// caller clears its flag directly.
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
        /// errorCode starts as INTERNAL_FAIL, so a response written before ErrorCode is assigned
        /// still carries INTERNAL_FAIL in field 3.
        /// </summary>
        public ArenaSingleFightResponse()
        {
            this._majorId = GameServerMajorId.MOL;
            this.__isset.majorId = true;
            this._minorId = GameServerMinorId.ARENA_SINGLE_FIGHT_RES;
            this.__isset.minorId = true;
            this._errorCode = ArenaSingleFightErrorCode.INTERNAL_FAIL;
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

        public ArenaSingleFightErrorCode ErrorCode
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
        /// Reads headers until the Stop marker without clearing anything, so a stream lacking field
        /// 3 leaves ErrorCode at INTERNAL_FAIL.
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
                        // The cast accepts any int, including numbers with no named
                        // ArenaSingleFightErrorCode member.
                        ErrorCode = (ArenaSingleFightErrorCode)iprot.ReadI32();
                      } else { 
                        // A field 3 sent with another wire type is skipped and does not change
                        // ErrorCode.
                        Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                      }
                      break;
                    default: 
                      // Unknown IDs are consumed with TProtocolUtil.Skip so the next header is
                      // read from the right position.
                      Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                      break;
                }
                iprot.ReadFieldEnd();
            }
            iprot.ReadStructEnd();
        }

        /// <summary>
        /// Every field here is a value type, so presence rests on __isset alone. An untouched
        /// response writes fields 1, 2 and 3 and then the Stop marker.
        /// </summary>
        public void Write(Thrift.Protocol.TProtocol oprot) {
            Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("ArenaSingleFightResponse");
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
        /// A new response prints as ArenaSingleFightResponse(MajorId: MOL, MinorId:
        /// ARENA_SINGLE_FIGHT_RES, ErrorCode: INTERNAL_FAIL), with __first suppressing the leading
        /// comma.
        /// </summary>
        public override string ToString() {
          StringBuilder __sb = new StringBuilder("ArenaSingleFightResponse(");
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
