using System.Collections.Generic;
using solnerex.core;
using solnerex.core.events;
using solnerex.core.input;
using solnerex.core.localization;
using solnerex.core.ui.ugui.tooltips;
using solnerex.u5bundles.bundles.caching;
using UnityEngine;
using UnityEngine.EventSystems;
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

        [Fact]
        public void APressOnAControlReachesItsHandlerAndShowsItsTooltipModel()
        {
            PlayerLoop.Reset();
            Finder.ClearCache();
            var cam = new GameObject("camera").AddComponent<Camera>();
            new GameObject("events").AddComponent<EventSystem>();
            var input = new GameObject("input").AddComponent<InputManager>();
            var area = new GameObject("area");
            var processor = area.AddComponent<EventSystemTooltipProcessor>();
            var control = new GameObject("control");
            control.transform.SetParent(area.transform);
            control.transform.position = new Vector3(0, 0, 10);
            control.AddComponent<BoxCollider>();
            var source = control.AddComponent<StringTooltipSource>();
            source.TooltipString = "Draw a card";
            var activator = new TooltipActivator(0.1f, 0.5f, processor);
            var started = new List<Press>();
            input.AddListener<PressStartedEvent>(e => started.Add(e.Press));
            PlayerLoop.Frame();

            Input.mousePosition = cam.WorldToScreenPoint(control.transform.position);
            Input.SetMouseButton(0, true);
            PlayerLoop.Frame();
            Assert.Single(started);
            Assert.Equal(solnerex.core.input.MouseButton.Left, ((MousePress)started[0]).Button);
            Assert.Equal(new[] { control.transform, area.transform }, started[0].Down.Hit.Value.Transforms);
            Assert.True(input.IsMouseOver(control.transform));
            // The tooltip waits for its delay while the press is held.
            Assert.Null(activator.ActiveTooltip);
            Assert.True(PlayerLoop.RunUntil(() => activator.ActiveTooltip != null, 30));
            Assert.Same(source, activator.ActiveTooltip);
            Assert.Equal("Draw a card", activator.ActiveTooltip.Data);

            Input.SetMouseButton(0, false);
            PlayerLoop.Frame();
            Assert.True(input.AnyPressEnded);
            Assert.NotNull(started[0].Up);
            Assert.Null(activator.ActiveTooltip);
        }

        public class MonoBehaviourHolder : MonoBehaviour
        {
        }
    }
}
