using UnityEngine;

namespace solnerex.core.client {
    /// <summary>
    /// Quits the application at once, with no endorser asked first.
    /// </summary>
    public static class ExitApplicationControl {
        public static void GlobalForceQuit() {
            Application.Quit();
        }
    }
}
