/*
 * Exercises the UI framework one test at a time on a reset player loop: localization with
 * transactions, asset bundle requests and preloads from a temporary folder, mouse presses reaching
 * handlers and tooltips, error handling in command chains, server notices, the landing sequence
 * and the deck editor's hover preview. Each test builds the GameObjects it needs, advances frames
 * with PlayerLoop.Frame or RunUntil, and asserts on what follows. bundleSetup is the shared start
 * of the bundle tests: it writes a bundle file and caches a manifest naming it. Some tests change
 * global state (environment variables, mouse collisions, log handlers) and restore it in finally
 * blocks.
 */
using System.Collections.Generic;
using solnerex.core;
using solnerex.core.events;
using solnerex.core.input;
using solnerex.core.localization;
using solnerex.core.ui.ugui.tooltips;
using solnerex.core.bundles;
using solnerex.core.commands;
using solnerex.u5bundles.bundles;
using solnerex.u5bundles.bundles.caching;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

namespace Game.Tests
{
    [Collection("Engine")]
    public class UiFrameworkTests
    {
        /// <summary>
        /// Shorthand for the key and text pairs that Localizer.SetPairs takes.
        /// </summary>
        static KeyValuePair<string, string> pair(string key, string value)
        {
            return new KeyValuePair<string, string>(key, value);
        }

        [Fact]
        public void LocalizedTextIsResolvedForTheCurrentLocale()
        {
            // Starts from an empty, enabled localizer. The locale is fr_FR so the ToIETF check at
            // the end expects fr-FR.
            L.Localizer.Clear();
            L.Localizer.Disabled = false;
            TextLocalization.CurrentLocale = TextLocalization.Locale.fr_FR;
            // Version is read before the transaction so the last assert can show that committing
            // pairs left it higher.
            ulong before = L.Localizer.Version;

            // The assert requires that no transaction is already open when the test starts.
            Assert.True(Localizer.BeginTransaction());
            Localizer.SetPairs(new[] { pair("deck.greeting", "Bonjour {0}") });
            // Pairs of an open transaction are not visible yet.
            Assert.Equal("deck.greeting", L.LT("deck.greeting", "Ana"));
            Localizer.EndTransaction();

            // Once the transaction ends the pair is visible, and LT fills {0} with the extra
            // argument: "Bonjour {0}" with "Ana" gives "Bonjour Ana".
            Assert.Equal("Bonjour Ana", L.LT("deck.greeting", "Ana"));
            // With the localizer disabled, LT gives back the key unchanged.
            L.Localizer.Disabled = true;
            Assert.Equal("deck.greeting", L.LT("deck.greeting"));
            L.Localizer.Disabled = false;
            // A key wrapped in dollar signs is looked up and its stored text returned unformatted,
            // so {0} stays in place.
            Assert.Equal("Bonjour {0}", L.LocalizeIfNeeded("$deck.greeting$"));
            Assert.True(L.Localizer.Version > before);
            Assert.Equal("fr-FR", TextLocalization.ToIETF(TextLocalization.CurrentLocale));
        }

        /// <summary>
        /// Points the bundle system at a local folder. The asset and version URLs are the same
        /// root, and at most two requests run at once. Reported errors collect in Errors so tests
        /// can assert that none arrived. Reattempts are ignored.
        /// </summary>
        class TestBundleConfig : IAssetBundleConfig
        {
            public string AssetURL { get; set; }
            public string VersionURL { get { return AssetURL; } }
            public bool UseVersionedAssetNames { get { return true; } }
            public int MaxConcurrentRequests { get { return 2; } }
            public readonly List<string> Errors = new List<string>();
            public void InitConfig() { }
            public void HandleError(string request, string reason) { Errors.Add(request + ": " + reason); }
            public void HandleReattempt(string request, int number, string status) { }
        }

        /// <summary>
        /// Builds a bundle setup from scratch. It resets the loop and the finder cache, fixes the
        /// locale to en_US so the bundle path matches the versioning, writes a placeholder bundle
        /// under a unique temp root, and caches a version 7 manifest. That manifest's only bundle,
        /// icons, holds icon_a and is preloaded. It returns an AssetRequester on the bundles'
        /// GameObject; the config comes back through out so callers can read Errors and AssetURL.
        /// </summary>
        static AssetRequester bundleSetup(out TestBundleConfig config)
        {
            PlayerLoop.Reset();
            Finder.ClearCache();
            TextLocalization.CurrentLocale = TextLocalization.Locale.en_US;
            // The root ends in a slash because the other paths are appended by plain
            // concatenation. The Guid gives each call its own folder.
            string root = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "bundles-" + System.Guid.NewGuid().ToString("N")) + "/";
            // The bundle file of version 3 that the manifest names; its content is not read.
            System.IO.Directory.CreateDirectory(root + "bundles/pc/en_US");
            // The folder and file name match the descriptor's versioning below: platform pc,
            // locale en_US, version 3.
            System.IO.File.WriteAllText(root + "bundles/pc/en_US/en_US_icons_3.unity3d", "blank");
            var go = new GameObject("bundles");
            var bundles = go.AddComponent<DictionaryBackedAssetBundles>();
            config = new TestBundleConfig { AssetURL = root };
            bundles.Reset(config);
            // The manifest is handed to the bundles directly, with version 7 as the cached
            // manifest version.
            bundles.cacheManifest(new AssetBundleManifestV3
            {
                version = 7,
                preloadBundles = new[] { "icons" },
                bundles = new[] { new AssetBundleDescriptorV3
                {
                    name = "icons",
                    assets = new[] { new solnerex.core.bundles.Asset { name = "icon_a" } },
                    versionings = new[] { new solnerex.core.bundles.ListingPlatformVersioning { platform = "pc", locale = "en_US", version = 3 } }
                } }
            }, true);
            // The requester is added after the manifest is cached, on the same GameObject as the
            // bundles.
            return go.AddComponent<AssetRequester>();
        }

        [Fact]
        public void ALoadRequestCompletesWithTheBlankAssetAndItsTrackerReleased()
        {
            TestBundleConfig config;
            bundleSetup(out config);
            // A bare MonoBehaviour hosts the load coroutine. Through ComponentTracker, it is also
            // the source whose life the reference follows.
            var holder = new GameObject("holder").AddComponent<MonoBehaviourHolder>();
            var cache = new AssetCache();
            var reference = new AssetReference<Object>(new ComponentTracker(holder), cache);

            holder.StartCoroutine(reference.Load("icon_a", null));
            // The load runs as a coroutine, so RunUntil steps frames until the asset arrives and
            // gives up after 20.
            Assert.True(PlayerLoop.RunUntil(() => reference.Asset != null, 20));
            Assert.Equal("icon_a", reference.Asset.name);
            // The loaded asset is also entered in the cache under its name.
            Assert.True(cache.Contains("icon_a"));
            Assert.Empty(config.Errors);

            // The source dies: the reference reports it and lets its asset go.
            Object.Destroy(holder);
            // Destroy takes effect at the end of a frame, so one frame passes before StillAlive is
            // checked.
            PlayerLoop.Frame();
            Assert.False(reference.StillAlive());
            // Dispose clears Asset, so the reference no longer holds the asset.
            reference.Dispose();
            Assert.Null(reference.Asset);
        }

        // GameInit's preloader: the manifest version answers, then the manifest's preload bundles
        // load; with no version to read the preload ends in error instead.
        [Fact]
        public void APreloadForALocaleLoadsTheManifestsPreloadBundles()
        {
            // Runs the same preload on two fresh setups. Without a manifest.version file, the
            // preload still reaches Complete but sets Error. With a file holding 7, the cached
            // manifest version, it completes without error. In both cases config.Errors stays
            // empty, so the missing version is reported through the preloader's Error, not through
            // HandleError.
            foreach (bool versionServed in new[] { false, true })
            {
                TestBundleConfig config;
                bundleSetup(out config);
                if (versionServed)
                    System.IO.File.WriteAllText(config.AssetURL + "bundles/pc/manifest.version", "7");
                new GameObject("executor").AddComponent<solnerex.core.commands.CommandExecutor>();
                var preloader = new GameObject("preloader").AddComponent<GamePreloader>();
                preloader.PreloadForLocale(TextLocalization.Locale.en_US);
                // Complete is reached on success and on failure alike; Error tells them apart.
                Assert.True(PlayerLoop.RunUntil(() => preloader.CurrentState == cardinal.src.assetBundles.commands.HydraPreloadBundles.States.Complete, 50));
                Assert.Equal(!versionServed, preloader.Error);
                Assert.Empty(config.Errors);
            }
        }

        // A manifest version that is not a number ends the preload in error, as a missing one does.
        [Fact]
        public void APreloadWhoseManifestVersionIsNoNumberEndsInError()
        {
            TestBundleConfig config;
            bundleSetup(out config);
            // An HTML body in place of a number gives the same result as a missing file: Complete
            // with Error set.
            System.IO.File.WriteAllText(config.AssetURL + "bundles/pc/manifest.version", "<html>");
            new GameObject("executor").AddComponent<solnerex.core.commands.CommandExecutor>();
            var preloader = new GameObject("preloader").AddComponent<GamePreloader>();
            preloader.PreloadForLocale(TextLocalization.Locale.en_US);
            Assert.True(PlayerLoop.RunUntil(() => preloader.CurrentState == cardinal.src.assetBundles.commands.HydraPreloadBundles.States.Complete, 50));
            Assert.True(preloader.Error);
        }

        // The session's preload: manifest version, then the gzipped manifest downloaded from the
        // asset URL (which the version step must leave intact), then its preload bundles.
        [Fact]
        public void TheSessionPreloadDownloadsTheManifestAndItsPreloadBundles()
        {
            TestBundleConfig config;
            bundleSetup(out config);
            // Version 8 is newer than the cached 7. The manifest is written gzipped under the name
            // manifest_8.manifest, carrying that version number.
            System.IO.File.WriteAllText(config.AssetURL + "bundles/pc/manifest.version", "8");
            using (var gz = new System.IO.Compression.GZipStream(System.IO.File.Create(config.AssetURL + "bundles/pc/manifest_8.manifest"), System.IO.Compression.CompressionLevel.Fastest))
            using (var w = new System.IO.StreamWriter(gz))
                w.Write("{\"version\":8,\"preloadBundles\":[\"icons\"],\"bundles\":[{\"name\":\"icons\",\"assets\":[{\"name\":\"icon_a\"}],\"versionings\":[{\"platform\":\"pc\",\"locale\":\"en_US\",\"version\":3}]}]}");
            // The setup's bundles are destroyed, and the Finder cache is cleared once the
            // session's BundleManager is added, so the final lookup does not return the destroyed
            // one.
            Object.Destroy(Finder.FindOrThrow<AssetBundleManager>());
            new GameObject("audio").AddComponent<AudioController>();
            new GameObject("executor").AddComponent<solnerex.core.commands.CommandExecutor>();
            new GameObject("session").AddComponent<solnerex.core.U5bundles.bundlemanager.BundleManager>().Reset(config);
            Finder.ClearCache();
            var preload = new PreloadBundles(config);
            preload.Execute();
            // Frames alternate with short sleeps so work running in real time can progress. The
            // wait is bounded at 400 rounds of 5 ms sleep.
            for (int i = 0; i < 400 && preload.State != PreloadBundles.States.Complete; i++)
            {
                PlayerLoop.Frame();
                System.Threading.Thread.Sleep(5);
            }
            // The status text is the assert message, so a failure shows why the preload stopped.
            Assert.True(preload.Status().Succeeded, preload.Status().ToString());
            Assert.Equal(1f, preload.GetPercent());
            // A manifest version of 8 shows that the downloaded manifest took the place of the
            // cached version 7.
            Assert.Equal(8, Finder.FindOrThrow<AssetBundleManager>().ManifestVersion);
        }

        [Fact]
        public void AnAssetInNoBundleFailsWithoutADownload()
        {
            TestBundleConfig config;
            var requester = bundleSetup(out config);
            // icon_b is in no bundle of the cached manifest, so the request fails within a few
            // frames and leaves Asset null.
            var request = requester.Get<Object>("icon_b", RequestPriority.Normal, "icon_missing");
            Assert.True(PlayerLoop.RunUntil(() => request.Completed, 5));
            Assert.Equal(AssetRequestStates.Failed, request.State);
            Assert.Null(request.Asset);
        }

        [Fact]
        public void APressOnAControlReachesItsHandlerAndShowsItsTooltipModel()
        {
            PlayerLoop.Reset();
            Finder.ClearCache();
            // The camera sits at the origin looking along +Z, so the control at z 10 is in view.
            // The mouse is later put at the control's screen point.
            var cam = new GameObject("camera").AddComponent<Camera>();
            new GameObject("events").AddComponent<EventSystem>();
            var input = new GameObject("input").AddComponent<InputManager>();
            var area = new GameObject("area");
            // The tooltip processor sits on the parent area and the control is its child. A hit on
            // the control therefore passes through the area as well, as the Transforms assertion
            // shows.
            var processor = area.AddComponent<EventSystemTooltipProcessor>();
            var control = new GameObject("control");
            control.transform.SetParent(area.transform);
            control.transform.position = new Vector3(0, 0, 10);
            control.AddComponent<BoxCollider>();
            var source = control.AddComponent<StringTooltipSource>();
            source.TooltipString = "Draw a card";
            // The activator is built over the processor. The assertions below show that its
            // tooltip appears only after the press has been held for some frames.
            var activator = new TooltipActivator(0.1f, 0.5f, processor);
            var started = new List<Press>();
            input.AddListener<PressStartedEvent>(e => started.Add(e.Press));
            // A first frame lets the input manager and event system start before any input is
            // faked.
            PlayerLoop.Frame();

            Input.mousePosition = cam.WorldToScreenPoint(control.transform.position);
            Input.SetMouseButton(0, true);
            // The press is reported on the frame the button goes down. Its hit lists the control
            // first, then its parent.
            PlayerLoop.Frame();
            Assert.Single(started);
            Assert.Equal(solnerex.core.input.MouseButton.Left, ((MousePress)started[0]).Button);
            Assert.Equal(new[] { control.transform, area.transform }, started[0].Down.Hit.Value.Transforms);
            Assert.True(input.IsMouseOver(control.transform));
            // The tooltip waits for its delay while the press is held.
            Assert.Null(activator.ActiveTooltip);
            // Up to 30 frames are allowed for the tooltip delay.
            Assert.True(PlayerLoop.RunUntil(() => activator.ActiveTooltip != null, 30));
            Assert.Same(source, activator.ActiveTooltip);
            Assert.Equal("Draw a card", activator.ActiveTooltip.Data);

            // Releasing the button ends the press on that same frame: Up is filled in and the
            // tooltip is hidden.
            Input.SetMouseButton(0, false);
            PlayerLoop.Frame();
            Assert.True(input.AnyPressEnded);
            Assert.NotNull(started[0].Up);
            Assert.Null(activator.ActiveTooltip);
        }

        [Fact]
        public void AClickOnAControlReachesItsClickHandlerButADraggedPressDoesNot()
        {
            PlayerLoop.Reset();
            Finder.ClearCache();
            var cam = new GameObject("camera").AddComponent<Camera>();
            var input = new GameObject("input").AddComponent<InputManager>();
            input.gameObject.AddComponent<solnerex.core.input.click.ClickDispatcher>();
            var audio = new GameObject("audio").AddComponent<AudioController>();
            // The audio controller gets a ui category with one item, slider_click, so the
            // handler's sound can be found by that name.
            var category = new AudioCategory { Name = "ui" };
            category.AudioItems = new[] { new AudioItem { Name = "slider_click", category = category } };
            audio.AudioCategories.Add(category);
            var control = new GameObject("slider");
            control.transform.position = new Vector3(0, 0, 10);
            control.AddComponent<BoxCollider>();
            var handler = control.AddComponent<UISliderClick>();
            // SoundName is a non-public field declared on PlayAudioSound, so it is read from that
            // type and set on the UISliderClick, which inherits it.
            typeof(PlayAudioSound).GetField("SoundName", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(handler, "slider_click");
            // Plays are counted as the AudioObject instances present in the scene.
            System.Func<int> plays = () => Object.FindObjectsOfType<AudioObject>().Length;
            PlayerLoop.Frame();

            Vector3 over = cam.WorldToScreenPoint(control.transform.position);
            Input.mousePosition = over;
            Input.SetMouseButton(0, true);
            PlayerLoop.Frame();
            Input.SetMouseButton(0, false);
            PlayerLoop.Frame();
            // A press and a release on the same spot, one frame each, count as a click and play
            // one sound.
            Assert.Equal(1, plays());

            // Released over the control, but after moving further than the click slop: no click.
            Input.SetMouseButton(0, true);
            PlayerLoop.Frame();
            // Twenty pixels up still hits the collider, as IsMouseOver confirms, so only the
            // movement keeps this release from clicking.
            Input.mousePosition = over + new Vector3(0, 20, 0);
            PlayerLoop.Frame();
            Assert.True(input.IsMouseOver(control.transform));
            Input.SetMouseButton(0, false);
            PlayerLoop.Frame();
            Assert.Equal(1, plays());
        }

        [Fact]
        public void AnErrorInfoFromAFailedCommandReachesTheErrorHandler()
        {
            PlayerLoop.Reset();
            new GameObject("Managers").AddComponent<CommandExecutor>();
            var logged = new List<string>();
            // Only Error-level messages are collected. The handler is removed in finally so later
            // tests do not feed it.
            System.Action<string, LogType> onLog = (message, type) => { if (type == LogType.Error) logged.Add(message); };
            Debug.Logged += onLog;
            try
            {
                // The action throws. With exception handling the failure goes to OrHandleError's
                // ErrorLogger, which logs an error containing the exception message.
                var failing = new AtomicAction(() => { throw new System.InvalidOperationException("bundle lost"); }).WithExceptionHandling();
                var chain = failing.OrHandleError(new solnerex.core.errorInfo.ErrorLogger());
                chain.AsCommand().Execute();
                // The result of RunUntil is not asserted; the Single check after it catches a
                // missing log.
                PlayerLoop.RunUntil(() => logged.Count > 0, 10);

                Assert.Single(logged);
                Assert.Contains("bundle lost", logged[0]);
                // The handler took the failure, so the chain itself ends well.
                Assert.True(chain.Status().Succeeded);
            }
            finally
            {
                Debug.Logged -= onLog;
            }
        }

        // The notices load with the session as the start sets them up; a notice stays unseen until
        // the player has seen it, a notice sent twice is kept once, and an acknowledged one is gone.
        [Fact]
        public void ServerNoticesStayUnseenUntilSeenAndGoOnceAcknowledged()
        {
            PlayerLoop.Reset();
            var session = new GameObject("session").AddComponent<solnerex.core.session.SessionProvider>();
            session.gameObject.AddComponent<CommandExecutor>();
            var notifications = session.gameObject.AddComponent<solnerex.core.notifications.Notifications>();
            // The source is built with NEVER_AUTO_ACKNOWLEDGE. Below, a notice leaves the list
            // only when Acknowledge is called on it.
            notifications.SetSource(new solnerex.core.notifications.WargNotificationsSource(session, solnerex.core.notifications.WargNotificationsSource.NEVER_AUTO_ACKNOWLEDGE));
            PlayerLoop.Frame();
            // Each notice gets a fresh ID. The same object dispatched twice carries one ID, which
            // exercises the duplicate check.
            System.Func<object, solnerex.core.notifications.messages.incoming.Notification> notice = payload => new solnerex.core.notifications.messages.incoming.Notification
                { NotificationID = new solnerex.core.notifications.NotificationID(System.Guid.NewGuid()), Payload = payload };

            // The load is answered by a NotificationsRequested message, dispatched offline as if
            // from the server.
            var load = new solnerex.core.data.async.LoadAsyncData(notifications);
            Finder.FindOrThrow<CommandExecutor>().Execute(load);
            var rewards = notice(new cardinal.src.rewards.messages.incoming.HaveSomeRewards());
            session.DispatchOfflineMessage(new solnerex.core.notifications.messages.incoming.NotificationsRequested { NotificationList = new[] { rewards } }, true);
            Assert.True(PlayerLoop.RunUntil(() => load.Completed, 10));

            solnerex.core.notifications.messages.incoming.Notification found;
            // TryGet finds a notice by the type of its payload.
            Assert.True(notifications.TryGet<cardinal.src.rewards.messages.incoming.HaveSomeRewards>(out found));
            Assert.Same(rewards, Assert.Single(notifications.Unseen));
            notifications.MarkSeen(rewards.ID);
            Assert.Empty(notifications.Unseen);

            var later = notice("later");
            session.DispatchOfflineMessage(later, true);
            session.DispatchOfflineMessage(later, true);
            // The second dispatch of the same notice added no entry.
            Assert.Same(later, Assert.Single(notifications.Unseen));

            // Acknowledging the rewards notice removes it, while the unacknowledged later notice
            // stays unseen.
            notifications.Acknowledge(rewards);
            Assert.False(notifications.TryGet<cardinal.src.rewards.messages.incoming.HaveSomeRewards>(out found));
            Assert.Same(later, Assert.Single(notifications.Unseen));

            // After a disconnect the list is loaded again, and the notice left unacknowledged
            // shows again.
            session.DispatchOfflineMessage(new solnerex.core.session.SessionProvider.Disconnected(solnerex.core.wargServer.WargSession.DisconnectReasons.Logout, System.Net.Sockets.SocketError.Success), true);
            // A fresh load after the disconnect, answered by a list holding only the
            // unacknowledged notice.
            load = new solnerex.core.data.async.LoadAsyncData(notifications);
            Finder.FindOrThrow<CommandExecutor>().Execute(load);
            session.DispatchOfflineMessage(new solnerex.core.notifications.messages.incoming.NotificationsRequested { NotificationList = new[] { later } }, true);
            Assert.True(PlayerLoop.RunUntil(() => load.Completed, 10));
            Assert.Same(later, Assert.Single(notifications.Unseen));
        }

        // The landing waits until the daily goals and the message of the day have loaded, then
        // runs its sequence through to the end, where a landing opened for the deck choice is back
        // to its default mode (tutorials and tooltips already seen, the message already read).
        [Fact]
        public void TheLandingRunsItsSequenceOnceTheGoalsAndTheMessageOfTheDayHaveLoaded()
        {
            PlayerLoop.Reset();
            Finder.ClearCache();
            solnerex.core.data.ReflectionTypeInitializer.Initialize();
            string previous = System.Environment.GetEnvironmentVariable("PLAYERPREFS_FILE");
            // A fresh preferences file keeps the LastSeenMotd value written here apart from other
            // tests. The previous path is restored in finally.
            System.Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.Guid.NewGuid() + ".json"));
            try
            {
                var session = new GameObject("session").AddComponent<solnerex.core.session.SessionProvider>();
                session.gameObject.AddComponent<CommandExecutor>();
                session.gameObject.AddComponent<SceneTransitionProvider>();
                var settings = new solnerex.core.attributes.MutableAttributes(zen.attributes.ZenAttributes.Definitions);
                // Landing tooltips (124), pack tutorial (131) and profile tutorial (132) seen.
                settings.SetAttribute(zen.attributes.ZenAttributes.AccountSettings.Factory(new Dictionary<int, int> { { 124, 0 }, { 131, 0 }, { 132, 0 } }));
                var accounts = session.gameObject.AddComponent<solnerex.core.account.AccountProvider>();
                accounts.SetFactory(new hydra.data.account.HydraAccountProvider());
                accounts.Initialize(new solnerex.core.account.SerializableAccount { AccountID = new solnerex.core.account.AccountID(System.Guid.NewGuid()), Attributes = settings });
                session.gameObject.AddComponent<solnerex.core.settings.serverSettings.storage.WargServerSettingStorage>();
                session.gameObject.AddComponent<hydra.dailyGoals.WargDailyGoals>();
                session.gameObject.AddComponent<cardinal.src.landing.WargMotd>();
                var model = session.gameObject.AddComponent<cardinal.src.landing.LandingModel>();
                // LastSeenMotd gets the same ID as the message of the day dispatched below, so
                // that message counts as already read.
                cardinal.preferences.Prefs.LastSeenMotd.Set("7");
                PlayerLoop.Frame();
                // AcknowledgeAll, then OpenToDeckSelect, puts the model in DeckSelect mode. The
                // finished sequence must bring it back to Default.
                model.AcknowledgeAll();
                model.OpenToDeckSelect(true, null);

                var landing = new GameObject("landing");
                // The landing stays inactive while its components are added and their private
                // fields set by reflection, so their start-up runs only once everything is wired.
                landing.SetActive(false);
                var flags = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic;
                typeof(cardinal.src.campaign.PacksTutorialPrompt).GetField("packDoinker", flags).SetValue(landing.AddComponent<cardinal.src.campaign.PacksTutorialPrompt>(), new GameObject("doinker"));
                landing.AddComponent(typeof(LandingScene).Assembly.GetType("cardinal.src.landing.LandingFunnelToProfileTutorial"));
                typeof(LandingScene).GetField("tooltipDemonstrator", flags).SetValue(landing.AddComponent<LandingScene>(), landing.AddComponent<cardinal.src.landing.LandingButtonTooltipDemonstrator>());
                landing.SetActive(true);

                // For ten frames the mode stays DeckSelect, because nothing advances before the
                // goals and the message of the day arrive; RunUntil returning false is the
                // expected result.
                Assert.False(PlayerLoop.RunUntil(() => model.OpenMode != cardinal.src.landing.LandingModel.OpenModes.DeckSelect, 10));
                // Guild quest details and offer with empty info lists are dispatched as raw JSON
                // messages, followed by the message of the day whose ID matches LastSeenMotd.
                session.DispatchOfflineMessage(global::JSON.Deserialize("{\"name\":\"GuildQuestDetails\",\"value\":{\"info\":[]}}"), true);
                session.DispatchOfflineMessage(global::JSON.Deserialize("{\"name\":\"GuildQuestOffer\",\"value\":{\"info\":[]}}"), true);
                session.DispatchOfflineMessage(new cardinal.src.landing.messages.incoming.MessageOfTheDay { ID = "7", Title = "motd.title", Message = "motd.message" }, true);
                Assert.True(PlayerLoop.RunUntil(() => model.OpenMode == cardinal.src.landing.LandingModel.OpenModes.Default, 300));
            }
            finally
            {
                PlayerLoop.Reset();
                System.Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", previous);
            }
        }

        // Hovering a card stack in the deck editor shows its preview: the stack's handler takes the
        // shared preview, which puts a copy of the card into the render pass; a drag closes it.
        [Fact]
        public void HoveringADeckStackShowsItsPreviewUntilADragStarts()
        {
            PlayerLoop.Reset();
            // Looks only on the target's runtime type, so private fields declared on base classes
            // are not reached.
            System.Action<object, string, object> set = (target, field, value) =>
                target.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(target, value);
            var scene = new GameObject("scene");
            scene.AddComponent<solnerex.core.rendererManagement.RendererManager>();
            scene.AddComponent<DeckEditorConfiguration>();
            var drag = scene.AddComponent<DragProvider>();
            var canvas = new GameObject("canvas").AddComponent<Canvas>();
            var preview = new GameObject("preview");
            preview.transform.SetParent(canvas.transform, false);
            preview.AddComponent<Animator>();
            var renderer = preview.AddComponent<cardinal.src.ui.moz.CardinalMozContentRenderer>();
            var moz = new GameObject("moz");
            // The moz object is inactive while the controller's private fields are filled in, and
            // is activated afterward.
            moz.SetActive(false);
            var controller = moz.AddComponent<cardinal.src.ui.moz.DeckEditorMozController>();
            set(controller, "sourceWatcher", moz.AddComponent<solnerex.core.ui.moz.implementations.MozMarkupWatcher>());
            set(controller, "contentRenderer", renderer);
            foreach (var handler in new[] { "cardStackMoz", "deckTileMoz", "defaultMoz" })
                set(controller, handler, new GameObject(handler).AddComponent<cardinal.src.ui.moz.CardinalMozContentHandler>());
            moz.SetActive(true);

            var stack = new GameObject("stack");
            stack.AddComponent<cardinal.src.cardsScreen.IgnoredByOverlayMozMarkup>();
            var card = new solnerex.core.data.composition.DataComposition(new hydra.deckeditor.data.DeckEditorRendererMode());
            // The stack carries the card data through a SubscriptionProvider. The preview's
            // TargetData must be this same object.
            stack.AddComponent<SubscriptionProvider>().Data = card;
            set(stack.AddComponent<cardinal.src.ui.moz.MozDeckEditorStackMarkup>(), "stackType", cardinal.src.ui.moz.StackType.CardStack);
            // A hand-made hit whose collider is the stack's. It is given to MouseManager directly
            // instead of coming from a raycast.
            var hit = new RaycastHit { collider = stack.AddComponent<BoxCollider>() };
            PlayerLoop.Frame();
            Assert.False(renderer.Active);

            // Adding the hit to the shared collision list puts the mouse over the stack on the
            // next frame. The finally block clears the list so later tests start with no
            // collisions.
            MouseManager.CurrentCollisions.Data.Add(new CameraRaycastHit(null, hit));
            try
            {
                PlayerLoop.Frame();
                Assert.True(renderer.Active);
                Assert.Same(card, renderer.TargetData);
                // Exactly one card in the RendererManager is shown. It is a different object from
                // the source data but still has the DeckEditorRendererMode part, so the render
                // pass holds a copy.
                var shown = Assert.Single(solnerex.core.rendererManagement.RendererManager.Get().GetCards(), pair => pair.Value.Show);
                Assert.NotSame(card, shown.Key);
                Assert.True(shown.Key.Has<hydra.deckeditor.data.DeckEditorRendererMode>());

                // Starting a drag hides the preview and takes the shown card out of the render
                // pass on the next frame.
                drag.IsDragging = true;
                PlayerLoop.Frame();
                Assert.False(renderer.Active);
                Assert.DoesNotContain(solnerex.core.rendererManagement.RendererManager.Get().GetCards(), pair => pair.Value.Show);
            }
            finally
            {
                MouseManager.CurrentCollisions.Data.Clear();
                PlayerLoop.Reset();
            }
        }

        /// <summary>
        /// An empty component that only hosts a coroutine and serves as the tracked source.
        /// </summary>
        public class MonoBehaviourHolder : MonoBehaviour
        {
        }
    }
}
