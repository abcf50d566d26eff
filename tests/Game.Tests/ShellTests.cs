/*
 * Tests of the game's shell: language changes and saved locales, message, flat and isolated
 * dialogs, scene history, transitions and the escape key, sounds and ducking, analytics, credits,
 * feature switches, settings and options menus, card text, the cheat console, the country lookup,
 * the message of the day, the server version and the start-up error queue. Each test builds the
 * GameObjects it needs in place and drives them by stepping PlayerLoop frame by frame, often with
 * RunUntil and a frame budget. The helpers set private fields by reflection, build the dialog
 * scene and stand in for frame animations by signalling open and close themselves. The tests share
 * static engine state, so each one saves what it changes and puts it back in a finally block.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using cardinal;
using cardinal.dialogs;
using cardinal.src.dialogs;
using cardinal.src.dialogs.dataRenderers;
using cardinal.src.errorHandling;
using cardinal.src.ui.commands;
using cardinal.src.localization;
using cardinal.ui;
using solnerex.core;
using solnerex.core.alerts;
using solnerex.core.commands;
using solnerex.core.localization;
using solnerex.core.localization.service;
using solnerex.core.localization.service.messages.incoming;
using solnerex.core.session;
using solnerex.core.sqlite.localization.provider;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// xUnit runs the classes of one collection one after another, not in parallel; these tests
    /// need that because they share the static player loop, localizer, preferences and environment
    /// variables.
    /// </summary>
    [Collection("Engine")]
    public class ShellTests
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so this reset runs before each test in the
        /// class, including those whose frame budgets and Time.time checks count from it.
        /// </summary>
        public ShellTests()
        {
            PlayerLoop.Reset();
        }

        /// <summary>
        /// A release map like the one an AllLocalizationReleases message carries: one release under
        /// name holding one key and value. Md5 is filled from the value's GetHashCode, so it
        /// changes with the value.
        /// </summary>
        private static Dictionary<string, LocalizationRelease> release(string name, string key, string value)
        {
            return new Dictionary<string, LocalizationRelease>
            {
                { name, new LocalizationRelease { Md5 = value.GetHashCode().ToString(), LocalizationList = new List<Localization> { new Localization { Key = key, Value = value } } } }
            };
        }

        private static bool run(Command command)
        {
            // Set from the Then continuation once the command has finished.
            bool done = false;
            // FindOrThrow throws if no executor exists, so the caller must have made one;
            // withLocalization adds one.
            Finder.FindOrThrow<CommandExecutor>().Execute(command.Then(() => done = true));
            // Returns false if the command has not finished within 50 frames; every caller asserts
            // on the result.
            return PlayerLoop.RunUntil(() => done, 50);
        }

        // The server's reply to the provider's request for the current locale's strings.
        private static void receive(SessionProvider session, string locale, string key, string value)
        {
            // The releases sit under "Login" with version "1"; the dispatch runs synchronously, so
            // the callers check Initialized and the strings right after it, with no frame in
            // between.
            session.DispatchOfflineMessage(new AllLocalizationReleases { Locale = locale, Releases = release("Login", key, value), Version = "1" }, true);
        }

        // The first scene's localization objects, with the player's data in a folder of its own;
        // the localizer and locale are put back afterwards.
        private static void withLocalization(Action<SessionProvider, LocalizationProvider> body)
        {
            // A new folder per call, so the SQLite locale repository starts empty and finds
            // nothing that another test stored; finally deletes it with its contents.
            string dir = Path.Combine(Path.GetTempPath(), "shell-tests-" + Guid.NewGuid());
            // Kept so finally can restore it; when it was unset, setting null removes the variable
            // again.
            string previous = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
            Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", dir);
            // L.Localizer is static and the localization commands replace or fill it, so it is put
            // back for the tests that follow.
            var localizer = L.Localizer;
            try
            {
                // The executor serves run, the session serves receive, and the database,
                // repository and provider make up the localization service under test.
                var go = new GameObject("localization");
                go.AddComponent<CommandExecutor>();
                var session = go.AddComponent<SessionProvider>();
                go.AddComponent<LocalizationDB>();
                go.AddComponent<SqliteLocaleRepository>();
                var provider = go.AddComponent<LocalizationProvider>();
                // One frame lets the new components start before the body uses them.
                PlayerLoop.Frame();
                body(session, provider);
            }
            finally
            {
                L.Localizer = localizer;
                // The current locale is static too; the tests switch it, so it goes back to en_US.
                TextLocalization.CurrentLocale = TextLocalization.Locale.en_US;
                // Reset comes before the variable and the folder are restored, so no component is
                // left using either.
                PlayerLoop.Reset();
                Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", previous);
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void ChangingTheLanguageShowsTheNewLocalesStrings()
        {
            withLocalization((session, provider) =>
            {
                // The first locale is set up through the same command the game uses, and must
                // finish within run's 50 frames.
                Assert.True(run(new cardinal.InitLocalization(TextLocalization.Locale.en_US)));
                // The provider asks for the current locale's strings; receive then plays the reply
                // into the session at once.
                provider.Request();
                receive(session, "en_US", "login.title", "Welcome");
                Assert.True(provider.Initialized);
                Assert.Equal("Welcome", L.LT("login.title"));

                // The player picks German: the old strings are gone until the new locale's arrive.
                Assert.True(run(new cardinal.InitLocalization(TextLocalization.Locale.de_DE)));
                // The command has switched the static current locale before any German string has
                // arrived.
                Assert.Equal(TextLocalization.Locale.de_DE, TextLocalization.CurrentLocale);
                Assert.False(provider.Initialized);
                // With no strings loaded, LT hands back the key itself.
                Assert.Equal("login.title", L.LT("login.title"));
                provider.Request();
                receive(session, "de_DE", "login.title", "Willkommen");
                // Request and reply again, now for de_DE: the same key now maps to the German
                // string.
                Assert.Equal("Willkommen", L.LT("login.title"));
            });
        }

        // Debug mode shows each text's key in place of its string.
        [Fact]
        public void InDebugModeTheKeysShowInPlaceOfTheStrings()
        {
            withLocalization((session, provider) =>
            {
                // The second argument turns on debug mode for this initialization.
                Assert.True(run(new cardinal.InitLocalization(TextLocalization.Locale.en_US, true)));
                provider.Request();
                receive(session, "en_US", "login.title", "Welcome");
                Assert.True(provider.Initialized);
                // The table holds "Welcome", but LT hands back the key in debug mode.
                Assert.Equal("login.title", L.LT("login.title"));
            });
        }

        // The options menu saves the chosen language; the next start reads it back.
        [Fact]
        public void AChosenLanguageIsSavedAndReadBackAtTheNextStart()
        {
            // Kept so finally can restore it.
            string previous = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE");
            // A new preferences file, so the saved locale comes from this test alone.
            Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json"));
            try
            {
                // The settings tables read game.cfg once per run; the same file as ZenTests writes.
                Directory.CreateDirectory(Application.streamingAssetsPath);
                // WriteAllText replaces any earlier file, so the content is the same whichever
                // test writes it first.
                File.WriteAllText(Path.Combine(Application.streamingAssetsPath, "game.cfg"), "# test\nGatewayHostname = 127.0.0.1\nGatewayPort=4000\nGatewayUseSSL=false\n");

                // Initialize(null) starts the provider without anything passed in; SetPreference
                // then saves de_DE and makes it the provider's locale.
                var options = new GameObject("options").AddComponent<LocaleProvider>();
                options.Initialize(null);
                options.SetPreference(TextLocalization.Locale.de_DE);
                Assert.Equal(TextLocalization.Locale.de_DE, options.Locale);

                // A second provider on its own object plays the next start: it gets de_DE only
                // from what the first one saved.
                var nextStart = new GameObject("next start").AddComponent<LocaleProvider>();
                nextStart.Initialize(null);
                Assert.Equal(TextLocalization.Locale.de_DE, nextStart.Locale);
                // fr_FR is refused with an ArgumentException, so SetPreference takes only some
                // locales.
                Assert.Throws<ArgumentException>(() => nextStart.SetPreference(TextLocalization.Locale.fr_FR));
            }
            finally
            {
                PlayerLoop.Reset();
                Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", previous);
            }
        }

        /// <summary>
        /// Writes a field by name, public or not, walking from the object's runtime type up through
        /// its base types, because GetField with these flags does not return a private field
        /// declared on a base class. For example set(dialog, "framePrefab", frame) stops at the
        /// first type in that chain that declares framePrefab.
        /// </summary>
        private static void set(object target, string field, object value)
        {
            for (var type = target.GetType(); type != null; type = type.BaseType)
            {
                var info = type.GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public);
                if (info != null) { info.SetValue(target, value); return; }
            }
            // No type in the chain declares the field: the test fails here, naming the field,
            // rather than running with it unset.
            throw new ArgumentException(field);
        }

        /// <summary>
        /// Makes a named child of parent (SetParent with false keeps the local position, rotation
        /// and scale) and adds T to it. Under an inactive parent the new component does not run
        /// Awake until it is activated, which the prefab builders rely on.
        /// </summary>
        private static T child<T>(GameObject parent, string name) where T : Component
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent.transform, false);
            return go.AddComponent<T>();
        }

        // What the first scene holds for dialogs: the locator with its roots and modals, and the
        // message dialog prefab (frame, content with its button row, button).
        internal static DialogLocator dialogScene()
        {
            // Prefabs sit under an inactive holder, so only their copies wake.
            var prefabs = new GameObject("prefabs");
            // Nothing under this holder wakes; the dialogs that are shown are copies made from
            // these objects.
            prefabs.SetActive(false);
            // The frame carries an Animator, but no clips play it: animate and playFrames call
            // ShowContent and the open and close signals themselves.
            var frame = child<Animator>(prefabs, "frame").gameObject;
            // The anchor becomes the frame's contentAnchor.
            var anchor = new GameObject("anchor");
            anchor.transform.SetParent(frame.transform, false);
            set(frame.AddComponent<DialogFrame>(), "contentAnchor", anchor);

            // The button prefab: a Button, a DialogButtonRender whose private button field is a
            // SkinnedButton on the same object.
            var button = child<Button>(prefabs, "button").gameObject;
            set(button.AddComponent<DialogButtonRender>(), "button", button.AddComponent<core.ui.ugui.SkinnedButton>());

            // The message prefab: MessageDialogSounds at its root, a content child holding
            // DialogButtons that builds its buttons from the button prefab, and a Dialog that uses
            // this frame and this content.
            var message = child<MessageDialogSounds>(prefabs, "message").gameObject;
            var buttons = child<DialogButtons>(message, "content");
            set(buttons, "buttonPrefab", button.GetComponent<DialogButtonRender>());
            var dialog = message.AddComponent<Dialog>();
            set(dialog, "framePrefab", frame.GetComponent<DialogFrame>());
            set(dialog, "content", buttons.gameObject);

            // The shell stays inactive while its fields are filled, so its components wake only at
            // the SetActive below, with every field set.
            var shell = new GameObject("shell");
            shell.SetActive(false);
            shell.AddComponent<CommandExecutor>();
            // The audio controller sits next to the dialogs on the shell.
            shell.AddComponent<AudioController>();
            // The message dialog serves both as the message prefab and as the credits dialog, so
            // the credits test finds its text in message data.
            var common = shell.AddComponent<CommonDialogs>();
            set(common, "messagePrefab", dialog);
            set(common, "credits", dialog);
            // A spinner dialog kept with the prefabs: the same frame around an empty content
            // object.
            var spinner = new GameObject("spinner");
            spinner.transform.SetParent(prefabs.transform, false);
            var spinnerDialog = spinner.AddComponent<Dialog>();
            set(spinnerDialog, "framePrefab", frame.GetComponent<DialogFrame>());
            set(spinnerDialog, "content", new GameObject("empty"));
            set(common, "spinnerPrefab", spinnerDialog);
            // The locator's dialog and alert roots are new top-level objects, so shown dialogs are
            // active and found by shown().
            var locator = shell.AddComponent<DialogLocator>();
            set(locator, "dialogRoot", new GameObject("dialogs").transform);
            set(locator, "alertRoot", new GameObject("alerts").transform);
            // Each name is both the holder's name and the locator field it is written to.
            foreach (var name in new[] { "dialogModal", "alertModal" })
            {
                var holder = new GameObject(name);
                // Inactive until its image and button are set, then woken.
                holder.SetActive(false);
                var modal = holder.AddComponent<DialogModal>();
                set(modal, "modalImage", child<Image>(holder, "image"));
                set(modal, "button", child<Button>(holder, "button"));
                set(locator, name, modal);
                holder.SetActive(true);
            }
            // Everything on the shell wakes here, and one frame lets it start before the locator
            // is handed back.
            shell.SetActive(true);
            PlayerLoop.Frame();
            return locator;
        }

        // The frame's animation reports when it has opened and closed.
        private static void animate(DialogLocator locator, Func<DialogFrame, DialogState> state, Action<DialogFrame> signal)
        {
            // Waits up to 20 frames for a shown dialog with a frame; findFrame gives null until
            // one exists.
            Assert.True(PlayerLoop.RunUntil(() => findFrame() != null, 20));
            var frame = findFrame();
            // Then up to 20 more for the frame to reach the state asked for; every caller ignores
            // the frame argument and names a fixed state.
            Assert.True(PlayerLoop.RunUntil(() => frame.State == state(frame), 20));
            // The signal plays the part of the animation's end.
            signal(frame);
        }

        private static DialogFrame findFrame()
        {
            var dialog = shown();
            // Null while no dialog is shown; otherwise the first frame under the shown dialog.
            return dialog == null ? null : dialog.GetComponentInChildren<DialogFrame>();
        }

        // The dialog opened under a root, not its prefab.
        private static Dialog shown()
        {
            // The activeInHierarchy check leaves out the prefabs under their inactive holders;
            // with several dialogs shown, the first one found is returned.
            return System.Linq.Enumerable.FirstOrDefault(UnityEngine.Object.FindObjectsOfType<Dialog>(), d => d.gameObject.activeInHierarchy);
        }

        [Fact]
        public void ADialogIsShownAndGivesBackTheButtonThePlayerClicked()
        {
            var locator = dialogScene();
            // A message dialog with a title key, a message key, false for its flag, and two button
            // keys, OK then Cancel.
            var data = MessageDialog.Create("quit.title", "quit.message", false, "common.dialog.ok", "common.dialog.cancel");
            // The prefab comes from CommonDialogs, that is, the message dialog dialogScene built.
            var show = new ShowDialog(CommonDialogs.Find().MessagePrefab, data);
            Finder.FindOrThrow<CommandExecutor>().Execute(show);

            // The frame is played open: content shown first, then the open signalled.
            animate(locator, f => DialogState.Opening, f => { f.ShowContent(); f.SignalOpenComplete(); });
            Assert.True(PlayerLoop.RunUntil(() => show.State == DialogState.Open, 20));
            // While a dialog is open the locator reports it.
            Assert.True(locator.DialogOpen);

            // The buttons are built from the data over a few frames: up to 5 frames for both.
            Assert.True(PlayerLoop.RunUntil(() => shown().GetComponentsInChildren<DialogButtonRender>().Length == 2, 5));
            var buttons = shown().GetComponentsInChildren<DialogButtonRender>();
            // Index 1 is the second button, Cancel; the return data must report that same index.
            buttons[1].Click();
            // The click starts the close; animate waits for Closing and signals the end.
            animate(locator, f => DialogState.Closing, f => f.SignalCloseComplete());

            Assert.True(PlayerLoop.RunUntil(() => show.Completed, 20));
            Assert.Equal(1, data.GetOne<DialogReturnData>().ClickedButtonIndex);
            // Only once the close has finished does the command complete and the locator report no
            // dialog open.
            Assert.False(locator.DialogOpen);
        }

        [Fact]
        public void AnErrorIsShownInTheMessageDialogUntilThePlayerConfirmsIt()
        {
            var locator = dialogScene();
            // The error code is cast straight from the number and must reach the message's
            // arguments unchanged.
            var error = new ShowError("login.authenticationError.title", "login.authError", (ErrorInfo)1400110);
            Finder.FindOrThrow<CommandExecutor>().Execute(error);

            animate(locator, f => DialogState.Opening, f => { f.ShowContent(); f.SignalOpenComplete(); });
            var dialog = shown();
            // Waits for the dialog itself to reach Open after the frame's open signal.
            Assert.True(PlayerLoop.RunUntil(() => dialog.State == DialogState.Open, 20));
            // What the dialog shows is read back from its SubscriptionProvider's data.
            var data = dialog.GetComponent<SubscriptionProvider>().Data;
            Assert.Equal("login.authenticationError.title", data.GetOne<DialogTitleData>().Text.Key);
            // The message's first argument is the code as given to ShowError.
            Assert.Equal(1400110, data.GetOne<DialogMessageData>().Text.Args[0]);
            // The command stays running while the dialog is open; it ends only after the player
            // confirms.
            Assert.False(error.Completed);

            // An error dialog gets a single button; up to 5 frames for it to be built.
            Assert.True(PlayerLoop.RunUntil(() => dialog.GetComponentsInChildren<DialogButtonRender>().Length == 1, 5));
            dialog.GetComponentsInChildren<DialogButtonRender>()[0].Click();
            animate(locator, f => DialogState.Closing, f => f.SignalCloseComplete());
            // Completes only after the close animation is signalled.
            Assert.True(PlayerLoop.RunUntil(() => error.Completed, 20));
        }

        private class Visit : Command
        {
            /// <summary>
            /// Static, so every instance records into one list; the tests that read it clear it
            /// first.
            /// </summary>
            public static readonly List<string> Visited = new List<string>();
            private readonly string name;
            public Visit(string name) { this.name = name; }
            /// <summary>
            /// Records the name once when run, and ends in the same step.
            /// </summary>
            protected override IEnumerator execute()
            {
                Visited.Add(name);
                yield break;
            }
        }

        [Fact]
        public void GoingBackRestoresTheLatestSceneStateAndAResettingStateDropsTheHistory()
        {
            var go = new GameObject("session");
            go.AddComponent<CommandExecutor>();
            var model = go.AddComponent<SceneChangeModel>();
            // Clears what earlier tests recorded.
            Visit.Visited.Clear();

            // Two states pushed, landing first; RestorePreviousState takes the latest, store, and
            // runs its command.
            model.AddPreviousSceneState(new CommandPreviousSceneState(new Visit("landing")));
            model.AddPreviousSceneState(new CommandPreviousSceneState(new Visit("store")));
            model.RestorePreviousState();
            // The result is not asserted; the next assert checks the list.
            PlayerLoop.RunUntil(() => Visit.Visited.Count == 1, 5);
            Assert.Equal(new[] { "store" }, Visit.Visited);
            // Landing is still in the history.
            Assert.Equal(1, model.PreviousStateCount);

            // The second argument marks a resetting state.
            model.AddPreviousSceneState(new CommandPreviousSceneState(new Visit("campaign"), true));
            // The count stays 1 instead of 2: the history before it is dropped.
            Assert.Equal(1, model.PreviousStateCount);
        }

        [Fact]
        public void ASoundIsPlayedByIdAfterItsDelayAndCategoryVolumesFollowTheAudioSettings()
        {
            var main = new GameObject("main");
            main.AddComponent<CommandExecutor>();
            var audio = main.AddComponent<AudioController>();
            // The item points back to its category, and the category holds the one item named
            // click.
            var ui = new AudioCategory { Name = "UI" };
            ui.AudioItems = new[] { new AudioItem { Name = "click", category = ui } };
            audio.AudioCategories.Add(ui);
            // HydraAudioController brings the audio settings model whose volumes are checked
            // below.
            var volumes = main.AddComponent<HydraAudioController>();
            // A frame lets the controllers start before the sound is asked for.
            PlayerLoop.Frame();

            // Plays the click item by its name after 0.5 seconds.
            var play = new cardinal.src.audio.commands.PlaySoundWithDelay("click", 0.5f);
            // Executed directly, not through the executor.
            play.Execute();
            Assert.True(PlayerLoop.RunUntil(() => UnityEngine.Object.FindObjectOfType<AudioObject>() != null, 200));
            // The sound appears only once its 0.5-second delay has passed on the loop's clock.
            Assert.True(Time.time >= 0.5f);
            Assert.Equal("click", UnityEngine.Object.FindObjectOfType<AudioObject>().audioItem.Name);
            Assert.True(PlayerLoop.RunUntil(() => play.Completed, 20));

            // Flipping mute either way checks the same rule; one frame applies it to the
            // categories.
            volumes.Model.SFXMuted = !volumes.Model.SFXMuted;
            PlayerLoop.Frame();
            // The UI category follows the SFX settings: 0 when muted, otherwise the SFX volume.
            Assert.Equal(volumes.Model.SFXMuted ? 0f : volumes.Model.SFXVolume, ui.Volume);
        }

        /// <summary>
        /// Adds a SceneTransitionDelay and writes its private layer and fade-in delay; unlike set,
        /// GetField looks only at that declared type.
        /// </summary>
        private static cardinal.src.scenes.transitions.SceneTransitionDelay transition(GameObject go, int layer, float fadeInDelay)
        {
            var t = go.AddComponent<cardinal.src.scenes.transitions.SceneTransitionDelay>();
            typeof(cardinal.src.scenes.transitions.SceneTransitionDelay).GetField("transitionLayer", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(t, layer);
            typeof(cardinal.src.scenes.transitions.SceneTransitionDelay).GetField("fadeInDelay", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(t, fadeInDelay);
            return t;
        }

        /// <summary>
        /// Wraps a routine so done is called when the yield of the routine resumes, that is, after
        /// whatever runs this enumerator has taken the routine through.
        /// </summary>
        private static IEnumerator then(IEnumerator routine, Action done)
        {
            yield return routine;
            done();
        }

        [Fact]
        public void SceneTransitionsFadeInLayerByLayer()
        {
            var go = new GameObject("session");
            var executor = go.AddComponent<CommandExecutor>();
            var provider = go.AddComponent<SceneTransitionProvider>();
            // Layer 1 waits 0.5 seconds before its fade-in, layer 3 has no delay.
            var portal = transition(go, 1, 0.5f);
            var overlay = transition(go, 3, 0f);

            bool done = false;
            // done is set when FadeIn as a whole has finished.
            executor.Execute(then(provider.FadeIn(), () => done = true));
            // The RunUntil result is not asserted; the loop only needs to pass 0.25 seconds.
            PlayerLoop.RunUntil(() => Time.time >= 0.25f, 100);
            Assert.False(portal.FadeInComplete);
            // At 0.25 seconds layer 1 is still inside its 0.5-second delay, and layer 3 has not
            // finished either although its own delay is zero: it waits behind layer 1.
            Assert.False(overlay.FadeInComplete);

            Assert.True(PlayerLoop.RunUntil(() => done, 200));
            Assert.True(portal.FadeInComplete && overlay.FadeInComplete);
            // done came no earlier than layer 1's 0.5-second delay.
            Assert.True(Time.time >= 0.5f);
        }

        // The escape key's event is held back while the screen changes, and comes through again
        // once the next screen has faded in.
        [Fact]
        public void TheEscapeKeyIsHeldBackWhileTheSceneChanges()
        {
            var go = new GameObject("session");
            go.AddComponent<CommandExecutor>();
            var provider = go.AddComponent<SceneTransitionProvider>();
            // The manager type is looked up by name in EscapeButtonBehaviour's assembly and used
            // only through reflection.
            var managerType = typeof(EscapeButtonBehaviour).Assembly.GetType("cardinal.src.common.EventNotifierManager");
            var manager = go.AddComponent(managerType);
            int pressed = 0;
            // Registers a handler for the escape event with 0 as the int argument; the handler
            // counts each call and returns true.
            managerType.GetMethod("Register").Invoke(manager, new object[] { EscapeButtonBehaviour.EscapePressed, 0, (Func<bool>)(() => { pressed++; return true; }) });
            // The escape behaviour is registered as a scene transition, so it follows the
            // provider's fades.
            provider.RegisterSceneTransition(go.AddComponent<EscapeButtonBehaviour>());
            PlayerLoop.Frame();

            // A press: key down for one frame, up for the next, then one more frame for its
            // handling.
            Action press = () =>
            {
                Input.SetKey(KeyCode.Escape, true);
                PlayerLoop.Frame();
                Input.SetKey(KeyCode.Escape, false);
                PlayerLoop.Frame();
                PlayerLoop.Frame();
            };
            bool done = false;
            // Fades the screen out first, and waits up to 50 frames for it to finish.
            Finder.FindOrThrow<CommandExecutor>().Execute(then(provider.FadeOut(SceneTransitionType.FadeToBlack), () => done = true));
            Assert.True(PlayerLoop.RunUntil(() => done, 50));
            press();
            // During the change of screen the press does not reach the handler.
            Assert.Equal(0, pressed);

            done = false;
            // After the fade-in has finished the same press is counted once.
            Finder.FindOrThrow<CommandExecutor>().Execute(then(provider.FadeIn(), () => done = true));
            Assert.True(PlayerLoop.RunUntil(() => done, 50));
            press();
            Assert.Equal(1, pressed);
        }

        // A handler that takes itself off the escape key's event when it is called (a one-shot)
        // leaves the handlers after it to run, and is not called on the next press.
        [Fact]
        public void AnEscapeHandlerThatRemovesItselfLetsTheNextOneRun()
        {
            var go = new GameObject("session");
            var managerType = typeof(EscapeButtonBehaviour).Assembly.GetType("cardinal.src.common.EventNotifierManager");
            var manager = go.AddComponent(managerType);
            int once = 0, next = 0;
            // Declared as null first so the lambda can name itself when it unregisters; C# does
            // not let a lambda refer to the variable it is assigned to in the same declaration.
            Func<bool> oneShot = null;
            oneShot = () =>
            {
                once++;
                // Unregisters the very delegate it was registered with, so removal matches it.
                managerType.GetMethod("UnRegister").Invoke(manager, new object[] { EscapeButtonBehaviour.EscapePressed, 0, oneShot });
                // It returns false; the handler registered with 1 returns true.
                return false;
            };
            managerType.GetMethod("Register").Invoke(manager, new object[] { EscapeButtonBehaviour.EscapePressed, 0, oneShot });
            managerType.GetMethod("Register").Invoke(manager, new object[] { EscapeButtonBehaviour.EscapePressed, 1, (Func<bool>)(() => { next++; return true; }) });
            // The escape behaviour is added after both handlers are registered, and one frame lets
            // it start.
            go.AddComponent<EscapeButtonBehaviour>();
            PlayerLoop.Frame();

            // Two presses in the same frame pattern as the press action above.
            for (int i = 0; i < 2; i++)
            {
                Input.SetKey(KeyCode.Escape, true);
                PlayerLoop.Frame();
                Input.SetKey(KeyCode.Escape, false);
                PlayerLoop.Frame();
                PlayerLoop.Frame();
            }
            // The one-shot ran on the first press only.
            Assert.Equal(1, once);
            // The other handler ran on both, including the press during which the one-shot removed
            // itself.
            Assert.Equal(2, next);
        }

        // A voiceover ducks the music by its category's configuration, and can leave it ducked.
        [Fact]
        public void AVoiceoverDucksTheMusicByItsCategory()
        {
            var main = new GameObject("main");
            main.AddComponent<CommandExecutor>();
            var audio = main.AddComponent<AudioController>();
            var vo = new AudioCategory { Name = "VO" };
            // The VO item has one sub-item.
            vo.AudioItems = new[] { new AudioItem { Name = "arena.intro", category = vo, subItems = new[] { new AudioSubItem() } } };
            audio.AudioCategories.Add(vo);
            // Ducks to 30 percent of the music volume over 0.2 seconds.
            var config = new cardinal.src.audio.AudioDuckingConfiguration { DuckPercent = 0.3f, DuckDownDuration = 0.2f };
            set(config, "categoryName", "VO");
            set(main.AddComponent<cardinal.src.audio.AudioCategoryDuckingDictionary>(), "configurations", new List<cardinal.src.audio.AudioDuckingConfiguration> { config });
            // The volume model comes from HydraAudioController; music is unmuted so its target
            // volume is not 0.
            var volumes = main.AddComponent<HydraAudioController>();
            PlayerLoop.Frame();
            volumes.Model.MusicMuted = false;

            // stayDucked keeps the music ducked after the voiceover has finished.
            var play = new PlaySFXWithDucking("arena.intro", stayDucked: true);
            play.Execute();
            Assert.True(PlayerLoop.RunUntil(() => play.Completed, 100));
            // One more frame after completion, so the check sees the volume once playback is done.
            PlayerLoop.Frame();
            // Music is not added by this test; it is looked up by name. With stayDucked the volume
            // stays at MusicVolume × 0.3, compared to 3 decimal places.
            Assert.Equal(volumes.Model.MusicVolume * 0.3f, audio.AudioCategories.Find(c => c.Name == "Music").Volume, 3);
        }

        // A screen that starts black fades its cameras back in when the scene's intro runs.
        [Fact]
        public void TheSceneIntroFadesTheCamerasInFromBlack()
        {
            var go = new GameObject("session");
            go.AddComponent<CommandExecutor>();
            go.AddComponent<SceneTransitionProvider>();
            var camera = new GameObject("camera");
            camera.AddComponent<Camera>();
            var fader = camera.AddComponent<solnerex.core.ui.camera.FadableCamera>();
#pragma warning disable 618
            // The transition type is marked obsolete, so warning 618 is silenced around this one
            // use.
            go.AddComponent<cardinal.src.scenes.transitions.CardHandleSceneTransition>();
#pragma warning restore 618
            PlayerLoop.Frame();
            // After one frame the transition has left the screen black with the camera fully
            // covered.
            Assert.True(HydraCameraFade.IsBlack());
            Assert.Equal(1f, fader.CoverPercent);

            // Executed directly, without the executor.
            var intro = new ChangeSceneIntro();
            intro.Execute();
            PlayerLoop.Frame();
            // One frame into the intro the camera is still at least partly covered: the fade takes
            // more than one frame.
            Assert.True(fader.CoverPercent > 0f);
            Assert.True(PlayerLoop.RunUntil(() => intro.Completed, 200));
            // Once the intro is complete the cover is gone and the screen is no longer black.
            Assert.Equal(0f, fader.CoverPercent);
            Assert.False(HydraCameraFade.IsBlack());
        }

        // A dialog that only offers IDialog (not the framed Dialog) is opened and closed the same way.
        [Fact]
        public void AFlatDialogIsShownUntilItSignalsThatItHasClosed()
        {
            // dialogScene gives the executor and the locator that ShowDialog uses.
            var locator = dialogScene();
            var holder = new GameObject("prefabs");
            // The flat prefab sits under an inactive holder, so only the shown copy wakes.
            holder.SetActive(false);
            var prefab = child<FlatDialog>(holder, "flat");
            // The data holds only a message; its second argument is passed as true.
            var show = new ShowDialog(prefab, new solnerex.core.data.composition.DataComposition(new DialogMessageData("credits.text", true)));
            show.Execute();
            // No animate here: the flat dialog has no DialogFrame, and it reaches Open by itself.
            Assert.True(PlayerLoop.RunUntil(() => show.State == DialogState.Open, 20));
            Assert.True(locator.DialogOpen);

            // The shown copy, not the prefab, found by its active state.
            var flat = System.Linq.Enumerable.First(UnityEngine.Object.FindObjectsOfType<FlatDialog>(), d => d.gameObject.activeInHierarchy);
            show.Close();
            Assert.True(PlayerLoop.RunUntil(() => flat.State == DialogState.Closing, 20));
            // Close only starts the closing; the command waits for the dialog's closed signal.
            Assert.False(show.Completed);
            // The signal that the dialog's own closing would send.
            flat.Event_SignalClosed();
            Assert.True(PlayerLoop.RunUntil(() => show.Completed, 20));
            Assert.False(locator.DialogOpen);
        }

        // A panel opens under its own root and is removed once it has closed.
        [Fact]
        public void APanelIsShownUnderItsRootAndRemovedWhenClosed()
        {
            // An executor for ShowPanel; the panel goes under root, not under a dialog root.
            new GameObject("session").AddComponent<CommandExecutor>();
            var root = new GameObject("root").AddComponent<RectTransform>();
            var holder = new GameObject("prefabs");
            holder.SetActive(false);
            var prefab = child<FlatDialog>(holder, "panel");
            var show = new ShowPanel(root, prefab, new solnerex.core.data.composition.DataComposition());
            show.Execute();
            // A frame lets the panel be made under root.
            PlayerLoop.Frame();
            var panel = root.GetComponentInChildren<FlatDialog>();
            Assert.NotNull(panel);

            panel.Close();
            // Close starts the panel's close; the signal stands in for its end.
            panel.Event_SignalClosed();
            Assert.True(PlayerLoop.RunUntil(() => show.Completed, 20));
            // Unity destroys objects at the end of a frame, so one more frame must pass before the
            // panel is gone.
            PlayerLoop.Frame();
            Assert.Null(root.GetComponentInChildren<FlatDialog>());
        }

        [Fact]
        public void AnAnalyticsEventIsSentWithItsCategoryAndCannotGoWithoutOne()
        {
            // Binding to port 0 has the system pick a free port; it is read and released so the
            // HTTP listener can take it.
            var port = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            port.Start();
            string url = "http://127.0.0.1:" + ((System.Net.IPEndPoint)port.LocalEndpoint).Port + "/collector/v1/";
            port.Stop();
            var server = new System.Net.HttpListener();
            server.Prefixes.Add(url);
            server.Start();
            string path = null, body = null;
            // Serves one request on another thread: records the path and body, answers with one
            // byte and closes the response.
            server.GetContextAsync().ContinueWith(t =>
            {
                path = t.Result.Request.Url.AbsolutePath;
                body = new StreamReader(t.Result.Request.InputStream).ReadToEnd();
                t.Result.Response.OutputStream.Write(new byte[] { 1 }, 0, 1);
                t.Result.Response.Close();
            });
            // The settings game.cfg gives, read once a run: AnalyticsURL pointed at this listener.
            var flags = System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic;
            // Runs the Prefs static constructor now, so the default configuration it sets up
            // exists before it is read.
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(cardinal.preferences.Prefs).TypeHandle);
            // The private static default configuration and its private dictionary of values, read
            // by reflection.
            var config = (Dictionary<string, string>)typeof(solnerex.core.settings.config.VersionedConfig).GetField("values", flags)
                .GetValue(typeof(solnerex.core.settings.config.definitions.ConfigDefinition).GetField("defaultConfig", flags).GetValue(null));
            string kept;
            // Whether the key existed is kept, so finally can restore it or remove it.
            bool had = config.TryGetValue("AnalyticsURL", out kept);
            try
            {
                config["AnalyticsURL"] = url;
                // The event is sent through an executor, so one must exist.
                new GameObject("session").AddComponent<CommandExecutor>();
                cardinal.src.analytics.CardinalAnalytics.CustomEvent("applicationStarted");
                // One millisecond of sleep per frame gives the listener's thread time, for up to
                // 2000 frames.
                Assert.True(PlayerLoop.RunUntil(() => { System.Threading.Thread.Sleep(1); return body != null; }, 2000));
                // The event's name is added to the configured base address: /collector/v1/ becomes
                // /collector/v1/customEvent.
                Assert.Equal("/collector/v1/customEvent", path);
                Assert.Contains("\"category\":\"applicationStarted\"", body);
            }
            finally
            {
                // Restores the old address if there was one; otherwise removes the key that was
                // added.
                if (had) config["AnalyticsURL"] = kept; else config.Remove("AnalyticsURL");
                server.Close();
            }

            // The event's data as filled into a string dictionary.
            var data = new cardinal.src.analytics.SOLNEREXAnalyticsEventData("applicationStarted");
            var appsFlyer = new Dictionary<string, string>();
            data.GetAppsFlyerData(appsFlyer);
            Assert.Equal("applicationStarted", appsFlyer["category"]);
            // No account is set up in this test, and no account id key is written.
            Assert.False(appsFlyer.ContainsKey("solnerexAccountId"));

            // An empty category is refused when the data is made.
            Assert.Throws<ArgumentException>(() => new cardinal.src.analytics.SOLNEREXAnalyticsEventData(""));
        }

        [Fact]
        public void ABackButtonWithAManualDestinationGoesThereInsteadOfBackThroughTheHistory()
        {
            // A shared helper from CardinalTopLevelTests hands back the scene change model.
            var model = CardinalTopLevelTests.sceneChangeServices();
            Visit.Visited.Clear();
            // A history entry that a plain back would run.
            model.AddPreviousSceneState(new CommandPreviousSceneState(new Visit("store")));

            var go = new GameObject("back");
            // Kept through scene loads, so the button outlives the scene change it starts.
            UnityEngine.Object.DontDestroyOnLoad(go);
            var button = go.AddComponent<Button>();
            var back = go.AddComponent<BackButton>();
            // A manual destination takes the place of the history.
            back.ManualDestination = SceneName.Store;
            // A frame lets the back button start before the click.
            PlayerLoop.Frame();
            button.onClick.Invoke();

            // Up to 60 frames for the scene change to reach the store.
            Assert.True(PlayerLoop.RunUntil(() => model.CurrentScene == SceneName.Store, 60));
            // The history entry was not run: the manual destination was used in its place.
            Assert.Empty(Visit.Visited);
        }
            // Every dialog frame on screen plays its opening and closing animation to the end.
        internal static void playFrames()
        {
            // Called each frame inside RunUntil loops, so a dialog that opens or closes while the
            // loop waits is played through without waiting on its own frame.
            foreach (var frame in UnityEngine.Object.FindObjectsOfType<DialogFrame>())
            {
                // Frames of the prefabs under inactive holders are left alone.
                if (!frame.gameObject.activeInHierarchy) continue;
                // Opening: content shown before the open is signalled, the same order animate
                // uses.
                if (frame.State == DialogState.Opening) { frame.ShowContent(); frame.SignalOpenComplete(); }
                else if (frame.State == DialogState.Closing) frame.SignalCloseComplete();
            }
        }

        private static DialogMessageData message(Dialog dialog)
        {
            var provider = dialog.GetComponent<SubscriptionProvider>();
            // Null when the dialog has no provider or no data; otherwise the message data, if any.
            return provider == null || provider.Data == null ? null : provider.Data.TryGetOne<DialogMessageData>();
        }

        // The options menu's credits: the page the localized address names is fetched (behind a
        // spinner) and its text shown in the credits dialog.
        [Fact]
        public void TheCreditsPageIsFetchedAndShownInTheCreditsDialog()
        {
            // The same free-port step as in the analytics test.
            var port = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            port.Start();
            string url = "http://127.0.0.1:" + ((System.Net.IPEndPoint)port.LocalEndpoint).Port + "/credits/";
            port.Stop();
            var server = new System.Net.HttpListener();
            server.Prefixes.Add(url);
            server.Start();
            // Answers the one request with the credits text.
            server.GetContextAsync().ContinueWith(t =>
            {
                var body = System.Text.Encoding.UTF8.GetBytes("Made by the team");
                t.Result.Response.OutputStream.Write(body, 0, body.Length);
                t.Result.Response.Close();
            });
            var localizer = L.Localizer;
            try
            {
                // A table that holds only the credits key, mapped to the listener's address; it
                // becomes the localizer so ShowCredits resolves the key to that address.
                var table = new LocalizationTable();
                table.BeginTransaction();
                table.SetPairs(new[] { new KeyValuePair<string, string>("url.credits", url) });
                table.EndTransaction();
                L.Localizer = table;
                // Its CommonDialogs gives the message dialog as the credits dialog and brings a
                // spinner prefab.
                dialogScene();

                var credits = new cardinal.src.dialogs.ShowCredits("url.credits");
                credits.Execute();
                Dialog dialog = null;
                // Each frame plays any frame that is opening or closing and looks for a shown
                // dialog that carries message data; up to 2000 frames, as the fetch runs in the
                // background.
                Assert.True(PlayerLoop.RunUntil(() =>
                {
                    playFrames();
                    dialog = System.Linq.Enumerable.FirstOrDefault(UnityEngine.Object.FindObjectsOfType<Dialog>(), d => d.gameObject.activeInHierarchy && message(d) != null);
                    return dialog != null && dialog.State == DialogState.Open;
                }, 2000));
                // The fetched page's text is carried as the message's key.
                Assert.Equal("Made by the team", message(dialog).Text.Key);
            }
            finally
            {
                L.Localizer = localizer;
                server.Close();
            }
        }

        // A landing button follows the server's switchboard: shown as bulwarked while its feature
        // is switched off, available again once it is back on.
        [Fact]
        public void ALandingFeatureIsLockedWhileTheServerHasItSwitchedOff()
        {
            var main = new GameObject("main");
            var session = main.AddComponent<SessionProvider>();
            var switchboard = main.AddComponent<solnerex.core.switchboard.FeatureSwitchboard>();
            ((solnerex.core.data.@async.IAsyncData)switchboard).Request();
            var go = new GameObject("stories");
            // The lock icon is an Animator whose LockStatus integer is read back.
            var lockIcon = go.AddComponent<Animator>();
            set(go.AddComponent<cardinal.landing.StorySelectLockStatus>(), "featureName", "stories");
            PlayerLoop.Frame();
            // After the first frame LockStatus is 0.
            Assert.Equal(0, lockIcon.GetInteger("LockStatus"));

            var feature = new solnerex.core.switchboard.messages.Feature { FeatureName = "stories" };
            // The closed message comes from the session as if sent by the server; one frame later
            // LockStatus is 2.
            session.DispatchOfflineMessage(new solnerex.core.switchboard.messages.FeatureIsClosed { Feature = feature }, true);
            PlayerLoop.Frame();
            Assert.Equal(2, lockIcon.GetInteger("LockStatus"));

            // Opening the feature again sets LockStatus back to 0.
            session.DispatchOfflineMessage(new solnerex.core.switchboard.messages.FeatureIsOpen { Feature = feature }, true);
            PlayerLoop.Frame();
            Assert.Equal(0, lockIcon.GetInteger("LockStatus"));
        }

        // The settings dialog edits the video preferences; OK saves them and puts them on the
        // screen.
        [Fact]
        public void ASettingChangedInTheSettingsDialogIsSavedAndAppliedOnOK()
        {
            // A new preferences file, deleted in finally; File.Delete does not throw if it was
            // never written.
            string file = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".json");
            string previous = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE");
            Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", file);
            try
            {
                var locator = dialogScene();
                // The settings dialog is shown with the message prefab, which has a single button.
                var common = CommonDialogs.Find();
                set(common, "audioVideoSettingsPrefab", common.MessagePrefab);
                // These give the audio and video preference models that the dialog's data edits.
                var prefs = new GameObject("prefs");
                prefs.AddComponent<HydraAudioController>();
                prefs.AddComponent<VideoPreferences>();
                PlayerLoop.Frame();

                var show = new ShowSettingsDialog(false);
                Finder.FindOrThrow<CommandExecutor>().Execute(show);
                animate(locator, f => DialogState.Opening, f => { f.ShowContent(); f.SignalOpenComplete(); });
                var dialog = shown();
                // Waits for the dialog's one button, the OK.
                Assert.True(PlayerLoop.RunUntil(() => dialog.GetComponentsInChildren<DialogButtonRender>().Length == 1, 20));
                var video = dialog.GetComponent<SubscriptionProvider>().Data.GetOne<VideoSettingsData>();
                // Edits the video data directly, as the dialog's controls would.
                video.Windowed = true;
                video.Resolution = new ScreenResolution(1024, 768);
                // OK saves the edited settings and applies them.
                dialog.GetComponentsInChildren<DialogButtonRender>()[0].Click();
                animate(locator, f => DialogState.Closing, f => f.SignalCloseComplete());
                Assert.True(PlayerLoop.RunUntil(() => show.Completed, 20));

                bool windowed;
                // The windowed flag is stored as a bool preference and is true.
                Assert.True(solnerex.core.settings.playerPrefs.PrefStorage.TryGetBool("screenWindowed", out windowed) && windowed);
                // The new resolution is on the screen: width 1024.
                Assert.Equal(1024, Screen.width);
            }
            finally
            {
                // Puts the screen back at 1280 by 720, full screen, for the tests that follow.
                Screen.SetResolution(1280, 720, true);
                Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", previous);
                File.Delete(file);
            }
        }

        // The options menu is shown configured for where the player is, and what the player chose
        // in it runs once it has closed.
        [Fact]
        public void TheOptionsMenuShowsForTheCurrentSceneAndRunsThePlayersChoiceAfterClosing()
        {
            var locator = dialogScene();
            var main = new GameObject("main");
            var session = main.AddComponent<SessionProvider>();
            // The options menu uses a matchmaking provider whose source is built on this session.
            main.AddComponent<solnerex.core.matchmaking.MatchmakingProvider>().SetSource(new cardinal.matchMaking.CardinalMatchmakingSource(session));
            // The player is in the store, not the landing.
            main.AddComponent<SceneChangeModel>().CurrentScene = SceneName.Store;
            PlayerLoop.Frame();
            // Clears what earlier tests recorded.
            Visit.Visited.Clear();

            var show = new ShowOptionsMenu(CommonDialogs.Find().MessagePrefab);
            Finder.FindOrThrow<CommandExecutor>().Execute(show);
            animate(locator, f => DialogState.Opening, f => { f.ShowContent(); f.SignalOpenComplete(); });
            var dialog = shown();
            Assert.True(PlayerLoop.RunUntil(() => dialog.State == DialogState.Open, 20));
            var data = dialog.GetComponent<SubscriptionProvider>().Data;
            var configuration = data.GetOne<cardinal.src.settings.OptionsMenuConfiguration>();
            // Configured for where the player is: not on the landing, and not logged in.
            Assert.False(configuration.InLanding);
            Assert.False(configuration.LoggedIn);

            // The player's choice is a command to run once the menu has closed.
            data.GetOne<cardinal.src.settings.OptionsMenuReturnData>().PostCloseRoutine = new Visit("credits");
            // The close request goes out as an event from the dialog's transform, as a control in
            // the menu would send it.
            solnerex.core.events.EventExtensions.DispatchEvent(dialog.transform, new CloseDialogRequest());
            animate(locator, f => DialogState.Closing, f => f.SignalCloseComplete());
            Assert.True(PlayerLoop.RunUntil(() => show.Completed, 20));
            // The choice ran only after the close had finished.
            Assert.Equal(new[] { "credits" }, Visit.Visited);
        }
            /// <summary>
            /// Clears the shared localizer and turns it on, then stores one string whose bracketed
            /// expression names an attribute by its key.
            /// </summary>
            [Fact]
        public void ACardsDynamicTextShowsItsAttributeValuesAndFollowsTheirChanges()
        {
            L.Localizer.Clear();
            L.Localizer.Disabled = false;
            // The attribute's key is an int and is written into the string's expression.
            int level = hydra.attributes.HydraAttributes.HydraShoutInfoInt.Key;
            // BeginTransaction must succeed before the pairs are set.
            Assert.True(Localizer.BeginTransaction());
            Localizer.SetPairs(new[] { new KeyValuePair<string, string>("hanger.test", "Deal [" + level + " * 2 + 1] damage [(2 +]") });
            Localizer.EndTransaction();
            var attributes = new solnerex.core.attributes.MutableAttributes(hydra.attributes.HydraAttributes.Definitions);
            attributes.SetAttribute(hydra.attributes.HydraAttributes.HydraHangerDisplayText.Factory(new LocalizableText("hanger.test")));
            attributes.SetAttribute(hydra.attributes.HydraAttributes.HydraShoutInfoInt.Factory(3));
            // The text reads the entity's attributes, passed in as an entity component with no
            // second argument.
            var text = new cardinal.src.data.HangerDisplayText(new solnerex.core.match.EntityComponent(new solnerex.core.match.EntityID(Guid.NewGuid()), null, attributes));

            // The token names the attribute; a malformed expression is shown as written.
            Assert.Equal("Deal 7 damage [(2 +]", text.Description);

            // With the value set to 3 the expression gave 3 × 2 + 1 = 7; with 4 it gives 9, read
            // again from the same text object without making a new one.
            attributes.SetAttribute(hydra.attributes.HydraAttributes.HydraShoutInfoInt.Factory(4));
            Assert.Equal("Deal 9 damage [(2 +]", text.Description);
        }
            // A modal dialog fades the scene's cameras to black and turns them off, so only the dialog
        // shows; closing it brings them back.
        [Fact]
        public void AnIsolatedDialogHidesTheSceneCamerasUntilItCloses()
        {
            // An executor for the modal's Open routine.
            new GameObject("session").AddComponent<CommandExecutor>();
            var scene = new GameObject("scene camera");
            var sceneCamera = scene.AddComponent<Camera>();
            var fader = scene.AddComponent<solnerex.core.ui.camera.FadableCamera>();
            var isolation = new GameObject("isolation camera").AddComponent<Camera>();
            // The isolation camera starts off; the modal turns it on.
            isolation.enabled = false;
            var modal = new GameObject("modal").AddComponent<IsolatedDialogModal>();
            set(modal, "exemptCameras", new Camera[0]);
            set(modal, "isolationCamera", isolation);
            PlayerLoop.Frame();

            Finder.FindOrThrow<CommandExecutor>().Execute(modal.Open());
            // Waits for the fade to end and the scene camera to turn off; up to 100 frames.
            Assert.True(PlayerLoop.RunUntil(() => !modal.Animating && !sceneCamera.enabled, 100));
            // The scene camera is fully covered while the dialog shows.
            Assert.Equal(1f, fader.CoverPercent);
            Assert.True(isolation.enabled);

            // Close swaps the cameras back at once, before any frame passes.
            modal.Close();
            Assert.True(sceneCamera.enabled);
            Assert.False(isolation.enabled);
            // The cover then fades back to 0 over the following frames.
            Assert.True(PlayerLoop.RunUntil(() => !modal.Animating, 100));
            Assert.Equal(0f, fader.CoverPercent);
        }

        // The cheat console of the first scene reads its arguments the card game's way once
        // GameInit has set up the services, so a cheat that asks for the current game runs.
        [Fact]
        public void TheCheatConsoleIsGivenTheCardGamesParserAtStart()
        {
            var localizer = L.Localizer;
            try
            {
                // Builds the first scene the way the game's start does.
                Program.CreateFirstScene();
                // The third boot step's check must pass within 600 frames before the cheat runs.
                Assert.True(PlayerLoop.RunUntil(() => Program.BootSteps[2].Item2(), 600));

                // The cheat gets an empty argument list.
                var cheat = new RequestAILoggingCheatCommand(new List<Tuple<solnerex.core.cheats.CheatArgumentDefinition, string>>());
                // Run in place: a console without a parser would throw here.
                while (cheat.MoveNext())
                {
                }
                // Stepped to its end by MoveNext alone and completed without throwing.
                Assert.True(cheat.Completed);
            }
            finally
            {
                PlayerLoop.Reset();
                L.Localizer = localizer;
            }
        }

        // The start creates the country source that the store and the sign-up find; its lookup reads
        // the country from the location service's X-Geo-Country header.
        [Fact]
        public void TheCountryIsReadFromTheLocationServiceThatTheStartsCountrySourceAsks()
        {
            var localizer = L.Localizer;
            // Free-port step for the location service's listener.
            var probe = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            probe.Start();
            int port = ((System.Net.IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            var location = new System.Net.HttpListener();
            location.Prefixes.Add("http://127.0.0.1:" + port + "/");
            location.Start();
            // Answers one request with only the X-Geo-Country header set to CA.
            location.BeginGetContext(result =>
            {
                var context = location.EndGetContext(result);
                context.Response.AddHeader("X-Geo-Country", "CA");
                context.Response.Close();
            }, null);
            try
            {
                // The first scene builds the country source, so the lookup finds it.
                Program.CreateFirstScene();
                // The source found is the TALDENO provider.
                Assert.IsType<cardinal.taldeno.TALDENOCountryCodeProvider>(Finder.FindOrThrow<cardinal.src.commerce.CountryCodeProvider>());

                // The lookup is given the listener's address directly.
                var lookup = new cardinal.src.commerce.commands.GetTALDENOCountryCode("http://127.0.0.1:" + port + "/");
                Finder.FindOrThrow<CommandExecutor>().Execute(lookup);
                // The request goes over loopback in the background: frames are run until it has come.
                for (int i = 0; i < 500 && !lookup.Completed; i++)
                {
                    PlayerLoop.Frame();
                    System.Threading.Thread.Sleep(10);
                }
                Assert.True(lookup.Success);
                // The country comes from the header, not from a response body.
                Assert.Equal("CA", lookup.CountryCode);
            }
            finally
            {
                location.Close();
                PlayerLoop.Reset();
                L.Localizer = localizer;
            }
        }
    

        // The landing asks the server for its message of the day and shows it once in the message
        // dialog; the next landing does not show the same message again.
        [Fact]
        public void TheServersMessageOfTheDayIsShownOnceInTheMessageDialog()
        {
            string previous = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE");
            // A new preferences file for this test.
            Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json"));
            try
            {
                var locator = dialogScene();
                var go = new GameObject("landing");
                var session = go.AddComponent<SessionProvider>();
                // The message-of-the-day component takes the server's message from the session.
                var motd = go.AddComponent<cardinal.src.landing.WargMotd>();
                PlayerLoop.Frame();
                // Dispatched as if from the server; the component has the message right after.
                session.DispatchOfflineMessage(new cardinal.src.landing.messages.incoming.MessageOfTheDay { ID = "7", Title = "motd.title", Message = "motd.message" }, true);
                Assert.True(motd.Initialized);

                // The first show opens the message dialog with the server's title key.
                var show = new cardinal.src.landing.ShowMotd();
                Finder.FindOrThrow<CommandExecutor>().Execute(show);
                animate(locator, f => DialogState.Opening, f => { f.ShowContent(); f.SignalOpenComplete(); });
                var dialog = shown();
                Assert.Equal("motd.title", dialog.GetComponent<SubscriptionProvider>().Data.GetOne<DialogTitleData>().Text.Key);
                // A single button to confirm it.
                Assert.True(PlayerLoop.RunUntil(() => dialog.GetComponentsInChildren<DialogButtonRender>().Length == 1, 5));
                dialog.GetComponentsInChildren<DialogButtonRender>()[0].Click();
                animate(locator, f => DialogState.Closing, f => f.SignalCloseComplete());
                Assert.True(PlayerLoop.RunUntil(() => show.Completed, 20));

                // A second show for the same message.
                var again = new cardinal.src.landing.ShowMotd();
                Finder.FindOrThrow<CommandExecutor>().Execute(again);
                // It completes within 5 frames and shows no dialog.
                Assert.True(PlayerLoop.RunUntil(() => again.Completed, 5));
                Assert.Null(shown());
            }
            finally
            {
                PlayerLoop.Reset();
                Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", previous);
            }
        }

        // The settings' version text shows the version that the server (its stand-in) named when it
        // granted the session.
        [Fact]
        public void TheServerVersionTextShowsTheVersionTheServerGrantedTheSession()
        {
            int port;
            // Types are set up by reflection before any server message is read.
            solnerex.core.data.ReflectionTypeInitializer.Initialize();
            // Launches the server process for this test and returns its port through the out
            // parameter.
            var server = ServerLinkTests.launchServer(out port);
            var localizer = L.Localizer;
            try
            {
                var table = new LocalizationTable();
                table.BeginTransaction();
                // The label's string takes the version into its {0}.
                table.SetPairs(new[] { new KeyValuePair<string, string>("hydra.global.label.serverVersion", "Server {0}") });
                table.EndTransaction();
                L.Localizer = table;
                var session = new GameObject("session").AddComponent<SessionProvider>();
                var label = new GameObject("version").AddComponent<Text>();
                label.gameObject.AddComponent<cardinal.src.settings.ServerVersionText>();
                PlayerLoop.Frame();
                // Until a session is granted the label stays empty.
                Assert.Equal(string.Empty, label.text);

                // Connects to the launched server and hands the connection to the session.
                session.Initialize(new solnerex.core.wargServer.connectors.ThrottledGatewayConnector("127.0.0.1", port, false, "test", new Dictionary<string, string>(), null, null, null).Connect());
                PlayerLoop.Frame();
                // One frame later the label shows the version the server named, put into the {0}.
                Assert.Equal("Server stand-in", label.text);
            }
            finally
            {
                L.Localizer = localizer;
                PlayerLoop.Reset();
                // Kill with true also ends any processes the server started; WaitForExit waits
                // until it is gone.
                server.Kill(true);
                server.WaitForExit();
            }
        }

        // The start creates the first scene's error and alert queues, the common dialogs and the
        // alert display, and its frame plays the part of the frame's clips: an error queued is
        // shown in the message dialog, confirming it closes the dialog, and the next error shows.
        [Fact]
        public void AnErrorQueuedAtStartIsShownInTheMessageDialogOfTheFirstScene()
        {
            var localizer = L.Localizer;
            try
            {
                // Builds the first scene as the game's start does.
                Program.CreateFirstScene();
                // Waits for the third boot step's check, as in the cheat console test.
                Assert.True(PlayerLoop.RunUntil(() => Program.BootSteps[2].Item2(), 600));
                var alerts = Finder.FindOrThrow<AlertQueue>();

                // Two errors are queued one after the other; only the first is shown at once.
                ErrorQueue.Find().Enqueue(new ErrorLog("error.lost", new ErrorInfo { Code = 7 }));
                ErrorQueue.Find().Enqueue(new ErrorLog("error.next", new ErrorInfo { Code = 8 }));
                Dialog dialog = null;
                Assert.True(PlayerLoop.RunUntil(() => (dialog = shown()) != null && dialog.State == DialogState.Open, 20));
                Assert.Equal("error.lost", message(dialog).Text.Key);
                // Both errors count as alerts while the first one is shown.
                Assert.Equal(2, alerts.Count);

                Assert.True(PlayerLoop.RunUntil(() => dialog.GetComponentsInChildren<DialogButtonRender>().Length == 1, 5));
                // Confirming closes the first dialog and lets the queue move on.
                dialog.GetComponentsInChildren<DialogButtonRender>()[0].Click();
                // One alert is left, and the second error's dialog is open.
                Assert.True(PlayerLoop.RunUntil(() => alerts.Count == 1 && (dialog = shown()) != null && dialog.State == DialogState.Open, 20));
                Assert.Equal("error.next", message(dialog).Text.Key);
            }
            finally
            {
                PlayerLoop.Reset();
                L.Localizer = localizer;
            }
        }
    }
}
