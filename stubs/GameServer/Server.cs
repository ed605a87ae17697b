// The game-server stand-in (no game rules are rebuilt here). One loopback
// TCP port serves both the client's HTTP fetches (server list, notice, patch list, files) and
// Roc over TCP in Thrift mode (login, sequence numbers and acks, the game messages). A test starts
// it in-process:
//     var server = new GameServer.Server();
//     int port = server.start(0);          // 0: a free port
//     ... serverListURL = server.url ...   // "http://127.0.0.1:<port>/"
//     server.stop();
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Thrift.Protocol;

namespace GameServer
{
    /// <summary>Values data/GameServer.json gives the server itself.</summary>
    public sealed class ServerSettings
    {
        /// <summary>The body resource id the role's class shows as (PlayerRoleInfo.BodyResId), by class.</summary>
        public int[] bodyResIdByClazz = new int[0];
        /// <summary>The hero code the role fights as (Fighter2 HeroCode, a mobHeroConf id), by class.</summary>
        public int[] heroCodeByClazz = new int[0];
        /// <summary>Protocol class names pushed, in order, right after a PlayerEnterGameResponse.</summary>
        public List<string> pushesAfterEnterGame = new List<string>();
    }

    public sealed class Server
    {
        /// <summary>The folder of the data files; by default the one copied beside this assembly.</summary>
        public string dataDir = defaultDataDir();
        /// <summary>Folders whose files are served over HTTP (under /res/ or at the top), searched in
        /// order before dataDir/files. resURL in the server list points at /res/. It starts with the
        /// game's packaged bundles (Com/packages, where conf_&lt;lang&gt;.unity3d lies) when this
        /// runs from the repository.</summary>
        public readonly List<string> fileDirs = defaultFileDirs();
        /// <summary>A folder of patches served under /patch/ in place of data/patch_info.txt: its
        /// patch_info.txt, and each subfolder as &lt;subfolder&gt;.zip; null serves none.</summary>
        public string patchDir;
        /// <summary>Roles are kept per account (the login data) across logins, instead of per login.</summary>
        public bool keepRolesPerAccount = false;
        /// <summary>Where the server reports what it receives and sends; null is silent.</summary>
        public Action<string> log;
        /// <summary>Given each game request as the server decoded it (tests read its fields); null is none.</summary>
        public Action<TBase> received;

        private TcpListener listener;
        private Thread acceptThread;
        private readonly List<Socket> open = new List<Socket>();
        private readonly List<RocConnection> rocConnections = new List<RocConnection>();
        private readonly Dictionary<string, Session> sessions = new Dictionary<string, Session>();
        private readonly Dictionary<string, List<Role>> rolesByAccount = new Dictionary<string, List<Role>>();
        private int sessionCounter = 0;
        internal volatile bool stopping;
        internal DataFiles data;
        internal GameMessages game;

        public const string HOST = "127.0.0.1";

        /// <summary>The bound port (0 before start).</summary>
        public int port { get; private set; }

        /// <summary>"http://127.0.0.1:port/": the server list is this plus "&lt;publishId&gt;/".</summary>
        public string url { get { return "http://" + HOST + ":" + port + "/"; } }

        /// <summary>The notice address (NoticePanel.url); the panel appends "&lt;publishId&gt;/".</summary>
        public string noticeURL { get { return url + "notice/"; } }

        /// <summary>The patch address (GameMan.patchURL); the patcher appends "patch_info.txt".</summary>
        public string patchURL { get { return url + "patch/"; } }

        /// <summary>The resource address the server list gives (ServerInfo.resURL).</summary>
        public string resURL { get { return url + "res/"; } }

        /// <summary>Every role created so far, in order.</summary>
        public List<Role> roles
        {
            get {
                lock (sessions) {
                    var all = new List<Role>();
                    foreach (Session s in sessions.Values.Distinct()) {
                        lock (s.gate) {
                            all.AddRange(s.roles.Where(r => !all.Contains(r)));
                        }
                    }
                    return all;
                }
            }
        }

        /// <summary>Listens on 127.0.0.1:port (0 picks a free port) and answers on background threads.
        /// Returns the bound port.</summary>
        public int start(int port)
        {
            if (listener != null) {
                throw new InvalidOperationException("the server is already started");
            }
            stopping = false;
            data = new DataFiles(dataDir, write);
            game = new GameMessages(this);
            if (!Directory.Exists(dataDir)) {
                write("warning: no data folder at " + dataDir);
            }
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            this.port = ((IPEndPoint)listener.LocalEndpoint).Port;
            acceptThread = new Thread(acceptLoop) { IsBackground = true, Name = "GameServer accept" };
            acceptThread.Start();
            write(string.Format("listening on {0}:{1} (data {2})", HOST, this.port, dataDir));
            return this.port;
        }

        /// <summary>Closes the port and every open connection.</summary>
        public void stop()
        {
            if (listener == null) {
                return;
            }
            stopping = true;
            listener.Stop();
            lock (open) {
                foreach (Socket s in open) {
                    try {
                        s.Close();
                    } catch (Exception) {
                    }
                }
                open.Clear();
            }
            acceptThread.Join(2000);
            listener = null;
            write("stopped");
        }

        private void acceptLoop()
        {
            while (!stopping) {
                Socket socket;
                try {
                    socket = listener.AcceptSocket();
                } catch (Exception) {
                    break;
                }
                lock (open) {
                    open.Add(socket);
                }
                new Thread(() => serve(socket)) { IsBackground = true, Name = "GameServer connection" }.Start();
            }
        }

        private void serve(Socket socket)
        {
            try {
                socket.NoDelay = true;
                var first = new byte[1];
                if (socket.Receive(first, 0, 1, SocketFlags.Peek) == 1) {
                    // HTTP begins with a method name; a Roc frame with its flag byte (0x00-0x07).
                    if (first[0] >= 'A' && first[0] <= 'Z') {
                        new Http(this, socket).run();
                    } else {
                        var roc = new RocConnection(this, socket);
                        lock (rocConnections) {
                            rocConnections.Add(roc);
                        }
                        try {
                            roc.run();
                        } finally {
                            lock (rocConnections) {
                                rocConnections.Remove(roc);
                            }
                        }
                    }
                }
            } catch (Exception e) {
                if (!stopping) {
                    write("connection failed: " + e);
                }
            } finally {
                try {
                    socket.Close();
                } catch (Exception) {
                }
                lock (open) {
                    open.Remove(socket);
                }
            }
        }

        /// <summary>Sends these pushes (names as in a "pushes" list), unasked, on every connection whose
        /// login has a role in the game: what a server sends on its own, e.g. a payment's result.</summary>
        public void push(params string[] pushNames)
        {
            lock (rocConnections) {
                foreach (RocConnection roc in rocConnections) {
                    roc.push(new List<string>(pushNames));
                }
            }
        }

        // ---------------------------------------------------------------------------------------
        // Sessions.
        // ---------------------------------------------------------------------------------------

        internal Session newSession(string userId, string sessionId, string account)
        {
            lock (sessions) {
                int n = ++sessionCounter;
                var s = new Session();
                s.userId = string.IsNullOrEmpty(userId) ? "u" + n : userId;
                s.sessionId = string.IsNullOrEmpty(sessionId) ? "s" + n + "-" + Guid.NewGuid().ToString("N").Substring(0, 12) : sessionId;
                s.account = account;
                if (keepRolesPerAccount && account != null) {
                    List<Role> kept;
                    if (!rolesByAccount.TryGetValue(account, out kept)) {
                        kept = new List<Role>();
                        rolesByAccount[account] = kept;
                    }
                    s.roles = kept;
                }
                sessions[s.sessionId] = s;
                write(string.Format("   session {0} for user {1}", s.sessionId, s.userId));
                return s;
            }
        }

        internal Session findSession(string sessionId)
        {
            lock (sessions) {
                Session s;
                return sessions.TryGetValue(sessionId, out s) ? s : null;
            }
        }

        // ---------------------------------------------------------------------------------------
        // Data files.
        // ---------------------------------------------------------------------------------------

        internal ServerSettings settings
        {
            get {
                JObject o = data.read("GameServer.json", null) as JObject;
                return o != null ? o.ToObject<ServerSettings>() : new ServerSettings();
            }
        }

        /// <summary>Protocol class names pushed, in order, right after the reply to a request: the
        /// "pushes" list of data/<request class>.json ("pushesBefore": sent just before the reply).
        /// A name "Class:file" fills the push from data/file.json instead of data/Class.json.</summary>
        internal List<string> pushesAfter(TBase request, string list)
        {
            JObject o = data.read(request.GetType().Name + ".json", null) as JObject;
            JToken pushes = o != null ? o[list] : null;
            return pushes != null ? pushes.ToObject<List<string>>() : new List<string>();
        }

        /// <summary>The file the reply to a request is filled from when data/<request class>.json names
        /// one under "reply" (e.g. "ShopListGoodsStockResponse_$request.ShopType") and it is there;
        /// else null, and data/<reply class>.json fills it.</summary>
        internal string replyFileOf(TBase request)
        {
            JObject o = data.read(request.GetType().Name + ".json", null) as JObject;
            JToken reply = o != null ? o["reply"] : null;
            if (reply == null) {
                return null;
            }
            string fileName = withRequestFields((string)reply, request);
            return File.Exists(Path.Combine(dataDir, fileName + ".json")) ? fileName : null;
        }

        /// <summary>The file name with each "$request.<Field>" replaced by that field's value.</summary>
        internal static string withRequestFields(string fileName, TBase request)
        {
            if (request == null) return fileName;
            foreach (PropertyInfo p in request.GetType().GetProperties()) {
                fileName = fileName.Replace("$request." + p.Name, Convert.ToString(p.GetValue(request)));
            }
            return fileName;
        }

        internal int bodyResIdOf(Role role)
        {
            return byClazz(settings.bodyResIdByClazz, role);
        }

        private static int byClazz(int[] ids, Role role)
        {
            int clazz = role != null ? role.clazz : 0;
            return ids != null && ids.Length > 0 ? ids[clazz >= 0 && clazz < ids.Length ? clazz : 0] : 0;
        }

        /// <summary>The values a data file can name as "$name".</summary>
        internal Dictionary<string, JToken> templateValues(Session session)
        {
            Role role = session != null ? session.current : null;
            long now = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
            var values = new Dictionary<string, JToken> {
                { "host", HOST },
                { "port", port },
                { "url", url },
                { "resURL", resURL },
                { "nowMillis", now },
                { "nowSeconds", now / 1000 },
                { "timeZoneOffsetMillis", (long)TimeZoneInfo.Local.GetUtcOffset(DateTime.Now).TotalMilliseconds },
                { "account", session != null ? session.account ?? "" : "" },
                { "userId", session != null ? session.userId : "" },
                { "roleName", role != null ? role.name ?? "" : "" },
                { "roleSex", role != null ? role.sex : 0 },
                { "roleClazz", role != null ? role.clazz : 0 },
                { "roleBodyResId", bodyResIdOf(role) },
                { "roleHeroCode", byClazz(settings.heroCodeByClazz, role) },
                { "roleEnterGameCount", role != null ? role.enterGameCount : 0 },
                { "rolePid", role != null ? new JObject { { "Time", role.idTime }, { "ClockSeqAndNode", role.idClockSeqAndNode } } : (JToken)JValue.CreateNull() },
            };
            return values;
        }

        internal void fillFromData(TBase message, Session session, string fileName = null, TBase request = null)
        {
            Dictionary<string, JToken> values = templateValues(session);
            if (request != null) {
                foreach (PropertyInfo p in request.GetType().GetProperties()) {
                    object v = p.CanRead && p.GetIndexParameters().Length == 0 ? p.GetValue(request) : null;
                    if (v != null) {
                        values["request." + p.Name] = JToken.FromObject(v);
                    }
                }
            }
            data.fill(message, values, fileName);
        }

        /// <summary>The folders files are served from, in the order they are searched.</summary>
        public IEnumerable<string> servedFolders()
        {
            foreach (string dir in fileDirs) {
                yield return dir;
            }
            yield return Path.Combine(dataDir, "files");
        }

        internal void write(string line)
        {
            Action<string> l = log;
            if (l != null) {
                l("[GameServer] " + line);
            }
        }

        private static List<string> defaultFileDirs()
        {
            var dirs = new List<string>();
            string packages = findInRepository(Path.Combine("Com", "packages"));
            if (packages != null) {
                dirs.Add(packages);
            }
            return dirs;
        }

        /// <summary>The folder at this path below the first folder above the program that has it.</summary>
        private static string findInRepository(string relative)
        {
            for (DirectoryInfo d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent) {
                string candidate = Path.Combine(d.FullName, relative);
                if (Directory.Exists(candidate)) {
                    return candidate;
                }
            }
            return null;
        }

        private static string defaultDataDir()
        {
            string beside = Path.Combine(Path.GetDirectoryName(typeof(Server).Assembly.Location) ?? ".", "GameServerData");
            if (Directory.Exists(beside)) {
                return beside;
            }
            // Run from a build that did not copy the data: the folder in the source tree.
            return findInRepository(Path.Combine("stubs", "GameServer", "data")) ?? beside;
        }
    }
}
