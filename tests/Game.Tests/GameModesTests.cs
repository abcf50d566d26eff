/*
 * Tests the game's modes (campaign, ranked, tournaments, drafts, tutorials, stories, daily goals
 * and matchmaking), many of them against a server process that connectedSession launches and
 * connects to. Tests add providers as Unity components on GameObjects and advance the engine
 * through PlayerLoop. They drive behaviour through a CommandExecutor, by writing to the session,
 * or by dispatching JSON messages into the session offline. Server-backed tests wait on
 * ServerLinkTests.waitFor for the reply before asserting. The constructor and Dispose reset
 * PlayerLoop around every test, and Dispose also stops the server process kept in the server
 * field.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using cardinal.src.campaign.data;
using cardinal.src.ranked;
using cardinal.src.ranked.messages.incoming;
using cardinal.src.tutorials.commands;
using cardinal.tutorial;
using solnerex.core.asynctournament;
using solnerex.core.asynctournament.commands;
using solnerex.core.asynctournament.messages;
using solnerex.core.session.commands;
using solnerex.core.commands;
using solnerex.core.data;
using solnerex.core.data.@async;
using solnerex.core.progression;
using solnerex.core.session;
using solnerex.core.wargServer;
using solnerex.core.wargServer.connectors;
using solnerex.core.settings.playerPrefs.definitions;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// xUnit runs tests that share a collection one at a time, which matters here because
    /// PlayerLoop, scenes and static events are shared across the tests.
    /// </summary>
    [Collection("Engine")]
    public class GameModesTests : IDisposable
    {
        /// <summary>
        /// Assigned by connectedSession and stopped in Dispose. It stays null in tests that never
        /// connect, and each test connects at most once.
        /// </summary>
        private Process server;

        /// <summary>
        /// xUnit creates a new instance for every test, so this reset and type initialisation run
        /// before each test.
        /// </summary>
        public GameModesTests()
        {
            PlayerLoop.Reset();
            ReflectionTypeInitializer.Initialize();
        }

        /// <summary>
        /// Runs after every test. PlayerLoop is reset first so that engine state is cleared even
        /// when no server was launched.
        /// </summary>
        public void Dispose()
        {
            PlayerLoop.Reset();
            if (server == null) return;
            // Kill(true) stops the process and any child processes. The later WaitForExit makes
            // sure it has ended before the Process object is disposed.
            if (!server.HasExited) server.Kill(true);
            server.WaitForExit();
            server.Dispose();
        }

        [Fact]
        public void TheCampaignSelectsItsLatestChapterOnlyOnceTheScenariosLoaded()
        {
            // Before any load has happened, Selected is expected to throw rather than return null.
            var session = connectedSession();
            var scenarios = session.gameObject.AddComponent<Scenarios>();
            scenarios.SetSource(new WargScenariosSource(session, new HydraScenarios(), null));
            var campaign = session.gameObject.AddComponent<CampaignProvider>();
            var executor = new GameObject("executor").AddComponent<CommandExecutor>();
            // One frame is run after the components are added and before anything is asked of
            // them.
            PlayerLoop.Frame();
            Assert.Throws<InvalidOperationException>(() => campaign.Selected);

            var load = new LoadAsyncData(scenarios);
            executor.Execute(load);
            // waitFor's result is asserted so that a reply that never arrives fails the test
            // instead of letting it go on with unloaded data.
            Assert.True(ServerLinkTests.waitFor(() => load.Completed));
            Assert.True(scenarios.Initialized);
            // Once the scenarios have loaded, selecting the latest chapter gives no selection and
            // an index of -1 from what the server sent.
            campaign.UpdateSelectedToLatest();
            Assert.Null(campaign.Selected);
            Assert.Equal(-1, campaign.SelectedChapterIndex);
        }

        [Fact]
        public void ASeenMovieNodeIsMarkedOnTheServerThenTheCampaignMovesToTheNextChapter()
        {
            var session = connectedSession();
            var scenarios = session.gameObject.AddComponent<Scenarios>();
            scenarios.SetSource(new WargScenariosSource(session, new HydraScenarios(), null));
            var campaign = session.gameObject.AddComponent<CampaignProvider>();
            var executor = new GameObject("executor").AddComponent<CommandExecutor>();
            PlayerLoop.Frame();
            var load = new LoadAsyncData(scenarios);
            executor.Execute(load);
            Assert.True(ServerLinkTests.waitFor(() => load.Completed));
            // The movie node carries "seen" as its last constructor argument. The next node is its
            // sibling, and the test expects that sibling to become selected.
            var movie = new ScenarioComponent(new ScenarioID(Guid.NewGuid()), null, null, null, new object[] { "seen" });
            var next = new ScenarioComponent(new ScenarioID(Guid.NewGuid()), null, null, null, null);
            // The unnamed parent orders its children movie then next, which is what makes next the
            // node that follows the movie.
            new ScenarioComponent(new ScenarioID(Guid.NewGuid()), null, null, null, null).SetChildren(new[] { movie, next });

            // The command the movie scene runs beside the movie (ResolveScenarioMovie).
            var notify = (Command)Activator.CreateInstance(typeof(CampaignProvider).Assembly.GetType("cardinal.src.campaign.commands.CampaignMovieNodeCompleteNotifier"), movie);
            // The notifier is created by reflection from its full type name with the movie node as
            // its argument. If the name does not resolve, GetType returns null and CreateInstance
            // throws before anything is sent.
            executor.Execute(notify);
            Assert.True(ServerLinkTests.waitFor(() => notify.Completed));
            // After the server acknowledges the movie, the campaign selects the following sibling
            // and marks the selection to be preserved.
            Assert.Same(next, campaign.Selected);
            Assert.True(campaign.PreserveSelectedScenario);
        }

        [Fact]
        public void RankProgressGivesTheConstellationAndItsStarsOrALegendPlace()
        {
            // Maps keys 0 to 3 to 200, 105, 100 and 0. The progress of 102 used below lies between
            // the value 100 at key 2 and 105 at key 1, and the expected rank is constellation 2.
            var table = new System.Collections.Generic.Dictionary<uint, uint> { { 0, 200 }, { 1, 105 }, { 2, 100 }, { 3, 0 } };
            var ranks = new RankDefinition(new System.Collections.Generic.List<RankDetails>(), table, 2, WargTime.FromMilliseconds(0));

            // With no first argument and a progress of 102, the rank is expected to be a
            // constellation rank with 1 of 4 stars.
            var rank = Assert.IsType<ConstellationRank>(ranks.CalculateRank(null, 102));
            Assert.Equal(2u, rank.Constellation);
            Assert.Equal(1, rank.Stars);
            Assert.Equal(4, rank.MaxStars);
            // A non-null first argument (5) gives a legendary rank whatever the progress.
            Assert.IsType<LegendaryRank>(ranks.CalculateRank(5, 150));
            // With neither value given there is no rank at all.
            Assert.Null(ranks.CalculateRank(null, null));
        }

        [Fact]
        public void JoiningATournamentMakesTheAccountAParticipant()
        {
            var session = connectedSession();
            // A frame runs after the provider is added, and only then is the data requested
            // through the IAsyncData interface.
            var tournaments = session.gameObject.AddComponent<AsyncTournamentsProvider>();
            PlayerLoop.Frame();
            ((IAsyncData)tournaments).Request();
            Assert.True(ServerLinkTests.waitFor(() => tournaments.Initialized));
            var id = new TournamentID(Guid.NewGuid());
            // A freshly generated ID cannot be one the account already joined, so the provider
            // must say no before the join.
            Assert.False(tournaments.IsParticipating(id));

            bool joined = false;
            // The flag turns true only when the joined event names this tournament. An event for
            // any other ID sets it back to false.
            session.AddListener<AsyncTournamentJoined>(j => joined = j.TournamentID == id);
            session.Write(new JoinAsyncTournament(id, "1", null));
            // Both the event and the provider's own view must show the join before the wait ends.
            Assert.True(ServerLinkTests.waitFor(() => joined && tournaments.IsParticipating(id)));
            // Joining alone leaves the tournament's state Unknown to the provider.
            Assert.Equal(States.Unknown, tournaments.GetTournamentState(id));
        }

        [Fact]
        public void ClaimingATournamentRewardTheServerDoesNotHoldIsRefused()
        {
            var session = connectedSession();
            ClaimAsyncTournamentRewardError refused = null;
            session.AddListener<ClaimAsyncTournamentRewardError>(e => refused = e);
            // A new random entry ID is one the server holds no reward for, so the claim is
            // answered with an error message instead of a reward.
            session.Write(new ClaimAsyncTournamentReward(new solnerex.core.tournament.TournamentEntryID(Guid.NewGuid())));
            Assert.True(ServerLinkTests.waitFor(() => refused != null));
            // The refusal must carry an error payload, not just arrive.
            Assert.NotNull(refused.Error);
        }

        [Fact]
        public void ATournamentsLeaderboardComesBackForTheTournamentAsked()
        {
            var session = connectedSession();
            var executor = new GameObject("executor").AddComponent<CommandExecutor>();
            var id = new TournamentID(Guid.NewGuid());
            // The command writes the standings query and completes on either the success type or
            // the error type given as generic arguments.
            var ask = new WriteToSessionAndAwaitResponse<AsyncTournamentLeaderboardTopRankedStandings, JoinAsyncTournamentError>(session, new GetTopRankedStandings(id, 20), null, null);
            executor.Execute(ask);
            Assert.True(ServerLinkTests.waitFor(() => ask.Completed));
            // Success is required here even though no one has joined the tournament.
            Assert.Equal(SessionResponseResult.Success, ask.ResponseResult);
            var board = new cardinal.src.gauntlet.TopRankedLeaderboardData(ask.SuccessResponse);
            Assert.Equal(id, board.Leaderboard.TournamentID);
            // The account holds no entry in this tournament, so no player standing comes back.
            Assert.Null(board.Leaderboard.PlayerStanding);
        }

        [Fact]
        public void ATournamentsLeaderboardRewardStateAnswersNoForAnAccountThatNeverJoined()
        {
            var session = connectedSession();
            var rewards = session.gameObject.AddComponent<cardinal.src.gauntlet.LeaderboardRewardStateProvider>();
            PlayerLoop.Frame();
            var id = new TournamentID(Guid.NewGuid());

            // The first call starts a request and reports Requesting at once. A second call for
            // the same ID must return that same request object rather than start another.
            var request = rewards.GetStateRequest(id);
            Assert.Equal(cardinal.src.gauntlet.LeaderboardRewardStateProvider.RequestStates.Requesting, request.State);
            Assert.Same(request, rewards.GetStateRequest(id));
            // The request turns Ready once the server answers. For an account that never joined,
            // the answer is a No status with no retry time.
            Assert.True(ServerLinkTests.waitFor(() => request.State == cardinal.src.gauntlet.LeaderboardRewardStateProvider.RequestStates.Ready));
            Assert.Equal(id, request.Result.ID);
            Assert.Equal(cardinal.src.gauntlet.LeaderboardRewardStateProvider.Statuses.No, request.Result.Status);
            Assert.Null(request.Result.RetryAfter);
        }

        [Fact]
        public void PickingDraftCardsFailsWithTheServersKeyForADraftItDoesNotHold()
        {
            var session = connectedSession();
            var executor = new GameObject("executor").AddComponent<CommandExecutor>();
            // Both IDs are random, so the server holds no such draft.
            var pick = new cardinal.adventure.commands.SelectDraftCards(new solnerex.core.draft.DraftEntryID(Guid.NewGuid()), new solnerex.core.archetypes.ArchetypeID(Guid.NewGuid()));
            executor.Execute(pick);
            Assert.True(ServerLinkTests.waitFor(() => pick.Completed));
            // The command fails instead of hanging, and the exception message is the server's
            // error key as sent.
            Assert.True(pick.Status().Failed);
            Assert.Equal("draft.error.noDraft", pick.Status().Exception.Message);
        }

        // The claim is written as the rewards scene starts to play the chests; the stand-in's blank
        // assets show no chest to open, so the rewards play on and only the server's answer is read.
        [Fact]
        public void ClaimingAnArenaRunsRewardsEndsThatDraftOnTheServer()
        {
            // The session object is kept alive across scene loads so that the components added to
            // it survive when the claim changes scene.
            var session = connectedSession();
            var main = session.gameObject;
            UnityEngine.Object.DontDestroyOnLoad(main);
            main.AddComponent<CommandExecutor>();
            main.AddComponent<CommandQueue>();
            main.AddComponent<AudioController>();
            main.AddComponent<cardinal.SceneChangeModel>();
            main.AddComponent<SceneTransitionProvider>();
            main.AddComponent<SceneChangeEndorser>();
            main.AddComponent(typeof(CampaignProvider).Assembly.GetType("cardinal.src.scenes.LogoutEndorser"));
            // Runs on every scene load while subscribed and builds a rewards screen whose private
            // fields are set by reflection. The object stays inactive while it is wired, so the
            // components' Awake and OnEnable see the fields already set.
            UnityEngine.Events.UnityAction<UnityEngine.SceneManagement.Scene, UnityEngine.SceneManagement.LoadSceneMode> rewardsScene = (scene, mode) =>
            {
                var screen = new GameObject("RewardsScreen");
                screen.SetActive(false);
                var controller = screen.AddComponent<cardinal.src.rewards.rendering.RewardController>();
                var list = screen.AddComponent<cardinal.src.rewards.rendering.Rewards3DList>();
                set(list, "rewardLayout3D", screen.AddComponent<cardinal.src.rewards.rendering.GroupOfGroups>());
                set(list, "rewardLayoutUI", list.GetComponent<cardinal.src.rewards.rendering.GroupOfGroups>());
                set(list.GetComponent<cardinal.src.rewards.rendering.GroupOfGroups>(), "secondaryGroups", new System.Collections.Generic.List<UnityEngine.UI.HorizontalOrVerticalLayoutGroup>());
                set(controller, "list", list);
                set(controller, "factory", screen.AddComponent<cardinal.src.rewards.rendering.RewardFactory>());
                set(controller, "stinger", screen.AddComponent<cardinal.src.rewards.rendering.RewardStingerView>());
                // The done button lives on its own GameObject, and its skin text component is
                // added to that same object.
                var done = new GameObject("done").AddComponent<UnityEngine.UI.Button>();
                set(controller, "button", done);
                set(controller, "buttonLabel", done.gameObject.AddComponent<solnerex.core.ui.ugui.button.ButtonSkinText>());
                // Activating the screen now runs the components' start-up with every wired field
                // in place.
                screen.SetActive(true);
            };
            // sceneLoaded is a static event, so the handler is removed in the finally block.
            // Otherwise scene loads in later tests would also build a rewards screen.
            UnityEngine.SceneManagement.SceneManager.sceneLoaded += rewardsScene;
            try
            {
                var draft = new solnerex.core.draft.DraftEntryID(Guid.NewGuid());
                var run = new cardinal.adventure.AdventureModel(cardinal.adventure.AdventureModes.Conquest);
                // One chest reward with an empty nested reward list gives the rewards scene
                // something to play through.
                var claiming = new cardinal.adventure.ClaimingRewards { Rewards = new solnerex.core.products.RewardDefinition[] { new hydra.adventure.ChestReward { ChestType = "Book", Rewards = new solnerex.core.products.RewardDefinition[0] } } };
                // The draft ID handed to the run here is the one the server is expected to end.
                run.InitRewards(draft, new cardinal.adventure.AdventureRewardsModel(cardinal.adventure.AdventureModes.Conquest, claiming, null), null, null, null);
                solnerex.core.draft.DraftEntryID ended = null;
                // The listener records the ID from the DraftEnded message so it can be compared
                // with the claimed draft.
                session.AddListener<solnerex.core.draft.messages.incoming.DraftEnded>(e => ended = e.InstanceID);

                // The command is executed directly instead of through a CommandExecutor.
                new cardinal.adventure.commands.ClaimRewards(run).Execute();
                Assert.True(ServerLinkTests.waitFor(() => ended != null));
                Assert.Equal(draft, ended);
            }
            finally
            {
                UnityEngine.SceneManagement.SceneManager.sceneLoaded -= rewardsScene;
            }
        }

        [Fact]
        public void ChoosingAnArenaClassFailsWithTheServersKeyForADraftItDoesNotHold()
        {
            var session = connectedSession();
            var executor = new GameObject("executor").AddComponent<CommandExecutor>();
            // Both the placeholder ID and the draft ID are random, so the server knows no such
            // draft.
            var choose = new cardinal.adventure.commands.AdventureSelectColorCommand(new cardinal.src.PlaceholderID(Guid.NewGuid()), new solnerex.core.draft.DraftEntryID(Guid.NewGuid()));
            executor.Execute(choose);
            Assert.True(ServerLinkTests.waitFor(() => choose.Completed));
            // As with the draft pick, the failure carries the server's error key as the exception
            // message.
            Assert.True(choose.Status().Failed);
            Assert.Equal("draft.error.noDraft", choose.Status().Exception.Message);
        }

        [Fact]
        public void ATutorialMessageShowsOnceAndItsSettingIsClearedAndSaved()
        {
            // A unique temporary path keeps this test's saved settings apart from every other run.
            // The previous value of PLAYERPREFS_FILE is restored afterwards.
            string file = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".json");
            string previous = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE");
            Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", file);
            try
            {
                var provider = new GameObject("tutorial").AddComponent<TutorialProvider>();
                var executor = new GameObject("executor").AddComponent<CommandExecutor>();
                // The setting defaults to true while the message has not been seen.
                var unseen = BoolPrefDefinition.SystemPref("tutorial.first", true);

                // The first show receives true from the setting, so the message is expected to
                // appear.
                var show = new ShowTutorialMessage(unseen.Get(), "tutorial.first");
                executor.Execute(show);
                // The loop runs up to its limit of 10 and the completion is asserted separately,
                // so a show that never finishes fails at the next line.
                PlayerLoop.RunUntil(() => show.Completed, 10);
                Assert.True(show.Completed);
                Assert.Equal("tutorial.first", provider.Message.Value.Text.Key);
                // Reading the setting back gives false, which shows that showing the message
                // cleared it.
                Assert.False(BoolPrefDefinition.SystemPref("tutorial.first", true));

                // Once seen, the message is not shown again.
                provider.Message = null;
                // The setting now reads false, so this second show is expected to leave Message
                // null.
                var again = new ShowTutorialMessage(unseen.Get(), "tutorial.first");
                executor.Execute(again);
                PlayerLoop.RunUntil(() => again.Completed, 10);
                Assert.Null(provider.Message);
            }
            finally
            {
                Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", previous);
                // File.Delete does not throw when the file was never written.
                File.Delete(file);
            }
        }
    
        [Fact]
        public void ATutorialPromptThatClosesItselfIsRemovedAndTheNextMessageReplacesTheLast()
        {
            // An AudioController is put in the scene before any prompt is shown.
            new GameObject("audio").AddComponent<AudioController>();
            // Passing true makes GetType throw if the type name does not resolve, instead of
            // returning null.
            var type = typeof(cardinal.src.tutorials.AnimatedPrompt).Assembly.GetType("cardinal.src.tutorials.TutorialMessageControl", true);
            var control = new GameObject("tutorials").AddComponent(type);
            var prefab = new GameObject("prompt").AddComponent<cardinal.src.tutorials.AnimatedPrompt>();
            // Reflection reads IsShowingMessage and calls ShowMessage with the message key, true,
            // the autoClose flag, the prompt prefab and the control's transform as the parent.
            Func<bool> showing = () => (bool)type.GetProperty("IsShowingMessage").GetValue(control);
            Action<bool> show = autoClose => type.GetMethod("ShowMessage").Invoke(control, new object[] { "tutorial.deckEditor.modDeck.VO4", true, autoClose, prefab, control.transform });

            // The first prompt is shown without auto-close and must be open straight away.
            show(false);
            var first = control.GetComponentInChildren<cardinal.src.tutorials.AnimatedPrompt>();
            Assert.Equal(cardinal.src.tutorials.AnimatedPrompt.States.OPEN, first.State);
            // The second message replaces the first. After one frame the old prompt has been
            // destroyed.
            show(true);
            PlayerLoop.Frame();
            // Unity's overloaded == reports a destroyed object as null, which Assert.Null would
            // not see. That is why the comparison is asserted instead.
            Assert.True(first == null);
            Assert.True(showing());

            // Without a voice-over the prompt closes itself after its delay and is then destroyed.
            Assert.True(PlayerLoop.RunUntil(() => !showing(), 1000));
            // Once the prompt has closed, no AnimatedPrompt is left under the control.
            Assert.Null(control.GetComponentInChildren<cardinal.src.tutorials.AnimatedPrompt>());
        }

        /// <summary>A session provider on a fresh server stand-in (stubs/GameServer, built by the tests).</summary>
        [Fact]
        public void AStorysPermitsCountAsEarnedOnceTheirEpisodesAreCompleted()
        {
            // A SessionProvider is put in the scene before the story is built.
            new GameObject("session").AddComponent<SessionProvider>();
            var permit = new solnerex.core.products.RewardDefinition[] { new cardinal.products.CraftingPermitReward() };
            // Builds an episode node in the given state whose Rewards attribute holds the single
            // crafting permit.
            Func<cardinal.src.stories.messages.State, cardinal.src.stories.messages.SerializableStoryNode> episode = state =>
            {
                var attributes = new solnerex.core.attributes.MutableAttributes();
                attributes.SetAttribute(hydra.attributes.HydraAttributes.Rewards.Factory(permit));
                return new cardinal.src.stories.messages.SerializableStoryNode { StoryNodeID = new cardinal.src.stories.StoryNodeID(Guid.NewGuid()), State = state, Attributes = attributes };
            };
            // The landing node holds two episodes, one completed and one current, each carrying
            // one permit.
            var landing = cardinal.src.stories.Stories.Create(new cardinal.src.stories.messages.SerializableStoryNode
            {
                StoryNodeID = new cardinal.src.stories.StoryNodeID(Guid.NewGuid()),
                State = cardinal.src.stories.messages.State.Current,
                Children = new[] { episode(cardinal.src.stories.messages.State.Completed), episode(cardinal.src.stories.messages.State.Current) }
            });

            var permits = landing.GetOne<cardinal.src.stories.data.StoryPermitRewardData>();
            // Counted from the landing node, both permits count toward the total and only the
            // completed episode's permit counts as earned.
            Assert.Equal(2, permits.TotalCount);
            Assert.Equal(1, permits.GetEarnedCount());
            // The current episode on its own has one permit and none earned.
            Assert.Equal(1, landing.Children[1].GetOne<cardinal.src.stories.data.StoryPermitRewardData>().TotalCount);
            Assert.Equal(0, landing.Children[1].GetOne<cardinal.src.stories.data.StoryPermitRewardData>().GetEarnedCount());
        }

        /// <summary>A versus match request through the matchmaking on the session, once the server has queued it.</summary>
        static cardinal.src.matchMaking.commands.RequestMatch queueVersus(solnerex.core.session.SessionProvider session, out solnerex.core.matchmaking.MatchmakingProvider matchmaking)
        {
            // The helper attaches matchmaking to the session, sends a versus queue request through
            // a new executor, and returns only after the server reports the request QUEUED.
            matchmaking = session.gameObject.AddComponent<solnerex.core.matchmaking.MatchmakingProvider>();
            matchmaking.SetSource(new cardinal.matchMaking.CardinalMatchmakingSource(session));
            var executor = new GameObject("executor").AddComponent<CommandExecutor>();
            var request = new cardinal.src.matchMaking.commands.RequestMatch(new solnerex.core.matchmaking.messages.outgoing.RequestQueueMatch(null, "versus", null));
            executor.Execute(request);
            // State is null until the server answers, so it is checked before its status.
            Assert.True(ServerLinkTests.waitFor(() => request.State != null && request.State.Status == solnerex.core.matchmaking.Statuses.QUEUED));
            return request;
        }

        [Fact]
        public void AQueuedMatchRequestIsQueuedThenCanceledByTheServer()
        {
            var session = connectedSession();
            solnerex.core.matchmaking.MatchmakingProvider matchmaking;
            var request = queueVersus(session, out matchmaking);
            // A queued request exposes a wait.
            Assert.NotNull(matchmaking.Current.Wait);

            // The first cancel is accepted. A second is refused because a cancel is already under
            // way.
            Assert.True(matchmaking.TryCancelRequest());
            Assert.False(matchmaking.TryCancelRequest());
            // The request completes once the server confirms the cancel, and the current state
            // ends Canceled and inactive.
            Assert.True(ServerLinkTests.waitFor(() => request.Completed));
            Assert.Equal(solnerex.core.matchmaking.Statuses.Canceled, matchmaking.Current.Status);
            Assert.False(matchmaking.Current.IsActive);
        }

        [Fact]
        public void TheAdventuresTakeTheirStateFromTheServersMessages()
        {
            var session = connectedSession();
            // Archetypes come from the deck editor tests' source, and an executor is added to the
            // scene before the adventures load.
            session.gameObject.AddComponent<solnerex.core.archetypes.Archetypes>().SetSource(new DeckEditorTests.Source());
            new GameObject("executor").AddComponent<CommandExecutor>();
            var adventures = session.gameObject.AddComponent<AdventureProvider>();
            PlayerLoop.Frame();
            ((IAsyncData)adventures).Request();
            Assert.True(ServerLinkTests.waitFor(() => adventures.Initialized));
            // Before any draft message arrives, the quest has no state and the chaos arena is off.
            Assert.Equal(cardinal.adventure.AdventureModel.States.NONE, adventures.Quest.State);
            Assert.Equal(cardinal.src.adventure.ChaosArenaAvailablility.States.Off, adventures.ChaosAvailability.State);

            var id = Guid.NewGuid();
            // The message is dispatched into the session offline, not sent by the server. It
            // describes a Quest-mode draft in its Playing sub-state, with the record at 1 win and
            // 0 losses.
            session.DispatchOfflineMessage(global::JSON.Deserialize("{\"name\":\"DraftStateUpdated\",\"value\":{\"instanceID\":\"" + id + "\",\"state\":{\"name\":\"HydraAsyncUserDraftState\",\"mode\":\"Quest\","
                + "\"modeInfo\":{\"name\":\"QuestModeInfo\",\"livesRemaining\":2,\"mapNum\":1,\"opponents\":[]},\"collection\":[],"
                + "\"currentSubState\":{\"name\":\"Playing\",\"record\":{\"wins\":1,\"losses\":0}}}}}"), true);
            // The quest model takes the Playing state, the same model is found under the draft's
            // ID, and the conquest model is left unchanged.
            Assert.Equal(cardinal.adventure.AdventureModel.States.Playing, adventures.Quest.State);
            Assert.Same(adventures.Quest, adventures[new solnerex.core.draft.DraftEntryID(id)]);
            Assert.Equal(cardinal.adventure.AdventureModel.States.NONE, adventures.Conquest.State);
        }

        private sealed class GuildAccounts : solnerex.core.account.IAccountFactory
        {
            /// <summary>
            /// Builds the account component and composes it with guild data created from the guild
            /// points attribute of a new, empty attribute set. The composition object itself is not
            /// kept.
            /// </summary>
            public solnerex.core.account.AccountComponent Create(solnerex.core.account.SerializableAccount account)
            {
                var component = new solnerex.core.account.AccountComponent(account);
                var attributes = new solnerex.core.attributes.MutableAttributes();
                new solnerex.core.data.composition.DataComposition(new solnerex.core.data.composition.DataComponent[] { component, new AccountGuildData(attributes.GetAttribute(hydra.attributes.HydraAttributes.GuildPointsMap)) });
                return component;
            }
        }

        /// <summary>
        /// Builds one guild quest's JSON with the guild fixed to Mages, maxProgress 3 and no
        /// rewards. For example, quest("a", 2) gives an id of "a" and a currentProgress of 2.
        /// </summary>
        private static string quest(string id, int progress)
        {
            return "{\"id\":\"" + id + "\",\"guild\":\"Mages\",\"currentProgress\":" + progress + ",\"maxProgress\":3,\"reward\":[]}";
        }

        /// <summary>
        /// Connects a session, gives it archetypes, an account made by GuildAccounts and the daily
        /// goals component, and runs one frame. The delegate it hands back wraps a name and a JSON
        /// value into one message and dispatches it offline, so receive("X", "{}") dispatches
        /// {"name":"X","value":{}}.
        /// </summary>
        private hydra.dailyGoals.WargDailyGoals dailyGoals(out Action<string, string> receive)
        {
            var session = connectedSession();
            session.gameObject.AddComponent<solnerex.core.archetypes.Archetypes>().SetSource(new DeckEditorTests.Source());
            var accounts = session.gameObject.AddComponent<solnerex.core.account.AccountProvider>();
            accounts.SetFactory(new GuildAccounts());
            accounts.Initialize(new solnerex.core.account.SerializableAccount());
            var goals = session.gameObject.AddComponent<hydra.dailyGoals.WargDailyGoals>();
            PlayerLoop.Frame();
            receive = (name, value) => session.DispatchOfflineMessage(global::JSON.Deserialize("{\"name\":\"" + name + "\",\"value\":" + value + "}"), true);
            return goals;
        }

        [Fact]
        public void TheDailyGoalsFollowTheServersQuestMessages()
        {
            Action<string, string> receive;
            var goals = dailyGoals(out receive);
            ((IAsyncData)goals).Request();
            string first = Guid.NewGuid().ToString(), second = Guid.NewGuid().ToString();

            // The quest details alone leave the goals uninitialised. They initialise only after
            // the offer message has arrived as well.
            receive("GuildQuestDetails", "{\"info\":[" + quest(first, 0) + "]}");
            Assert.False(goals.Initialized);
            receive("GuildQuestOffer", "{\"info\":[]}");
            Assert.True(goals.Initialized);
            Assert.Single(goals.Quests);
            Assert.Empty(goals.QuestChoiceOffers);

            // The granted quest is added, and the first quest's progress moves to 2. Both changes
            // count as recent progress.
            receive("GuildQuestGranted", "{\"info\":" + quest(second, 0) + "}");
            receive("HydraGameCompleted", "{\"questDeltas\":[{\"name\":\"GuildQuestProgressed\",\"info\":" + quest(first, 2) + "}]}");
            Assert.Equal(2, goals.Quests.Count);
            Assert.Equal(2, goals.RecentProgress.Count);
            Assert.Equal(2, goals.Quests[new solnerex.core.achievements.AchievementID(first)].CurrentProgress);

            // The first quest arrives completed at 3 of 3, so clearing completed quests leaves
            // only the second.
            receive("HydraGameCompleted", "{\"questDeltas\":[{\"name\":\"GuildQuestCompleted\",\"info\":" + quest(first, 3) + "}]}");
            goals.ClearCompletedQuests();
            Assert.Equal(new solnerex.core.achievements.AchievementID(second), Assert.Single(goals.Quests).Key);
        }

        [Fact]
        public void TheQuestProviderShowsTheDailyGoalsAndMarksOnlyTheFilteredProgressRead()
        {
            Action<string, string> receive;
            var quests = new GameObject("quests").AddComponent<cardinal.src.dailyGoals.QuestProvider>();
            // The quest provider takes its data from the daily goals built on the session.
            quests.SetSource(dailyGoals(out receive));
            ((IAsyncData)quests).Request();
            string first = Guid.NewGuid().ToString(), second = Guid.NewGuid().ToString();
            receive("GuildQuestDetails", "{\"info\":[" + quest(first, 0) + "," + quest(second, 0) + "]}");
            receive("GuildQuestOffer", "{\"info\":[]}");
            Assert.True(quests.Initialized);

            // Both quests progress, but only the first is passed as shown. Marking it read leaves
            // the second as the only recent entry and keeps both quests.
            receive("HydraGameCompleted", "{\"questDeltas\":[{\"name\":\"GuildQuestProgressed\",\"info\":" + quest(first, 1) + "},{\"name\":\"GuildQuestProgressed\",\"info\":" + quest(second, 2) + "}]}");
            var shown = new System.Collections.Generic.Dictionary<solnerex.core.achievements.AchievementID, GuildQuest>();
            shown.Add(new solnerex.core.achievements.AchievementID(first), quests.Quests[new solnerex.core.achievements.AchievementID(first)]);
            quests.MarkRecentAsRead(new global::ReadOnlyDictionary<solnerex.core.achievements.AchievementID, GuildQuest>(shown));
            Assert.Equal(new solnerex.core.achievements.AchievementID(second), Assert.Single(quests.RecentProgress).Key);
            Assert.Equal(2, quests.Quests.Count);
        }

        [Fact]
        public void TheRankedSeasonIsReadyOnceTheServersRanksTableArrives()
        {
            var session = connectedSession();
            // The season provider is looked up by name, added to the session, and run for one
            // frame before its data is requested.
            var type = typeof(RankUtil).Assembly.GetType("cardinal.src.ranked.SeasonTimer.RankSeasonProvider");
            var season = (IAsyncData)session.gameObject.AddComponent(type);
            PlayerLoop.Frame();
            season.Request();
            // Requesting is not enough. The provider becomes initialised only when the ranks table
            // message arrives.
            Assert.False(season.Initialized);

            session.DispatchOfflineMessage(global::JSON.Deserialize("{\"name\":\"RankedSystemRanksTable\",\"value\":{\"ranks\":[{\"rankNum\":1,\"minProgressToAchieve\":0,\"rewards\":[]}]}}"), true);
            Assert.True(season.Initialized);
        }

        private sealed class RankedAccounts : solnerex.core.account.IAccountFactory
        {
            /// <summary>
            /// The rank data is built over the account component's own attributes, so later updates
            /// to the account reach the current rank.
            /// </summary>
            public solnerex.core.account.AccountComponent Create(solnerex.core.account.SerializableAccount account)
            {
                var component = new solnerex.core.account.AccountComponent(account);
                new solnerex.core.data.composition.DataComposition(new solnerex.core.data.composition.DataComponent[] { component, new CurrentRankData(component.Attributes) });
                return component;
            }
        }

        [Fact]
        public void ThePlayersRankChangesWithTheAccountsRankProgress()
        {
            var session = connectedSession();
            var accounts = session.gameObject.AddComponent<solnerex.core.account.AccountProvider>();
            accounts.SetFactory(new RankedAccounts());
            accounts.Initialize(new solnerex.core.account.SerializableAccount());
            var ranks = session.gameObject.AddComponent<RankProvider>();
            ranks.SetSource(new WargRankedSource(session, accounts));
            PlayerLoop.Frame();
            // The map and the progress of 102 set below match the RankDefinition test above, where
            // that progress gives constellation 2.
            session.DispatchOfflineMessage(global::JSON.Deserialize("{\"name\":\"RankedSystemRanksTable\",\"value\":{\"ranks\":["
                + "{\"rankNum\":1,\"minProgressToAchieve\":0,\"rewards\":[]}],\"map\":{\"0\":200,\"1\":105,\"2\":100,\"3\":0},\"firstSerpentRank\":2}}"), true);
            Assert.True(ranks.Initialized);
            // The rank and version are captured before the progress change so the change can be
            // detected.
            var before = ranks.CurrentRank;
            ulong version = ranks.Version;

            var changes = new solnerex.core.attributes.MutableAttributes();
            // Setting the ranked progression to 102 on the account must raise the provider's
            // version and change its current rank.
            changes.SetAttribute(hydra.attributes.HydraAttributes.RankedSystemProgression.Factory((uint?)102));
            accounts.Account.UpdateWith(changes);
            Assert.NotEqual(version, ranks.Version);
            Assert.True(RankUtil.Compare(before, ranks.CurrentRank) != 0);
            Assert.Equal(2u, Assert.IsType<ConstellationRank>(ranks.CurrentRank).Constellation);
        }

        /// <summary>
        /// Launches the test server on a port it reports back, stores the process for Dispose, and
        /// connects a new session to it over loopback.
        /// </summary>
        private SessionProvider connectedSession()
        {
            int port;
            server = ServerLinkTests.launchServer(out port);
            var gateway = new ThrottledGatewayConnector("127.0.0.1", port, false, "test", new System.Collections.Generic.Dictionary<string, string>(), null, null, null);
            var session = new GameObject("session").AddComponent<SessionProvider>();
            session.Initialize(gateway.Connect());
            return session;
        }

        [Fact]
        public void LeavingTheArenaMapCancelsItsQueuedPvPMatchRequest()
        {
            new GameObject("transitions").AddComponent<SceneTransitionProvider>();
            new GameObject("nodes").AddComponent<cardinal.src.scenes.transitions.AdventureNodesHandleTransition>();
            var endorser = new GameObject("endorser").AddComponent<SceneChangeEndorser>();
            // CountingSource only records how many times a cancel was asked for.
            var source = new CountingSource();
            new GameObject("matchmaking").AddComponent<solnerex.core.matchmaking.MatchmakingProvider>().SetSource(source);
            var executor = new GameObject("executor").AddComponent<CommandExecutor>();
            // The display command is given a state that is already QUEUED, as if a match had been
            // requested.
            var state = new solnerex.core.matchmaking.State(null) { Status = solnerex.core.matchmaking.Statuses.QUEUED };
            var display = new ConquestMatchmakingDisplay(state);
            executor.Execute(display);
            PlayerLoop.Frame();

            // Endorse returns a coroutine, which runs on the executor so that the scene change is
            // endorsed across frames.
            executor.StartCoroutine(endorser.Endorse(new SceneChangeRequest(cardinal.SceneName.MainMenu)));
            // Leaving for the main menu must cancel the queued request exactly once.
            PlayerLoop.RunUntil(() => source.Cancels > 0, 20);
            Assert.Equal(1, source.Cancels);
            // The display completes only after the state it watches turns Canceled.
            state.Status = solnerex.core.matchmaking.Statuses.Canceled;
            PlayerLoop.RunUntil(() => display.Completed, 20);
            Assert.True(display.Completed);
        }

        [Fact]
        public void PlayingAGauntletRunsGameQueuesItsMatchWithTheEntrysOwnDeck()
        {
            var session = connectedSession();
            var matchmaking = session.gameObject.AddComponent<solnerex.core.matchmaking.MatchmakingProvider>();
            matchmaking.SetSource(new cardinal.matchMaking.CardinalMatchmakingSource(session));
            var executor = new GameObject("executor").AddComponent<CommandExecutor>();
            // The run allows 7 wins and 3 losses, and the progress ties a new entry to this
            // tournament.
            var tournament = new AsyncTournamentDefinition { ID = new TournamentID(Guid.NewGuid()), Run = new AsyncTournamentRun { MaxWins = 7, MaxLosses = 3 } };
            var progress = new AsyncTournamentProgress { TournamentID = tournament.ID, EntryID = new solnerex.core.tournament.TournamentEntryID(Guid.NewGuid()) };
            bool started = false;
            var play = typeof(cardinal.src.gauntlet.GauntletModel).Assembly.GetType("cardinal.src.gauntlet.PlayGauntletGame");
            // The gauntlet command is built by reflection from the tournament, the progress, a
            // callback that records that the game started, and null.
            executor.Execute((Command)Activator.CreateInstance(play, tournament, progress, (Action)(() => started = true), null));

            // Without deck switching no deck is chosen: the run's game is asked for at once.
            Assert.True(started);
            // The queued request is a tournament game for this entry, with no deck ID.
            var request = Assert.IsType<StartAsyncTournamentGame>(matchmaking.Current.Request);
            Assert.Equal(progress.EntryID, request.EntryID);
            Assert.Null(request.DeckID);
            // The server must then report the request QUEUED.
            Assert.True(ServerLinkTests.waitFor(() => matchmaking.Current.Status == solnerex.core.matchmaking.Statuses.QUEUED));
        }

        [Fact]
        public void PlayingAPlayByMailTurnEndsOnceTheServerFindsThatGame()
        {
            var session = connectedSession();
            var executor = new GameObject("executor").AddComponent<CommandExecutor>();
            var game = new solnerex.core.match.GameID(Guid.NewGuid());
            solnerex.core.match.GameID found = null;
            // Records the game ID of any MatchFound message so it can be checked against the
            // turn's game.
            session.AddListener<solnerex.core.matchmaking.messages.incoming.MatchFound>(m => found = m.GameID);

            var turn = new zen.src.matchMaking.commands.PlayPBMTurnCommand(game);
            executor.Execute(turn);
            // The turn completes, and the match the server found is this game.
            Assert.True(ServerLinkTests.waitFor(() => turn.Completed));
            Assert.Equal(game, found);
        }

        [Fact]
        public void AStoryChoiceTheServerHoldsNoOfferForIsRefused()
        {
            var session = connectedSession();
            var executor = new GameObject("executor").AddComponent<CommandExecutor>();
            // The choice carries only a localisation key. The server holds no offer for it, so the
            // command must fail.
            var send = new cardinal.src.match.commands.rewards.SendCampaignChoiceMoment(new cardinal.src.campaign.messages.outgoing.CampaignChoice(new solnerex.core.localization.LocalizableText("campaign.choice.light")));
            executor.Execute(send);
            Assert.True(ServerLinkTests.waitFor(() => send.Completed));
            Assert.True(send.Status().Failed);
        }

        [Fact]
        public void AnEpisodesMapSceneLoadsAFrameLaterAndTheMapIsSetUpForTheEpisode()
        {
            new GameObject("executor").AddComponent<CommandExecutor>();
            // The SessionProvider's GameObject also holds the account provider, which is
            // initialised from an empty account.
            var accounts = new GameObject("session").AddComponent<SessionProvider>().gameObject.AddComponent<solnerex.core.account.AccountProvider>();
            accounts.SetFactory(new hydra.data.account.HydraAccountProvider());
            accounts.Initialize(new solnerex.core.account.SerializableAccount());
            var name = new solnerex.core.attributes.MutableAttributes();
            // The episode's name attribute is ep1_master, and the test expects the scene
            // ep1_normal to be loaded additively for it.
            name.SetAttribute(hydra.attributes.HydraAttributes.Name.Factory(new solnerex.core.localization.LocalizableText("ep1_master")));
            var story = cardinal.src.stories.Stories.Create(new cardinal.src.stories.messages.SerializableStoryNode
            {
                StoryNodeID = new cardinal.src.stories.StoryNodeID(Guid.NewGuid()),
                Children = new[] { new cardinal.src.stories.messages.SerializableStoryNode { StoryNodeID = new cardinal.src.stories.StoryNodeID(Guid.NewGuid()), Attributes = name } }
            });
            // The single child of the new story is the episode whose map is loaded.
            var episode = story.Children[0];

            // The story map scene's loader, as that scene holds it.
            var loader = new GameObject("StoryMap").AddComponent<cardinal.src.stories.map.StoryMapContentLoader>();
            // Two subscription providers fill the loader's replay and player fields. The replay
            // one receives data when the map is set up.
            var replay = new GameObject("replay").AddComponent<SubscriptionProvider>();
            var player = new GameObject("player").AddComponent<SubscriptionProvider>();
            set(loader, "canvasRoot", new GameObject("canvas").transform);
            set(loader, "cinematicReplayUI", replay);
            set(loader, "playerNode", player);
            set(loader, "mapPlane", new GameObject("plane").AddComponent<MeshRenderer>());
            // The back object stays inactive, so its instantiator's Awake does not run during the
            // test.
            var back = new GameObject("back");
            back.SetActive(false);
            set(loader, "backButtonInstantiator", back.AddComponent<solnerex.core.platform.PlatformDependentInstantiator>());
            cardinal.src.stories.data.StoryNodeComponent loaded = null;
            // The listener keeps whichever node the loader reports as loaded.
            loader.OnMapContentLoaded.AddListener(node => loaded = node);
            string scene = null;
            // Records the loaded scene as its name and load mode, such as "ep1_normal Additive".
            UnityEngine.SceneManagement.SceneManager.sceneLoaded += (s, mode) => scene = s.name + " " + mode;

            loader.LoadContentForMap(episode);
            // Nothing has loaded right after the call, because the scene load happens on a later
            // frame.
            Assert.Null(scene);
            // Up to 20 frames are run until the replay provider has data. By then the scene has
            // loaded, the loader has reported the episode, and the replay data is the episode's
            // composition.
            Assert.True(PlayerLoop.RunUntil(() => replay.Data != null, 20));
            Assert.Equal("ep1_normal Additive", scene);
            Assert.Same(episode, loaded);
            Assert.Same(episode.Composition, replay.Data);
        }

        /// <summary>
        /// Sets a private instance field by name. Only fields declared on the target's own runtime
        /// type are found, and a wrong name makes GetField return null, so SetValue throws.
        /// </summary>
        private static void set(object target, string field, object value)
        {
            target.GetType().GetField(field, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(target, value);
        }

        /// <summary>
        /// Every member returns null, zero or false except CancelRequest, which counts calls for
        /// the test.
        /// </summary>
        private sealed class CountingSource : solnerex.core.matchmaking.IMatchmakingSource
        {
            public int Cancels;
            public ulong Version => 0;
            public solnerex.core.matchmaking.State Current => null;
            public solnerex.core.matchmaking.State RequestMatch(solnerex.core.matchmaking.IRequest request) => null;
            public void CancelRequest() => Cancels++;
            /// <summary>
            /// This always returns false, so only CancelRequest calls are counted.
            /// </summary>
            public bool TryCancelRequest() => false;
            public void TerminateRequest(object error) { }
        }
    }
}
