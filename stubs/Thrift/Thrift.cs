// Stand-in for the synchronous Apache Thrift C# runtime (0.9 API) that the generated protocol
// classes and Org.ValvoLix.Roc.ThriftSerializer call. The served ApacheThrift package is async-only.
// Only the binary protocol over a stream, and only the members the tree calls.
using System;
using System.IO;
using System.Text;

namespace Thrift
{
    /// Thrift's base exception; it also makes `using Thrift;` resolve in the generated files.
    public class TException : Exception
    {
        public TException(string message) : base(message) {}
    }
}

namespace Thrift.Collections
{
    /// Nothing from Thrift.Collections is called; this marker lets `using Thrift.Collections;` resolve.
    public static class TCollections
    {
    }
}

namespace Thrift.Transport
{
    public abstract class TTransport
    {
        public abstract int Read(byte[] buf, int off, int len);
        public abstract void Write(byte[] buf, int off, int len);

        public void ReadAll(byte[] buf, int off, int len)
        {
            int got = 0;
            while (got < len) {
                int n = Read(buf, off + got, len - got);
                // When the stream ends, this stub throws a plain TException. The Thrift library's
                // TTransport.ReadAll throws TTransportException, a TException subclass, so a catch
                // written for that subclass will not see this one.
                if (n <= 0) throw new TException("Cannot read, remote side has closed");
                got += n;
            }
        }
    }

    public class TStreamTransport : TTransport
    {
        protected Stream inputStream;
        protected Stream outputStream;

        public TStreamTransport(Stream inputStream, Stream outputStream)
        {
            this.inputStream = inputStream;
            this.outputStream = outputStream;
        }

        /// <summary>
        /// Neither Read nor Write checks for a null stream, so a missing stream gives a
        /// NullReferenceException. The library's TStreamTransport throws TTransportException of
        /// type NotOpen instead. This stub also has no Flush, so each Write goes straight to
        /// outputStream.
        /// </summary>
        public override int Read(byte[] buf, int off, int len)
        {
            return inputStream.Read(buf, off, len);
        }

        public override void Write(byte[] buf, int off, int len)
        {
            outputStream.Write(buf, off, len);
        }
    }
}

namespace Thrift.Protocol
{
    using Thrift.Transport;

    public enum TType : byte
    {
        Stop = 0, Void = 1, Bool = 2, Byte = 3, Double = 4, I16 = 6, I32 = 8, I64 = 10,
        String = 11, Struct = 12, Map = 13, Set = 14, List = 15
    }

    public interface TAbstractBase
    {
        void Write(TProtocol oprot);
    }

    public interface TBase : TAbstractBase
    {
        void Read(TProtocol iprot);
    }

    public struct TField
    {
        public string Name { get; set; }
        public TType Type { get; set; }
        public short ID { get; set; }
    }

    public struct TStruct
    {
        public TStruct(string name) : this() { Name = name; }
        public string Name { get; set; }
    }

    public struct TList
    {
        public TList(TType elementType, int count) : this()
        {
            ElementType = elementType; Count = count;
        }

        public TType ElementType { get; set; }
        public int Count { get; set; }
    }

    public struct TMap
    {
        public TType KeyType { get; set; }
        public TType ValueType { get; set; }
        public int Count { get; set; }
    }

    public abstract class TProtocol
    {
        protected TTransport trans;

        protected TProtocol(TTransport trans) { this.trans = trans; }

        public TTransport Transport { get { return trans; } }

        public abstract void WriteStructBegin(TStruct struc);
        public abstract void WriteStructEnd();
        public abstract void WriteFieldBegin(TField field);
        public abstract void WriteFieldEnd();
        public abstract void WriteFieldStop();
        public abstract void WriteListBegin(TList list);
        public abstract void WriteListEnd();
        public abstract void WriteBool(bool b);
        public abstract void WriteByte(sbyte b);
        public abstract void WriteI16(short i16);
        public abstract void WriteI32(int i32);
        public abstract void WriteI64(long i64);
        public abstract void WriteString(string s);

        public abstract TStruct ReadStructBegin();
        public abstract void ReadStructEnd();
        public abstract TField ReadFieldBegin();
        public abstract void ReadFieldEnd();
        public abstract TList ReadListBegin();
        public abstract void ReadListEnd();
        public abstract TMap ReadMapBegin();
        public abstract void ReadMapEnd();
        public abstract bool ReadBool();
        public abstract sbyte ReadByte();
        public abstract short ReadI16();
        public abstract int ReadI32();
        public abstract long ReadI64();
        public abstract double ReadDouble();
        public abstract string ReadString();
    }

    /// Thrift's binary protocol without message envelopes (the game sends bare structs).
    public class TBinaryProtocol : TProtocol
    {
        private readonly byte[] buf = new byte[8];

        public TBinaryProtocol(TTransport trans) : base(trans) {}

        private void put(int len) { trans.Write(buf, 0, len); }

        private void putBigEndian(long v, int len)
        {
            for (int i = len - 1; i >= 0; --i) { buf[i] = (byte)v; v >>= 8; }
            put(len);
        }

        private long getBigEndian(int len)
        {
            trans.ReadAll(buf, 0, len);
            long v = 0;
            for (int i = 0; i < len; ++i) v = (v << 8) | buf[i];
            return v;
        }

        public override void WriteStructBegin(TStruct struc) {}
        public override void WriteStructEnd() {}
        public override void WriteFieldBegin(TField field) { WriteByte((sbyte)field.Type); WriteI16(field.ID); }
        public override void WriteFieldEnd() {}
        public override void WriteFieldStop() { WriteByte((sbyte)TType.Stop); }
        public override void WriteListBegin(TList list) { WriteByte((sbyte)list.ElementType); WriteI32(list.Count); }
        public override void WriteListEnd() {}
        public override void WriteBool(bool b) { WriteByte(b ? (sbyte)1 : (sbyte)0); }
        public override void WriteByte(sbyte b) { buf[0] = (byte)b; put(1); }
        public override void WriteI16(short i16) { putBigEndian(i16, 2); }
        public override void WriteI32(int i32) { putBigEndian(i32, 4); }
        public override void WriteI64(long i64) { putBigEndian(i64, 8); }

        public override void WriteString(string s)
        {
            byte[] b = Encoding.UTF8.GetBytes(s);
            WriteI32(b.Length);
            trans.Write(b, 0, b.Length);
        }

        public override TStruct ReadStructBegin() { return new TStruct(); }
        public override void ReadStructEnd() {}

        public override TField ReadFieldBegin()
        {
            TField field = new TField();
            field.Type = (TType)ReadByte();
            if (field.Type != TType.Stop) field.ID = ReadI16();
            return field;
        }

        public override void ReadFieldEnd() {}
        public override TList ReadListBegin() { TType t = (TType)ReadByte(); return new TList(t, ReadI32()); }
        public override void ReadListEnd() {}

        public override TMap ReadMapBegin()
        {
            TMap map = new TMap();
            map.KeyType = (TType)ReadByte();
            map.ValueType = (TType)ReadByte();
            map.Count = ReadI32();
            return map;
        }

        public override void ReadMapEnd() {}
        public override bool ReadBool() { return ReadByte() == 1; }
        public override sbyte ReadByte() { return (sbyte)getBigEndian(1); }
        public override short ReadI16() { return (short)getBigEndian(2); }
        public override int ReadI32() { return (int)getBigEndian(4); }
        public override long ReadI64() { return getBigEndian(8); }
        public override double ReadDouble() { return BitConverter.Int64BitsToDouble(ReadI64()); }

        public override string ReadString()
        {
            int len = ReadI32();
            byte[] b = new byte[len];
            trans.ReadAll(b, 0, len);
            return Encoding.UTF8.GetString(b);
        }
    }

    public static class TProtocolUtil
    {
        /// Reads past a value of the given type, so unknown or mistyped fields are not fatal.
        public static void Skip(TProtocol prot, TType type)
        {
            switch (type) {
                case TType.Bool: prot.ReadBool(); break;
                case TType.Byte: prot.ReadByte(); break;
                case TType.I16: prot.ReadI16(); break;
                case TType.I32: prot.ReadI32(); break;
                case TType.I64: prot.ReadI64(); break;
                case TType.Double: prot.ReadDouble(); break;
                case TType.String: prot.ReadString(); break;
                case TType.Struct:
                    prot.ReadStructBegin();
                    while (true) {
                        TField field = prot.ReadFieldBegin();
                        if (field.Type == TType.Stop) break;
                        Skip(prot, field.Type);
                        prot.ReadFieldEnd();
                    }
                    prot.ReadStructEnd();
                    break;
                case TType.Map:
                    TMap map = prot.ReadMapBegin();
                    for (int i = 0; i < map.Count; i++) { Skip(prot, map.KeyType); Skip(prot, map.ValueType); }
                    prot.ReadMapEnd();
                    break;
                // A set is read with ReadListBegin because this stub's TProtocol has no
                // ReadSetBegin. In the binary protocol a set header is the same element-type byte
                // and i32 count as a list header, so the same bytes are consumed.
                case TType.Set:
                case TType.List:
                    TList list = prot.ReadListBegin();
                    for (int i = 0; i < list.Count; i++) Skip(prot, list.ElementType);
                    prot.ReadListEnd();
                    break;
            }
        }
    }
}
