/*
 * Holds one message as a 9-byte header followed by its payload, all in a fixed 65535-byte buffer,
 * and curSize counts how many bytes are valid. Header getters return 0 until curSize covers their
 * bytes, and data returns null in that case; setters grow curSize to cover the bytes they write.
 * Instances come only from creator and are reset by init, which fit the creator and initAction
 * delegates of ObjectPool. crypt and decrypt change the payload in place, while compress and
 * decompress replace it, and all four depend on the stored length and on switches in MessageMan.
 */
using System;

namespace Org.ValvoLix.Roc {
    public class MessagePackage {
        public const int SIZE_OF_BUFFER = 65535;
        public const int SIZE_OF_HEADER = 9;
        public const int COMPRESS_THRESHOLD_SIZE = 1024;

        public int curSize = 0;
        public byte[] buf = new byte[SIZE_OF_BUFFER];

        MessagePackage() {}

        public byte majorId {
            get {
                if (curSize < 1)
                    return 0;
                return (byte) buf[0];
            }

            set {
                if (curSize < 1)
                    curSize = 1;
                buf[0] = value;
            }
        }

        public int minorId {
            get {
                if (curSize < 4)
                    return 0;
                // Stored as three big-endian bytes in buf[1..3], so 0x012345 becomes 0x01, 0x23,
                // 0x45, and the setter drops any bits above 24.
                return buf[1] << 16 | buf[2] << 8 | buf[3];
            }

            set {
                if (curSize < 4)
                    curSize = 4;
                buf[1] = (byte) ((value & 0xFF0000) >> 16);
                buf[2] = (byte) ((value & 0x00FF00) >> 8);
                buf[3] = (byte) (value & 0x0000FF);
            }
        }

        public int length {
            get {
                if (curSize < 8)
                    return 0;
                return buf[4] << 24 | buf[5] << 16 | buf[6] << 8 | buf[7];
            }

            set {
                if (curSize < 8)
                    curSize = 8;
                buf[4] = (byte) ((value & 0xFF000000L) >> 24);
                buf[5] = (byte) ((value & 0x00FF0000) >> 16);
                buf[6] = (byte) ((value & 0x00FF00) >> 8);
                buf[7] = (byte) (value & 0x0000FF);
            }
        }

        public byte isCompressed {
            get {
                if (curSize < 9)
                    return 0;
                return buf[8];
            }

            set {
                if (curSize < 9)
                    curSize = 9;
                buf[8] = value;
            }
        }

        public byte[] data {
            get {
                if (curSize < 9)
                    return null;
                var data = new byte[checkedLength()];
                Array.Copy(buf, SIZE_OF_HEADER, data, 0, data.Length);
                return data;
            }

            set {
                if (value.Length > SIZE_OF_BUFFER - SIZE_OF_HEADER)
                    throw new ArgumentException("Message data exceeds buffer capacity: " + value.Length);
                // curSize is assigned after the length setter, so it always ends at exactly
                // payload plus 9, even when the new payload is shorter than the old one.
                length = value.Length;
                curSize = value.Length + SIZE_OF_HEADER;
                Array.Copy(value, 0, buf, SIZE_OF_HEADER, value.Length);
            }
        }

        public static MessagePackage creator() {
            return new MessagePackage();
        }

        private int checkedLength() {
            int len = length;
            if (len < 0 || len > SIZE_OF_BUFFER - SIZE_OF_HEADER)
                throw new InvalidOperationException("Message length out of range: " + len);
            return len;
        }

        public static void init(MessagePackage msgPackage, object[] parameters) {
            msgPackage.curSize = 0;
        }

        public void crypt() {
            if (MessageMan.isCryptMessage) {
                var size = SIZE_OF_HEADER + checkedLength();
                // Each payload byte becomes its complement XORed with the already encrypted
                // previous byte, so each output byte depends on all earlier ones, and the header
                // is never touched.
                for (int i = SIZE_OF_HEADER; i < size; i++) {
                    var notc = ~buf[i];
                    if (i == SIZE_OF_HEADER)
                        buf[i] = (byte) notc;
                    else
                        buf[i] = (byte) (notc ^ buf[i-1]);
                }
            }
        }

        public void decrypt() {
            if (MessageMan.isCryptMessage) {
                var size = SIZE_OF_HEADER + checkedLength();
                // Walks backwards so that buf[i-1] still holds ciphertext when byte i is restored
                // as ~(c ^ previous c), which undoes crypt; a first byte of 0x0F is stored by
                // crypt as 0xF0 and restored here to 0x0F.
                for (int i = size-1; i >= SIZE_OF_HEADER; i--) {
                    byte c = buf[i];
                    if (i == SIZE_OF_HEADER)
                        buf[i] = (byte) ~c;
                    else
                        buf[i] = (byte) ~(c ^ buf[i-1]);
                }
            }
        }

        public void compress() {
            // Runs only when compression is on, the payload has at least 1024 bytes and it is not
            // yet compressed, so repeated calls compress only once.
            if (MessageMan.isCompressMessage && length >= COMPRESS_THRESHOLD_SIZE && isCompressed == 0) {
                var tmp = data;
                // Assigning through data rewrites length and curSize to the compressed size.
                data = QuickLZ.compress(tmp, 1);
                isCompressed = 1;
            }
        }

        public void decompress() {
            // Clearing isCompressed afterwards stops a second call from decompressing again.
            if (isCompressed != 0 && MessageMan.isCompressMessage) {
                var tmp = data;
                data = QuickLZ.decompress(tmp);
                isCompressed = 0;
            }
        }
    }
}
