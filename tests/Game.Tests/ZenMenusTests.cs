using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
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
using zen.src.menus.friendList;
using solnerex.core.platform.websocket.incoming;
using offlinePlay.offlineEntities;
using solnerex.core.match;
using solnerex.core.match.selection.messages;
using solnerex.core.match.selection.messages.outgoing;
using solnerex.core.match.sequence.messages;
using zen;
using zen.attributes;
using zen.src.challenges;
using zen.src.challenges.definitions;
using zen.src.match.offlinePlay;
using zen.src.match.offlinePlay.airestrictions;
using zen.src.match.offlinePlay.zen;
using GameResults = zen.src.match.selection.messages.GameResults;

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
            Assert.True(ServerLinkTests.waitFor(() => refused.Completed));
            Assert.False(refused.Status().Succeeded);

            WargSession session = gateway.Connect();
            var signIn = new solnerex.platformCore.authentication.AuthenticatePlatform(session, url, "ann", "pw");
            CommandUtil.Execute(signIn);
            Assert.True(ServerLinkTests.waitFor(() => signIn.Completed));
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
            Assert.True(ServerLinkTests.waitFor(() => login.Completed));

            Assert.False(login.Status().Succeeded);
            Assert.False(zen.src.preferences.Prefs.RememberAutoLogin.Get());
        }

        // When the server refuses every leaderboard query, the leaderboards come back empty (no
        // rank, no friend) instead of failing.
        [Fact]
        public void RefusedLeaderboardQueriesLeaveTheLeaderboardsEmpty()
        {
            new GameObject("managers").AddComponent<CommandExecutor>();
            var session = new GameObject("session").AddComponent<solnerex.core.session.SessionProvider>();
            new GameObject("platform").AddComponent<PlatformProvider>();
            var accounts = session.gameObject.AddComponent<solnerex.core.account.AccountProvider>();
            accounts.SetFactory(new hydra.data.account.HydraAccountProvider());
            accounts.Initialize(new solnerex.core.account.SerializableAccount { AccountID = new solnerex.core.account.AccountID(Guid.NewGuid()), Username = "ann" });
            var leaderboards = new zen.src.leaderboards.ShowAndUpdateLeaderboards();

            CommandUtil.Execute(leaderboards);
            Assert.True(PlayerLoop.RunUntil(() =>
            {
                session.DispatchOfflineMessage(new solnerex.core.data.leaderboards.LeaderBoardQueryFailed { Reason = "unavailable" }, false);
                return leaderboards.Completed;
            }, 100));

            Assert.Empty(leaderboards.rankings);
            Assert.Empty(leaderboards.friendRankings);
        }

        // The friends' ranks come back in the server's order and are shown best rank first. The
        // server stand-in ranks the account alone, so this reply of two ranks is handed to the
        // session's listeners as if it had come from the server.
        [Fact]
        public void FriendRanksAreShownBestRankFirstAndTheLeaderboardsShowTheAccountsRank()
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

            // From the start, the nav bar's rankings go on, through the login form, to the
            // leaderboards, which show the account's rank from the server stand-in among the top
            // ranks and the friends, rows made from the start's prefab.
            PlayerLoop.Reset();
            bootMenus(() =>
            {
                solnerex.core.Finder.FindOrThrow<GlobalNav>().OpenRankingsMenu();
                Assert.True(PlayerLoop.RunUntil(() => DialogRenderer.Top is zen.src.match.monobehaviours.renderers.dialogs.RankingsMenu, 200));
                ((zen.src.match.monobehaviours.renderers.dialogs.RankingsMenu)DialogRenderer.Top).GoToLeaderboards();
                var form = solnerex.core.Finder.FindOrThrow<LoginForm>();
                Assert.True(PlayerLoop.RunUntil(() => DialogRenderer.Top == form, 200));
                var flags = BindingFlags.Instance | BindingFlags.NonPublic;
                ((UnityEngine.UI.InputField)typeof(LoginForm).GetField("emailInput", flags).GetValue(form)).text = "ann@example.org";
                ((UnityEngine.UI.InputField)typeof(LoginForm).GetField("passwordInput", flags).GetValue(form)).text = "secret1";
                form.Login();
                Assert.True(PlayerLoop.RunUntil(() => { Thread.Sleep(1); return DialogRenderer.Top is zen.src.match.monobehaviours.renderers.dialogs.LeaderboardDialogRenderer; }, 5000));

                var rows = UnityEngine.Object.FindObjectsOfType<zen.src.leaderboards.LeaderboardEntry>();
                Assert.Equal(2, rows.Length);
                foreach (var field in new[] { "Rank", "Name" })
                    Assert.Equal(new[] { field == "Rank" ? "1" : "ann@example.org" }, rows.Select(r => ((UnityEngine.UI.Text)typeof(zen.src.leaderboards.LeaderboardEntry).GetField(field, flags).GetValue(r)).text).Distinct());
            }, startServer("--platform"));
        }

        // An offline match's final standings go out as GameResults, with every player's points
        // (the board counts the match's end for the challenges once it has played it).
        [Fact]
        public void AnOfflineMatchEndSendsTheStandings()
        {
            var host = ZenTests.offlineMatchHost();
            var session = host.GetComponent<solnerex.core.session.SessionProvider>();
            host.AddComponent<ZenChallenges>();
            var asked = new Queue<SelectionMessage>();
            GameResults results = null;
            session.AddListener<SequenceMessage>(m =>
            {
                if (m.Msg is SelectionMessage) asked.Enqueue((SelectionMessage)m.Msg);
                if (m.Msg is GameResults) results = (GameResults)m.Msg;
            });

            CommandUtil.Execute(new StartOfflineMatch(2, new[] { "You" }, false, 5, false));
            ZenOfflineMatch match = null;
            Assert.True(PlayerLoop.RunUntil(() =>
            {
                match = match ?? UnityEngine.Object.FindObjectOfType<ZenOfflineMatch>();
                var ask = asked.Count > 0 ? asked.Dequeue() : null;
                if (ask is TilePlacementRequired)
                {
                    var tile = ((TilePlacementRequired)ask).Tiles.First();
                    var at = new AITileRestriction().GetValidCoordinates(tile).First();
                    match.Write(new TilePlacement(ask.GameID, tile, at.Item1, at.Item2, 0) { counter = ask.Counter });
                }
                else if (ask is TradeTargetsRequired)
                {
                    match.Write(new TradeTargets(ask));
                }
                else if (ask is DedicationTargetsRequired)
                {
                    var offer = ((DedicationTargetsRequired)ask).Requirements.First();
                    var colours = offer.ValidColors.OrderByDescending(id => match.Entities[id].Children.Count()).Take(offer.NumColorsToPick);
                    match.Write(new DedicationTargets(ask, offer.Dedication, new TargetResponse[] { new EntityListTargetResponse(colours) }));
                }
                return results != null;
            }, 5000));

            var scores = match.Players.ToDictionary(p => ((OfflinePlayerEntity)p).AccountID, p => p.GetAttributeValue(ZenAttributes.Points, 0).Value);
            Assert.Equal(scores, results.results.ToDictionary(r => r.AccountID, r => r.Score));
            Assert.Equal(match.Players.Sum(p => ((ZenOfflinePlayer)p).Dedications.Children.Sum(d => d.GetAttributeValue(ZenAttributes.Points, 0).Value)), scores.Values.Sum());
            Assert.True(scores.Values.Sum() > 0);
        }

        // The player's level comes from the completed challenges: 14 done is level 2, 9 into the
        // 10 it takes to reach level 3.
        [Fact]
        public void ThePlayerLevelFollowsTheCompletedChallenges()
        {
            var host = new GameObject("managers");
            host.AddComponent<solnerex.core.session.SessionProvider>();
            var challenges = host.AddComponent<ZenChallenges>();
            var levels = host.AddComponent(typeof(ZenChallenges).Assembly.GetType("zen.src.challenges.LevelUtil", true));
            challenges.CheatChallengeToActive(150);
            challenges.MarkAllProgressAsChecked();
            PlayerLoop.Frame();

            Func<string, object> call = name => levels.GetType().GetMethod(name).Invoke(levels, null);
            Assert.Equal(2, ((ZenLevel)call("GetCurrentLevel")).Level);
            Assert.Equal(10, call("GetChallengesRequiredAtCurrentLevel"));
            Assert.Equal(9, call("GetChallengesCompletedForLevel"));
        }

        // The challenges button opens the challenge dialog over the menu: the active challenge
        // counts up from the progress last shown, is marked as shown, and the next challenge
        // takes its place before the dialog can be closed. In the next match only the next one
        // counts on.
        [Fact]
        public void TheChallengeDialogCountsUpAndBringsInTheNextChallenge()
        {
            var host = new GameObject("managers");
            host.AddComponent<CommandExecutor>();
            host.AddComponent<solnerex.core.session.SessionProvider>();
            host.AddComponent<MatchModel>();
            var challenges = host.AddComponent<ZenChallenges>();
            host.AddComponent(typeof(ZenChallenges).Assembly.GetType("zen.src.challenges.LevelUtil", true));
            challenges.CheatChallengeProgress(0, 1, int.MaxValue);
            var first = challenges.ActiveChallenges.Single();
            first.Load(1, 0, 0);

            var rankings = dialog(typeof(zen.src.match.monobehaviours.renderers.dialogs.RankingsMenu));
            var shown = (zen.src.match.monobehaviours.GameChallengeDialogRenderer)dialog(typeof(zen.src.match.monobehaviours.GameChallengeDialogRenderer));
            var bar = new GameObject("bar").AddComponent<zen.src.match.monobehaviours.LevelUpBarRenderer>();
            set(bar, "text", bar.gameObject.AddComponent<UnityEngine.UI.Text>());
            set(bar, "XpBar", bar.gameObject.AddComponent<Animator>());
            var slot = new GameObject("slot").AddComponent<zen.src.match.monobehaviours.ChallengeRenderer>();
            set(slot, "nameRenderer", slot.gameObject.AddComponent<UnityEngine.UI.Text>());
            set(slot, "progressRenderer", new GameObject("progress").AddComponent<UnityEngine.UI.Text>());
            set(slot, "iconRenderer", slot.gameObject.AddComponent<UnityEngine.UI.Image>());
            set(slot, "expansionBacker", new GameObject("backer").AddComponent<UnityEngine.UI.Image>());
            set(slot, "animator", slot.gameObject.AddComponent<Animator>());
            var done = new GameObject("done");
            set(shown, "congratulations", new GameObject("congratulations"));
            set(shown, "levelUpBar", bar);
            set(shown, "ChallengeRenderers", new List<zen.src.match.monobehaviours.ChallengeRenderer> { slot });
            set(shown, "doneButtons", done);
            CommandUtil.Execute(rankings.Show());
            PlayerLoop.Frame();

            var slotName = (UnityEngine.UI.Text)typeof(zen.src.match.monobehaviours.ChallengeRenderer).GetField("nameRenderer", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(slot);
            ((zen.src.match.monobehaviours.renderers.dialogs.RankingsMenu)rankings).GoToChallenges();
            Assert.True(PlayerLoop.RunUntil(() => challenges.ActiveChallenges.Single() != first && slotName.text == challenges.ActiveChallenges.Single().Name, 2000));

            Assert.Equal(1, first.LastCheckedProgress);
            Assert.True(shown.Visible);
            Assert.True(done.activeSelf);
            Assert.Same(rankings, DialogRenderer.Top);

            challenges.MatchStarted(new GameID(Guid.NewGuid()));
            new zen.src.challenges.events.BeginATurnWithLanternsEvent(new Dictionary<zen.enums.Colors, int> { { zen.enums.Colors.White, 2 } }).Fire();
            new ReceiveLanternsEvent(new Dictionary<zen.enums.Colors, int> { { zen.enums.Colors.White, 1 } }, "PondTilePayout").Fire();
            new offlineChallenges.events.SaveProgressEvent().Fire();
            Assert.Equal(new[] { 1, 1 }, new[] { first.Progress, challenges.ActiveChallenges.Single().Progress });
        }

        // The challenges from the start, one at a time: solo matches are played on the board,
        // each tile dragged to a spot it offers and every exchange and dedication skipped from the
        // prompt, and left from the standings for the menus, until challenge 10 is completed. The
        // next match shows the completion's mark on its options button until the options'
        // challenges open, count challenge 10 up and bring in challenge 20 in its row. Once a
        // match completes challenge 20, the nav bar's challenges count it up and bring in
        // challenge 30 in that row, and nothing throws. With every challenge done, they show the
        // congratulations and no row.
        [Fact]
        public void MatchesFromTheStartCompleteTheChallengesOneAtATimeAndTheirDialogBringsInEachNext()
        {
            ZenTests.bootFirstScene(() =>
            {
                var challenges = GameObject.Find("Main").GetComponent<ZenChallenges>();
                var first = challenges.ActiveChallenges.Single();
                Assert.Equal("Begin a turn with 2 White lanterns.", first.Name);
                Func<zen.src.match.monobehaviours.GameChallengeDialogRenderer> dialog = () => UnityEngine.Object.FindObjectOfType<zen.src.match.monobehaviours.GameChallengeDialogRenderer>();
                Func<string> firstRow = () => string.Join(" ", dialog().GetComponentsInChildren<zen.src.match.monobehaviours.ChallengeRenderer>().First().GetComponentsInChildren<UnityEngine.UI.Text>().Select(text => text.text));
                var thrown = new List<string>();
                Action<string, UnityEngine.LogType> heard = (text, type) => { if (type == UnityEngine.LogType.Exception) thrown.Add(text); };
                UnityEngine.Debug.Logged += heard;
                solnerex.core.match.selection.Selection selection = null;
                SelectionTests.BoardHand hand = null;
                zen.src.match.monobehaviours.PromptRenderer prompt = null;
                GameObject shown = null, panel = null, mark = null;
                // A solo match started, with the mark on its options button.
                Action start = () =>
                {
                    CommandUtil.Execute(new StartOfflineMatch(2, new[] { "You" }, false, 5, false));
                    Assert.True(PlayerLoop.RunUntil(() => (selection = UnityEngine.Object.FindObjectOfType<solnerex.core.match.selection.Selection>()) != null && selection.CurrentOffer != null, 600));
                    // A discard gives up the hand's last lanterns, so the White ones the challenges ask for are kept.
                    hand = new SelectionTests.BoardHand(selection) { Lantern = lanterns => lanterns.Last() };
                    prompt = UnityEngine.Object.FindObjectOfType<zen.src.match.monobehaviours.PromptRenderer>();
                    shown = prompt.GetComponentInChildren<Animator>(true).gameObject;
                    panel = UnityEngine.Object.FindObjectOfType<zen.src.match.monobehaviours.GameResultsRenderer>().GetComponentInChildren<Animator>(true).gameObject;
                    mark = UnityEngine.Object.FindObjectOfType<zen.src.match.monobehaviours.renderers.ChallengeCompletedSubscriber>().transform.GetChild(0).gameObject;
                };
                // The match played until the condition holds.
                Func<Func<bool>, bool> playUntil = until => PlayerLoop.RunUntil(() =>
                {
                    if (!hand.Step() && selection.CurrentOffer != null && shown.activeSelf)
                        prompt.SkipClicked();
                    return until();
                }, 20000);
                // The match played to its standings, which are left for the menus.
                Action finish = () =>
                {
                    Assert.True(playUntil(() => panel.activeSelf));
                    panel.GetComponentInChildren<UnityEngine.UI.Button>().onClick.Invoke();
                    Assert.True(PlayerLoop.RunUntil(() => DialogRenderer.Top != null && DialogRenderer.Top.GetType().Name == "GameSelectMenu" && DialogRenderer.Top.Visible, 600));
                };
                // Matches played until the challenge is completed.
                Action<offlineChallenges.ChallengeDefinition> playUntilCompleted = active =>
                {
                    for (var played = 0; !active.Completed; played++)
                    {
                        Assert.True(played < 4);
                        start();
                        finish();
                    }
                };
                try
                {
                    playUntilCompleted(first);
                    start();
                    Assert.True(playUntil(() => mark.activeSelf));
                    var options = UnityEngine.Object.FindObjectOfType<zen.src.match.monobehaviours.renderers.dialogs.OptionsPlaymatRenderer>();
                    UnityEngine.Object.FindObjectOfType<zen.src.match.monobehaviours.OptionsMenuButton>().Open();
                    options.ShowChallenges();
                    Assert.True(PlayerLoop.RunUntil(() => !mark.activeSelf && firstRow() == "Collect White lanterns. 0/1", 2000));
                    dialog().Close();
                    options.Cancel();
                    finish();
                    var second = challenges.ActiveChallenges.Single();
                    playUntilCompleted(second);

                    solnerex.core.Finder.FindOrThrow<GlobalNav>().OpenChallenges();
                    Assert.True(PlayerLoop.RunUntil(() => second.LastCheckedProgressCompleted && firstRow() == "Collect the last White lantern from the supply. 0/1", 2000));
                    Assert.Empty(thrown);
                    challenges.CheatChallengeToActive(300);
                    dialog().GoBack();
                    Assert.True(PlayerLoop.RunUntil(() => !dialog().Visible, 200));
                    solnerex.core.Finder.FindOrThrow<GlobalNav>().OpenChallenges();
                    var congratulations = (GameObject)typeof(zen.src.match.monobehaviours.GameChallengeDialogRenderer).GetField("congratulations", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dialog());
                    Assert.True(PlayerLoop.RunUntil(() => congratulations.activeSelf && dialog().GetComponentsInChildren<zen.src.match.monobehaviours.ChallengeRenderer>().Length == 0, 200));
                }
                finally
                {
                    Input.SetMouseButton(0, false);
                    UnityEngine.Debug.Logged -= heard;
                }
            });
        }

        // The nav bar's options button, over the game-select menu the boot shows, opens the
        // options menu of the start's Menus scene; going back returns to the game-select menu.
        [Fact]
        public void TheNavBarOpensTheOptionsMenuAndGoingBackReturnsToTheGameSelectMenu()
        {
            bootMenus(() =>
            {
                var select = DialogRenderer.Top;

                solnerex.core.Finder.FindOrThrow<GlobalNav>().OptionsMenu();
                Assert.True(PlayerLoop.RunUntil(() => DialogRenderer.Top is zen.src.match.monobehaviours.renderers.dialogs.OptionsMenuRenderer, 200));
                var options = DialogRenderer.Top;
                Assert.True(options.Visible);

                options.GoBack();
                Assert.True(PlayerLoop.RunUntil(() => DialogRenderer.Top == select, 200));
                Assert.False(options.Visible);
            });
        }

        // A friend the platform's roster adds is listed in the friends list, and the friend game
        // opens with every seat offering nobody, that friend and the AI, rows made from the
        // start's prefabs.
        [Fact]
        public void TheFriendsListShowsAFriendAndTheFriendGameSeatsOfferThem()
        {
            bootMenus(() =>
            {
                solnerex.core.Finder.FindOrThrow<PlatformProvider>().Friends.AddFriend(new RosterEntry { AccountID = "p-bob", Username = "bob", Online = true });
                DialogRenderer.Top.Goto<FriendListMenu>();
                Assert.True(PlayerLoop.RunUntil(() => DialogRenderer.Top is FriendListMenu, 200));
                var row = solnerex.core.Finder.FindOrThrow<FriendListMenuItem>();
                Assert.Equal("bob", ((UnityEngine.UI.Text)typeof(FriendListMenuItem).GetField("nameLabel", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(row)).text);

                DialogRenderer.Top.Goto<FriendGameMenu>();
                Assert.True(PlayerLoop.RunUntil(() => DialogRenderer.Top is FriendGameMenu, 200));
                var seats = (UnityEngine.UI.ScrollRect[])typeof(FriendGameMenu).GetField("friendSlots", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(DialogRenderer.Top);
                foreach (var seat in seats)
                {
                    var rows = seat.content.GetComponentsInChildren<FriendGameMenuItem>();
                    Assert.Equal(new[] { FriendGameMenuItem.SelectionType.Unassigned, FriendGameMenuItem.SelectionType.Friend, FriendGameMenuItem.SelectionType.AI }, rows.Select(r => r.type));
                    Assert.Equal("p-bob", rows[1].accountID);
                }
            });
        }

        // The friends list's add button opens the add-friend dialog over it, whose button is live
        // only for an email or a screen name with its four digits.
        [Fact]
        public void AddingAFriendFromTheFriendsListTakesAnEmailOrAScreenName()
        {
            bootMenus(() =>
            {
                DialogRenderer.Top.Goto<FriendListMenu>();
                Assert.True(PlayerLoop.RunUntil(() => DialogRenderer.Top is FriendListMenu, 200));
                solnerex.core.Finder.FindOrThrow<FriendListMenu>().AddFriend();
                var dialog = solnerex.core.Finder.FindOrThrow<AddFriendDialog>();
                Assert.True(PlayerLoop.RunUntil(() => dialog.Visible, 200));
                var flags = BindingFlags.Instance | BindingFlags.NonPublic;
                var name = (UnityEngine.UI.InputField)typeof(AddFriendDialog).GetField("emailOrScreenname", flags).GetValue(dialog);
                var add = (UnityEngine.UI.Button)typeof(AddFriendDialog).GetField("addFriend", flags).GetValue(dialog);

                name.text = "bob";
                PlayerLoop.Frame();
                Assert.False(add.interactable);
                name.text = "bob+1234";
                PlayerLoop.Frame();
                Assert.True(add.interactable);
            });
        }

        // The game-select menu's continue goes through the login form to the games to continue.
        [Fact]
        public void ContinuingFromTheGameSelectMenuGoesThroughTheLoginFormToTheGamesToContinue()
        {
            var flags = BindingFlags.Static | BindingFlags.Instance | BindingFlags.NonPublic;
            bootMenus(() =>
            {
                var games = continueThroughTheLoginForm();
                Assert.True(solnerex.core.Finder.FindOrThrow<solnerex.core.session.SessionProvider>().Initialized);

                // With none listed yet, a friend match asked for against the AI is listed on the next
                // showing, a row made from the start's prefab, waiting on this player's turn.
                var none = (GameObject)typeof(zen.src.menus.ContinueGameMenu).GetField("noActiveGames", flags).GetValue(games);
                Assert.True(PlayerLoop.RunUntil(() => { Thread.Sleep(1); return none.activeSelf; }, 5000));
                LoginTests.run(new zen.src.matchMaking.RequestFriendMatch(new solnerex.core.account.AccountID[0], 1, 1, false));
                CommandUtil.Execute(games.Show());
                Assert.True(PlayerLoop.RunUntil(() => { Thread.Sleep(1); return solnerex.core.Finder.TryFind<zen.src.menus.ContinueGameMenuItem>() != null; }, 5000));
                var names = (UnityEngine.UI.Text[])typeof(zen.src.menus.ContinueGameMenuItem).GetField("nameLabels", flags).GetValue(solnerex.core.Finder.FindOrThrow<zen.src.menus.ContinueGameMenuItem>());
                Assert.Equal("<color=teal>" + solnerex.core.account.AccountProvider.Find().Account.Username + "</color>", names[0].text);

                // Offline, each tap on the game gives up after 10 seconds with an error, so a
                // later tap tries again.
                solnerex.core.Finder.FindOrThrow<solnerex.core.session.SessionProvider>().Terminate();
                var error = (UnityEngine.UI.Text)typeof(ErrorDialog).GetField("message", flags).GetValue(solnerex.core.Finder.FindOrThrow<ErrorDialog>());
                for (int tap = 0; tap < 2; tap++)
                {
                    error.text = "";
                    solnerex.core.Finder.FindOrThrow<zen.src.menus.ContinueGameMenuItem>().StartGame();
                    Assert.True(PlayerLoop.RunUntil(() => error.text.StartsWith("Couldn't connect to game."), 700));
                }
            }, startServer("--platform"));
        }

        // The playmat's next game button in an online match entered from the games to continue:
        // it counts the other game waiting on the player's turn, and when the server no longer
        // answers, going there gives up after 10 seconds with game time running again.
        [Fact]
        public void GoingToTheNextGameLetsTimeRunAgainWhenItsTurnNeverLoads()
        {
            var flags = BindingFlags.Instance | BindingFlags.NonPublic;
            bootMenus(() =>
            {
                try
                {
                    var games = continueThroughTheLoginForm();

                    // Two friend matches against the AI, both waiting on this player; the first
                    // listed is entered.
                    var none = (GameObject)typeof(zen.src.menus.ContinueGameMenu).GetField("noActiveGames", flags).GetValue(games);
                    Assert.True(PlayerLoop.RunUntil(() => { Thread.Sleep(1); return none.activeSelf; }, 5000));
                    LoginTests.run(new zen.src.matchMaking.RequestFriendMatch(new solnerex.core.account.AccountID[0], 1, 1, false));
                    LoginTests.run(new zen.src.matchMaking.RequestFriendMatch(new solnerex.core.account.AccountID[0], 1, 1, false));
                    CommandUtil.Execute(games.Show());
                    Assert.True(PlayerLoop.RunUntil(() => { Thread.Sleep(1); return UnityEngine.Object.FindObjectsOfType<zen.src.menus.ContinueGameMenuItem>().Length == 2; }, 5000));
                    UnityEngine.Object.FindObjectsOfType<zen.src.menus.ContinueGameMenuItem>()[0].StartGame();
                    var scenes = GameObject.Find("Main").GetComponent<cardinal.SceneChangeModel>();
                    GameObject playmat = null;
                    Assert.True(PlayerLoop.RunUntil(() => { Thread.Sleep(1); return scenes.CurrentScene == cardinal.SceneName.Match && (playmat = GameObject.Find("Playmat")) != null; }, 5000));

                    // The button as the online playmat holds it, with the visited games beside it.
                    playmat.AddComponent<zen.src.match.monobehaviours.NextGameProvider>();
                    var body = new GameObject("nextGame").AddComponent<Animator>();
                    body.gameObject.AddComponent<UnityEngine.UI.Button>();
                    body.transform.SetParent(playmat.transform);
                    var count = new GameObject("count").AddComponent<UnityEngine.UI.Text>();
                    count.transform.SetParent(body.transform);
                    var button = body.gameObject.AddComponent<zen.src.match.monobehaviours.renderers.dialogs.PlaymatNextGameButton>();
                    set(button, "animator", body);
                    set(button, "GameCount", count);
                    Assert.True(PlayerLoop.RunUntil(() => { Thread.Sleep(1); return count.text == "1"; }, 5000));

                    // The server is gone, and the session has seen the connection drop.
                    servers.Last().Kill(true);
                    servers.Last().WaitForExit();
                    Assert.True(ServerLinkTests.waitFor(() => !solnerex.core.Finder.FindOrThrow<solnerex.core.session.SessionProvider>().Initialized));
                    button.GotoNextGame();
                    Assert.True(PlayerLoop.RunUntil(() => Time.timeScale == 0f, 200));
                    Assert.True(PlayerLoop.RunUntil(() => Time.timeScale == 1f, 1000));
                    Assert.Equal(cardinal.SceneName.Menus, scenes.CurrentScene);
                }
                finally
                {
                    Time.timeScale = 1f;
                }
            }, startServer("--platform"));
        }

        /// <summary>
        /// The game-select menu's continue, through the login form with the server stand-in's
        /// account, up to the games to continue, which it gives.
        /// </summary>
        private static zen.src.menus.ContinueGameMenu continueThroughTheLoginForm()
        {
            var flags = BindingFlags.Instance | BindingFlags.NonPublic;
            var select = zen.src.menus.DialogRenderer.Top;
            select.GetType().GetMethod("ContinueGame").Invoke(select, null);
            var form = solnerex.core.Finder.FindOrThrow<zen.src.menus.LoginForm>();
            Assert.True(PlayerLoop.RunUntil(() => zen.src.menus.DialogRenderer.Top == form, 200));
            ((UnityEngine.UI.InputField)typeof(zen.src.menus.LoginForm).GetField("emailInput", flags).GetValue(form)).text = "ann@example.org";
            ((UnityEngine.UI.InputField)typeof(zen.src.menus.LoginForm).GetField("passwordInput", flags).GetValue(form)).text = "secret1";
            form.Login();

            var games = solnerex.core.Finder.FindOrThrow<zen.src.menus.ContinueGameMenu>();
            Assert.True(PlayerLoop.RunUntil(() => { Thread.Sleep(1); return zen.src.menus.DialogRenderer.Top == games; }, 5000));
            return games;
        }

        private void bootMenus(Action steps, int port = 0)
        {
            bootMenus(platform => steps(), port == 0 ? null : servers.Last(), port);
        }

        /// <summary>
        /// The start's boot up to the game-select menu, then the steps, given the platform's
        /// address, then the loop reset; with a server stand-in started with --platform and its
        /// port, the settings point at it (the other test classes use it too).
        /// </summary>
        internal static void bootMenus(Action<string> steps, Process server, int port)
        {
            var localizer = L.Localizer;
            var flags = BindingFlags.Static | BindingFlags.Instance | BindingFlags.NonPublic;
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(zen.src.preferences.Prefs).TypeHandle);
            // Prefs keep the values read or set before in memory, past a new file: an earlier
            // login through the form left auto-login on, and the login form's Start would then
            // log in on its own with the remembered user, and Show wait for it in real time.
            zen.src.preferences.Prefs.RememberAutoLogin.Set(false);
            var config = (Dictionary<string, string>)typeof(solnerex.core.settings.config.VersionedConfig).GetField("values", flags)
                .GetValue(typeof(solnerex.core.settings.config.definitions.ConfigDefinition).GetField("defaultConfig", flags).GetValue(null));
            var kept = new Dictionary<string, string>(config);
            try
            {
                string platform = null;
                if (server != null)
                {
                    var platformLine = server.StandardOutput.ReadLine();
                    platform = platformLine.Substring(platformLine.IndexOf("http://")).TrimEnd('/');
                    config["GatewayHostname"] = "127.0.0.1";
                    config["GatewayPort"] = port.ToString();
                    config["GatewayUseSSL"] = "false";
                    config["PlatformAuthURL"] = platform;
                    config["SocialService"] = "ws" + platform.Substring(4) + "/";
                }
                Program.CreateFirstScene();
                Assert.True(PlayerLoop.RunUntil(() => Program.BootSteps.All(step => step.Item2()), 600));
                steps(platform);
            }
            finally
            {
                config.Clear();
                foreach (var pair in kept) config[pair.Key] = pair.Value;
                PlayerLoop.Reset();
                L.Localizer = localizer;
            }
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

        private int startServer(params string[] options)
        {
            int port;
            servers.Add(ServerLinkTests.launchServer(out port, options));
            return port;
        }
    }
}
