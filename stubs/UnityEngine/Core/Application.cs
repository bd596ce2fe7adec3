// Stand-in for UnityEngine's Application (engine not available here): fixed values of the phone (Android), LoadLevel through
// the scene builders the start registered (Engine.Scenes), OpenURL recorded, log callbacks.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;
        public static event LogCallback logMessageReceivedThreaded;

        // Every URL passed to OpenURL, in order (there is no browser here).
        public static readonly List<string> OpenedURLs = new List<string>();

        public static string loadedLevelName { get; internal set; } = "";
        public static int loadedLevel { get; internal set; } = -1;

        /// <summary>
        /// Always Android whatever the host, where Unity reports the running platform;
        /// isMobilePlatform, isEditor, version and internetReachability below are likewise fixed.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static bool isMobilePlatform { get { return true; } }
        public static bool isEditor { get { return false; } }
        public static string version { get { return "1.0"; } }
        public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
        public static int targetFrameRate { get; set; } = -1;
        public static bool runInBackground { get; set; }

        public static string dataPath
        {
            get { return Path.Combine(AppContext.BaseDirectory, "Game_Data").Replace('\\', '/'); }
        }

        public static string streamingAssetsPath
        {
            get { return Engine.StreamingAssetsPath; }
        }

        public static string persistentDataPath
        {
            get { return Folder("persistent"); }
        }

        static string Folder(string name)
        {
            // Unlike Unity's per-application folder, this is a folder under the system temp path,
            // created on each read.
            string path = Path.Combine(Path.GetTempPath(), "unity-standin", name);
            Directory.CreateDirectory(path);
            return path.Replace('\\', '/');
        }

        public static void LoadLevel(string name)
        {
            Lifecycle.LoadLevel(name);
        }

        public static void LoadLevel(int index)
        {
            // The index counts Engine.Scenes keys in order, not a build settings list.
            string name = Engine.Scenes.Keys.ElementAtOrDefault(index);
            if (name == null)
                Debug.LogError("Scene #" + index + " couldn't be loaded because it has not been added to the build settings.");
            else
                LoadLevel(name);
        }

        public static void OpenURL(string url)
        {
            // Only records and logs the URL; Unity would open it.
            OpenedURLs.Add(url);
            Debug.Log("OpenURL: " + url);
        }

        // The player has no window to close: scripts get OnApplicationQuit and Engine.QuitRequested turns true.
        public static void Quit()
        {
            if (Engine.QuitRequested)
                return;
            Engine.QuitRequested = true;
            Lifecycle.CallOnAll("OnApplicationQuit");
        }

        internal static void Logged(string condition, string stackTrace, LogType type)
        {
            logMessageReceived?.Invoke(condition, stackTrace, type);
            logMessageReceivedThreaded?.Invoke(condition, stackTrace, type);
        }
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        OSXWebPlayer = 3,
        OSXDashboardPlayer = 4,
        WindowsWebPlayer = 5,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        XBOX360 = 10,
        PS3 = 9,
        Android = 11,
        LinuxPlayer = 13,
        LinuxEditor = 16,
        WebGLPlayer = 17,
        WP8Player = 18,
        WSAPlayerX86 = 19,
        WSAPlayerX64 = 20,
        WSAPlayerARM = 21,
        TizenPlayer = 23,
        PSP2 = 24,
        PS4 = 25,
        XboxOne = 27,
        SamsungTVPlayer = 28,
        tvOS = 31
    }

    public enum NetworkReachability
    {
        NotReachable = 0,
        ReachableViaCarrierDataNetwork = 1,
        ReachableViaLocalAreaNetwork = 2
    }
}
