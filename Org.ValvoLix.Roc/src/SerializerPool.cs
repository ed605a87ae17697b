/*
 * Caches one serializer per message type, with one pool for protobuf and one for Thrift, each
 * reached as a singleton through getInstance. getSerializer builds and stores a serializer on the
 * first request for a type and returns the stored one after that. Each pool keeps its own
 * dictionary, inherited from the base class.
 */
using System;
using System.Resources;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Thrift;
using Thrift.Protocol;
using Thrift.Transport;
using ProtoBuf;
using ProtoBuf.Meta;

namespace Org.ValvoLix.Roc
{
    public class SerializerPool {
        /// <summary>
        /// Keyed by message type; values are stored as object and cast back to the requested
        /// serializer type.
        /// </summary>
        protected Dictionary<Type, object> serializers = new Dictionary<Type, object>();

        protected SerializerPool () {}
    }

    public sealed class ProtobufSerializerPool : SerializerPool {
        private static class SingletonHolder {
            /// <summary>
            /// The runtime runs this static initializer once, so every caller shares this pool.
            /// </summary>
            public static ProtobufSerializerPool instance = new ProtobufSerializerPool();
        }

        public static ProtobufSerializerPool getInstance() {
            return SingletonHolder.instance;
        }

        private ProtobufSerializerPool() {}

        /// <summary>
        /// The lock is on the pool instance. typeModel only counts on a type's first call, because
        /// later calls return the cached serializer.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public IMessageSerializer<T> getSerializer<T>(TypeModel typeModel = null) where T : class, IExtensible {
            Type type = typeof(T);
            if (serializers.ContainsKey(type)) {
                return serializers[type] as IMessageSerializer<T>;
            }
            else {
                IMessageSerializer<T> serializer = new ProtobufSerializer<T>(typeModel);
                serializers[type] = serializer;

                return serializer;
            }
        }
    }

    public sealed class ThriftSerializerPool : SerializerPool{
        private static class SingletonHolder {
            public static ThriftSerializerPool instance = new ThriftSerializerPool();
        }

        public static ThriftSerializerPool getInstance() {
            return SingletonHolder.instance;
        }

        private ThriftSerializerPool() {}

        /// <summary>
        /// creator is only used on a type's first call.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public IMessageSerializer<T> getSerializer<T>(System.Func<T> creator = null) where T : class, TBase {
            System.Type type = typeof(T);
            if (serializers.ContainsKey(type)) {
                return serializers[type] as IMessageSerializer<T>;
            }
            else {
                // Without a creator, each new message comes from Activator.CreateInstance<T>, so T
                // needs a public parameterless constructor.
                IMessageSerializer<T> serializer = new ThriftSerializer<T>(creator ?? System.Activator.CreateInstance<T>);
                serializers[type] = serializer;

                return serializer;
            }
        }
    }
}
