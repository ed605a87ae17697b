/*
 * Serializes and parses ArenaSingleInfo, a Thrift struct of five fields. rank and historyRank are
 * 32-bit ints, cs is a 64-bit int, and playerId and mobAppearance are nested structs that read and
 * write themselves. Nothing is preset, so presence depends entirely on a property setter or Read
 * raising the matching __isset flag. Write and ToString consult those flags and, for the two
 * nested structs, also skip null references.
 */
using System;
using System.Text;
using Thrift.Protocol;

namespace Com.BradeRio.MoeOfLegends.GameServer.Protocol
{
    [Serializable]
    public class ArenaSingleInfo : TBase
    {
        private int _rank;
        private long _cs;
        private PID _playerId;
        private MobAppearance _mobAppearance;
        private int _historyRank;

        /// <summary>
        /// Public presence flags, all false on a new instance. Write and ToString check these
        /// instead of the values, so a field set to 0 is still written while an unset one, also
        /// holding 0, is not.
        /// </summary>
        public Isset __isset;
        [Serializable]
        public struct Isset
        {
            public bool rank;
            public bool cs;
            public bool playerId;
            public bool mobAppearance;
            public bool historyRank;
        }

        /// <summary>
        /// Sets nothing, so a new instance writes only the Stop marker and prints as
        /// ArenaSingleInfo().
        /// </summary>
        public ArenaSingleInfo()
        {
        }

        public int Rank
        {
            get
            {
                return _rank;
            }
            set
            {
                // Setting any value, including 0, marks field 1 present for Write.
                __isset.rank = true;
                this._rank = value;
            }
        }

        /// <summary>
        /// Stored as long and sent as I64 under ID 2; it is the only 64-bit field here.
        /// </summary>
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

        public PID PlayerId
        {
            get
            {
                return _playerId;
            }
            set
            {
                // The flag rises even for null, but Write still omits the field because it also
                // checks for null.
                __isset.playerId = true;
                this._playerId = value;
            }
        }

        public MobAppearance MobAppearance
        {
            get
            {
                return _mobAppearance;
            }
            set
            {
                __isset.mobAppearance = true;
                this._mobAppearance = value;
            }
        }

        public int HistoryRank
        {
            get
            {
                return _historyRank;
            }
            set
            {
                __isset.historyRank = true;
                this._historyRank = value;
            }
        }

        /// <summary>
        /// Reads headers until the Stop marker. Fields absent from the stream keep their earlier
        /// values and flags, so reusing one instance for a second Read can mix data from both
        /// messages.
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
                        Rank = iprot.ReadI32();
                      } else { 
                        Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                      }
                      break;
                    case 2:
                      // Only the I64 wire type is accepted for Cs; a value sent as I32 is skipped
                      // and Cs is left unchanged.
                      if (field.Type == Thrift.Protocol.TType.I64) {
                        Cs = iprot.ReadI64();
                      } else { 
                        Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                      }
                      break;
                    case 3:
                      if (field.Type == Thrift.Protocol.TType.Struct) {
                        // The new PID is assigned before its Read runs, so the playerId flag is
                        // already raised if the nested read throws.
                        PlayerId = new PID();
                        PlayerId.Read(iprot);
                      } else { 
                        Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                      }
                      break;
                    case 4:
                      if (field.Type == Thrift.Protocol.TType.Struct) {
                        // Follows the same order as PlayerId: a fresh MobAppearance replaces any
                        // earlier one, then reads its own fields.
                        MobAppearance = new MobAppearance();
                        MobAppearance.Read(iprot);
                      } else { 
                        Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                      }
                      break;
                    case 5:
                      if (field.Type == Thrift.Protocol.TType.I32) {
                        HistoryRank = iprot.ReadI32();
                      } else { 
                        Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                      }
                      break;
                    default: 
                      // Unknown IDs are consumed with TProtocolUtil.Skip so parsing continues at
                      // the next header.
                      Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                      break;
                }
                iprot.ReadFieldEnd();
            }
            iprot.ReadStructEnd();
        }

        /// <summary>
        /// Writes present fields in ID order 1 to 5, reusing one TField header. A flagged but null
        /// PlayerId or MobAppearance is left out, so the reader sees that field as absent.
        /// </summary>
        public void Write(Thrift.Protocol.TProtocol oprot) {
            Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("ArenaSingleInfo");
            oprot.WriteStructBegin(struc);
            Thrift.Protocol.TField field = new Thrift.Protocol.TField();
            if (__isset.rank) {
              field.Name = "rank";
              field.Type = Thrift.Protocol.TType.I32;
              field.ID = 1;
              oprot.WriteFieldBegin(field);
              oprot.WriteI32(Rank);
              oprot.WriteFieldEnd();
            }
            if (__isset.cs) {
              field.Name = "cs";
              field.Type = Thrift.Protocol.TType.I64;
              field.ID = 2;
              oprot.WriteFieldBegin(field);
              oprot.WriteI64(Cs);
              oprot.WriteFieldEnd();
            }
            if (PlayerId != null && __isset.playerId) {
              field.Name = "playerId";
              field.Type = Thrift.Protocol.TType.Struct;
              field.ID = 3;
              oprot.WriteFieldBegin(field);
              PlayerId.Write(oprot);
              oprot.WriteFieldEnd();
            }
            if (MobAppearance != null && __isset.mobAppearance) {
              field.Name = "mobAppearance";
              field.Type = Thrift.Protocol.TType.Struct;
              field.ID = 4;
              oprot.WriteFieldBegin(field);
              MobAppearance.Write(oprot);
              oprot.WriteFieldEnd();
            }
            // HistoryRank has its own ID 5 and flag, separate from Rank, so either can be sent
            // without the other.
            if (__isset.historyRank) {
              field.Name = "historyRank";
              field.Type = Thrift.Protocol.TType.I32;
              field.ID = 5;
              oprot.WriteFieldBegin(field);
              oprot.WriteI32(HistoryRank);
              oprot.WriteFieldEnd();
            }
            oprot.WriteFieldStop();
            oprot.WriteStructEnd();
        }

        /// <summary>
        /// Lists present fields joined by commas. With only Rank = 3 and Cs = 120 set, it returns
        /// ArenaSingleInfo(Rank: 3, Cs: 120).
        /// </summary>
        public override string ToString() {
          StringBuilder __sb = new StringBuilder("ArenaSingleInfo(");
          bool __first = true;
          if (__isset.rank) {
            if(!__first) { __sb.Append(", "); }
            __first = false;
            __sb.Append("Rank: ");
            __sb.Append(Rank);
          }
          if (__isset.cs) {
            if(!__first) { __sb.Append(", "); }
            __first = false;
            __sb.Append("Cs: ");
            __sb.Append(Cs);
          }
          if (PlayerId != null && __isset.playerId) {
            if(!__first) { __sb.Append(", "); }
            __first = false;
            __sb.Append("PlayerId: ");
            __sb.Append(PlayerId== null ? "<null>" : PlayerId.ToString());
          }
          if (MobAppearance != null && __isset.mobAppearance) {
            if(!__first) { __sb.Append(", "); }
            __first = false;
            __sb.Append("MobAppearance: ");
            __sb.Append(MobAppearance== null ? "<null>" : MobAppearance.ToString());
          }
          if (__isset.historyRank) {
            if(!__first) { __sb.Append(", "); }
            __first = false;
            __sb.Append("HistoryRank: ");
            __sb.Append(HistoryRank);
          }
          __sb.Append(")");
          return __sb.ToString();
        }
    }
}
