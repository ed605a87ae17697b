// Part of the game-server stand-in (no game rules are rebuilt here): the few HTTP answers the
// client's start path fetches, on the same loopback port as Roc (a connection whose first byte is
// a letter is HTTP). One GET (or HEAD) per connection, answered with Connection: close.
//   <anything>/notice/<publishId>/  the notice HTML NoticePanel shows (data/notice.html)
//   <anything>/patch_info.txt       the patch list PatcherSubPanel reads (data/patch_info.txt)
//   /patch/<file> with a patch folder  that folder's patch_info.txt, and <name>.zip zipped from
//                                   its subfolder <name> (what Patcher downloads)
//   /res/<file>, /<file>            files from the served folders (the config bundle
//                                   conf_<lang>.unity3d, resource bundles), query string ignored;
//                                   one they lack: see standInFor
//   any other path ending in "/"    the server list ServerMan reads (data/server_list.json,
//                                   pointing at this server), whatever the publish id
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    internal sealed class Http
    {
        private const int MAX_HEAD = 64 * 1024;

        private readonly Server server;
        private readonly Socket socket;

        public Http(Server server, Socket socket)
        {
            this.server = server;
            this.socket = socket;
        }

        public void run()
        {
            using (var stream = new NetworkStream(socket, true)) {
                try {
                    string head = readHead(stream);
                    if (head == null) {
                        return;
                    }
                    string[] requestLine = head.Split(new[] { "\r\n" }, StringSplitOptions.None)[0].Split(' ');
                    if (requestLine.Length < 2) {
                        respond(stream, 400, "Bad Request", "text/plain", Encoding.UTF8.GetBytes("bad request\n"), false);
                        return;
                    }
                    string method = requestLine[0];
                    string target = requestLine[1];
                    bool headOnly = method == "HEAD";
                    if (method != "GET" && !headOnly) {
                        respond(stream, 405, "Method Not Allowed", "text/plain", Encoding.UTF8.GetBytes("only GET\n"), false);
                        return;
                    }
                    answer(stream, target, headOnly);
                    socket.Shutdown(SocketShutdown.Send);
                } catch (Exception e) when (e is IOException || e is SocketException || e is ObjectDisposedException) {
                }
            }
        }

        private void answer(Stream stream, string target, bool headOnly)
        {
            int q = target.IndexOfAny(new[] { '?', '#' });
            string path = Uri.UnescapeDataString(q >= 0 ? target.Substring(0, q) : target);
            if (path.StartsWith("http://", StringComparison.OrdinalIgnoreCase)) {
                path = new Uri(path).AbsolutePath;
            }

            if (path.Contains("/notice/") && path.EndsWith("/")) {
                // The file's own comments (its header) are not part of the notice.
                string html = Regex.Replace(server.data.readText("notice.html") ?? "", "<!--.*?-->\\s*", "", RegexOptions.Singleline);
                ok(stream, target, "text/html; charset=utf-8", Encoding.UTF8.GetBytes(html), headOnly);
                return;
            }

            if (server.patchDir != null && path.StartsWith("/patch/")) {
                byte[] patch = patchFile(path.Substring(7));
                if (patch != null) {
                    ok(stream, target, contentTypeOf(path), patch, headOnly);
                    return;
                }
            }

            string file = findFile(path) ?? findFile(standInFor(path));
            if (file != null) {
                ok(stream, target, contentTypeOf(file), File.ReadAllBytes(file), headOnly);
                return;
            }

            if (path.EndsWith("/patch_info.txt")) {
                JToken info = server.data.read("patch_info.txt", null);
                string text = info != null ? info.ToString(Formatting.None) : "{\"lastVersion\":0,\"patches\":[]}";
                ok(stream, target, "text/plain; charset=utf-8", Encoding.UTF8.GetBytes(text), headOnly);
                return;
            }

            if (path.EndsWith("/")) {
                JToken list = server.data.read("server_list.json", server.templateValues(null)) ?? new JArray();
                ok(stream, target, "application/json; charset=utf-8", Encoding.UTF8.GetBytes(list.ToString(Formatting.Indented)), headOnly);
                return;
            }

            server.write("http GET " + target + " -> 404");
            respond(stream, 404, "Not Found", "text/plain", Encoding.UTF8.GetBytes("not found: " + path + "\n"), headOnly);
        }

        /// <summary>The file the path names in the served folders (under /res/ or at the top); null when
        /// there is none or the path leaves the folder.</summary>
        private string findFile(string path)
        {
            string relative = path.StartsWith("/res/") ? path.Substring(5) : path.TrimStart('/');
            if (relative.Length == 0 || relative.EndsWith("/")) {
                return null;
            }
            foreach (string dir in server.servedFolders()) {
                string root = Path.GetFullPath(dir);
                string full = Path.GetFullPath(Path.Combine(root, relative));
                if (!full.StartsWith(root.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar)) {
                    continue;
                }
                if (File.Exists(full)) {
                    return full;
                }
            }
            return null;
        }

        /// <summary>What answers a bundle the folders do not hold: art is not in the repository, so
        /// prefabs/&lt;kind&gt;/&lt;name&gt;.unity3d gets the kind's blank-art bundle art/&lt;kind&gt;.unity3d; a config
        /// bundle conf_&lt;lang&gt;.unity3d gets conf_enUS.unity3d (its tables hold no translated text).</summary>
        private static string standInFor(string path)
        {
            Match art = Regex.Match(path, "^(/res)?/prefabs/([^/]+)/[^/]+\\.unity3d$");
            if (art.Success) {
                return "/art/" + art.Groups[2].Value + ".unity3d";
            }
            return Regex.IsMatch(path, "^(/res)?/conf_[^/]+\\.unity3d$") ? "/conf_enUS.unity3d" : "/";
        }

        /// <summary>From the patch folder: patch_info.txt, or &lt;name&gt;.zip made of the subfolder &lt;name&gt;;
        /// null when there is no such file or folder.</summary>
        private byte[] patchFile(string name)
        {
            if (name.Length == 0 || name != Path.GetFileName(name)) {
                return null;
            }
            string file = Path.Combine(server.patchDir, name);
            if (File.Exists(file)) {
                return File.ReadAllBytes(file);
            }
            string folder = Path.Combine(server.patchDir, Path.GetFileNameWithoutExtension(name));
            if (!name.EndsWith(".zip") || !Directory.Exists(folder)) {
                return null;
            }
            using (var zip = new MemoryStream()) {
                ZipFile.CreateFromDirectory(folder, zip);
                return zip.ToArray();
            }
        }

        private static string contentTypeOf(string file)
        {
            switch (Path.GetExtension(file).ToLowerInvariant()) {
            case ".json": return "application/json; charset=utf-8";
            case ".txt": return "text/plain; charset=utf-8";
            case ".html": return "text/html; charset=utf-8";
            default: return "application/octet-stream";
            }
        }

        private void ok(Stream stream, string target, string contentType, byte[] body, bool headOnly)
        {
            server.write(string.Format("http GET {0} -> 200 ({1} bytes)", target, body.Length));
            respond(stream, 200, "OK", contentType, body, headOnly);
        }

        private static void respond(Stream stream, int code, string reason, string contentType, byte[] body, bool headOnly)
        {
            string head = string.Format("HTTP/1.1 {0} {1}\r\nContent-Type: {2}\r\nContent-Length: {3}\r\nCache-Control: no-cache\r\nConnection: close\r\n\r\n",
                                        code, reason, contentType, body.Length);
            byte[] headBytes = Encoding.ASCII.GetBytes(head);
            stream.Write(headBytes, 0, headBytes.Length);
            if (!headOnly) {
                stream.Write(body, 0, body.Length);
            }
            stream.Flush();
        }

        private static string readHead(Stream stream)
        {
            var bytes = new List<byte>();
            while (bytes.Count < MAX_HEAD) {
                int b = stream.ReadByte();
                if (b < 0) {
                    return null;
                }
                bytes.Add((byte)b);
                int n = bytes.Count;
                if (n >= 4 && bytes[n - 4] == '\r' && bytes[n - 3] == '\n' && bytes[n - 2] == '\r' && bytes[n - 1] == '\n') {
                    return Encoding.ASCII.GetString(bytes.ToArray());
                }
            }
            return null;
        }
    }
}
