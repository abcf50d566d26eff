using System;
using System.IO;
using System.Runtime.CompilerServices;

namespace Game.Tests
{
    /// <summary>
    /// Keeps the player preferences and data files that the tests write out of the user's own
    /// folders, where the program would read them at its next start.
    /// </summary>
    internal static class TestEnvironment
    {
        [ModuleInitializer]
        internal static void Initialize()
        {
            string folder = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid());
            Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", folder);
            Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.Combine(folder, "PlayerPrefs.json"));
        }
    }
}
