/*
 * Holds one network package: a bit flag, an optional user session, an output magic number and a
 * list of message blocks, each block carrying its own flag, magic number and MessagePackage.
 */
using System.Collections.Generic;

namespace Org.ValvoLix.Roc {
    public sealed class NetPackage {
        /// <summary>
        /// These are distinct single bits, so they can be ORed into flag; HAS_USER_SESSION |
        /// HAS_MESSAGE_LIST gives 0x05.
        /// </summary>
        public static readonly byte HAS_USER_SESSION = 0x01;
        public static readonly byte HAS_OUTPUT_MAGIC_NUMBER = 0x02;
        public static readonly byte HAS_MESSAGE_LIST = 0x04;

        public byte flag = 0;
        public object userSession = null;
        public long outputMagicNumber = -1;
        public List<MessageBlock> messageList = null; // MessageBlock[]

        public NetPackage(byte flag, object userSession, long outputMagicNumber, List<MessageBlock> messageList) {
            this.flag = flag;
            this.userSession = userSession;
            this.outputMagicNumber = outputMagicNumber;
            this.messageList = messageList;
        }


        public class MessageBlock {
            public byte flag = 0;
            public long magicNumber = -1;
            public MessagePackage msgPackage = null;

            public MessageBlock () {}
        }
    }
}
