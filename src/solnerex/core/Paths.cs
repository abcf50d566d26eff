using UnityEngine;

namespace solnerex.core {
    /// <summary>
    /// Where the program keeps its own files.
    /// </summary>
    public static class Paths {
        /// <summary>
        /// The given path under the application's data folder, e.g. "newcache/" gives
        /// "&lt;persistent data&gt;/newcache/".
        /// </summary>
        public static string AppDataPath(string relativePath) {
            return Application.persistentDataPath + "/" + relativePath;
        }
    }
}
