/*
 * Keeps an ordered queue of outgoing messages and a table of handlers for incoming ones, keyed by
 * a one-byte major id and an int minor id. send serializes a message into a pooled package, gives
 * it the next sequence ("magic") number, queues it and hands it to the attached MessageDispatcher.
 * fillRequest writes the stored input number followed by every queued message, and
 * setOutputMagicNumber drops queued messages up to an acknowledged number. parse reads one framed
 * message from a stream, and receive decodes it once and passes it to each registered handler.
 * Handler removals are queued and applied in update or on request.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;

using ProtoBuf;
using Thrift;
using Thrift.Protocol;
using Thrift.Transport;

namespace Org.ValvoLix.Roc
{
public sealed class MessageMan
{
    /// <summary>
    /// Pairs a package with the sequence number that setOutputMagicNumber compares against and
    /// fillRequest writes in front of it.
    /// </summary>
    public class MessageBlock
    {
        public long magicNumber = 0;
        public MessagePackage msgPackage = null;
    };

    public delegate bool MessageCallback(byte majorId, int minorId, object msg);
    public delegate object MessageDecodeCallback(Stream stream);

    /// <summary>
    /// Messages sent but not yet acknowledged. They stay in ascending magic-number order because
    /// send always appends the last number plus one.
    /// </summary>
    private LinkedList<MessageBlock> outputMessageDeque = new LinkedList<MessageBlock>();

    /// <summary>
    /// Highest acknowledged output number. Starting at -1 makes the first message sent on an empty
    /// queue get number 0.
    /// </summary>
    private long outputMagicNumber = -1;
    /// <summary>
    /// Stored as given and written at the head of every request by fillRequest.
    /// </summary>
    private long inputMagicNumber  = -1;

    /// <summary>
    /// Handlers for each id pair in registration order. receive uses the first entry's decoder to
    /// decode for all of them.
    /// </summary>
    private Dictionary<KeyValuePair<byte, int>, List<KeyValuePair<MessageCallback, MessageDecodeCallback>>> msgTable 
        = new Dictionary<KeyValuePair<byte, int>, List<KeyValuePair<MessageCallback, MessageDecodeCallback>>>();
    /// <summary>
    /// Removals queued by removeMessageCallback until removeMessageCallbackImpl runs.
    /// </summary>
    private List<KeyValuePair<KeyValuePair<byte, int>, KeyValuePair<MessageCallback, MessageDecodeCallback>>> msgRemoveList = 
        new List<KeyValuePair<KeyValuePair<byte, int>, KeyValuePair<MessageCallback, MessageDecodeCallback>>>();
    
    private MessageDispatcher dispatcher = null;

    public LinkedList<MessageBlock> OuputMessageDeque
    {
        get
        {
            return outputMessageDeque;
        }
    }

    public MessageDispatcher Dispatcher
    {
        get
        {
            return dispatcher;
        }
        set
        {
            dispatcher = value;
        }
    }

    public readonly ObjectPool<MessagePackage> msgPackagePool 
        = new ObjectPool<MessagePackage>(MessagePackage.creator, MessagePackage.init, null, 8);

    public static bool isDumpMessageSentReceived = false;
    public static bool isDumpMessagePackUnpack = true;

    public static bool isCompressMessage = false;
    public static bool isCryptMessage = false;

    /// <summary>
    /// Reads a 9-byte header and then the payload: 1 byte major id, 3 bytes minor id, 4 bytes
    /// length and 1 compression byte, all big-endian. For example, length bytes 00 00 01 2C give
    /// len 300.
    /// </summary>
    public MessagePackage parse(ref MemoryStream inStream)
    {
        MessagePackage msgPackage = msgPackagePool.acquire(null);

        msgPackage.majorId = (byte) inStream.ReadByte();
        msgPackage.minorId = (inStream.ReadByte() << 16) | (inStream.ReadByte() << 8) | (inStream.ReadByte());

        int len = (inStream.ReadByte() << 24) | (inStream.ReadByte() << 16) 
            | (inStream.ReadByte() << 8) | (inStream.ReadByte());
        // A first length byte of 0x80 or more shifts into the sign bit, so len comes out negative.
        // buf must hold the 9 header bytes plus the payload. The package goes back to the pool
        // before the throw so that it is not lost.
        if (len < 0 || len > msgPackage.buf.Length - 9)
        {
            msgPackagePool.release(msgPackage);
            throw new InvalidDataException(string.Format("Invalid message length {0} for message [{1}:{2}].", 
                len, msgPackage.majorId, msgPackage.minorId));
        }
        msgPackage.length = len;

        msgPackage.isCompressed = (byte) inStream.ReadByte();

        // The payload lands after the 9 header bytes, at the same offset that pack uses and build
        // expects.
        inStream.Read(msgPackage.buf, 9, len);

        msgPackage.curSize = msgPackage.length + 9;

        return msgPackage;
    }

    /// <summary>
    /// Writes the header and payload region of buf, length + 9 bytes, exactly as parse and pack
    /// laid it out.
    /// </summary>
    public void build(MessagePackage msgPackage, ref MemoryStream outStream)
    {
        outStream.Write(msgPackage.buf, 0, msgPackage.length + 9);
    }

    /// <summary>
    /// Returns true only if every called handler returns true, and also returns true when no
    /// handler is registered. onMessageReceivedCB sees every message, with the decoded object or
    /// null if the message was unhandled.
    /// </summary>
    public bool receive(MessagePackage msgPackage)
    {
        bool ret = true;

        KeyValuePair<byte, int> pair = new KeyValuePair<byte, int>(msgPackage.majorId, msgPackage.minorId);
        List<KeyValuePair<MessageCallback, MessageDecodeCallback>> callbackList = null;
        msgTable.TryGetValue(pair, out callbackList);

        if (callbackList != null && callbackList.Count > 0)
        {
            // Decodes once, so every handler for this id shares one decoded object, whatever
            // decoder it registered with.
            MessageDecodeCallback generalDecodeCb = callbackList[0].Value;
            object msg = unpack<object>(msgPackage, generalDecodeCb);

            foreach (KeyValuePair<MessageCallback, MessageDecodeCallback> cbpair in callbackList)
            {
                if (cbpair.Key != null && cbpair.Value != null)
                {
                    // The handler call sits on the left of &&, so every handler still runs after
                    // an earlier one has returned false.
                    ret = cbpair.Key(pair.Key, pair.Value, msg) && ret;
                }
            }

            if (onMessageReceivedCB != null)
            {
                onMessageReceivedCB(msgPackage.majorId, msgPackage.minorId, msg);
            }
        }
        else
        {
            if (isDumpMessageSentReceived)
            {
                Debug.Log (string.Format("Message [{0}:{1}] han't processed!", msgPackage.majorId, msgPackage.minorId));
            }

            if (onMessageReceivedCB != null)
            {
                onMessageReceivedCB(msgPackage.majorId, msgPackage.minorId, null);
            }
        }

        return ret;
    }

    /// <summary>
    /// Undoes pack: it decrypts first and then decompresses, the reverse of pack's
    /// compress-then-crypt order.
    /// </summary>
    public T unpack<T>(MessagePackage msgPackage, MessageDecodeCallback decoder) where T : class
    {
        msgPackage.decrypt();
        msgPackage.decompress();

        MemoryStream dataInStream 
            = new MemoryStream(msgPackage.data);
        // The "as" cast yields null when the decoder returns an object that is not a T.
        T msg
            = decoder(dataInStream) as T;
        dataInStream.Dispose();

        if (isDumpMessagePackUnpack)
        {
            Debug.Log(string.Format ("UNPACK MSG: [{0}, {1}] {2}", 
                    msgPackage.majorId, msgPackage.minorId, msg.ToString()
                ) );
        }

        return msg;
    }

    /// <summary>
    /// Puts the serialized bytes at offset 9 of a pooled buffer, records their uncompressed size as
    /// length, then compresses and encrypts the package in that order.
    /// </summary>
    public MessagePackage pack<T>(byte majorId, int minorId, T message, IMessageSerializer<T> serializer) where T : class
    {
        if (isDumpMessagePackUnpack)
        {
            Debug.Log (string.Format ("PACK MSG: [{0}, {1}] {2}", majorId, minorId, message.ToString ()));
        }

        MemoryStream outStream = new MemoryStream ();
        serializer.serialize (outStream, message);

        MessagePackage msgPackage = msgPackagePool.acquire (null);
        msgPackage.majorId = majorId;
        msgPackage.minorId = minorId;
        msgPackage.length = (int) outStream.Length;

        // serialize leaves the stream position at the end. Without the rewind, Read would copy
        // nothing into buf.
        outStream.Seek (0, SeekOrigin.Begin);
        outStream.Read (msgPackage.buf, 9, msgPackage.length);

        msgPackage.curSize = msgPackage.length + 9;

        msgPackage.compress ();
        msgPackage.crypt ();

        outStream.Dispose ();

        return msgPackage;
    }

    public long getOutputMagicNumber()
    {
        return outputMagicNumber;
    }

    /// <summary>
    /// Acknowledges output numbers up to the given value. Example: with blocks 0, 1 and 2 queued,
    /// calling with 1 releases blocks 0 and 1 to the pool and leaves block 2. A value at or below
    /// the current one is ignored.
    /// </summary>
    public void setOutputMagicNumber(long outputMagicNumber)
    {
        if (outputMagicNumber > this.outputMagicNumber)
        {
            // drop message which smaller than outputMagicNumber
            MessageBlock msgBlk = null;
            while (outputMessageDeque.Count > 0 && (msgBlk = outputMessageDeque.First.Value) != null)
            {
                if (msgBlk.magicNumber <= outputMagicNumber)
                {
                    MessageBlock mb = outputMessageDeque.First.Value;
                    msgPackagePool.release(mb.msgPackage);
                    outputMessageDeque.RemoveFirst();
                }
                else
                {
                    break;
                }
            }

            // Kept so that a send on an emptied queue continues from this number plus one.
            this.outputMagicNumber = outputMagicNumber;

            if (isDumpMessageSentReceived)
            {
                Debug.Log (string.Format ("Ouput Magic Number: {0}", outputMagicNumber));
            }
        }
    }

    public long getInputMagicNumber()
    {
        return inputMagicNumber;
    }

    public void setInputMagicNumber(long inputMagicNumber)
    {
        this.inputMagicNumber = inputMagicNumber;
    }

    /// The form most callers use: the message's own MajorId/MinorId enums, uncast.
    public void send<T>(IConvertible majorId, IConvertible minorId, T message, IMessageSerializer<T> serializer) where T : class
    {
        // ToInt32 turns the enum ids into numbers. The cast to byte keeps only the low 8 bits in
        // an unchecked context, so a major id of 300 would become 44.
        send((byte)majorId.ToInt32(null), minorId.ToInt32(null), message, serializer);
    }

    public void send<T>(byte majorId, int minorId, T message, IMessageSerializer<T> serializer) where T : class
    {
        MessagePackage msgPackage = pack<T> (majorId, minorId, message, serializer);

        MessageBlock outputMessageBlk = new MessageBlock();
        // Continues from the newest queued block. Example: with block 5 queued the new block is 6;
        // with an empty queue and outputMagicNumber 7 it is 8.
        outputMessageBlk.magicNumber = (outputMessageDeque.Count > 0) 
            ? outputMessageDeque.Last.Value.magicNumber + 1 
            : outputMagicNumber + 1;
        outputMessageBlk.msgPackage = msgPackage;
        outputMessageDeque.AddLast (outputMessageBlk);

        if (isDumpMessageSentReceived)
        {
            Debug.Log (string.Format ("Send message [{0}|{1}, {2} - {3}bytes].", outputMessageBlk.magicNumber, 
                    outputMessageBlk.msgPackage.majorId, 
                    outputMessageBlk.msgPackage.minorId, 
                    outputMessageBlk.msgPackage.length));
        }

        if (onMessageSentCB != null)
        {
            onMessageSentCB(outputMessageBlk.msgPackage.majorId, outputMessageBlk.msgPackage.minorId, message);
        }

        // The block stays in the queue after dispatch. Only setOutputMagicNumber removes it, so
        // fillRequest keeps including it until then.
        if (dispatcher != null)
        {
            dispatcher.dispatch(outputMessageBlk);
        }
    }

    /// <summary>
    /// A callback/decoder pair that is already registered for the id is not added twice. Equality
    /// compares both delegates, so the same callback with a different decoder counts as a new
    /// entry.
    /// </summary>
    public void addMessageCallback(
        byte majorId, int minorId, 
        MessageCallback callback, 
        MessageDecodeCallback decodeCallback)
    {
        KeyValuePair<byte, int> pair = new KeyValuePair<byte, int>(majorId, minorId);
        KeyValuePair<MessageCallback, MessageDecodeCallback> callbackPair = new KeyValuePair<MessageCallback, MessageDecodeCallback>(callback, decodeCallback);

        List<KeyValuePair<MessageCallback, MessageDecodeCallback>> callbackList = null;
        if (!msgTable.ContainsKey(pair))
        {
            callbackList = new List<KeyValuePair<MessageCallback, MessageDecodeCallback>>();
            msgTable.Add(pair, callbackList);
            callbackList.Add(callbackPair);
        }
        else
        {
            callbackList = msgTable[pair];
            if (!callbackList.Contains(callbackPair))
            {
                callbackList.Add(callbackPair);
            }
        }
    }

    /// <summary>
    /// Only queues the removal unless removeImmediately is set. A handler running inside receive
    /// can therefore unregister without changing the list that receive is enumerating, which would
    /// throw.
    /// </summary>
    public void removeMessageCallback(
        byte majorId, int minorId, 
        MessageCallback callback, MessageDecodeCallback decodeCallback, bool removeImmediately)
    {
        KeyValuePair<byte, int> pair = new KeyValuePair<byte, int>(majorId, minorId);
        if (msgTable.ContainsKey(pair))
        {
            List<KeyValuePair<MessageCallback, MessageDecodeCallback>> callbackList = null;
            msgTable.TryGetValue(pair, out callbackList);
            if (callbackList != null)
            {
                foreach (KeyValuePair<MessageCallback, MessageDecodeCallback> callbackPair in callbackList)
                {
                    if (callbackPair.Key.Equals(callback) && callbackPair.Value.Equals(decodeCallback))
                    {
                        msgRemoveList.Add(new KeyValuePair<KeyValuePair<byte, int>, KeyValuePair<MessageCallback, MessageDecodeCallback>>(pair, callbackPair));
                        // Only the first matching entry is queued; addMessageCallback keeps
                        // entries unique.
                        break;
                    }
                }

                if (removeImmediately)
                {
                    removeMessageCallbackImpl();
                }
            }
        }
    }

    public MessageCallback onMessageSentCB = null;
    public MessageCallback onMessageReceivedCB = null;

    /// <summary>
    /// Applies queued handler removals. Call it outside receive.
    /// </summary>
    public void update()
    {
        removeMessageCallbackImpl();
    }

    /// <summary>
    /// Writes inputMagicNumber as 8 big-endian bytes; for example, 5 becomes 00 00 00 00 00 00 00
    /// 05. Then, for each queued block in order, it writes the block's 8-byte number and its framed
    /// package.
    /// </summary>
    public void fillRequest(ref MemoryStream outStream)
    {
        byte[] inputMagicNumberBytes = BitConverter.GetBytes(inputMagicNumber);
        if (BitConverter.IsLittleEndian)
        {
            Array.Reverse(inputMagicNumberBytes);
        }
        outStream.Write(inputMagicNumberBytes, 0, inputMagicNumberBytes.Length);

        if (outputMessageDeque.Count > 0)
        {
            foreach (MessageBlock msgBlk in outputMessageDeque)
            {
                inputMagicNumberBytes = BitConverter.GetBytes(msgBlk.magicNumber);
                if (BitConverter.IsLittleEndian)
                {
                    Array.Reverse(inputMagicNumberBytes);
                }
                outStream.Write(inputMagicNumberBytes, 0, inputMagicNumberBytes.Length);

                build(msgBlk.msgPackage, ref outStream);
            }
        }
    }

    public bool hasRequest()
    {
        return outputMessageDeque.Count > 0;
    }

    /// <summary>
    /// Removes each queued pair from its id's list, then clears the queue. A pair whose id is no
    /// longer in the table is skipped.
    /// </summary>
    private void removeMessageCallbackImpl()
    {
        foreach (KeyValuePair<KeyValuePair<byte, int>, KeyValuePair<MessageCallback, MessageDecodeCallback>> pair in msgRemoveList)
        {
            List<KeyValuePair<MessageCallback, MessageDecodeCallback>> cbList = null;
            if (!msgTable.TryGetValue(pair.Key, out cbList))
            {
                continue;
            }
            foreach (KeyValuePair<MessageCallback, MessageDecodeCallback> cb in cbList)
            {
                if (cb.Key.Equals(pair.Value.Key))
                {
                    if (cb.Value.Equals(pair.Value.Value))
                    {
                        cbList.Remove(cb);
                        // Leaving the loop straight after Remove avoids continuing an enumeration
                        // of a list that has just changed.
                        break;
                    }
                }
            }

            // Dropping the empty list makes receive treat the id as unhandled.
            if (cbList.Count == 0)
            {
                msgTable.Remove(pair.Key);
            }
        }

        msgRemoveList.Clear();
    }
}

/// <summary>
/// Base for transport components. MessageMan.send passes each new MessageBlock to dispatch as an
/// object, and the fields hold connection settings and flags for subclasses.
/// </summary>
public abstract class MessageDispatcher : MonoBehaviour
{
    public enum MessageType
    {
        PROTOBUF,
        THRIFT,
    }

    public MessageMan msgMan;

    public string hostname;
    public ushort port;

    public string userId;
    public string sessionId;

    public abstract object login(string hostname, ushort port, string username, string data, string zone);

    public abstract void reconnect();
    
    public abstract bool	isConnected();
    
    public abstract void start();
    public abstract void stop();
    
    public abstract void dispatch(object message);

    public MessageType	messageType = MessageType.THRIFT;
    
    public bool	isDumpMessageSentReceived = false;
    public bool	isDumpMessagePackUnpack = false;
    
    public bool	isCompressMessage = false;
    public bool	isCryptMessage = false;
    
    public bool	working = false;
    
    public GameObject errorReceiver = null;
    
    public bool useFixedUpdate = false;
    
    // stop on any out
    private void OnDestroy()
    {
        // Unity calls OnDestroy when the component or its GameObject is destroyed, so the
        // transport is stopped at that point.
        stop();
    }
}

}
