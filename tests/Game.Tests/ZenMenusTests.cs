using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using solnerex.core.commands;
using solnerex.core.input.context;
using solnerex.core.platform.providers;
using solnerex.core.wargServer;
using solnerex.core.wargServer.connectors;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;
using zen.src.menus;

namespace Game.Tests
{
    /// <summary>
    /// The board game's menus and login: the game-select menu's buttons and the platform sign-in
    /// against the server stand-in.
    /// </summary>
    [Collection("Engine")]
    public class ZenMenusTests : IDisposable
    {
        private readonly List<Process> servers = new List<Process>();
        private readonly string previousPrefs = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE");

        public ZenMenusTests()
        {
            PlayerLoop.Reset();
            solnerex.core.data.ReflectionTypeInitializer.Initialize();
            Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json"));
        }

        public void Dispose()
        {
            PlayerLoop.Reset();
            Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", previousPrefs);
            foreach (var server in servers)
            {
                if (!server.HasExited) server.Kill(true);
                server.WaitForExit();
                server.Dispose();
            }
        }

        [Fact]
        public void TheGameSelectButtonsGoToTheOfflineAndOnlineMenus()
        {
            new GameObject("managers").AddComponent<CommandExecutor>();
            new GameObject("events").AddComponent<EventSystem>().gameObject.AddComponent<InputContextManager>();
            new GameObject("session").AddComponent<solnerex.core.session.SessionProvider>();
            var shield = new GameObject("shield").AddComponent<ClickShield>();
            set(shield, "shield", shield.gameObject.AddComponent<CanvasGroup>());
            var title = new GameObject("title").AddComponent<TitleHider>();
            set(title, "animator", title.gameObject.AddComponent<Animator>());
            // The game-select and opponent-select menus are internal to the game.
            var select = dialog(menuType("GameSelectMenu"));
            var solo = dialog(menuType("SoloGameOpponentSelectMenu"));
            var toggles = solo.gameObject;
            solo.GetType().GetField("difficultyToggles").SetValue(solo, new[] { toggles.AddComponent<UnityEngine.UI.Toggle>(), toggles.AddComponent<UnityEngine.UI.Toggle>(), toggles.AddComponent<UnityEngine.UI.Toggle>() });
            solo.GetType().GetField("expansionToggle").SetValue(solo, toggles.AddComponent<UnityEngine.UI.Toggle>());
            var online = (OnlineGameSelect)dialog(typeof(OnlineGameSelect));
            dialog(typeof(PromptForExpansionTutorial));
            dialog(typeof(PromptForTutorialMenu));

            CommandUtil.Execute(select.Show());
            Assert.True(PlayerLoop.RunUntil(() => DialogRenderer.Top == select, 100));
            select.GetType().GetMethod("PlayOfflineGame").Invoke(select, null);
            Assert.True(PlayerLoop.RunUntil(() => DialogRenderer.Top == solo, 200));
            Assert.False(select.Visible);

            solo.GoBack();
            Assert.True(PlayerLoop.RunUntil(() => DialogRenderer.Top == select, 200));
            select.GetType().GetMethod("PlayOnlineGame").Invoke(select, null);
            Assert.True(PlayerLoop.RunUntil(() => DialogRenderer.Top == online, 200));
            Assert.True(online.Visible);
        }

        [Fact]
        public void APlatformSignInAuthenticatesTheSessionWithItsTokenAndAnEmptyPasswordIsRefused()
        {
            int port = startServer("--platform");
            var platformLine = servers[0].StandardOutput.ReadLine();
            string url = platformLine.Substring(platformLine.IndexOf("http://")) + "auth";
            new GameObject("managers").AddComponent<CommandExecutor>();
            new GameObject("platform").AddComponent<PlatformProvider>();
            var gateway = new ThrottledGatewayConnector("127.0.0.1", port, false, "test", new Dictionary<string, string>(), null, null, null);

            var refused = new solnerex.platformCore.authentication.AuthenticatePlatform(gateway.Connect(), url, "ann", "");
            CommandUtil.Execute(refused);
            Assert.True(waitFor(() => refused.Completed));
            Assert.False(refused.Status().Succeeded);

            WargSession session = gateway.Connect();
            var signIn = new solnerex.platformCore.authentication.AuthenticatePlatform(session, url, "ann", "pw");
            CommandUtil.Execute(signIn);
            Assert.True(waitFor(() => signIn.Completed));
            Assert.True(signIn.Status().Succeeded);
            Assert.True(session.Authentication.Succeeded);
            Assert.Equal("ann", session.Authentication.Success.Account.Username);
            PlatformProvider.ClearToken();
        }

        // With the gateway out of reach the login fails: the error is kept for Status() and the
        // remembered auto-login is turned off, so the next start does not retry.
        [Fact]
        public void AFailedLoginKeepsItsErrorAndTurnsOffAutoLogin()
        {
            new GameObject("managers").AddComponent<CommandExecutor>();
            zen.src.preferences.Prefs.RememberAutoLogin.Set(true);

            var login = new zen.src.login.commands.ZenLogin("ann", "pw");
            CommandUtil.Execute(login);
            Assert.True(waitFor(() => login.Completed));

            Assert.False(login.Status().Succeeded);
            Assert.False(zen.src.preferences.Prefs.RememberAutoLogin.Get());
        }

        // The friends' ranks come back in the server's order and are shown best rank first. The
        // server stand-in does not answer leaderboard queries, so the reply is handed to the
        // session's listeners as if it had come from the server.
        [Fact]
        public void FriendRanksAreShownBestRankFirst()
        {
            new GameObject("managers").AddComponent<CommandExecutor>();
            var session = new GameObject("session").AddComponent<solnerex.core.session.SessionProvider>();
            new GameObject("platform").AddComponent<PlatformProvider>();
            var me = new solnerex.core.account.AccountID(Guid.NewGuid());
            var type = typeof(zen.src.leaderboards.ShowAndUpdateLeaderboards).Assembly.GetType("zen.src.leaderboards.FriendLeaderboardsCommand", true);
            var friends = (Command)Activator.CreateInstance(type, me);

            CommandUtil.Execute(friends);
            session.DispatchOfflineMessage(new LeaderBoardRankings { Entries = new Dictionary<string, LeaderBoardEntry[]> {
                { "zen", new[] { new LeaderBoardEntry { Rank = 7, Username = "bob" }, new LeaderBoardEntry { Rank = 2, AccountID = me, Username = "ann" } } } } }, false);
            Assert.True(PlayerLoop.RunUntil(() => friends.Completed, 100));

            var entries = (LeaderBoardEntry[])type.GetField("Entries").GetValue(friends);
            Assert.Equal(new[] { "ann", "bob" }, Array.ConvertAll(entries, e => e.Username));
        }

        private static Type menuType(string name)
        {
            return typeof(DialogRenderer).Assembly.GetType("zen.src.menus." + name, true);
        }

        private static DialogRenderer dialog(Type type)
        {
            var host = new GameObject(type.Name);
            var body = new GameObject("body");
            body.transform.SetParent(host.transform);
            var animator = body.AddComponent<Animator>();
            body.SetActive(false);
            var dialog = (DialogRenderer)host.AddComponent(type);
            set(dialog, "animator", animator);
            return dialog;
        }

        private static void set(object target, string field, object value)
        {
            for (var type = target.GetType(); type != null; type = type.BaseType)
            {
                var info = type.GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
                if (info != null) { info.SetValue(target, value); return; }
            }
            throw new MissingFieldException(target.GetType().Name, field);
        }

        private static bool waitFor(Func<bool> condition)
        {
            var clock = Stopwatch.StartNew();
            while (!condition())
            {
                if (clock.ElapsedMilliseconds > 10000) return false;
                PlayerLoop.Frame();
                Thread.Sleep(1);
            }
            return true;
        }

        private int startServer(params string[] options)
        {
            var start = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true, UseShellExecute = false };
            start.ArgumentList.Add(ServerLinkTests.locateServer());
            start.ArgumentList.Add("0");
            foreach (var option in options) start.ArgumentList.Add(option);
            var server = Process.Start(start);
            servers.Add(server);
            var line = server.StandardOutput.ReadLine();
            Assert.StartsWith("listening on 127.0.0.1:", line);
            return int.Parse(line.Substring(line.LastIndexOf(':') + 1));
        }
    }
}
