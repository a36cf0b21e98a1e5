// Stand-in for UnityEngine.Application (Unity engine).
using System;
using System.IO;

namespace UnityEngine
{
    /// <summary>
    /// The running game, as an Android player. Its data folder (persistentDataPath) is the folder
    /// named by the environment variable GAME_DATA_DIR, else "game-data" in the temporary folder.
    /// </summary>
    public sealed class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public const string DataDirVariable = "GAME_DATA_DIR";

        private static readonly object s_Lock = new object();
        private static LogCallback s_RegisteredCallback;
        [ThreadStatic] private static bool s_InLogCallback;

        /// <summary>Raised for every log message, after the callback set with RegisterLogCallback.</summary>
        public static event LogCallback logMessageReceived;

        /// <summary>Raised when the game calls Quit, so that the start program can stop.</summary>
        public static event Action QuitRequested;

        /// <summary>True once the game has called Quit.</summary>
        public static bool IsQuitRequested { get; private set; }

        /// <summary>The last URL the game asked to open (none is opened).</summary>
        public static string LastOpenedUrl { get; private set; }

        /// <summary>The writable data folder; created when first asked for.</summary>
        public static string persistentDataPath
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable(DataDirVariable);
                if (string.IsNullOrEmpty(dir)) dir = Path.Combine(Path.GetTempPath(), "game-data");
                dir = Path.GetFullPath(dir);
                Directory.CreateDirectory(dir);
                return dir;
            }
        }

        /// <summary>The cache folder: "cache" inside persistentDataPath; created when first asked for.</summary>
        public static string temporaryCachePath
        {
            get
            {
                string dir = Path.Combine(persistentDataPath, "cache");
                Directory.CreateDirectory(dir);
                return dir;
            }
        }

        /// <summary>The read-only game data folder: "Data" beside the program.</summary>
        public static string dataPath
        {
            get { return Path.Combine(AppContext.BaseDirectory, "Data"); }
        }

        public static string streamingAssetsPath
        {
            get { return Path.Combine(dataPath, "StreamingAssets"); }
        }

        /// <summary>The game's bundleVersion.</summary>
        public static string version { get { return "1.0.0"; } }

        public static string identifier { get { return "com.company.game"; } }

        public static string productName { get { return "Game"; } }

        public static string companyName { get { return "Company"; } }

        public static string unityVersion { get { return "5.6.7f1"; } }

        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

        public static bool isEditor { get { return false; } }

        public static bool isPlaying { get { return true; } }

        public static bool isMobilePlatform { get { return true; } }

        public static SystemLanguage systemLanguage { get { return SystemLanguage.Japanese; } }

        public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }

        private static int s_TargetFrameRate = -1;

        /// <summary>The requested frame rate (-1: the platform's default); kept, the frame loop has its own step.</summary>
        public static int targetFrameRate
        {
            get { return s_TargetFrameRate; }
            set { s_TargetFrameRate = value; }
        }

        public static bool runInBackground { get; set; }

        /// <summary>Records the URL in LastOpenedUrl; no browser is opened.</summary>
        public static void OpenURL(string url)
        {
            LastOpenedUrl = url;
        }

        /// <summary>Asks the program to stop: sets IsQuitRequested and raises QuitRequested.</summary>
        public static void Quit()
        {
            IsQuitRequested = true;
            Action handler = QuitRequested;
            if (handler != null) handler();
        }

        public static void Quit(int exitCode)
        {
            Quit();
        }

        /// <summary>Calls a function of the web page holding a WebGL player; there is none here.</summary>
        public static void ExternalCall(string functionName, params object[] args)
        {
        }

        /// <summary>Sets the one log callback (null removes it).</summary>
        public static void RegisterLogCallback(LogCallback handler)
        {
            lock (s_Lock) s_RegisteredCallback = handler;
        }

        internal static void DispatchLog(string condition, string stackTrace, LogType type)
        {
            if (s_InLogCallback) return;
            LogCallback registered;
            lock (s_Lock) registered = s_RegisteredCallback;
            LogCallback subscribers = logMessageReceived;
            if (registered == null && subscribers == null) return;
            s_InLogCallback = true;
            try
            {
                if (registered != null) registered(condition, stackTrace, type);
                if (subscribers != null) subscribers(condition, stackTrace, type);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("Exception in a log callback: " + e);
            }
            finally
            {
                s_InLogCallback = false;
            }
        }
    }
}
