// Stand-in for the game engine's Application: the program's own facts, and Quit, which the start
// watches to end the frame loop.
namespace UnityEngine
{
    public static class Application
    {
        public static bool isQuitting { get; private set; }

        public static bool isPlaying { get { return true; } }

        public static bool isEditor { get { return false; } }

        public static void Quit()
        {
            isQuitting = true;
        }

        /// <summary>The player platform of the machine the program runs on.</summary>
        public static RuntimePlatform platform
        {
            get
            {
                if (System.OperatingSystem.IsWindows()) return RuntimePlatform.WindowsPlayer;
                if (System.OperatingSystem.IsMacOS()) return RuntimePlatform.OSXPlayer;
                return RuntimePlatform.LinuxPlayer;
            }
        }

        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        /// <summary>Raised for every message that Debug logs, on the thread that logged it.</summary>
        public static event LogCallback logMessageReceivedThreaded;

        static Application()
        {
            Debug.Logged += (text, type) =>
            {
                var received = logMessageReceivedThreaded;
                if (received != null)
                    received(text, string.Empty, type);
            };
        }

        /// <summary>
        /// The folder the program keeps its files in: PERSISTENT_DATA_PATH if set, else Game under
        /// the user's local application data.
        /// </summary>
        public static string persistentDataPath
        {
            get
            {
                string path = System.Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                    path = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData), "Game");
                System.IO.Directory.CreateDirectory(path);
                return path;
            }
        }

        /// <summary>The read-only files shipped beside the program: StreamingAssets in its folder.</summary>
        public static string streamingAssetsPath
        {
            get { return System.IO.Path.Combine(System.AppContext.BaseDirectory, "StreamingAssets"); }
        }

        /// <summary>How much frame time background loading may take; the stand-in only keeps it.</summary>
        public static ThreadPriority backgroundLoadingPriority { get; set; } = ThreadPriority.BelowNormal;

        /// <summary>
        /// The game's data folder: the folder the program runs from.
        /// </summary>
        public static string dataPath
        {
            get { return System.AppContext.BaseDirectory; }
        }

        public static bool isMobilePlatform
        {
            get { return platform == RuntimePlatform.IPhonePlayer || platform == RuntimePlatform.Android; }
        }

        /// <summary>Reachable over the local network when the machine has a network up.</summary>
        public static NetworkReachability internetReachability
        {
            get
            {
                return System.Net.NetworkInformation.NetworkInterface.GetIsNetworkAvailable()
                    ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
            }
        }

        public static int targetFrameRate { get; set; } = -1;

        /// <summary>Name of the active scene.</summary>
        public static string loadedLevelName { get { return SceneManagement.SceneManager.GetActiveScene().name; } }

        /// <summary>Opens the URL with the machine's handler for it (its web browser).</summary>
        public static void OpenURL(string url)
        {
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(url) { UseShellExecute = true });
        }

        /// <summary>Takes back a quit asked for: the program goes on running.</summary>
        public static void CancelQuit()
        {
            isQuitting = false;
        }
    }
}
