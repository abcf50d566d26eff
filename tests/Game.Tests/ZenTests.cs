using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using offlineChallenges;
using offlineChallenges.NetworkCommands;
using offlineChallenges.events;
using offlinePlay;
using offlinePlay.offlineActions;
using offlinePlay.offlineContext;
using offlinePlay.offlineEntities;
using solnerex.core.account;
using solnerex.core.attributes;
using solnerex.core.attributes.messages;
using solnerex.core.commands;
using solnerex.core.match;
using solnerex.core.match.messages;
using solnerex.core.match.selection.messages;
using solnerex.core.match.selection.messages.outgoing;
using solnerex.core.match.sequence.messages;
using solnerex.core.session;
using UnityEngine;
using UnityEngine.Events;
using Xunit;
using zen;
using zen.attributes;
using zen.src.challenges.events;
using zen.src.match.offlinePlay;
using zen.src.match.offlinePlay.airestrictions;
using zen.src.match.offlinePlay.zen;
using zen.src.menus.commands;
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
                File.WriteAllText(Path.Combine(dir, "game.cfg"), "# test\nGatewayHostname = 127.0.0.1\nGatewayPort=4000\nGatewayUseSSL=false\n");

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

        // The MOTD address comes from the versionURL setting; with none configured the GET fails
        // and ShowMOTD ends there, as for any failed fetch.
        [Fact]
        public void ShowMOTDWithoutAnAddressEndsAsAFailedFetch()
        {
            PlayerLoop.Reset();
            new GameObject("managers").AddComponent<CommandExecutor>();
            Assert.Null((string)Prefs.VersionURL);

            var motd = new ShowMOTD();
            CommandUtil.Execute(motd);

            Assert.True(PlayerLoop.RunUntil(() => motd.Completed, 100));
        }

        private class TestMatch : OfflineMatch
        {
            public override OfflineAction GetGameResults() { return new NoopAction(); }
            public override OfflineAction GetPreAIDecisionAction(SelectionMessage selection) { return new NoopAction(); }
        }

        // Two threads each park on a selection; answering the second one's counter resumes only
        // that thread, and its move and attribute change reach the message stream.
        [Fact]
        public void ASelectionParksItsThreadUntilItsAnswerIsWritten()
        {
            PlayerLoop.Reset();
            var host = new GameObject("managers");
            host.AddComponent<CommandExecutor>();
            var session = host.AddComponent<SessionProvider>();
            var match = host.AddComponent<TestMatch>();
            var stream = new List<IGameMessage>();
            session.AddListener<SequenceMessage>(m => stream.Add(m.Msg));

            var playmat = new OfflineEntity("playmat");
            var table = new OfflineEntity("table").MoveTo(playmat);
            var points = new AttributeDefinition<int?>(9001);
            Func<string, OfflineEntity[]> seat = name =>
            {
                var player = new OfflinePlayerEntity(new AccountID(Guid.NewGuid()), name);
                player.MoveTo(playmat);
                var hand = new OfflineEntity(player, null, name + " hand").MoveTo(player);
                var card = new OfflineEntity(player, null, name + " card").MoveTo(hand);
                return new[] { player, hand, card };
            };
            var a = seat("a");
            var b = seat("b");
            Func<OfflineEntity[], OfflineAction> turn = p => new ChainedAction(
                new Move(table).Targeting(new SelectedFrom(p[1])),
                new ChangeAttribute<int?>(points, 3)).WithContext(p[0]);

            match.Run("a", turn(a));
            match.Run("b", turn(b));
            var asked = stream.OfType<SelectionWithTargetsRequired>().ToList();
            Assert.Equal(2, asked.Count);
            Assert.True(match.Busy);

            var askedB = asked.Single(s => s.SourceID == b[0].EntityID);
            match.Write(new SelectionWithTargets(askedB, b[0].EntityID, new TargetResponse[] { new EntityListTargetResponse(new[] { b[2].EntityID }) }));
            Assert.Same(table, b[2].Parent);
            Assert.Same(a[1], a[2].Parent);
            Assert.Equal(3, b[0].GetAttributeValue(points, 0));
            Assert.Contains(stream, m => m is EntityMoved && ((EntityMoved)m).EntityID == b[2].EntityID);
            Assert.Contains(stream, m => m is AttributeModified && ((AttributeModified)m).EntityID == b[0].EntityID);
            Assert.True(match.Busy);

            var askedA = asked.Single(s => s.SourceID == a[0].EntityID);
            match.Write(new SelectionWithTargets(askedA, a[0].EntityID, new TargetResponse[] { new EntityListTargetResponse(new[] { a[2].EntityID }) }));
            Assert.Same(table, a[2].Parent);
            Assert.False(match.Busy);
        }

        private class Scored : OfflineChallenges.Event { }

        private class CountScored : ChallengeDefinition
        {
            public CountScored() : base(7, 2) { }
            protected override int scoreEvent(OfflineChallenges.Event evt) { return evt is Scored ? 1 : 0; }
            public override string Icon { get { return ""; } }
            public override string Name { get { return "scored"; } }
        }

        private class TestChallenges : OfflineChallenges
        {
            protected override bool ChallengesActive { get { return true; } }
            public override UnityEvent ChallengeCompleted { get { return challengeCompleted; } }
            protected override IEnumerable<ComplexEvent> InitialComplexEvents() { return new ComplexEvent[0]; }
            protected override IEnumerable<ChallengeDefinition> Queue() { yield return new CountScored(); }
            protected override int GetLevel() { return 0; }
            protected override int GetServerLevel() { return 0; }
            public ChallengeDefinition Only { get { return Challenges[0]; } }
            public override IEnumerable<ChallengeDefinition> ActiveChallenges { get { return Challenges; } }
        }

        // A match's events count into the turn; a revert drops them, a save keeps and stores
        // them, and the server's SyncChallengesSuccess marks them synced.
        [Fact]
        public void ChallengeProgressIsSavedAndRevertedAsTheEventsSay()
        {
            string previous = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE");
            Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json"));
            try
            {
                PlayerLoop.Reset();
                var host = new GameObject("managers");
                var session = host.AddComponent<SessionProvider>();
                var challenges = host.AddComponent<TestChallenges>();
                challenges.MatchStarted(new GameID(Guid.NewGuid()));

                new Scored().Fire();
                new Scored().Fire();
                new RevertProgressEvent().Fire();
                Assert.Equal(0, challenges.Only.Progress);

                new Scored().Fire();
                new SaveProgressEvent().Fire();
                new Scored().Fire();
                new SaveProgressEvent().Fire();
                Assert.Equal(2, challenges.Only.Progress);
                Assert.Equal("7:2,0,0", PlayerPrefs.GetString(".ChallengeProgressV2", ""));

                session.DispatchOfflineMessage(new SyncChallengesSuccess(), true);
                Assert.Equal(2, challenges.Only.LastSyncedProgress);

                // A gain not sent yet is still to be sent once the server's count is loaded at
                // login, and stored progress of a challenge no longer listed is passed over.
                new Scored().Fire();
                new SaveProgressEvent().Fire();
                challenges.LoadFromDictionary(new Dictionary<int, int> { { 7, 2 } });
                Assert.Equal(3, challenges.Only.Progress);
                Assert.Equal(2, challenges.Only.LastSyncedProgress);
                PlayerPrefs.SetString(".ChallengeProgressV2", "5:1,0,0|7:3,0,2");
                challenges.LoadProgress();
                Assert.Equal(3, challenges.Only.Progress);
            }
            finally
            {
                Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", previous);
            }
        }

        /// <summary>
        /// An offline match is played in the match scene: the host is kept across the change, as
        /// the program's Main is, with what the change runs through.
        /// </summary>
        /// <summary>
        /// A fresh engine and the managers an offline match runs on, kept across its scene change.
        /// </summary>
        internal static GameObject offlineMatchHost()
        {
            PlayerLoop.Reset();
            solnerex.core.Finder.ClearCache();
            solnerex.core.data.ReflectionTypeInitializer.Initialize();
            var host = new GameObject("managers");
            host.AddComponent<CommandExecutor>();
            host.AddComponent<SessionProvider>();
            host.AddComponent<ZenOfflineArchetypes>();
            host.AddComponent<ZenOfflineMatchProvider>();
            host.AddComponent<MatchModel>();
            host.AddComponent<zen.match.SimpleGameMessageQueue>();
            keptAcrossTheMatchsSceneChange(host);
            return host;
        }

        internal static void keptAcrossTheMatchsSceneChange(GameObject host)
        {
            UnityEngine.Object.DontDestroyOnLoad(host);
            host.AddComponent<AudioController>();
            host.AddComponent<cardinal.SceneChangeModel>();
            host.AddComponent<SceneTransitionProvider>();
            host.AddComponent<SceneChangeEndorser>();
        }

        // The cheat console: typed text finds the cheat's definition and the command whose
        // constructor carries its name, and runs it with the typed arguments; a required
        // argument left out runs nothing.
        [Fact]
        public void TheCheatConsoleRunsACommandWithItsArguments()
        {
            PlayerLoop.Reset();
            var host = new GameObject("console");
            host.AddComponent<CommandExecutor>();
            var cheats = host.AddComponent<solnerex.core.cheats.Cheats>();
            Application.targetFrameRate = -1;

            cheats.RunCheat("SetTargetFPS");
            PlayerLoop.Frame();
            Assert.Equal(-1, Application.targetFrameRate);

            cheats.RunCheat("settargetfps 30");
            PlayerLoop.Frame();
            Assert.Equal(30, Application.targetFrameRate);
            Assert.Equal(0, QualitySettings.vSyncCount);
        }
    

        // Placed lake tiles lie on the pond's grid: tile (x, y) sits x cells along X and y along
        // Z, each cell one tile plus the gap.
        [Fact]
        public void PlacedTilesAreLaidOutOnThePondGridByTheirCoordinates()
        {
            var owner = new AccountID(Guid.NewGuid());
            var tiles = new VersionedList<EntityComponent>((EqualityComparer<EntityComponent>)null);
            foreach (var c in new[] { new Coordinates { x = 0, y = 0 }, new Coordinates { x = 2, y = 1 } })
            {
                var tile = new EntityComponent(new EntityID(Guid.NewGuid()), owner, new MutableAttributes());
                var water = new zen.data.WaterTileData(new MutableAttributes().AsReadOnly);
                new solnerex.core.data.composition.DataComposition().Add(tile, water);
                water.Override(0, c);
                tiles.Add(tile);
            }
            var layout = new zen.match.pile.GridLayout { Gap = 0.1f };
            var size = new Bounds(Vector3.zero, new Vector3(1, 0.2f, 1.5f));
            layout.SetItems(new List<Bounds> { size, size });
            layout.SetCards(tiles);

            Assert.Equal(new Vector3(0.5f, 0, 0), layout.Transforms[0].position);
            Assert.Equal(2.2f + 0.5f, layout.Transforms[1].position.x, 3);
            Assert.Equal(1.6f, layout.Transforms[1].position.z, 3);
        }

        // A lake tile that gains a pavilion raises one pavilion on it, however many changes the
        // tile goes through afterwards.
        [Fact]
        public void ATileThatGainsAPavilionRaisesItOnceThroughLaterChanges()
        {
            PlayerLoop.Reset();
            var attributes = new MutableAttributes();
            var water = new zen.data.WaterTileData(attributes.AsReadOnly);
            var tile = new GameObject("tile");
            tile.AddComponent<SubscriptionProvider>().Data = new solnerex.core.data.composition.DataComposition(water);
            var platform = new GameObject("platform");
            platform.AddComponent<Animator>();
            var pavilion = tile.AddComponent<PavilionMeshRenderer>();
            typeof(PavilionMeshRenderer).GetField("platforms", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(pavilion, Enumerable.Repeat(platform, 5).ToArray());
            PlayerLoop.Frame();
            Assert.Equal(0, tile.transform.childCount);

            attributes.GetAttribute(ZenAttributes.PavilionPlayerOrientation).Value = 1;
            PlayerLoop.Frame();
            attributes.GetAttribute(ZenAttributes.Orientation).Value = 2;
            PlayerLoop.Frame();
            attributes.GetAttribute(ZenAttributes.ColorList).Value = new[] { zen.enums.Colors.Red };
            PlayerLoop.Frame();
            Assert.Equal(1, tile.transform.childCount);
        }

        // A player's pile object takes its player index from the seat it sits under, once; a seat
        // with no player (-1) gives no pile entity.
        [Fact]
        public void APileObjectTakesItsSeatsPlayerAndNoPlayerGivesNoPile()
        {
            PlayerLoop.Reset();
            var seat = new GameObject("seat").AddComponent<zen.match.data.PlayerOrientationObject>();
            var pile = new GameObject("pile").AddComponent<zen.src.zen.match.pile.ZenPlayerPileObject>();
            pile.transform.SetParent(seat.transform);
            pile.PlayerIndex = 2;
            pile.PileName = "Hand";

            Assert.Null(pile.Entity);
            Assert.Equal(-1, pile.PlayerIndex);
        }

        /// <summary>Stands where the session is for a discard offer: keeps what it writes.</summary>
        private sealed class DiscardWriter : solnerex.core.match.selection.ISelectionNodeFactory, ISessionWriter
        {
            public readonly List<object> Written = new List<object>();
            public void Write(object message) { Written.Add(message); }
            public void WriteSimpleMessage(string name) { Written.Add(name); }
            public ISessionWriter SessionWriter { get { return this; } }
            public solnerex.core.match.selection.ISelectionRoot GetSelection(SelectionMessage message) { throw new NotSupportedException(); }
            public solnerex.core.match.selection.TargetInfoNode GetSelection(TargetInformation info, bool mayCancel, solnerex.core.match.selection.ISelectionRoot root, solnerex.core.match.selection.ISelectionNode parent, IEnumerable<TargetInformation> subsequent) { throw new NotSupportedException(); }
            public solnerex.core.match.selection.IActionSelection GetSelection(Dictionary<SelectableAction, TargetInformation[]> actions, solnerex.core.match.selection.ISelectionRoot root, solnerex.core.match.selection.ISelectionNode parent) { throw new NotSupportedException(); }
            public solnerex.core.match.selection.MultipleTargetInformationNode GetSelection(MultipleTargetInformation info, EntityID source, solnerex.core.match.selection.ISelectionRoot root, solnerex.core.match.selection.ISelectionNode parent) { throw new NotSupportedException(); }
        }

        [Fact]
        public void DiscardAboveTheLanternLimitSendsExactlyTheNumberAsked()
        {
            var a = new EntityID(Guid.NewGuid());
            var b = new EntityID(Guid.NewGuid());
            var c = new EntityID(Guid.NewGuid());
            var writer = new DiscardWriter();
            var offer = new DiscardTargetsRequired { GameID = new GameID(Guid.NewGuid()), Counter = 7, ValidInHand = new List<EntityID> { a, b, c }, NumberToDiscard = 2 };
            var node = new DiscardTargetsNode(offer, writer);

            node.Select(a);
            Assert.False(node.MayAdvance);
            Assert.Throws<InvalidOperationException>(() => node.Advance());
            node.Select(b);
            // No more than the number asked can be chosen.
            node.Select(c);
            Assert.Equal(new[] { a, b }, node.PreviousSelections);
            node.Unselect(a);
            node.Select(c);
            node.Advance();

            var answer = Assert.IsType<DiscardTargets>(Assert.Single(writer.Written));
            Assert.Equal(7, answer.counter);
            Assert.Equal(new[] { b, c }, answer.discard);
        }

        // From the start, a solo match on the board with every exchange and dedication skipped
        // from the prompt, until the player holds more than 12 lanterns: the dedication before the
        // tile warns of the discard, then the board asks for the lanterns above 12, which the
        // player clicks; they go back to the supply, on the board too, and 12 are left.
        [Fact]
        public void APlayerOverTwelveLanternsWhoSkipsTheDedicationClicksLanternsBackToTwelve()
        {
            bootFirstScene(() =>
            {
                CommandUtil.Execute(new StartOfflineMatch(2, new[] { "You" }, false, 5, false));
                solnerex.core.match.selection.Selection selection = null;
                Assert.True(PlayerLoop.RunUntil(() => (selection = UnityEngine.Object.FindObjectOfType<solnerex.core.match.selection.Selection>()) != null && selection.CurrentOffer != null, 600));
                var match = UnityEngine.Object.FindObjectOfType<ZenOfflineMatch>();
                var human = (ZenOfflinePlayer)match.HumanPlayers.Single();
                Func<int> held = () => human.LanternPiles.Values.Sum(pile => pile.Children.Count());
                var data = UnityEngine.Object.FindObjectOfType<zen.match.ZenMatchData>();
                var drag = UnityEngine.Object.FindObjectOfType<ZenClickAndDrag>();
                var prompt = UnityEngine.Object.FindObjectOfType<zen.src.match.monobehaviours.PromptRenderer>();
                var shown = prompt.GetComponentInChildren<Animator>(true);
                Func<string> said = () => prompt.GetComponentsInChildren<UnityEngine.UI.Text>(true)[0].text;
                var hand = new SelectionTests.BoardHand(selection);
                string warned = null;
                try
                {
                    Assert.True(PlayerLoop.RunUntil(() =>
                    {
                        if (!hand.Step() && selection.CurrentOffer != null && !(selection.CurrentOffer is DiscardTargetsNode) && shown.gameObject.activeSelf && !SelectionTests.BoardHand.InputBlocked())
                        {
                            warned = said();
                            prompt.SkipClicked();
                        }
                        return selection.CurrentOffer is DiscardTargetsNode && said().StartsWith("Discard");
                    }, 20000));
                }
                finally
                {
                    Input.SetMouseButton(0, false);
                }
                var over = held() - 12;
                Assert.True(over > 0);
                Assert.Equal("Make a Dedication? (If you skip, you must discard down to 12 lanterns.)", warned);
                Assert.Equal("Discard " + over + (over == 1 ? " lantern." : " lanterns."), said());
                var discard = (DiscardTargetsNode)selection.CurrentOffer;
                Assert.Equal(human.LanternPiles.Values.SelectMany(pile => pile.Children).Select(lantern => lantern.EntityID), discard.ValidInHand);
                Func<EntityID, EntityID> supply = id => match.LanternPiles[match.Entities[id].GetAttributeValue(ZenAttributes.Color, zen.enums.Colors.White).Value].EntityID;
                // A lantern not yet picked is clicked at a time, until those above 12 are picked.
                Assert.True(PlayerLoop.RunUntil(() =>
                {
                    if (drag.lastClicked == null && discard.PreviousSelections.Count < over)
                        drag.lastClicked = data.Entities[discard.AvailableSelections.First()];
                    return discard.PreviousSelections.Count == over && discard.PreviousSelections.All(id => data.Entities[id].Parent.EntityID == supply(id));
                }, 600));
                Assert.Equal(12, held());
                Assert.All(discard.PreviousSelections, id => Assert.Equal(supply(id), match.Entities[id].Parent.EntityID));
            });
        }

        // The discard on the match's own steps: a player holding 12 lanterns is not asked; one
        // holding 14 is asked for 2 of them, and asked again for too few and for a lantern not
        // theirs, until 2 of theirs go back to the supply. An AI holding 15 gives up 3 of its
        // fullest colour and keeps its rainbow lanterns.
        [Fact]
        public void TheDiscardIsAskedAboveTwelveOnlyAndAgainOnAWrongAnswerAndTheAIGivesUpItsFullestColour()
        {
            string previous = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE");
            Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json"));
            try
            {
                var host = offlineMatchHost();
                host.AddComponent<TestChallenges>();
                var asked = new List<SelectionMessage>();
                host.GetComponent<SessionProvider>().AddListener<SequenceMessage>(m => { if (m.Msg is SelectionMessage) asked.Add((SelectionMessage)m.Msg); });
                CommandUtil.Execute(new StartOfflineMatch(2, new[] { "You" }, false, 5, false));
                ZenOfflineMatch match = null;
                Assert.True(PlayerLoop.RunUntil(() => (match = match ?? UnityEngine.Object.FindObjectOfType<ZenOfflineMatch>()) != null && asked.Any(), 500));
                var human = (ZenOfflinePlayer)match.HumanPlayers.Single();
                var ai = (ZenOfflinePlayer)match.Players.Single(player => player != human);
                Func<OfflineEntity, zen.enums.Colors> colour = lantern => lantern.GetAttributeValue(ZenAttributes.Color, zen.enums.Colors.White).Value;
                // Every lantern back in the supply, then the players take the given colours.
                match.Run("empty", new ChainedAction(match.Players.Cast<ZenOfflinePlayer>().SelectMany(player => player.LanternPiles.Values).SelectMany(pile => pile.Children).ToList()
                    .Select(lantern => new Move(match.LanternPiles[colour(lantern)]).Targeting(lantern))));
                Func<ZenOfflinePlayer, int[], IEnumerable<OfflineAction>> take = (player, counts) => new[] { zen.enums.Colors.White, zen.enums.Colors.Rainbow, zen.enums.Colors.Blue, zen.enums.Colors.Red, zen.enums.Colors.Purple, zen.enums.Colors.Orange, zen.enums.Colors.Black }
                    .SelectMany((c, i) => match.LanternPiles[c].Children.Take(i < counts.Length ? counts[i] : 0).ToList()).Select(lantern => new Move(player.LanternPiles[colour(lantern)]).Targeting(lantern)).ToList();
                Func<ZenOfflinePlayer, int> held = player => player.LanternPiles.Values.Sum(pile => pile.Children.Count());

                var before = asked.Count;
                match.Run("twelve", new ChainedAction(take(human, new[] { 0, 0, 0, 0, 5, 5, 2 }).Concat(match.Discard(human))));
                Assert.Equal(new object[] { 12, before }, new object[] { held(human), asked.Count });

                match.Run("fourteen", new ChainedAction(take(human, new[] { 0, 0, 0, 0, 0, 0, 2 }).Concat(match.Discard(human))));
                var offer = Assert.IsType<DiscardTargetsRequired>(asked.Last());
                Assert.Equal(2, offer.NumberToDiscard);
                Assert.Equal(human.LanternPiles.Values.SelectMany(pile => pile.Children).Select(lantern => lantern.EntityID), offer.ValidInHand);
                match.Write(new DiscardTargets(offer, offer.ValidInHand[0]));
                var again = Assert.IsType<DiscardTargetsRequired>(asked.Last());
                Assert.NotSame(offer, again);
                match.Write(new DiscardTargets(again, offer.ValidInHand[0], match.LanternPiles[zen.enums.Colors.White].Children.First().EntityID));
                var third = Assert.IsType<DiscardTargetsRequired>(asked.Last());
                Assert.NotSame(again, third);
                Assert.Equal(14, held(human));
                match.Write(new DiscardTargets(third, offer.ValidInHand[0], offer.ValidInHand[13]));
                Assert.Equal(12, held(human));
                Assert.All(new[] { offer.ValidInHand[0], offer.ValidInHand[13] }, id => Assert.Same(match.LanternPiles[colour(match.Entities[id])], match.Entities[id].Parent));

                before = asked.Count;
                match.Run("ai", new ChainedAction(take(ai, new[] { 5, 5, 3, 2 }).Concat(match.Discard(ai))));
                Assert.Equal(new[] { 2, 5, 3, 2 }, new[] { zen.enums.Colors.White, zen.enums.Colors.Rainbow, zen.enums.Colors.Blue, zen.enums.Colors.Red }.Select(c => ai.LanternPiles[c].Children.Count()));
                Assert.Equal(before, asked.Count);
            }
            finally
            {
                Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", previous);
            }
        }

        /// <summary>Stands where the session is: keeps what the selection sends.</summary>
        private sealed class RecordingWriter : MonoBehaviour, ISessionWriter
        {
            public readonly List<object> Written = new List<object>();
            public void Write(object message) { Written.Add(message); }
            public void WriteSimpleMessage(string name) { Written.Add(name); }
        }

        // The match's selection takes the zen factory at Start: a tile rotation offer asks for
        // the tile, then its orientation, and sends both; declining it sends no tile.
        [Fact]
        public void ATileRotationSendsTheTileAndItsOrientationOrNoTileWhenDeclined()
        {
            PlayerLoop.Reset();
            var scene = new GameObject("match");
            var writer = scene.AddComponent<RecordingWriter>();
            var selection = scene.AddComponent<solnerex.core.match.selection.Selection>();
            scene.AddComponent<ZenSelectionRegistrar>();
            PlayerLoop.Frame();
            var tile = new EntityID(Guid.NewGuid());
            var offer = new TileRotationRequired { GameID = new GameID(Guid.NewGuid()), Counter = 5, Tiles = new List<EntityID> { tile } };

            selection.BeginOffer(offer);
            var root = Assert.IsType<TileRotationNode>(selection.CurrentOffer);
            Assert.True(root.MayCancel);
            root.Select(tile);
            root.Advance();
            Assert.IsAssignableFrom<solnerex.core.match.selection.ICustomChoice>(selection.CurrentChoice).Select(2);
            root.Advance();

            var answer = Assert.IsType<TileRotation>(Assert.Single(writer.Written));
            Assert.Equal(new object[] { tile, 2, 5 }, new object[] { answer.tile, answer.orientation, answer.counter });
            Assert.Null(selection.CurrentOffer);

            selection.BeginOffer(offer);
            selection.CurrentOffer.Cancel();
            Assert.Null(Assert.IsType<TileRotation>(writer.Written.Last()).tile);
        }
        // The tutorial prompt's yes turns the prompt off and starts the tutorial: a tutorial
        // match of four seats, the human third, dealt from the tiles in their listed order.
        [Fact]
        public void TheTutorialPromptStartsTheTutorialMatch()
        {
            string previous = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE");
            Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json"));
            try
            {
                var host = offlineMatchHost();
                var archetypes = host.GetComponent<ZenOfflineArchetypes>();
                var model = host.GetComponent<MatchModel>();
                host.AddComponent<TestChallenges>();

                // The prompt as the menus scene holds it, with its animator.
                var prompt = new GameObject("prompt").AddComponent<zen.src.menus.PromptForTutorialMenu>();
                typeof(zen.src.menus.DialogRenderer).GetField("animator", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(prompt, new GameObject("animator").AddComponent<Animator>());
                prompt.Yes();
                ZenOfflineMatch match = null;
                Assert.True(PlayerLoop.RunUntil(() => (match = UnityEngine.Object.FindObjectOfType<ZenOfflineMatch>()) != null && match.Players != null, 500));

                Assert.False(Prefs.ShowTutorialClient.Get());
                Assert.Equal(hydra.enums.MatchType.Tutorial, model.MatchType);
                Assert.True(match.isTutorial);
                Assert.Equal(4, match.Players.Count);
                Assert.Same(match.HumanPlayers.Single(), match.Players[2]);
                Func<IEnumerable<zen.enums.Colors[]>, string[]> sorted = tiles => tiles.Select(c => string.Join(",", c)).OrderBy(c => c).ToArray();
                var dealt = match.Players.SelectMany(p => ((ZenOfflinePlayer)p).Hand.Children).Concat(match.Deck.Children).Concat(match.Pond.Children.Skip(1));
                Assert.Equal(sorted(archetypes.LakeTiles.Take(32).Select(a => a.GetAttributeValue(ZenAttributes.ColorList, new zen.enums.Colors[0]))), sorted(dealt.Select(t => t.GetAttributeValue(ZenAttributes.ColorList, new zen.enums.Colors[0]))));
            }
            finally
            {
                Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", previous);
            }
        }
        // The tray picked in the tray dialog is marked on its button and kept once the dialog
        // closes, stored one above its index.
        [Fact]
        public void TheTrayPickedInTheTrayDialogIsKeptWhenItCloses()
        {
            string previous = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE");
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");
            Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", file);
            try
            {
                PlayerLoop.Reset();
                var host = new GameObject("managers");
                host.AddComponent<CommandExecutor>();
                host.AddComponent<SessionProvider>();
                host.AddComponent<TestChallenges>();
                var trays = host.AddComponent<zen.match.monobehaviours.renderers.dialogs.TraySelectionDialog>();
                var fields = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic;
                typeof(zen.src.menus.DialogRenderer).GetField("animator", fields).SetValue(trays, new GameObject("animator").AddComponent<Animator>());
                var buttons = Enumerable.Range(0, 3).Select(i => { var b = new GameObject("tray" + i).AddComponent<UnityEngine.UI.Button>(); b.gameObject.AddComponent<Animator>(); return b; }).ToArray();
                typeof(zen.match.monobehaviours.renderers.dialogs.TraySelectionDialog).GetField("trayList", fields).SetValue(trays, buttons);

                trays.SelectTray(1);
                trays.GoBack();

                Assert.Equal(new[] { false, true, false }, buttons.Select(b => b.GetComponent<Animator>().GetBool("Selected")).ToArray());
                Assert.Equal(2, Prefs.SelectedTray.Get().Get());
                Assert.Contains("SelectedTray", File.ReadAllText(file));
            }
            finally
            {
                Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", previous);
            }
        }
        // Pass-and-play from its name dialog: each seat switched on is a human, an empty name
        // takes its seat's default, and no seat goes to the AI.
        [Fact]
        public void PassAndPlaySeatsAHumanForEachSeatSwitchedOn()
        {
            string previous = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE");
            Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json"));
            try
            {
                var host = offlineMatchHost();
                var model = host.GetComponent<MatchModel>();
                host.AddComponent<TestChallenges>();
                var spinner = host.AddComponent<zen.src.menus.ZenSpinner>();
                spinner.Animator = new GameObject("spinner").AddComponent<Animator>();
                spinner.NonBlockingAnimator = new GameObject("nonBlocking").AddComponent<Animator>();
                var dialog = new GameObject("names").AddComponent<zen.src.menus.PassAndPlayNameDialog>();
                var names = Enumerable.Range(0, 4).Select(i => new GameObject("name" + i).AddComponent<UnityEngine.UI.InputField>()).ToArray();
                var seats = Enumerable.Range(0, 4).Select(i => new GameObject("seat" + i).AddComponent<UnityEngine.UI.Toggle>()).ToArray();
                names[0].text = "Ann";
                seats[0].isOn = seats[1].isOn = seats[3].isOn = true;
                seats[2].isOn = false;
                var type = typeof(zen.src.menus.PassAndPlayNameDialog);
                const System.Reflection.BindingFlags field = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic;
                type.GetField("names", field).SetValue(dialog, names);
                type.GetField("toggles", field).SetValue(dialog, seats);
                type.GetField("expansionToggle", field).SetValue(dialog, new GameObject("expansion").AddComponent<UnityEngine.UI.Toggle>());

                dialog.GoToGame();
                ZenOfflineMatch match = null;
                Assert.True(PlayerLoop.RunUntil(() => (match = UnityEngine.Object.FindObjectOfType<ZenOfflineMatch>()) != null && match.Players != null, 500));

                Assert.Equal(hydra.enums.MatchType.PassAndPlay, model.MatchType);
                Assert.Equal(new[] { "Ann", "Player Four", "Player Two" }, match.GetGameNameScoreList().Select(s => s.Name).OrderBy(n => n).ToArray());
                Assert.DoesNotContain(match.Players, p => p is IOfflineAIPlayer);
            }
            finally
            {
                Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", previous);
            }
        }
        // The match's sequences: a trade is played by its own sequence command, a sequence with
        // no command of its own plays in order, and a sequence already built is not played twice.
        [Fact]
        public void MatchSequencesAreBuiltByNameAndEachOnlyOnce()
        {
            solnerex.core.match.sequence.commands.ISequenceToCommandFactory sequences = new zen.match.ZenSequenceCommands();
            var trade = new solnerex.core.match.sequence.SequenceID(Guid.NewGuid());
            var none = new List<Command>();

            Assert.IsType<zen.src.match.sequences.zenCommands.TradeCardsSequence>(sequences.Create(trade, "TradeCards", null, none, true));
            Assert.IsType<zen.src.match.sequences.ZenSerialSequence>(sequences.Create(new solnerex.core.match.sequence.SequenceID(Guid.NewGuid()), "NoSuchSequence", null, none, true));
            Assert.IsType<solnerex.core.match.sequence.commands.NoopSequence>(sequences.Create(trade, "TradeCards", null, none, true));
        }

        // The renegade scoreboard's two fetches run side by side through the server stand-in;
        // each takes only the reply to its own request, so the whole board lists the account
        // and a board of other accounts comes back empty.
        [Fact]
        public void TwoScoreboardFetchesAtOnceEachTakeTheirOwnReplyFromTheServer()
        {
            PlayerLoop.Reset();
            solnerex.core.data.ReflectionTypeInitializer.Initialize();
            new GameObject("managers").AddComponent<CommandExecutor>();
            int port;
            var server = ServerLinkTests.launchServer(out port);
            try
            {
                var connect = new cardinal.src.login.commands.Connect(new solnerex.core.wargServer.connectors.ThrottledGatewayConnector("127.0.0.1", port, false, "test", new Dictionary<string, string>(), null, null, null));
                connect.Execute();
                Assert.True(ServerLinkTests.waitFor(() => connect.Completed));
                var login = new cardinal.narthex.commands.CreateAnonymousAccount(connect.Session, "device-zen-scores");
                login.Execute();
                Assert.True(ServerLinkTests.waitFor(() => login.Completed));
                new GameObject("session").AddComponent<SessionProvider>().Initialize(connect.Session);

                var all = new zen.src.leaderboards.FetchScoreboard(true, 0, 20, null, null);
                var others = new zen.src.leaderboards.FetchScoreboard(true, 0, 20, null, new[] { new AccountID(Guid.NewGuid()) });
                var both = new ExecuteParallel(all, others);
                both.Execute();
                Assert.True(ServerLinkTests.waitFor(() => both.Completed));

                Assert.Equal(connect.Session.Authentication.Success.Account.Username, all.Scoreboard.scores.Single().screenname);
                Assert.Empty(others.Scoreboard.scores);
            }
            finally
            {
                server.Kill(true);
                server.WaitForExit();
                server.Dispose();
            }
        }

        // Reading the rules: a rules set chosen from the rules menu opens on its first spread
        // with game time paused; Next turns a whole spread and stops at the last, and closing
        // the rules lets time run again.
        [Fact]
        public void TheRulesOpenOnTheirFirstSpreadWithTimePausedAndTurnASpreadAtATime()
        {
            PlayerLoop.Reset();
            new GameObject("managers").AddComponent<CommandExecutor>();
            new GameObject("events").AddComponent<UnityEngine.EventSystems.EventSystem>().gameObject.AddComponent<solnerex.core.input.context.InputContextManager>();
            var shield = new GameObject("shield").AddComponent<zen.src.menus.ClickShield>();
            set(shield, "shield", shield.gameObject.AddComponent<CanvasGroup>());
            var menu = dialog<zen.menus.RulesChoiceDialog>();
            var rules = dialog<zen.src.menus.RulesDialog>();
            var pages = new List<Renderer> { new GameObject("left").AddComponent<MeshRenderer>(), new GameObject("right").AddComponent<MeshRenderer>() };
            var back = new GameObject("back").AddComponent<UnityEngine.UI.Button>();
            var next = new GameObject("next").AddComponent<UnityEngine.UI.Button>();
            set(rules, "pages", pages);
            set(rules, "BackButton", back);
            set(rules, "NextButton", next);
            var textures = Enumerable.Range(0, 4).Select(i => new Texture2D()).ToArray();
            set(menu, "rulesCollections", new[] { new zen.menus.RulesChoiceDialog.RulesCollection { Pages = textures, Button = new GameObject("base").AddComponent<UnityEngine.UI.Button>() } });
            CommandUtil.Execute(menu.Show());
            Assert.True(PlayerLoop.RunUntil(() => zen.src.menus.DialogRenderer.Top == menu, 100));

            menu.SelectRules(0);
            Assert.True(PlayerLoop.RunUntil(() => zen.src.menus.DialogRenderer.Top == rules && Time.timeScale == 0f, 200));
            Assert.Equal(new Texture[] { textures[0], textures[1] }, pages.Select(p => p.material.mainTexture).ToArray());
            Assert.False(back.interactable);

            next.onClick.Invoke();
            Assert.Equal(new Texture[] { textures[2], textures[3] }, pages.Select(p => p.material.mainTexture).ToArray());
            Assert.False(next.interactable);
            Assert.True(back.interactable);

            rules.Hide();
            Assert.Equal(1f, Time.timeScale);
        }

        // Pausing from the match's Options button stops game time, hints and board selection;
        // Cancel brings all three back and closes the menu.
        [Fact]
        public void TheMatchOptionsPauseTheGameAndCancelResumesIt()
        {
            PlayerLoop.Reset();
            new GameObject("managers").AddComponent<CommandExecutor>();
            var board = new GameObject("board");
            var hinter = board.AddComponent<ZenHinter>();
            var clicks = board.AddComponent<ZenClickAndDrag>();
            // The board's own frames need a whole match scene; only their switches are read here.
            hinter.enabled = clicks.enabled = false;
            var options = dialog<zen.src.match.monobehaviours.renderers.dialogs.OptionsPlaymatRenderer>();

            new GameObject("button").AddComponent<zen.src.match.monobehaviours.OptionsMenuButton>().Open();
            Assert.True(PlayerLoop.RunUntil(() => options.Visible, 100));
            Assert.Equal(0f, Time.timeScale);
            Assert.True(hinter.disableHints);
            Assert.True(clicks.disableSelections);

            options.Cancel();
            Assert.Equal(1f, Time.timeScale);
            Assert.False(hinter.disableHints);
            Assert.False(clicks.disableSelections);
            Assert.False(options.Visible);
        }

        // Resigning from the playmat: in an offline match started from the start, the match's
        // options button pauses the match, its Resign goes to the resign dialog, and resigning
        // there resumes time and ends the match with the human resigned and the final standings
        // sent. The standings panel shows each player's name and score, in place order, and its
        // done button brings the player back to the Menus scene's game-select menu.
        [Fact]
        public void ResigningFromThePlaymatsOptionsEndsTheOfflineMatch()
        {
            bootFirstScene(() =>
            {
                zen.src.match.selection.messages.GameResults results = null;
                GameObject.Find("Main").GetComponent<SessionProvider>().AddListener<SequenceMessage>(m => results = results ?? m.Msg as zen.src.match.selection.messages.GameResults);
                ZenOfflineMatch match;
                var options = openPlaymatOptions(out match);
                var resign = UnityEngine.Object.FindObjectOfType<zen.src.match.monobehaviours.renderers.dialogs.ResignDialogRenderer>();
                Assert.Equal(0f, Time.timeScale);
                options.Resign();
                Assert.True(PlayerLoop.RunUntil(() => resign.Visible, 100));
                resign.Resign();

                Assert.True(PlayerLoop.RunUntil(() => results != null && !match.Busy, 500));
                Assert.Equal(1f, Time.timeScale);
                Assert.True(UnityEngine.Object.FindObjectOfType<MatchModel>().HasResigned);
                Assert.Equal(2, results.results.Length);

                // The panel's texts: the four rows' places, names, scores, Elo changes and Elos.
                var standings = UnityEngine.Object.FindObjectOfType<zen.src.match.monobehaviours.GameResultsRenderer>();
                var panel = standings.GetComponentInChildren<Animator>(true).gameObject;
                Assert.True(PlayerLoop.RunUntil(() => panel.activeSelf, 100));
                var texts = panel.GetComponentsInChildren<UnityEngine.UI.Text>().Select(text => text.text).ToArray();
                Assert.Equal(new[] { "1", "2", "", "" }, texts.Take(4));
                Assert.Equal(match.GetGameNameScoreList().Select(s => s.Name + " " + s.Score).OrderBy(r => r), new[] { 0, 1 }.Select(row => texts[4 + row] + " " + texts[8 + row]).OrderBy(r => r));
                Assert.Equal(results.results.Select(r => r.Score).OrderByDescending(v => v).Select(v => v.ToString()), texts.Skip(8).Take(2));

                panel.GetComponentInChildren<UnityEngine.UI.Button>().onClick.Invoke();
                Assert.False(panel.activeSelf);
                var main = GameObject.Find("Main");
                Assert.True(PlayerLoop.RunUntil(() => main.GetComponent<cardinal.SceneChangeModel>().CurrentScene == cardinal.SceneName.Menus
                    && zen.src.menus.DialogRenderer.Top.GetType().Name == "GameSelectMenu" && zen.src.menus.DialogRenderer.Top.Visible, 600));
                Assert.True(standings == null);
                Assert.Equal(1f, Time.timeScale);
            });
        }

        // The challenges from the start: the nav bar's challenges open the Menus scene's dialog
        // with the player's level and the active challenge with its progress; during an offline
        // match the playmat options' challenges open the match scene's own dialog, and closing it
        // lets the paused match's time run again.
        [Fact]
        public void TheChallengesOpenFromTheNavBarAndFromThePlaymatsOptions()
        {
            bootFirstScene(() =>
            {
                var active = GameObject.Find("Main").GetComponent<zen.src.challenges.ZenChallenges>().ActiveChallenges.Single();
                zen.src.match.monobehaviours.GameChallengeDialogRenderer shown = null;
                // Open with its row rendered: the one row shows the one active challenge.
                Func<bool> open = () => (shown = UnityEngine.Object.FindObjectOfType<zen.src.match.monobehaviours.GameChallengeDialogRenderer>()) != null && shown.Visible
                    && shown.GetComponentsInChildren<zen.src.match.monobehaviours.ChallengeRenderer>().Single().GetComponentInChildren<UnityEngine.UI.Text>().text == active.Name;

                solnerex.core.Finder.FindOrThrow<zen.src.menus.GlobalNav>().OpenChallenges();
                Assert.True(PlayerLoop.RunUntil(open, 200));
                Assert.Equal("Level 1: Novice", shown.GetComponentInChildren<zen.src.match.monobehaviours.LevelUpBarRenderer>().GetComponentInChildren<UnityEngine.UI.Text>().text);
                var row = shown.GetComponentsInChildren<zen.src.match.monobehaviours.ChallengeRenderer>().Single();
                Assert.Equal(new[] { active.Name, "0/1" }, row.GetComponentsInChildren<UnityEngine.UI.Text>().Select(text => text.text).ToArray());
                shown.GoBack();
                Assert.True(PlayerLoop.RunUntil(() => !shown.Visible, 200));

                ZenOfflineMatch match;
                var options = openPlaymatOptions(out match);
                options.ShowChallenges();
                Assert.True(PlayerLoop.RunUntil(open, 200));
                Assert.Same(options.transform.parent, shown.transform.parent);
                Assert.Equal(active.Name, shown.GetComponentsInChildren<zen.src.match.monobehaviours.ChallengeRenderer>().Single().GetComponentInChildren<UnityEngine.UI.Text>().text);
                Assert.Equal(0f, Time.timeScale);
                shown.Close();
                Assert.True(PlayerLoop.RunUntil(() => !shown.Visible, 200));
                Assert.Equal(1f, Time.timeScale);
            });
        }

        /// <summary>
        /// The start's boot on a fresh preferences file with no challenge progress, then the
        /// steps; the time scale, the preferences and the loop are restored after (the other test
        /// classes use it too).
        /// </summary>
        internal static void bootFirstScene(Action steps)
        {
            string previous = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE");
            var localizer = L.Localizer;
            Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json"));
            try
            {
                PlayerLoop.Reset();
                solnerex.core.Finder.ClearCache();
                PlayerPrefs.DeleteKey(".ChallengeProgressV2");
                Program.CreateFirstScene();
                Assert.True(PlayerLoop.RunUntil(() => Program.BootSteps.All(step => step.Item2()), 600));
                steps();
            }
            finally
            {
                Time.timeScale = 1f;
                PlayerPrefs.DeleteKey(".ChallengeProgressV2");
                Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", previous);
                PlayerLoop.Reset();
                L.Localizer = localizer;
            }
        }

        /// <summary>A solo offline match started against one AI, and its options opened from the playmat's button.</summary>
        private static zen.src.match.monobehaviours.renderers.dialogs.OptionsPlaymatRenderer openPlaymatOptions(out ZenOfflineMatch match)
        {
            CommandUtil.Execute(new StartOfflineMatch(2, new[] { "You" }, false, 5, false));
            ZenOfflineMatch started = null;
            Assert.True(PlayerLoop.RunUntil(() => (started = started ?? UnityEngine.Object.FindObjectOfType<ZenOfflineMatch>()) != null && started.Busy, 500));
            match = started;
            var options = UnityEngine.Object.FindObjectOfType<zen.src.match.monobehaviours.renderers.dialogs.OptionsPlaymatRenderer>();
            UnityEngine.Object.FindObjectOfType<zen.src.match.monobehaviours.OptionsMenuButton>().Open();
            Assert.True(PlayerLoop.RunUntil(() => options.Visible, 100));
            return options;
        }

        // The cheat console's showopponenthand: the opponent's hand, face down until then, is
        // laid out face up from the next pass on, and its hidden-card tooltip goes away.
        [Fact]
        public void TheShowOpponentHandCheatTurnsTheOpponentsHandFaceUp()
        {
            PlayerLoop.Reset();
            var host = new GameObject("console");
            host.AddComponent<CommandExecutor>();
            var cheats = host.AddComponent<solnerex.core.cheats.Cheats>();
            var hand = new GameObject("opponentHand");
            var tooltip = hand.AddComponent<BoxCollider>();
            var area = hand.AddComponent<cardinal.src.match.cardAreas.CardAreaWithManualCheatReveal>();
            // The area's own frames need a match's renderers; only its layout is read here.
            area.enabled = false;
            var layout = typeof(cardinal.src.match.cardAreas.CardAreaWithManualCheatReveal).GetMethod("mutateTransform", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            Func<Quaternion> laidOut = () => ((LocalTransform)layout.Invoke(area, new object[] { new solnerex.core.data.composition.DataComposition(), LocalTransform.IdentityTransform })).rotation;
            Assert.NotEqual(Quaternion.identity, laidOut());

            cheats.RunCheat("ShowOpponentHand");
            PlayerLoop.Frame();

            Assert.Equal(Quaternion.identity, laidOut());
            Assert.True(tooltip == null);
        }

        /// <summary>A dialog of the menus with the animator on its body, as the menu prefabs hold it.</summary>
        private static T dialog<T>() where T : zen.src.menus.DialogRenderer
        {
            var host = new GameObject(typeof(T).Name);
            var body = new GameObject("body");
            body.transform.SetParent(host.transform);
            var animator = body.AddComponent<Animator>();
            body.SetActive(false);
            var dialog = host.AddComponent<T>();
            set(dialog, "animator", animator);
            return dialog;
        }

        private static void set(object target, string field, object value)
        {
            for (var type = target.GetType(); type != null; type = type.BaseType)
            {
                var info = type.GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.DeclaredOnly);
                if (info != null) { info.SetValue(target, value); return; }
            }
            throw new MissingFieldException(target.GetType().Name, field);
        }
}
}
