using System;
using System.IO;
using Xunit;
using zen.src.preferences;

namespace Game.Tests
{
    [Collection("Engine")]
    public class ZenTests
    {
        // Prefs reads game.cfg once, in its static constructor: a value in the file wins, a key
        // the file lacks keeps its default, and the constructor does not throw.
        [Fact]
        public void PrefsReadGameCfgFromTheConfigDirectory()
        {
            string previous = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE");
            Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json"));
            try
            {
                string dir = UnityEngine.Application.streamingAssetsPath;
                Directory.CreateDirectory(dir);
                File.WriteAllText(Path.Combine(dir, "game.cfg"), "# test\nGatewayHostname = 127.0.0.1\nGatewayPort=4000\n");

                Assert.Equal("127.0.0.1", (string)Prefs.GatewayHostname);
                Assert.Equal(4000, (int)Prefs.GatewayPort);
                Assert.False(Prefs.DemoBuild);
                Assert.Equal("0", Prefs.DismissedMOTD.Get().Get());
            }
            finally
            {
                Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", previous);
            }
        }
    }
}
