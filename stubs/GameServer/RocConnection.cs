// Part of the game-server stand-in (no game rules are rebuilt here): one Roc TCP connection in
// Thrift mode, framed as SocketMessageDispatcher codes it (network.md 1.3-1.6). Client frames:
// [flag][size:3] [sessLen:3 session]? [ack:8]? {[bflag][seq:8]? MessagePackage}*. Reply frames
// carry flag 0x06 (never 0x01: the client does not read a session), the ack of the highest client
// block processed, and blocks numbered 0, 1, 2 ... per session with bflag 0x01. The message
// packages are read and written with the Roc MessageMan (parse/build/pack/unpack) and the Thrift
// classes' own Read/Write.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using Org.ValvoLix.Roc;
using Org.ValvoLix.Roc.Protocol.Thrift;
using Com.BradeRio.MoeOfLegends.GameServer.Protocol;
using Thrift.Protocol;

namespace GameServer
{
    internal sealed class RocConnection
    {
        private const byte HAS_USER_SESSION = 0x01;
        private const byte HAS_OUTPUT_MAGIC_NUMBER = 0x02;
        private const byte HAS_MESSAGE_LIST = 0x04;
        /// <summary>The client's receive buffer less the 4 header bytes (SocketMessageDispatcher.StateObject).</summary>
        private const int MAX_FRAME_DATA = 655380 - 4;
        private const int MAX_CLIENT_FRAME = 16 * 1024 * 1024;

        private readonly Server server;
        private readonly Socket socket;
        private readonly NetworkStream stream;
        private readonly MessageMan msgMan = new MessageMan();
        private readonly string peer;
        private Session session;

        private struct Block
        {
            public byte flag;
            public long seq;
            public MessagePackage package;
        }

        public RocConnection(Server server, Socket socket)
        {
            this.server = server;
            this.socket = socket;
            this.stream = new NetworkStream(socket, false);
            this.peer = Convert.ToString(socket.RemoteEndPoint);
        }

        public void run()
        {
            server.write("roc connection from " + peer);
            try {
                var head = new byte[4];
                while (readExactly(head, 4)) {
                    byte flag = head[0];
                    int size = head[1] << 16 | head[2] << 8 | head[3];
                    if (size > MAX_CLIENT_FRAME) {
                        throw new InvalidDataException("frame of " + size + " bytes");
                    }
                    var body = new byte[size];
                    if (!readExactly(body, size)) {
                        break;
                    }
                    handleFrame(flag, body);
                }
            } catch (Exception e) when (e is IOException || e is SocketException || e is ObjectDisposedException || e is InvalidDataException) {
                if (!server.stopping) {
                    server.write("roc connection " + peer + " ended: " + e.Message);
                }
            } finally {
                stream.Dispose();
                try {
                    socket.Close();
                } catch (Exception) {
                }
                server.write("roc connection from " + peer + " closed");
            }
        }

        private bool readExactly(byte[] buf, int count)
        {
            int got = 0;
            while (got < count) {
                int n = stream.Read(buf, got, count - got);
                if (n <= 0) {
                    return false;
                }
                got += n;
            }
            return true;
        }

        private void handleFrame(byte flag, byte[] body)
        {
            MemoryStream input = new MemoryStream(body, 0, body.Length, false);
            UserSession userSession = null;
            if ((flag & HAS_USER_SESSION) != 0) {
                int length = input.ReadByte() << 16 | input.ReadByte() << 8 | input.ReadByte();
                var bytes = new byte[length];
                input.Read(bytes, 0, length);
                userSession = new ThriftSerializer<UserSession>(() => new UserSession()).deserialize(new MemoryStream(bytes));
            }
            bool hasAck = (flag & HAS_OUTPUT_MAGIC_NUMBER) != 0;
            long ack = hasAck ? readInt64(input) : -1;
            var blocks = new List<Block>();
            if ((flag & HAS_MESSAGE_LIST) != 0) {
                while (input.Position < input.Length) {
                    var block = new Block();
                    block.flag = (byte)input.ReadByte();
                    block.seq = (block.flag & 0x01) != 0 ? readInt64(input) : -1;
                    block.package = msgMan.parse(ref input);
                    blocks.Add(block);
                }
            }

            // A frame carrying a session belongs to that login, also on a new connection (the
            // client reconnects without logging in again).
            if (userSession != null && !string.IsNullOrEmpty(userSession.SessionId)) {
                Session known = server.findSession(userSession.SessionId);
                if (known == null && session == null) {
                    known = server.newSession(userSession.UserId, userSession.SessionId, null);
                    if (hasAck) {
                        // The client drops server blocks numbered at or below its ack.
                        known.nextServerSeq = ack + 1;
                    }
                    server.write("   unknown session " + userSession.SessionId + " taken on as a new one");
                }
                if (known != null && known != session) {
                    attach(known, hasAck, ack);
                }
            }
            if (session != null && hasAck) {
                lock (session.gate) {
                    session.acknowledge(ack);
                }
            }

            foreach (Block block in blocks) {
                try {
                    handleBlock(block);
                } finally {
                    msgMan.msgPackagePool.release(block.package);
                }
            }
        }

        /// <summary>Takes on a session from an earlier connection and sends what it has not acknowledged.</summary>
        private void attach(Session known, bool hasAck, long ack)
        {
            session = known;
            lock (session.gate) {
                if (hasAck) {
                    session.acknowledge(ack);
                }
                server.write(string.Format("   session {0} continues on this connection ({1} unacknowledged blocks resent)", session.sessionId, session.unacked.Count));
                if (session.unacked.Count > 0) {
                    sendBlocks(new List<KeyValuePair<long, byte[]>>(session.unacked));
                }
            }
        }

        private void handleBlock(Block block)
        {
            byte major = block.package.majorId;
            int minor = block.package.minorId;
            if (major == (byte)MajorId.ROC && minor == (int)RocMinorId.LOGIN_REQ) {
                // A login starts a new session: sequence numbers start again on both sides.
                var request = msgMan.unpack<LoginRequest>(block.package, new ThriftSerializer<LoginRequest>(() => new LoginRequest()).deserialize);
                session = server.newSession(null, null, request != null ? (request.Data ?? request.Username) : null);
                server.write(string.Format("<- LoginRequest {0}", request));
                var response = new LoginResponse();
                response.ErrorCode = LoginErrorCode.OK;
                response.UserId = session.userId;
                response.SessionId = session.sessionId;
                lock (session.gate) {
                    reply(new List<Reply> { new Reply(major, (int)RocMinorId.LOGIN_RES, response) });
                }
                return;
            }

            if (session == null) {
                session = server.newSession(null, null, null);
                server.write("   a message before any login: new session " + session.sessionId);
            }
            lock (session.gate) {
                if ((block.flag & 0x01) != 0) {
                    if (block.seq <= session.lastClientSeq) {
                        // Resent after a reconnect and already answered: only acknowledge it.
                        sendAck();
                        return;
                    }
                    session.lastClientSeq = block.seq;
                }
                List<Reply> replies;
                if (major == (byte)MajorId.ROC) {
                    replies = handleRoc(block.package, minor);
                } else {
                    replies = server.game.handle(session, block.package, msgMan);
                }
                if (replies.Count > 0) {
                    reply(replies);
                } else if ((block.flag & 0x01) != 0) {
                    sendAck();
                }
            }
        }

        /// <summary>Sends the pushes unasked, when this connection's login has a role in the game.</summary>
        internal void push(List<string> pushNames)
        {
            Session s = session;
            if (s == null || s.current == null) {
                return;
            }
            lock (s.gate) {
                var replies = new List<Reply>();
                server.game.addPushes(replies, pushNames, (byte)GameServerMajorId.MOL, s, null);
                reply(replies);
            }
        }

        private List<Reply> handleRoc(MessagePackage package, int minor)
        {
            var replies = new List<Reply>();
            switch ((RocMinorId)minor) {
            case RocMinorId.PONG:
                break;
            case RocMinorId.PING:
                replies.Add(new Reply((byte)MajorId.ROC, (int)RocMinorId.PONG, new Pong()));
                break;
            case RocMinorId.LOGOUT_REQ: {
                server.write("<- LogoutRequest");
                var response = new LogoutResponse();
                response.ErrorCode = LogoutErrorCode.OK;
                replies.Add(new Reply((byte)MajorId.ROC, (int)RocMinorId.LOGOUT_RES, response));
                break;
            }
            default:
                server.write(string.Format("roc message [1:{0}] is not answered", minor));
                break;
            }
            return replies;
        }

        /// <summary>Numbers the replies, keeps them until acknowledged and sends them. Called under session.gate.</summary>
        private void reply(List<Reply> replies)
        {
            var blocks = new List<KeyValuePair<long, byte[]>>();
            var serializer = new ThriftSerializer<TBase>(null);
            foreach (Reply r in replies) {
                MessagePackage package = msgMan.pack<TBase>(r.majorId, r.minorId, r.message, serializer);
                var output = new MemoryStream();
                msgMan.build(package, ref output);
                msgMan.msgPackagePool.release(package);
                long seq = session.nextServerSeq++;
                var block = new KeyValuePair<long, byte[]>(seq, output.ToArray());
                session.unacked.Add(block);
                blocks.Add(block);
                server.write(string.Format("-> #{0} {1}", seq, r.message));
            }
            sendBlocks(blocks);
        }

        /// <summary>Frames of flag 0x06: the ack, then the blocks (several frames if they would not fit one).</summary>
        private void sendBlocks(List<KeyValuePair<long, byte[]>> blocks)
        {
            int i = 0;
            while (i < blocks.Count) {
                var frame = new MemoryStream();
                frame.Write(new byte[4], 0, 4);
                writeInt64(frame, session.lastClientSeq);
                do {
                    frame.WriteByte(0x01);
                    writeInt64(frame, blocks[i].Key);
                    frame.Write(blocks[i].Value, 0, blocks[i].Value.Length);
                    i++;
                } while (i < blocks.Count && frame.Length - 4 + 9 + blocks[i].Value.Length <= MAX_FRAME_DATA);
                send(frame, HAS_OUTPUT_MAGIC_NUMBER | HAS_MESSAGE_LIST);
            }
        }

        /// <summary>A frame with only the ack (flag 0x02, 8 bytes), for blocks that need no answer.</summary>
        private void sendAck()
        {
            var frame = new MemoryStream();
            frame.Write(new byte[4], 0, 4);
            writeInt64(frame, session.lastClientSeq);
            send(frame, HAS_OUTPUT_MAGIC_NUMBER);
        }

        private void send(MemoryStream frame, int flag)
        {
            byte[] bytes = frame.ToArray();
            int size = bytes.Length - 4;
            bytes[0] = (byte)flag;
            bytes[1] = (byte)(size >> 16);
            bytes[2] = (byte)(size >> 8);
            bytes[3] = (byte)size;
            try {
                lock (stream) {
                    stream.Write(bytes, 0, bytes.Length);
                }
            } catch (Exception e) when (e is IOException || e is ObjectDisposedException || e is SocketException) {
                server.write("send to " + peer + " failed (kept for a reconnect): " + e.Message);
            }
        }

        private static long readInt64(Stream input)
        {
            long v = 0;
            for (int i = 0; i < 8; i++) {
                int b = input.ReadByte();
                if (b < 0) {
                    throw new InvalidDataException("frame ends inside a number");
                }
                v = v << 8 | (uint)b;
            }
            return v;
        }

        private static void writeInt64(Stream output, long v)
        {
            for (int shift = 56; shift >= 0; shift -= 8) {
                output.WriteByte((byte)(v >> shift));
            }
        }
    }
}
