/*
 * Deserializes Thrift messages by building a fresh T through the supplied creator and reading it
 * with the binary protocol over the given stream.
 */
using System.IO;
using System.Resources;
using Thrift;
using Thrift.Protocol;
using Thrift.Transport;

namespace Org.ValvoLix.Roc {
    public partial class ThriftSerializer<T> : IMessageSerializer<T> where T : class, TBase {
        protected System.Func<T> creator;

        public ThriftSerializer(System.Func<T> creator)
        {
            this.creator = creator;
        }

        public T deserialize(Stream stream) {
            T obj = creator();

            // The same stream serves as both the input and the output of the transport.
            TStreamTransport transport = new TStreamTransport(stream, stream);
            TBinaryProtocol binProtocol = new TBinaryProtocol(transport);
            obj.Read(binProtocol);

            return obj;
        }
    }
}
