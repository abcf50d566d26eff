using System;
using System.IO;
using cardinal.src.tutorials.commands;
using cardinal.tutorial;
using solnerex.core.commands;
using solnerex.core.settings.playerPrefs.definitions;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("Engine")]
    public class GameModesTests
    {
        public GameModesTests()
        {
            PlayerLoop.Reset();
        }

        [Fact]
        public void ATutorialMessageShowsOnceAndItsSettingIsClearedAndSaved()
        {
            string file = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".json");
            string previous = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE");
            Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", file);
            try
            {
                var provider = new GameObject("tutorial").AddComponent<TutorialProvider>();
                var executor = new GameObject("executor").AddComponent<CommandExecutor>();
                var unseen = BoolPrefDefinition.SystemPref("tutorial.first", true);

                var show = new ShowTutorialMessage(unseen.Get(), "tutorial.first");
                executor.Execute(show);
                PlayerLoop.RunUntil(() => show.Completed, 10);
                Assert.True(show.Completed);
                Assert.Equal("tutorial.first", provider.Message.Value.Text.Key);
                Assert.False(BoolPrefDefinition.SystemPref("tutorial.first", true));

                // Once seen, the message is not shown again.
                provider.Message = null;
                var again = new ShowTutorialMessage(unseen.Get(), "tutorial.first");
                executor.Execute(again);
                PlayerLoop.RunUntil(() => again.Completed, 10);
                Assert.Null(provider.Message);
            }
            finally
            {
                Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", previous);
                File.Delete(file);
            }
        }
    }
}
