// The game-server stand-in's command line (no game rules are rebuilt here): starts a Server on
// 127.0.0.1 and runs until Ctrl+C (or SIGTERM).
//   dotnet run --project stubs/GameServer -- [--port N] [--data DIR] [--files DIR]... [--patches DIR] [--keep-roles]
//                                            [--compress] [--crypt] [--quiet]
using System;
using System.Threading;
using Org.ValvoLix.Roc;

namespace GameServer
{
    public static class Program
    {
        public const int DEFAULT_PORT = 9500;

        public static int Main(string[] args)
        {
            var server = new Server();
            var files = new System.Collections.Generic.List<string>();
            int port = DEFAULT_PORT;
            bool quiet = false;
            for (int i = 0; i < args.Length; i++) {
                string a = args[i];
                string next = i + 1 < args.Length ? args[i + 1] : null;
                switch (a) {
                case "--port":
                    if (next == null || !int.TryParse(next, out port) || port < 0 || port > 65535) {
                        return usage("--port takes a number from 0 to 65535");
                    }
                    i++;
                    break;
                case "--data":
                    if (next == null) {
                        return usage("--data takes a folder");
                    }
                    server.dataDir = next;
                    i++;
                    break;
                case "--files":
                    if (next == null) {
                        return usage("--files takes a folder");
                    }
                    files.Add(next);
                    i++;
                    break;
                case "--patches":
                    if (next == null) {
                        return usage("--patches takes a folder");
                    }
                    server.patchDir = next;
                    i++;
                    break;
                case "--keep-roles":
                    server.keepRolesPerAccount = true;
                    break;
                case "--compress":
                    // Must match the client dispatcher's isCompressMessage (off by default).
                    MessageMan.isCompressMessage = true;
                    break;
                case "--crypt":
                    // Must match the client dispatcher's isCryptMessage (off by default).
                    MessageMan.isCryptMessage = true;
                    break;
                case "--quiet":
                    quiet = true;
                    break;
                case "-h":
                case "--help":
                    usage(null);
                    return 0;
                default:
                    return usage("unknown argument " + a);
                }
            }

            server.fileDirs.InsertRange(0, files);
            // This process is the server alone, so the library's own PACK/UNPACK dump stays off.
            MessageMan.isDumpMessagePackUnpack = false;
            if (!quiet) {
                server.log = line => Console.WriteLine(line);
            }
            int bound;
            try {
                bound = server.start(port);
            } catch (System.Net.Sockets.SocketException e) {
                Console.Error.WriteLine("GameServer: cannot listen on 127.0.0.1:" + port + ": " + e.Message);
                return 1;
            }
            Console.WriteLine("GameServer listening on 127.0.0.1:" + bound);
            Console.WriteLine("  server list  " + server.url + "<publishId>/");
            Console.WriteLine("  notice       " + server.noticeURL + "<publishId>/");
            Console.WriteLine("  patch info   " + server.patchURL + "patch_info.txt");
            Console.WriteLine("  resources    " + server.resURL + "  from " + string.Join(", ", server.servedFolders()));
            Console.WriteLine("  port (Roc and HTTP): " + bound);
            Console.Out.Flush();

            var done = new ManualResetEventSlim(false);
            Console.CancelKeyPress += (sender, e) => { e.Cancel = true; done.Set(); };
            AppDomain.CurrentDomain.ProcessExit += (sender, e) => done.Set();
            done.Wait();
            server.stop();
            return 0;
        }

        private static int usage(string error)
        {
            if (error != null) {
                Console.Error.WriteLine("GameServer: " + error);
            }
            Console.Error.WriteLine("usage: GameServer [--port N] [--data DIR] [--files DIR]... [--patches DIR] [--keep-roles] [--compress] [--crypt] [--quiet]");
            Console.Error.WriteLine("  --port N      loopback port for HTTP and Roc (default " + DEFAULT_PORT + "; 0 picks a free one)");
            Console.Error.WriteLine("  --data DIR    the data files (default: GameServerData beside the program)");
            Console.Error.WriteLine("  --files DIR   a folder served over HTTP under /res/ (repeatable; searched before Com/packages and DATA/files)");
            Console.Error.WriteLine("  --patches DIR patch_info.txt and the patches (each subfolder, zipped) from DIR");
            Console.Error.WriteLine("  --keep-roles  keep created roles per account across logins (default: per login)");
            Console.Error.WriteLine("  --compress, --crypt  match a client whose dispatcher compresses or crypts messages");
            return error != null ? 2 : 0;
        }
    }
}
