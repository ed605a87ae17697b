/*
 * Serializes and deserializes protobuf messages of type T through a protobuf-net TypeModel. It
 * uses the model given at construction or, when that is null, the shared
 * ProtobufUtility.RocSerializer.
 */
using System.IO;
using ProtoBuf;
using ProtoBuf.Meta;

namespace Org.ValvoLix.Roc{
    public class ProtobufSerializer<T> : IMessageSerializer<T> where T : class, IExtensible {
        protected TypeModel serializer = null;

        public ProtobufSerializer(TypeModel serializer) {
            this.serializer = serializer;
        }

        public T deserialize(Stream stream) {
            if (serializer != null) {
                // The lock is taken on the model itself, so every caller sharing this model runs
                // one call at a time, across all ProtobufSerializer instances.
                lock (serializer) {
                    // The as-cast yields null if the model produces something other than T.
                    T msg = serializer.Deserialize(stream, null, typeof(T)) as T;

                    return msg;
                }
            }
            else {
                lock (ProtobufUtility.RocSerializer) {
                    T msg = ProtobufUtility.RocSerializer.Deserialize(stream, null, typeof(T)) as T;

                    return msg;
                }
            }
        }

        public void serialize(Stream stream, T message) {
            if (serializer != null) {
                lock (serializer) {
                    serializer.Serialize(stream, message);
                }
            }
            else {
                lock (ProtobufUtility.RocSerializer) {
                    ProtobufUtility.RocSerializer.Serialize(stream, message);
                }
            }
        }
    }
}
