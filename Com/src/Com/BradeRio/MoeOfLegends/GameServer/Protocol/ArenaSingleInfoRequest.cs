/*
 * Serializes and parses ArenaSingleInfoRequest, a Thrift struct with just two fields: the majorId
 * and minorId routing enums, sent as 32-bit ints under IDs 1 and 2. The constructor presets them
 * to MOL and ARENA_SINGLE_INFO_REQ and raises their __isset flags. The setters and Read keep the
 * flags raised, and Write and ToString include only flagged fields.
 */
using System;
using System.Text;
using Thrift.Protocol;

namespace Com.BradeRio.MoeOfLegends.GameServer.Protocol
{
    [Serializable]
    public class ArenaSingleInfoRequest : TBase
    {
        private GameServerMajorId _majorId;
        private GameServerMinorId _minorId;

        /// <summary>
        /// Public presence flags. Nothing in this class lowers them, so a field drops out of Write
        /// only if a caller clears its flag.
        /// </summary>
        public Isset __isset;
        [Serializable]
        public struct Isset
        {
            public bool majorId;
            public bool minorId;
        }

        /// <summary>
        /// With both fields preset, a caller can write this request without assigning any property.
        /// </summary>
        public ArenaSingleInfoRequest()
        {
            this._majorId = GameServerMajorId.MOL;
            this.__isset.majorId = true;
            this._minorId = GameServerMinorId.ARENA_SINGLE_INFO_REQ;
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
        /// Reads headers until Stop. A field the stream omits keeps its current value, and one sent
        /// twice ends with the later value.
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
                        // The cast takes any int, so a number outside the named GameServerMajorId
                        // members is stored unchanged.
                        MajorId = (GameServerMajorId)iprot.ReadI32();
                      } else { 
                        Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                      }
                      break;
                    case 2:
                      if (field.Type == Thrift.Protocol.TType.I32) {
                        MinorId = (GameServerMinorId)iprot.ReadI32();
                      } else { 
                        // A field 2 carrying a non-I32 type is skipped, and MinorId keeps its
                        // preset.
                        Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                      }
                      break;
                    default: 
                      // Fields with other IDs are skipped so the reader stays aligned on the next
                      // header.
                      Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                      break;
                }
                iprot.ReadFieldEnd();
            }
            iprot.ReadStructEnd();
        }

        /// <summary>
        /// Emits fields 1 and 2 when flagged, then the Stop marker that Read's loop waits for.
        /// </summary>
        public void Write(Thrift.Protocol.TProtocol oprot) {
            Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("ArenaSingleInfoRequest");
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
        /// An untouched request prints as ArenaSingleInfoRequest(MajorId: MOL, MinorId:
        /// ARENA_SINGLE_INFO_REQ).
        /// </summary>
        public override string ToString() {
          StringBuilder __sb = new StringBuilder("ArenaSingleInfoRequest(");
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
