// Part of the UnityEngine stand-in: Application (player paths, platform, scene loading, log
// callback), RuntimePlatform, NetworkReachability, Security and Profiler.
// The player's data folder is UNITY_PLAYER_DATA (default ./player_data): dataPath is <folder>/Data,
// persistentDataPath is <folder>/persistent. UNITY_PLATFORM picks Application.platform (a
// RuntimePlatform name, default LinuxPlayer).
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8,
        Android = 11, LinuxPlayer = 13
    }

    public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        static LogCallback logCallback;

        static Application() { EngineLoop.Resetting += () => logCallback = null; }

        /// <summary>The player's data folder (absolute, '/' separated).</summary>
        internal static string playerDataFolder
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("UNITY_PLAYER_DATA");
                if (string.IsNullOrEmpty(dir)) dir = "player_data";
                return Path.GetFullPath(dir).Replace('\\', '/').TrimEnd('/');
            }
        }

        public static string dataPath { get { return playerDataFolder + "/Data"; } }

        public static string persistentDataPath
        {
            get
            {
                string path = playerDataFolder + "/persistent";
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static RuntimePlatform platform
        {
            get
            {
                RuntimePlatform p;
                string name = Environment.GetEnvironmentVariable("UNITY_PLATFORM");
                return !string.IsNullOrEmpty(name) && Enum.TryParse(name, true, out p) ? p : RuntimePlatform.LinuxPlayer;
            }
        }

        public static bool isEditor { get { return false; } }

        public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }

        /// <summary>Engine scenes are not written: every level is the blank scene, and objects marked
        /// DontDestroyOnLoad stay.</summary>
        public static void LoadLevel(int index) { EngineLoop.LoadBlankScene(); }

        public static AsyncOperation LoadLevelAsync(string levelName)
        {
            EngineLoop.LoadBlankScene();
            return new AsyncOperation();
        }

        public static void Quit() { EngineLoop.Quit(); }

        public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }

        public static void RegisterLogCallback(LogCallback handler) { logCallback = handler; }

        internal static void OnLog(string condition, LogType type)
        {
            LogCallback cb = logCallback;
            if (cb != null) cb(condition, type == LogType.Log ? "" : Environment.StackTrace, type);
        }
    }

    public static class Security
    {
        /// <summary>There is no web player sandbox: the policy is always granted.</summary>
        public static bool PrefetchSocketPolicy(string ip, int atPort) { return true; }
    }

    /// <summary>Memory figures come from the .NET garbage collector.</summary>
    public static class Profiler
    {
        public static uint GetMonoHeapSize() { return (uint)Math.Min(uint.MaxValue, GC.GetGCMemoryInfo().HeapSizeBytes); }
        public static uint GetMonoUsedSize() { return (uint)Math.Min(uint.MaxValue, GC.GetTotalMemory(false)); }
        public static uint usedHeapSize { get { return GetMonoUsedSize(); } }
        public static int GetRuntimeMemorySize(Object o) { return o == null ? 0 : 64; }
    }
}

namespace UnityEngine.Profiling
{
    /// <summary>The Unity 5.5 home of Profiler; same figures as UnityEngine.Profiler.</summary>
    public static class Profiler
    {
        public static uint GetMonoHeapSize() { return UnityEngine.Profiler.GetMonoHeapSize(); }
        public static uint GetMonoUsedSize() { return UnityEngine.Profiler.GetMonoUsedSize(); }
        public static uint usedHeapSize { get { return UnityEngine.Profiler.usedHeapSize; } }
        public static int GetRuntimeMemorySize(Object o) { return UnityEngine.Profiler.GetRuntimeMemorySize(o); }
    }
}
