using System.Collections.Generic;
using solnerex.core;
using solnerex.core.localization;
using solnerex.u5bundles.bundles.caching;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("Engine")]
    public class UiFrameworkTests
    {
        static KeyValuePair<string, string> pair(string key, string value)
        {
            return new KeyValuePair<string, string>(key, value);
        }

        [Fact]
        public void LocalizedTextIsResolvedForTheCurrentLocale()
        {
            L.Localizer.Clear();
            L.Localizer.Disabled = false;
            TextLocalization.CurrentLocale = TextLocalization.Locale.fr_FR;
            ulong before = L.Localizer.Version;

            Assert.True(Localizer.BeginTransaction());
            Localizer.SetPairs(new[] { pair("deck.greeting", "Bonjour {0}") });
            // Pairs of an open transaction are not visible yet.
            Assert.Equal("deck.greeting", L.LT("deck.greeting", "Ana"));
            Localizer.EndTransaction();

            Assert.Equal("Bonjour Ana", L.LT("deck.greeting", "Ana"));
            Assert.Equal("Bonjour {0}", L.LocalizeIfNeeded("$deck.greeting$"));
            Assert.True(L.Localizer.Version > before);
            Assert.Equal("fr-FR", TextLocalization.ToIETF(TextLocalization.CurrentLocale));
        }

        [Fact]
        public void DisabledLocalizerAndMissingKeysShowTheKey()
        {
            L.Localizer.Clear();
            Localizer.SetPairs(new[] { pair("common.ok", "OK") });
            Assert.False(L.Has("common.cancel"));
            Assert.Equal("common.cancel", L.LT("common.cancel"));

            L.Localizer.Disabled = true;
            Assert.Equal("common.ok", L.LT("common.ok"));
            L.Localizer.Disabled = false;
            Assert.Equal("OK", L.LT("common.ok"));
        }

        [Fact]
        public void CachedBlankAssetIsHeldWhileItsTrackerLivesAndReleased()
        {
            PlayerLoop.Reset();
            var holder = new GameObject("holder").AddComponent<MonoBehaviourHolder>();
            var tracker = new ComponentTracker(holder);
            var cache = new AssetCache();
            var asset = new Object { name = "icon" };

            cache.Add("icon", asset);
            Assert.True(cache.Contains("icon"));
            Assert.Same(asset, cache.Get("icon"));
            Assert.True(tracker.StillAlive());

            Object.Destroy(holder);
            PlayerLoop.Frame();
            Assert.False(tracker.StillAlive());
            Assert.Equal("holder", tracker.GetSourceName());

            cache.Remove("icon");
            Assert.Equal(0, cache.Count);
            Assert.Throws<KeyNotFoundException>(() => cache.Remove("icon"));
        }

        public class MonoBehaviourHolder : MonoBehaviour
        {
        }
    }
}
