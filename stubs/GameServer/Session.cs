// Part of the game-server stand-in (no game rules are rebuilt here): the state one Roc login
// keeps (its sequence numbers, unacknowledged replies and the roles created on it) and the answers
// to the game messages. The role list, create role, enter game and online role list are answered
// from that state; every other request gets its reply class with error code OK, the request's
// same-named fields echoed, and the values of data/<ReplyClass>.json.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using Com.BradeRio.MoeOfLegends.GameServer.Protocol;
using Newtonsoft.Json.Linq;
using Org.ValvoLix.Roc;
using Thrift.Protocol;

namespace GameServer
{
    /// <summary>A role as created on this server: what the client sent, and the id given to it.</summary>
    public sealed class Role
    {
        public string name;
        public int sex;
        public int clazz;
        public long idTime;
        public long idClockSeqAndNode;
        public int enterGameCount;

        public PID id()
        {
            var pid = new PID();
            pid.Time = idTime;
            pid.ClockSeqAndNode = idClockSeqAndNode;
            return pid;
        }

        public bool isId(PID pid)
        {
            return pid != null && pid.Time == idTime && pid.ClockSeqAndNode == idClockSeqAndNode;
        }
    }

    /// <summary>One reply: the header ids and the Thrift message.</summary>
    public struct Reply
    {
        public byte majorId;
        public int minorId;
        public TBase message;

        public Reply(byte majorId, int minorId, TBase message)
        {
            this.majorId = majorId;
            this.minorId = minorId;
            this.message = message;
        }
    }

    /// <summary>The state of one Roc login; a reconnect carrying its session finds it again.</summary>
    public sealed class Session
    {
        public readonly object gate = new object();
        public string userId;
        public string sessionId;
        public string account;
        /// <summary>Highest client block sequence number processed (the ack sent back).</summary>
        public long lastClientSeq = -1;
        /// <summary>Next sequence number for a server block (0, 1, 2 ...).</summary>
        public long nextServerSeq = 0;
        /// <summary>Server blocks not yet acknowledged: sequence number and message package bytes.</summary>
        public readonly List<KeyValuePair<long, byte[]>> unacked = new List<KeyValuePair<long, byte[]>>();
        public List<Role> roles = new List<Role>();
        public Role current;
        /// <summary>The FightReason of the last FightBeginNotify2 pushed ("$fightReason" in a push's file name).</summary>
        public string fightReason = "";

        public void acknowledge(long ack)
        {
            unacked.RemoveAll(b => b.Key <= ack);
        }
    }

    /// <summary>Answers the game messages (major MOL) of a session.</summary>
    public sealed class GameMessages
    {
        private static long nextRoleSerial = 0;

        private readonly Server server;

        public GameMessages(Server server)
        {
            this.server = server;
        }

        public List<Reply> handle(Session session, MessagePackage package, MessageMan msgMan)
        {
            var replies = new List<Reply>();
            byte major = package.majorId;
            int minor = package.minorId;
            string name = ProtocolTable.nameOf(minor);
            if (!ProtocolTable.isRequest(minor)) {
                server.write(string.Format("game message {0} [{1}:{2}] is not a request; no answer", name, major, minor));
                return replies;
            }

            TBase request = decode(package, msgMan);
            server.write(string.Format("<- {0} [{1}:{2}] {3}", name, major, minor, request));
            if (server.received != null && request != null) {
                server.received(request);
            }

            int replyId = ProtocolTable.replyOf(minor);
            TBase reply = newReply(replyId, major, request);
            switch ((GameServerMinorId)minor) {
            case GameServerMinorId.PLAYER_GET_ROLE_LIST_REQ:
                server.fillFromData(reply, session);
                ((PlayerGetRoleListResponse)reply).PlayerList = session.roles.ConvertAll(r => { var b = new PlayerRoleBrief(); b.Id = r.id(); return b; });
                break;
            case GameServerMinorId.PLAYER_CREATE_ROLE_REQ: {
                var create = request as PlayerCreateRoleRequest;
                var role = new Role();
                role.name = create != null ? create.RoleName : null;
                role.sex = create != null ? create.Sex : 0;
                role.clazz = create != null ? create.Clazz : 0;
                role.idTime = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
                role.idClockSeqAndNode = Interlocked.Increment(ref nextRoleSerial);
                session.roles.Add(role);
                session.current = role;
                server.write(string.Format("   role created: \"{0}\", class {1}, sex {2}", role.name, role.clazz, role.sex));
                server.fillFromData(reply, session);
                ((PlayerCreateRoleResponse)reply).PlayerId = role.id();
                break;
            }
            case GameServerMinorId.PLAYER_ENTER_GAME_REQ: {
                var enter = request as PlayerEnterGameRequest;
                Role role = session.roles.Find(r => enter != null && r.isId(enter.PlayerId));
                if (role == null) {
                    setErrorCode(reply, (int)PlayerEnterGameErrorCode.INVALID_PLAYER);
                    break;
                }
                session.current = role;
                server.fillFromData(reply, session);
                ((PlayerEnterGameResponse)reply).PlayerId = role.id();
                // Counted after answering: a role's first entry answers EnterGameCount 0.
                role.enterGameCount++;
                DataFiles.fillEmptyLists(reply);
                addPushes(replies, server.pushesAfter(request, "pushesBefore"), major, session, request);
                replies.Add(new Reply(major, replyId, reply));
                // The pushes a server sends once a role is in the game.
                addPushes(replies, server.settings.pushesAfterEnterGame, major, session, null);
                return replies;
            }
            case GameServerMinorId.PLAYER_GET_ONLINE_ROLE_LIST_REQ: {
                // The data file places the role ($roleName, $roleBodyResId); without one the
                // role itself is the self entry.
                server.fillFromData(reply, session);
                var online = (PlayerGetOnlineRoleListResponse)reply;
                if (online.SelfRoleInfo == null) {
                    var self = new PlayerRoleInfo();
                    self.Name = session.current != null ? session.current.name : "";
                    self.BodyResId = server.bodyResIdOf(session.current);
                    self.Level = 1;
                    online.SelfRoleInfo = self;
                }
                break;
            }
            default:
                server.fillFromData(reply, session, request != null ? server.replyFileOf(request) : null, request);
                break;
            }
            DataFiles.fillEmptyLists(reply);
            if (request != null) {
                addPushes(replies, server.pushesAfter(request, "pushesBefore"), major, session, request);
            }
            replies.Add(new Reply(major, replyId, reply));
            if (request != null) {
                addPushes(replies, server.pushesAfter(request, "pushes"), major, session, request);
            }
            return replies;
        }

        internal void addPushes(List<Reply> replies, List<string> pushes, byte major, Session session, TBase request)
        {
            foreach (string push in pushes) {
                TBase notify = newPush(push, major, session, request);
                if (notify != null) {
                    replies.Add(new Reply(major, (int)notify.GetType().GetProperty("MinorId").GetValue(notify), notify));
                }
            }
        }

        /// <summary>A push named by its class ("Class" or "Class:file"), filled from its data file,
        /// where "$request.Field" names a field of the request it follows. A file name holding
        /// "$request.Field" takes that field's value; no such file, no push.</summary>
        public TBase newPush(string pushName, byte major, Session session, TBase request = null)
        {
            string[] parts = pushName.Split(':');
            string className = parts[0];
            if (parts.Length > 1 && (request != null && parts[1].Contains("$request.") || parts[1].Contains("$fightReason"))) {
                parts[1] = Server.withRequestFields(parts[1], request).Replace("$fightReason", session.fightReason);
                if (!File.Exists(Path.Combine(server.dataDir, parts[1] + ".json"))) {
                    return null;
                }
            }
            Type t = ProtocolTable.typeNamed(className);
            if (t == null || t.GetProperty("MinorId") == null) {
                server.write("warning: no protocol message named " + className);
                return null;
            }
            var notify = (TBase)Activator.CreateInstance(t);
            setMajor(notify, major);
            server.fillFromData(notify, session, parts.Length > 1 ? parts[1] : null, request);
            DataFiles.fillEmptyLists(notify);
            if (notify is FightBeginNotify2) {
                session.fightReason = ((FightBeginNotify2)notify).Info.FightReason.ToString();
            }
            return notify;
        }

        private TBase decode(MessagePackage package, MessageMan msgMan)
        {
            Type t = ProtocolTable.typeOf(package.minorId);
            if (t == null) {
                return null;
            }
            try {
                var serializer = new ThriftSerializer<TBase>(() => (TBase)Activator.CreateInstance(t));
                return msgMan.unpack<TBase>(package, serializer.deserialize);
            } catch (Exception e) {
                server.write(string.Format("warning: {0} could not be read: {1}", t.Name, e.Message));
                return null;
            }
        }

        /// <summary>The reply class for the id (a bare {major, minor, errorCode} struct when the game
        /// has none), error code OK, and the request's same-named fields copied over.</summary>
        private TBase newReply(int replyId, byte major, TBase request)
        {
            Type t = ProtocolTable.typeOf(replyId);
            if (t == null) {
                server.write("warning: no protocol class for reply " + ProtocolTable.nameOf(replyId) + "; a bare OK is sent");
                return new BareReply(major, replyId);
            }
            var reply = (TBase)Activator.CreateInstance(t);
            setMajor(reply, major);
            setErrorCode(reply, 0);
            if (request != null) {
                foreach (PropertyInfo p in t.GetProperties()) {
                    if (p.Name == "MajorId" || p.Name == "MinorId" || p.Name == "ErrorCode" || !p.CanWrite) {
                        continue;
                    }
                    PropertyInfo q = request.GetType().GetProperty(p.Name);
                    if (q == null || q.PropertyType != p.PropertyType || !q.CanRead) {
                        continue;
                    }
                    object v = q.GetValue(request);
                    if (v != null) {
                        p.SetValue(reply, v);
                    }
                }
            }
            return reply;
        }

        private static void setMajor(TBase message, byte major)
        {
            PropertyInfo p = message.GetType().GetProperty("MajorId");
            if (p != null && p.CanWrite) {
                p.SetValue(message, Enum.ToObject(p.PropertyType, (int)major));
            }
        }

        private static void setErrorCode(TBase message, int code)
        {
            PropertyInfo p = message.GetType().GetProperty("ErrorCode");
            if (p == null || !p.CanWrite) {
                if (message is BareReply) {
                    ((BareReply)message).errorCode = code;
                }
                return;
            }
            p.SetValue(message, p.PropertyType.IsEnum ? Enum.ToObject(p.PropertyType, code) : Convert.ChangeType(code, p.PropertyType));
        }
    }

    /// <summary>A reply with only the three common fields, for an id the game has no class for.</summary>
    public sealed class BareReply : TBase
    {
        public int majorId;
        public int minorId;
        public int errorCode;

        public BareReply(int majorId, int minorId)
        {
            this.majorId = majorId;
            this.minorId = minorId;
        }

        public void Read(TProtocol iprot)
        {
            iprot.ReadStructBegin();
            while (true) {
                TField field = iprot.ReadFieldBegin();
                if (field.Type == TType.Stop) {
                    break;
                }
                TProtocolUtil.Skip(iprot, field.Type);
                iprot.ReadFieldEnd();
            }
            iprot.ReadStructEnd();
        }

        public void Write(TProtocol oprot)
        {
            oprot.WriteStructBegin(new TStruct("BareReply"));
            writeI32(oprot, 1, "majorId", majorId);
            writeI32(oprot, 2, "minorId", minorId);
            writeI32(oprot, 3, "errorCode", errorCode);
            oprot.WriteFieldStop();
            oprot.WriteStructEnd();
        }

        private static void writeI32(TProtocol oprot, short id, string name, int value)
        {
            var field = new TField();
            field.Name = name;
            field.Type = TType.I32;
            field.ID = id;
            oprot.WriteFieldBegin(field);
            oprot.WriteI32(value);
            oprot.WriteFieldEnd();
        }

        public override string ToString()
        {
            return string.Format("BareReply(MajorId: {0}, MinorId: {1}, ErrorCode: {2})", majorId, minorId, errorCode);
        }
    }
}
