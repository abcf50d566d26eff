using System;
using System.Collections.Generic;
using System.IO;
using solnerex.core.data;
using solnerex.core.data.composition;
using solnerex.core.data.list;
using solnerex.core.settings.playerPrefs.definitions;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("Engine")]
    public class DataAndSettingsTests
    {
        /// <summary>A view of the selection, as the program's views are written.</summary>
        private sealed class SelectionView : VersionedView<SelectedData<string>>
        {
            public readonly List<string> Shown = new List<string>();

            protected override void dirtyUpdate()
            {
                Shown.Add(Model.Selected);
            }
        }

        public DataAndSettingsTests()
        {
            PlayerLoop.Reset();
        }

        [Fact]
        public void AChangeToAVersionedModelReachesItsSubscribersAndViews()
        {
            var friends = new ListData<string>(new[] { "ann" });
            var data = new DataComposition(new SelectedData<string>(null), friends);
            var view = new GameObject("view").AddComponent<SelectionView>();
            view.Model = data.GetOne<SelectedData<string>>();
            PlayerLoop.Frame();
            Assert.Equal(new string[] { null }, view.Shown);

            // A component finds its sibling through the composition; the change reaches the
            // listener at once and the view on the next frame, once.
            string heard = null;
            var selection = friends.GetOne<SelectedData<string>>();
            selection.OnSelectionChanged += s => heard = s;
            selection.Selected = "ann";
            selection.Selected = "ann";
            PlayerLoop.Frame();
            PlayerLoop.Frame();
            Assert.Equal("ann", heard);
            Assert.Equal(new[] { null, "ann" }, view.Shown);

            // A list change raises the version of the data that holds it.
            ulong before = friends.Version;
            ((VersionedList<string>)friends.List).Add("bob");
            Assert.True(friends.Version > before);
        }

        [Fact]
        public void AReadOnlyMapAndItsKeysFollowTheMapAndSameContentsKeepTheVersion()
        {
            var map = new VersionedMap<string, int>(new Dictionary<string, int> { { "a", 1 } });
            var keys = map.AsReadOnly.Keys;
            Assert.Equal(new[] { "a" }, keys.ToArray());

            ulong version = map.AsReadOnly.Version;
            map["a"] = 1;
            map.Set(new Dictionary<string, int> { { "a", 1 } });
            Assert.Equal(version, map.AsReadOnly.Version);

            map.Set(new Dictionary<string, int> { { "b", 2 } });
            Assert.True(map.AsReadOnly.Version > version);
            Assert.Equal(new[] { "b" }, keys.ToArray());
            Assert.Equal(2, map.AsReadOnly["b"]);
        }

        [Fact]
        public void APreferenceSetAndSavedIsReadBackAfterARestart()
        {
            string file = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".json");
            string previous = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE");
            Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", file);
            try
            {
                var volume = IntPrefDefinition.SystemPref("volume", 5);
                Assert.Equal(5, (int)volume);
                volume.Set(8);
                volume.SetWithoutSave(9);
                Assert.Equal(9, (int)volume);

                // A new definition starts with an empty cache, as after a restart: the saved value
                // comes back from the file, the unsaved one does not.
                var afterRestart = IntPrefDefinition.SystemPref("volume", 5);
                Assert.Equal(8, (int)afterRestart);
                Assert.Contains("volume", File.ReadAllText(file));

                afterRestart.Get().Delete();
                Assert.Equal(5, (int)IntPrefDefinition.SystemPref("volume", 5));
            }
            finally
            {
                Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", previous);
                File.Delete(file);
            }
        }

        [Fact]
        public void AnEncryptedPreferenceIsStoredUnreadableAndReadBackWithItsPassword()
        {
            string file = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".json");
            string previous = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE");
            Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", file);
            try
            {
                var password = EncryptedStringPrefDefinition.SystemPref("rememberedPassword", "device-1");
                Assert.Equal(string.Empty, (string)password);
                password.Set("hunter2");

                Assert.DoesNotContain("hunter2", File.ReadAllText(file));
                Assert.Equal("hunter2", (string)EncryptedStringPrefDefinition.SystemPref("rememberedPassword", "device-1"));

                // Another password can't decrypt it: the corrupt value is dropped and reads as empty.
                Assert.Equal(string.Empty, (string)EncryptedStringPrefDefinition.SystemPref("rememberedPassword", "device-2"));
            }
            finally
            {
                Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", previous);
                File.Delete(file);
            }
        }
    }
}
