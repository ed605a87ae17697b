/*
 * Writes a message to a stream in Thrift binary encoding, letting the message write its own fields
 * through the protocol.
 */
using System.IO;
using Thrift.Protocol;
using Thrift.Transport;

namespace Org.ValvoLix.Roc {
    public partial class ThriftSerializer<T> {
        public void serialize(Stream stream, T message) {
            TStreamTransport transport = new TStreamTransport(stream, stream);
            TBinaryProtocol binProtocol = new TBinaryProtocol(transport);
            message.Write(binProtocol);
        }
    }
}
