/*
 * Reads a message of type T from a stream and writes one to a stream.
 */
using System.IO;

namespace Org.ValvoLix.Roc {
    public interface IMessageSerializer<T> where T : class {
        T deserialize(Stream stream);
        void serialize(Stream stream, T message);
    }
}
