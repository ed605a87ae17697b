/*
 * Exposes one process-wide RocSerializer, created once by the static initializer and shared by
 * every caller.
 */
using ProtoBuf;
using ProtoBuf.Meta;

namespace Org.ValvoLix.Roc
{
    public static class ProtobufUtility {
        private static readonly RocSerializer rocSerializer = new RocSerializer();
        public static RocSerializer RocSerializer { get { return rocSerializer; } }
    }
}
