using hydra.tutorials.commands;
using solnerex.core.commands;
using solnerex.core.eventTriggers.clientActions;
using solnerex.core.match.delorean;
using solnerex.core.match.sequence;
using solnerex.core.match.sequence.messages;
using System;
using System.Collections.Generic;
using System.Linq;
using solnerex.core.match;
using solnerex.core.match.messages;
using solnerex.core.match.selection;
using solnerex.core.session;
using UnityEngine;
using Xunit;
using zen;

namespace Game.Tests
{
    [Collection("Engine")]
    public class SelectionTests
    {
        private class UnknownAction : ClientAction { }

        [Fact]
        public void TutorialClientActionsBecomeTheirCommandsAndUnknownOnesAreDropped()
        {
            var factory = new ClientActionFactory();
            Assert.IsType<ShowHighlightMessageCommand>(factory.Create(null, new ShowHighlightMessage { key = "hand" }));
            Assert.IsType<Noop>(factory.Create(null, new UnknownAction()));
        }

        [Fact]
        public void ASelectionInsideASequenceReachesTheMatchsFactoryWhichRefusesKindsItHasNoCommandFor()
        {
            PlayerLoop.Reset();
            solnerex.core.Finder.ClearCache();
            var executor = new GameObject("managers").AddComponent<CommandExecutor>();
            var queue = new SelectionQueue(null, executor, hydra.match.delorean.SelectionFactory.Instance);

            queue.Enqueue(new SequenceMessage(default(SequenceID), new SelectionFinished()));
            Assert.True(PlayerLoop.RunUntil(() => !queue.Blocking, 10));
            Assert.Throws<System.ArgumentException>(() => queue.Enqueue(new SequenceMessage(default(SequenceID), new CustomChoiceRequired())));
        }
    

        /// <summary>Stands where the session is: keeps what the selection sends.</summary>
        private sealed class SentAnswers : MonoBehaviour, ISessionWriter
        {
            public readonly List<object> Written = new List<object>();
            public void Write(object message) { Written.Add(message); }
            public void WriteSimpleMessage(string name) { Written.Add(name); }
        }

        // The match scene's selection with the zen factory that ZenSelectionRegistrar gives it:
        // a tile is placed by its tile, spot and orientation; a lantern exchange takes the bank
        // lantern first and the hand's last; a dedication sends its type with the colours picked.
        [Fact]
        public void TheMatchsSelectionPlacesATileExchangesALanternAndMakesADedication()
        {
            PlayerLoop.Reset();
            solnerex.core.Finder.ClearCache();
            var scene = new GameObject("Playmat");
            var sent = scene.AddComponent<SentAnswers>();
            var selection = scene.AddComponent<solnerex.core.match.selection.Selection>();
            scene.AddComponent<ZenSelectionRegistrar>();
            PlayerLoop.Frame();
            var game = new GameID(Guid.NewGuid());
            Func<EntityID> id = () => new EntityID(Guid.NewGuid());

            var tile = id();
            selection.BeginOffer(new TilePlacementRequired { GameID = game, Counter = 1, Tiles = new List<EntityID> { tile, id() }, ValidCoordinates = new List<Tuple<int, int>> { Tuple.Create(0, 1), Tuple.Create(1, 0) } });
            var placing = Assert.IsType<TilePlacementNode>(selection.CurrentOffer);
            placing.Select(tile);
            placing.Advance();
            var spot = Assert.IsType<CoordinateNode>(selection.CurrentChoice);
            spot.Select(5, 5);
            Assert.False(spot.MayAdvance);
            spot.Select(1, 0);
            placing.Advance();
            Assert.IsAssignableFrom<ICustomChoice>(selection.CurrentChoice).Select(3);
            placing.Advance();
            var placed = Assert.IsType<TilePlacement>(Assert.Single(sent.Written));
            Assert.Equal(new object[] { tile, 1, 0, 3, 1 }, new object[] { placed.tile, placed.locationX, placed.locationY, placed.orientation, placed.counter });
            Assert.Null(selection.CurrentOffer);

            EntityID red = id(), blue = id(), mine = id();
            selection.BeginOffer(new TradeTargetsRequired { GameID = game, Counter = 2, ValidInBank = new List<EntityID> { red, blue }, ValidInHand = new List<EntityID> { mine } });
            var trade = Assert.IsType<TradeTargetsNode>(selection.CurrentOffer);
            trade.Select(mine);
            trade.Select(blue);
            trade.IsBankSelected = true;
            Assert.False(trade.MayAdvance);
            trade.Select(mine);
            trade.Advance();
            Assert.Equal(new[] { blue, mine }, Assert.IsType<TradeTargets>(sent.Written.Last()).trade);

            EntityID pairs = id(), green = id(), white = id(), black = id();
            selection.BeginOffer(new DedicationTargetsRequired { GameID = game, Counter = 3, Requirements = new List<DedicationRequirements>
            {
                new DedicationRequirements { Dedication = pairs, ValidColors = new List<EntityID> { green, white, black }, NumColorsToPick = 2 },
            } });
            var dedicating = Assert.IsType<DedicationTargetsNode>(selection.CurrentOffer);
            dedicating.Select(pairs);
            dedicating.Advance();
            var colours = Assert.IsAssignableFrom<IEntityListSelection>(selection.CurrentChoice);
            colours.Select(black);
            colours.Select(green);
            dedicating.Advance();
            var dedication = Assert.IsType<DedicationTargets>(sent.Written.Last());
            Assert.Equal(pairs, dedication.dedication[0]);
            Assert.Equal(new[] { black, green }, ((IEnumerable<EntityID>)dedication.dedication[1]).ToArray());
            Assert.Equal(3, dedication.counter);
        }
    

        // The match's message consumer plays what the match sends in arrival order: a named
        // sequence's messages once its stop has come, and the selection that follows is offered
        // to the scene's selection, through the zen factory, only after they have played.
        [Fact]
        public void TheMatchsMessageConsumerPlaysTheSequenceThenOffersTheSelection()
        {
            PlayerLoop.Reset();
            solnerex.core.Finder.ClearCache();
            var said = new List<string>();
            Action<string, LogType> heard = (text, type) => { if (text.StartsWith("I'm sorry, Dave. ")) said.Add(text.Substring(17)); };
            Debug.Logged += heard;
            try
            {
                var managers = new GameObject("Managers");
                managers.AddComponent<CommandExecutor>();
                managers.AddComponent<SessionProvider>();
                var accounts = managers.AddComponent<solnerex.core.account.AccountProvider>();
                accounts.SetFactory(new hydra.data.account.HydraAccountProvider());
                accounts.Initialize(new solnerex.core.account.SerializableAccount { AccountID = new solnerex.core.account.AccountID(Guid.NewGuid()), Attributes = new solnerex.core.attributes.MutableAttributes() });
                var queue = managers.AddComponent<zen.match.SimpleGameMessageQueue>();
                var playmat = new GameObject("Playmat");
                var selection = playmat.AddComponent<solnerex.core.match.selection.Selection>();
                playmat.AddComponent<ZenSelectionRegistrar>();
                playmat.AddComponent<zen.match.MatchCommandQueue>();
                var consumer = playmat.AddComponent<ZenMatchMessageConsumer>();
                Assert.True(PlayerLoop.RunUntil(() => consumer.Initialized, 10));

                var game = new GameID(Guid.NewGuid());
                var turn = new SequenceID(Guid.NewGuid());
                queue.Enqueue(new SequenceMessage(turn, new StartSequence { GameID = game, SequenceID = turn, Name = "Turn" }));
                queue.Enqueue(new SequenceMessage(turn, new solnerex.core.logging.messages.AIInfoMessage { GameID = game, Message = "one" }));
                queue.Enqueue(new SequenceMessage(turn, new solnerex.core.logging.messages.AIInfoMessage { GameID = game, Message = "two" }));
                queue.Enqueue(new SequenceMessage(turn, new StopSequence { GameID = game, SequenceID = turn, Name = "Turn" }));
                queue.Enqueue(new SequenceMessage(null, new TileRotationRequired { GameID = game, Counter = 4, Tiles = new List<EntityID> { new EntityID(Guid.NewGuid()) } }));

                Assert.True(PlayerLoop.RunUntil(() => selection.CurrentOffer != null, 50));
                Assert.Equal(new[] { "one", "two" }, said);
                Assert.IsType<TileRotationNode>(selection.CurrentOffer);
                Assert.Equal(0, queue.Count);
            }
            finally
            {
                Debug.Logged -= heard;
            }
        }

        // An offline match, with no one logged in, goes to the match scene as a found match does,
        // and its tile placement for the human reaches that scene's selection as a found match's
        // messages do (the session, the game queue of its game and the message consumer), with
        // the spots the match offers. The board takes it from there: the hand's tile is dragged
        // (the hinter marks each offered spot on the pond) and dropped over a spot (the first
        // drop over (40, 40), not offered, sends the tile back to the hand), the prompt's
        // skip declines each exchange and dedication (asked before the tile, and in a last
        // round once the tiles are out), the AI takes its turns, every sequence plays without
        // throwing, and the match ends with its final standings.
        [Fact]
        public void AnOfflineMatchIsPlayedOnTheMatchScenesBoardToItsFinalStandings()
        {
            string previous = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE");
            var localizer = L.Localizer;
            Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid() + ".json"));
            var thrown = new List<string>();
            Action<string, LogType> heard = (text, type) => { if (type == LogType.Exception) thrown.Add(text); };
            try
            {
                PlayerLoop.Reset();
                solnerex.core.Finder.ClearCache();
                // Unsaved preferences outlive a test: drop another test's challenge progress.
                PlayerPrefs.DeleteKey(".ChallengeProgressV2");
                Program.CreateFirstScene();
                Assert.True(PlayerLoop.RunUntil(() => Program.BootSteps.All(step => step.Item2()), 600));
                var main = GameObject.Find("Main");
                var menus = GameObject.Find("Menus");
                solnerex.core.match.selection.Selection selection = null;
                zen.src.match.selection.messages.GameResults results = null;
                var sent = new List<IGameMessage>();
                main.GetComponent<SessionProvider>().AddListener<SequenceMessage>(m => { sent.Add(m.Msg); results = results ?? m.Msg as zen.src.match.selection.messages.GameResults; });
                Debug.Logged += heard;

                CommandUtil.Execute(new zen.src.match.offlinePlay.StartOfflineMatch(2, new[] { "You" }, false, 5, false));
                Assert.True(PlayerLoop.RunUntil(() => (selection = selection ?? UnityEngine.Object.FindObjectOfType<solnerex.core.match.selection.Selection>()) != null && selection.CurrentOffer is TilePlacementNode, 500));
                Assert.True(menus == null);
                Assert.Equal(cardinal.SceneName.Match, main.GetComponent<cardinal.SceneChangeModel>().CurrentScene);
                var match = UnityEngine.Object.FindObjectOfType<zen.src.match.offlinePlay.ZenOfflineMatch>();
                // The match sent its state first: the playmat's match data holds its players.
                var data = UnityEngine.Object.FindObjectOfType<zen.match.ZenMatchData>();
                Assert.Equal(match.Players.Select(p => p.AccountID).OrderBy(a => a.ToString()), data.Entities.Players.Select(p => p.Player.OwningPlayerID).OrderBy(a => a.ToString()));
                var prompt = UnityEngine.Object.FindObjectOfType<zen.src.match.monobehaviours.PromptRenderer>();
                var shown = prompt.GetComponentInChildren<Animator>(true);
                int skipped = 0, lastRound = 0;
                var asked = new List<string>();
                // The first tile is let go over (40, 40), not offered, and goes back to the hand.
                var hand = new BoardHand(selection);
                hand.Spot = spots => hand.Drops == 0 ? Tuple.Create(40, 40) : spots.Last();
                Assert.True(PlayerLoop.RunUntil(() =>
                {
                    if (!hand.Step() && (selection.CurrentOffer is TradeTargetsNode || selection.CurrentOffer is DedicationTargetsNode) && shown.gameObject.activeSelf && !BoardHand.InputBlocked())
                    {
                        // The exchange or dedication is declined from its prompt.
                        asked.Add(string.Join(" ", prompt.GetComponentsInChildren<UnityEngine.UI.Text>(true).Select(text => text.text)));
                        lastRound += match.Players.All(p => !((zen.src.match.offlinePlay.ZenOfflinePlayer)p).Hand.Children.Any()) ? 1 : 0;
                        prompt.SkipClicked();
                        skipped++;
                    }
                    return results != null && !match.Busy;
                }, 20000));

                Assert.Empty(thrown);
                Assert.Equal(11, hand.Drops - 1);
                Assert.Equal(22 + 1, match.Pond.Children.Count());
                Assert.True(skipped > 0);
                // The dedications are asked before the tile, none at the end of the turn, and
                // once more in the last round, when no one has a tile left.
                Assert.Contains(asked, text => text.StartsWith("Make a Dedication?"));
                Assert.DoesNotContain(asked, text => text.Contains("End-of-Turn"));
                Assert.True(lastRound > 0);
                // A match without the expansion offers none of its rules, pavilions or gift tokens.
                Assert.DoesNotContain(sent, m => m is TileRotationRequired || m is CustomChoiceRequired || m is ExpansionDedicationTargetsRequired || (m is TradeTargetsRequired && ((TradeTargetsRequired)m).CanMakeEmperorExchanges));
                Assert.All(match.Players, p => Assert.Equal(0, p.GetAttributeValue(zen.attributes.ZenAttributes.GiftTokens, 0)));
                var standings = match.GetGameNameScoreList();
                Assert.Contains(standings, s => s.Name == "You");
                Assert.Equal(match.Players.Select(p => p.GetAttributeValue(zen.attributes.ZenAttributes.Points, 0).Value).OrderBy(v => v), results.results.Select(r => r.Score).OrderBy(v => v));
            }
            finally
            {
                Debug.Logged -= heard;
                Input.SetMouseButton(0, false);
                PlayerPrefs.DeleteKey(".ChallengeProgressV2");
                Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", previous);
                PlayerLoop.Reset();
                L.Localizer = localizer;
            }
        }
        /// <summary>
        /// The player's hand over the board as they place a tile: each frame's Step picks the
        /// offered tile up from the hand, and once the pond shows a hint at each offered spot holds
        /// it over the spot and lets it go there, and clicks a discard's lanterns; it says whether it
        /// was placing a tile or discarding.
        /// </summary>
        internal sealed class BoardHand
        {
            private readonly Selection selection;
            private readonly ZenClickAndDrag drag = UnityEngine.Object.FindObjectOfType<ZenClickAndDrag>();
            private readonly zen.match.ZenMatchData data = UnityEngine.Object.FindObjectOfType<zen.match.ZenMatchData>();
            private readonly Transform pond = UnityEngine.Object.FindObjectOfType<zen.src.zen.match.pile.PondArea>().transform;
            private CoordinateHintRenderer[] hints = new CoordinateHintRenderer[0];
            public Func<IList<EntityID>, EntityID> Tile = tiles => tiles.First();
            public Func<IList<Tuple<int, int>>, Tuple<int, int>> Spot = spots => spots.Last();
            public Func<IList<EntityID>, EntityID> Lantern = lanterns => lanterns.First();
            public int Drops;

            public BoardHand(Selection selection)
            {
                this.selection = selection;
            }

            /// <summary>
            /// Whether input is blocked, as it is after a skip while the prompt still shows the
            /// skipped offer's text; a player clicks the prompt only once it is not.
            /// </summary>
            public static bool InputBlocked()
            {
                var context = UnityEngine.EventSystems.EventSystem.current.GetComponent<solnerex.core.input.context.InputContextManager>().ActiveContext;
                return context != null && context.SuppressGlobalInput;
            }

            public bool Step()
            {
                var choice = selection.CurrentChoice;
                var discard = choice as DiscardTargetsNode;
                if (discard != null)
                {
                    // The lanterns above 12 are clicked, the hand's first first unless told otherwise.
                    var lantern = Lantern(discard.AvailableSelections);
                    if (drag.lastClicked == null && drag.ClickableContains(lantern))
                        drag.lastClicked = data.Entities[lantern];
                    return true;
                }
                if (choice is TilePlacementNode && drag.dragging == null && drag.dropped == null)
                {
                    // A tile is picked up from the hand and held.
                    Input.SetMouseButton(0, true);
                    drag.dragging = data.Entities[Tile(((TilePlacementNode)choice).AvailableSelections)];
                    hints = UnityEngine.Object.FindObjectsOfType<CoordinateHintRenderer>();
                    return true;
                }
                var spots = choice is CoordinateNode ? ((CoordinateNode)choice).validSelections.ToList() : null;
                if (spots == null || drag.dragging == null || UnityEngine.Object.FindObjectsOfType<CoordinateHintRenderer>().Except(hints).Count(h => h.transform.parent == pond) != spots.Count)
                {
                    return false;
                }
                var at = Spot(spots);
                var spot = pond.TransformPoint(new Vector3(at.Item1, 0, at.Item2));
                if (Input.GetMouseButton(0) && Vector3.Distance(drag.droppedAt, spot) < 0.25f)
                {
                    Input.SetMouseButton(0, false);
                    Drops++;
                }
                else
                {
                    Input.mousePosition = Camera.main.WorldToScreenPoint(spot);
                }
                return true;
            }
        }
    }
}
