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

        /// <summary>
        /// The game's data folder: the folder the program runs from.
        /// </summary>
        public static string dataPath
        {
            get { return System.AppContext.BaseDirectory; }
        }
    }
}
