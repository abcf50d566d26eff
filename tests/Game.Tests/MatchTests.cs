/*
 * Drives match code one player-loop step at a time, with no scene. Each test feeds server messages
 * through a Delorean queue, through message commands, through session dispatch or through direct
 * Configure calls. It then steps PlayerLoop until a command or condition completes, with a step
 * limit, and checks the match models. The constructor resets the loop, builds a Match object with
 * a CommandExecutor and a CommandQueue, and wires one Delorean to a SequenceQueue whose blockage
 * rule blocks every sequence. Log lines that start with a fixed prefix are collected in said,
 * which is how the sequence tests see that an info message ran.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using solnerex.core;
using solnerex.core.attributes;
using solnerex.core.commands;
using solnerex.core.logging.messages;
using solnerex.core.match;
using solnerex.core.match.commands;
using solnerex.core.match.delorean;
using solnerex.core.match.sequence;
using solnerex.core.match.sequence.commands;
using solnerex.core.match.sequence.messages;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// xUnit does not run tests in the same collection in parallel, so tests marked Engine run one
    /// at a time against the shared loop and static state.
    /// </summary>
    [Collection("Engine")]
    public class MatchTests : IDisposable
    {
        /// <summary>
        /// Logged texts that started with the prefix, with the prefix cut off, kept in the order
        /// heard received them.
        /// </summary>
        private readonly List<string> said = new List<string>();
        /// <summary>
        /// Sequence-aware queue built in the constructor on top of the Match object's CommandQueue.
        /// </summary>
        private readonly Delorean delorean;
        /// <summary>
        /// One game ID shared by every message a test builds, so they all belong to the same game.
        /// </summary>
        private readonly GameID game = new GameID(Guid.NewGuid());

        /// <summary>
        /// Sequence factory for the default Delorean. A name that GetCommand knows gets its own
        /// command; any other name falls back to a SerialSequence over the gathered commands.
        /// isRoot is ignored.
        /// </summary>
        private class Sequences : SequenceCommands
        {
            protected override SequenceCommand Create(SequenceID id, string name, IHasAttributes attributes, IList<Command> sequence, bool isRoot)
            {
                return GetCommand(id, name, attributes, sequence) ?? Generic(id, name, attributes, sequence);
            }

            protected override SequenceCommand Generic(SequenceID id, string name, IHasAttributes attributes, IList<Command> sequence)
            {
                return new SerialSequence(id, name, sequence);
            }
        }

        /// <summary>
        /// Blockage rule that treats every sequence as a blocker.
        /// </summary>
        private class Blocks : ISequenceBlockage
        {
            public bool IsBlocker(SequenceElement sequence) { return true; }
        }

        /// <summary>
        /// PlayerLoop.Reset runs before anything is built, and one Frame runs afterwards, so the
        /// new components have taken a loop step before any test enqueues.
        /// </summary>
        public MatchTests()
        {
            PlayerLoop.Reset();
            var match = new GameObject("Match");
            match.AddComponent<CommandExecutor>();
            var commands = match.AddComponent<CommandQueue>();
            // Debug.Logged is reached through the type, so it is a static event; Dispose removes
            // the handler so a finished test's handler stops collecting.
            Debug.Logged += heard;
            var factory = new SequenceCommandFactory(new Sequences(), new MessageCommands(m => false));
            delorean = new Delorean(new IDeloreanExecutionQueue[] { new SequenceQueue(factory, commands, new Blocks(), new Type[0]) });
            PlayerLoop.Frame();
        }

        private void heard(string text, LogType type)
        {
            // The prefix is 17 characters long, so 'I'm sorry, Dave. one' becomes 'one'. Every
            // other log line is ignored.
            if (text.StartsWith("I'm sorry, Dave. "))
                said.Add(text.Substring(17));
        }

        public void Dispose()
        {
            Debug.Logged -= heard;
        }

        /// <summary>
        /// Wraps text in an AIInfoMessage for this test's game; the tests expect the text to reach
        /// said once its command runs.
        /// </summary>
        private IGameMessage info(string text)
        {
            return new AIInfoMessage { GameID = game, Message = text };
        }

        /// <summary>
        /// Enqueues one message, then steps the loop until the wait enumerator returned by Enqueue
        /// stops moving, and fails if that does not happen within the limit of 20.
        /// </summary>
        private void play(IGameMessage message)
        {
            IEnumerator wait;
            delorean.Enqueue(message, out wait);
            Assert.True(PlayerLoop.RunUntil(() => !wait.MoveNext(), 20));
        }

        [Fact]
        public void ServerMessagesBecomeSequenceCommandsRunInOrder()
        {
            var id = new SequenceID(Guid.NewGuid());
            // While the Turn sequence is open, its info messages are only gathered, so said stays
            // empty until the stop closes the sequence.
            play(new SequenceMessage(id, new StartSequence { GameID = game, SequenceID = id, Name = "Turn" }));
            play(new SequenceMessage(id, info("one")));
            play(new SequenceMessage(id, info("two")));
            Assert.Empty(said);

            play(new SequenceMessage(id, new StopSequence { GameID = game, SequenceID = id, Name = "Turn" }));
            // A message outside any sequence, sent after the stop, runs after the sequence's two
            // messages, which gives one, two, three.
            play(info("three"));

            Assert.Equal(new[] { "one", "two", "three" }, said);
        }

        // The server's game state, queued for the found match, is played out by the match's
        // consumer to the match's data, from the local player's side.
        [Fact]
        public void TheGameStateQueuedForTheFoundMatchConfiguresTheMatchFromTheLocalPlayersSide()
        {
            // The Finder cache is cleared so lookups find the providers this test creates, not
            // objects found by an earlier test.
            Finder.ClearCache();
            var managers = new GameObject("Managers");
            managers.AddComponent<solnerex.core.session.SessionProvider>();
            var accounts = managers.AddComponent<solnerex.core.account.AccountProvider>();
            accounts.SetFactory(new hydra.data.account.HydraAccountProvider());
            // The local account is 'me'.
            accounts.Initialize(new solnerex.core.account.SerializableAccount { AccountID = account("me"), Attributes = new MutableAttributes() });
            var queue = managers.AddComponent<cardinal.match.SimpleGameMessageQueue>();
            var playmat = new GameObject("Playmat");
            var match = playmat.AddComponent<HydraMatchData>();
            playmat.AddComponent<zen.match.MatchCommandQueue>();
            playmat.AddComponent<HydraMatchMessageConsumer>();
            PlayerLoop.Frame();

            // 'them' is listed first in the found match, yet the consumer must still put 'me' in
            // Player1.
            queue.MatchFound(new solnerex.core.matchmaking.messages.incoming.MatchFound { GameID = game, Players = new[] { account("them"), account("me") } });
            queue.Enqueue(new solnerex.core.match.messages.SerializedGameState
            {
                GameID = game,
                PlayerAccounts = new[] { account("them"), account("me") },
                Entities = entity("HydraPlayMat", null,
                    entity("HydraPlayerEntity", account("them"), entity("HydraPlayArea", account("them"))),
                    entity("HydraPlayerEntity", account("me"), entity("HydraPlayArea", account("me"))))
            });

            // Allows up to 20 loop steps for the queued state to reach the consumer and configure
            // the match.
            Assert.True(PlayerLoop.RunUntil(() => match.Initialized, 20));
            Assert.Equal(game, match.GameID);
            Assert.Equal(account("me"), match.Entities.Player1.Player.OwningPlayerID);
            Assert.Equal(account("them"), match.Player2AccountID);
            Assert.False(match.ObserverModel.IsObserving);
        }

        [Fact]
        public void AStopWithNoOpenSequenceIsRefused()
        {
            IEnumerator wait;
            var stop = new StopSequence { GameID = game, SequenceID = new SequenceID(Guid.NewGuid()) };
            // The refusal happens inside Enqueue itself, before any loop step runs.
            Assert.Throws<InvalidOperationException>(() => delorean.Enqueue(new SequenceMessage(stop.SequenceID, stop), out wait));
        }
        [Fact]
        public void CardGameSequencesTagTheirContextAndRunTheirChildrenInOrder()
        {
            // Same wiring as the constructor, but with the card game's sequence commands, on the
            // CommandQueue of the Match object the constructor built.
            var factory = new SequenceCommandFactory(new hydra.match.delorean.HydraSequenceCommands(), new MessageCommands(m => false));
            var cardGame = new Delorean(new IDeloreanExecutionQueue[] { new SequenceQueue(factory, GameObject.Find("Match").GetComponent<CommandQueue>(), new Blocks(), new Type[0]) });
            var root = new SequenceID(Guid.NewGuid());
            var present = new SequenceID(Guid.NewGuid());
            IEnumerator wait;
            // A Present sequence opens and closes inside the root sequence, and the info messages
            // from both must still come out in the order they were sent.
            foreach (var message in new IGameMessage[] {
                new SequenceMessage(root, new StartSequence { GameID = game, SequenceID = root, Name = "SerializedGameStateSequence" }),
                new SequenceMessage(root, info("one")),
                new SequenceMessage(present, new StartSequence { GameID = game, SequenceID = present, Name = "Present" }),
                new SequenceMessage(present, info("two")),
                new SequenceMessage(present, new StopSequence { GameID = game, SequenceID = present, Name = "Present" }),
                new SequenceMessage(root, new StopSequence { GameID = game, SequenceID = root, Name = "SerializedGameStateSequence" }) })
            {
                cardGame.Enqueue(message, out wait);
                Assert.True(PlayerLoop.RunUntil(() => !wait.MoveNext(), 20));
            }
            Assert.Equal(new[] { "one", "two" }, said);
        }
            /// <summary>
            /// Groups entities by the kind a test records for each one in Kind; an entity with no
            /// recorded kind makes the dictionary lookup throw.
            /// </summary>
            private class ByKind : cardinal.match.data.entityStacking.IEntityGrouper
        {
            public readonly Dictionary<EntityComponent, string> Kind = new Dictionary<EntityComponent, string>();
            public IEnumerable<IEnumerable<EntityComponent>> Group(IEnumerable<EntityComponent> entities)
            {
                return System.Linq.Enumerable.GroupBy(entities, e => Kind[e]);
            }
        }

        [Fact]
        public void AttachmentStacksKeepTheirObjectWhenAChildJoinsThem()
        {
            var owner = new solnerex.core.account.AccountID(Guid.NewGuid());
            // Every entity gets a fresh ID and the same owner; the string argument is not used.
            Func<string, EntityComponent> entity = n => new EntityComponent(new EntityID(Guid.NewGuid()), owner, new MutableAttributes());
            var parent = entity("parent");
            var grouper = new ByKind();
            // The stacks are built over the parent's children, so each AddChild below has to
            // update them.
            var stacks = new cardinal.match.data.entityStacking.EntityStacks(parent, grouper);
            var a = entity("a");
            grouper.Kind[a] = "shield";
            parent.AddChild(a);
            var stack = stacks.Stacks[0];
            Assert.Equal(1, stack.Count);

            var b = entity("b");
            grouper.Kind[b] = "shield";
            // A second child of the same kind has to join the stack object that already exists,
            // not replace it with a new one.
            parent.AddChild(b);

            Assert.Single(stacks.Stacks);
            Assert.Same(stack, stacks.Stacks[0]);
            Assert.Equal(2, stack.Count);
        }

        [Fact]
        public void ASelectionWithTargetsGoesOutWithEachTargetInOrder()
        {
            var card = new EntityID(Guid.NewGuid());
            var target = new EntityID(Guid.NewGuid());
            // Two target responses of different kinds, sent with counter 7.
            var json = JSON.ToJSON(cardinal.match.messages.Outgoing.SelectionWithTargets(game, card,
                new TargetResponse[] { new EntityListTargetResponse(new[] { target }), new IntTargetResponse(3) }, 7), false);
            var sent = Newtonsoft.Json.Linq.JObject.Parse(json);

            Assert.Equal("SelectionWithTargets", (string)sent["name"]);
            Assert.Equal(7, (int)sent["value"]["counter"]);
            // Each response carries its name beside its own fields, as reading amount straight
            // from the second response shows.
            var responses = sent["value"]["selection"]["targetResponses"];
            Assert.Equal("EntityListTargetResponse", (string)responses[0]["name"]);
            Assert.Equal(3, (int)responses[1]["amount"]);
        }

        /// <summary>
        /// Builds a fixed AccountID from a short name: the name's ASCII bytes fill the start of a
        /// 16-byte array and the rest stay zero, so the same name always gives the same ID. A name
        /// longer than 16 bytes makes CopyTo throw.
        /// </summary>
        static solnerex.core.account.AccountID account(string name)
        {
            var bytes = new byte[16];
            System.Text.Encoding.ASCII.GetBytes(name).CopyTo(bytes, 0);
            return new solnerex.core.account.AccountID(new Guid(bytes));
        }

        /// <summary>
        /// Builds a serialized entity with a fresh ID, the given owner and the given children, and
        /// puts the rules namespace in front of className. Only play areas get a Name attribute,
        /// set to the localizable text 'hand'.
        /// </summary>
        static solnerex.core.match.messages.SerializedEntity entity(string className, solnerex.core.account.AccountID owner, params solnerex.core.match.messages.SerializedEntity[] children)
        {
            var attributes = new MutableAttributes(hydra.attributes.HydraAttributes.Definitions);
            if (className.EndsWith("PlayArea"))
                attributes.SetAttribute(hydra.attributes.HydraAttributes.Name.Factory(new solnerex.core.localization.LocalizableText("hand")));
            return new solnerex.core.match.messages.SerializedEntity { EntityID = new EntityID(Guid.NewGuid()), OwningPlayerID = owner, EntityName = "com.sylevia.hydra.rules.entities." + className, Attributes = attributes, Children = children };
        }

        /// <summary>
        /// Configures a new match straight from a game state, as seen by 'me', without the queue or
        /// the consumer. 'me' is second in PlayerAccounts but first in the entity tree.
        /// </summary>
        private HydraMatchData startMatch(Dictionary<string, string> options)
        {
            Finder.ClearCache();
            var match = new GameObject("Hydra match").AddComponent<HydraMatchData>();
            match.Configure(new solnerex.core.match.messages.SerializedGameState
            {
                GameID = game,
                PlayerAccounts = new[] { account("them"), account("me") },
                GameOptions = options,
                Entities = entity("HydraPlayMat", null,
                    entity("HydraPlayerEntity", account("me"), entity("HydraPlayArea", account("me"))),
                    entity("HydraPlayerEntity", account("them"), entity("HydraPlayArea", account("them"))))
            }, account("me"));
            return match;
        }

        [Fact]
        public void TheMulliganIsOfferedAtTheStartUntilItEndsUnlessTheMatchHasNone()
        {
            // With no options the mulligan starts active, and End switches it off.
            var match = startMatch(null);
            Assert.True(match.Mulligan.Active);
            match.Mulligan.End();
            Assert.False(match.Mulligan.Active);

            // Configuring again with playerHasNoMulligan set to true leaves the mulligan inactive.
            match.Configure(new solnerex.core.match.messages.SerializedGameState
            {
                PlayerAccounts = new[] { account("them"), account("me") },
                GameOptions = new Dictionary<string, string> { { "playerHasNoMulligan", "true" } },
                Entities = entity("HydraPlayMat", null,
                    entity("HydraPlayerEntity", account("me"), entity("HydraPlayArea", account("me"))),
                    entity("HydraPlayerEntity", account("them"), entity("HydraPlayArea", account("them"))))
            }, account("me"));
            Assert.False(match.Mulligan.Active);
        }

        [Fact]
        public void TheGameCompletedMessageGivesTheViewerTheOutcome()
        {
            var match = startMatch(null);
            var completed = new hydra.match.messages.HydraGameCompleted
            {
                GameResults = new Dictionary<solnerex.core.account.AccountID, string> { { account("me"), "WIN" }, { account("them"), "LOSS" } }
            };
            // The predicate returns false for every message; Create picks the command type from
            // the message.
            var command = new MessageCommands(m => false).Create(completed);
            Assert.IsType<cardinal.match.HydraGameCompletedCommand>(command);
            command.Execute();
            Assert.True(PlayerLoop.RunUntil(() => command.Completed, 10));

            Assert.True(match.MatchEnd.Ready);
            // The outcome is read for the viewer 'me', whose result is WIN.
            Assert.Equal(MatchEndModel.Outcomes.Win, match.MatchEnd.Outcome);
        }


        /// <summary>
        /// Prediction stub that always reports completed. Its rewind command adds its name to
        /// undone, and a null name gives no rewind command at all.
        /// </summary>
        private class Played : cardinal.match.prediction.IPrediction
        {
            private readonly List<string> undone;
            private readonly string name;

            public Played(List<string> undone, string name)
            {
                this.undone = undone;
                this.name = name;
            }

            public bool Completed { get { return true; } }

            public Command GetRewindCommand()
            {
                return name == null ? null : new Noop().Then(() => undone.Add(name));
            }
        }

        [Fact]
        public void TheLocalPlayersTimeoutRewindsThePredictedPlaysLatestFirstOnce()
        {
            var match = startMatch(null);
            var authority = match.gameObject.AddComponent<cardinal.match.prediction.PrescienceAuthority>();
            var undone = new List<string>();
            authority.Add(new Played(undone, "first"));
            authority.Add(new Played(undone, null));
            authority.Add(new Played(undone, "second"));

            // The opponent's timeout rewinds nothing. The viewer's first timeout rewinds 'second'
            // and then 'first', passing over the stub with no rewind. The repeated timeout adds
            // nothing more.
            foreach (var who in new[] { "them", "me", "me" })
            {
                var command = new MessageCommands(m => false).Create(new cardinal.src.match.selection.PlayerTimedOut { AccountID = account(who) });
                command.Execute();
                Assert.True(PlayerLoop.RunUntil(() => command.Completed, 20));
            }

            Assert.Equal(new[] { "second", "first" }, undone);
        }
    
        [Fact]
        public void TheMatchsCardConfigurationsComeBackAtTheirDefaultsAfterAPass()
        {
            Finder.ClearCache();
            // The configuration component is created first so that Finder can find the factory.
            new GameObject("Match renderers").AddComponent<cardinal.renderer.manager.MatchConfiguration>();
            var factory = Finder.FindOrThrow<solnerex.core.rendererManagement.IConfigurationFactory>();
            var config = factory.GetConfiguration();
            config.Show = true;
            config.GetOne<cardinal.renderer.configData.ModeData>().IsMulligan = true;
            // While config is out, the factory hands out a different configuration.
            Assert.NotSame(config, factory.GetConfiguration());

            // After priming, the same configuration comes back with Show and IsMulligan reset to
            // false.
            factory.PrimeConfigurations();
            var reused = factory.GetConfiguration();
            Assert.Same(config, reused);
            Assert.False(reused.Show);
            Assert.False(reused.GetOne<cardinal.renderer.configData.ModeData>().IsMulligan);
        }

        [Fact]
        public void ADisconnectedPlayerIsShownToLoseOnlyOnItsOwnTurnInTheRoundTheServerNames()
        {
            new GameObject("Main").AddComponent<solnerex.core.timers.Timers>();
            var match = startMatch(null);
            // Each player controls itself and is set to lose a disconnect in turn 3, and the round
            // number is also set to 3.
            foreach (var player in new[] { match.Entities.Player1.Player, match.Entities.Player2.Player })
            {
                player.ModifyAttribute(hydra.attributes.HydraAttributes.HydraControllingPlayer.Factory(player.EntityID));
                player.ModifyAttribute(hydra.attributes.HydraAttributes.HydraDisconnectLoseTurn.Factory(3));
            }
            match.Entities.Playmat.ModifyAttribute(hydra.attributes.HydraAttributes.HydraRoundNumber.Factory(3));
            var them = match.Entities.Player2.Player.GetOne<cardinal.match.data.PlayerDisconnectData>();
            var me = match.Entities.Player1.Player.GetOne<cardinal.match.data.PlayerDisconnectData>();
            Assert.False(them.DisconnectedPlayerWillLose);

            // Making 'them' active in round 3 marks only them: the viewer's flag stays false, and
            // the opponent's timer display stays off.
            var command = new MessageCommands(m => false).Create(new ActivePlayerSet { AccountID = account("them") });
            command.Execute();
            Assert.True(PlayerLoop.RunUntil(() => command.Completed, 10));

            Assert.True(them.DisconnectedPlayerWillLose);
            Assert.False(me.DisconnectedPlayerWillLose);
            Assert.False(match.Entities.Player2.Player.GetOne<cardinal.src.match.data.PlayerTimer>().IsTimerDisplayActive);
        }

        [Fact]
        public void TheOpponentsReportedInteractionReachesTheMatchsInteractionModel()
        {
            var match = startMatch(null);
            var session = new GameObject("Session").AddComponent<solnerex.core.session.SessionProvider>();
            match.gameObject.AddComponent<cardinal.src.match.interaction.OpponentInteractionConsumer>();
            // Two frames let the session and the consumer start before the offline dispatch.
            PlayerLoop.Frame();
            PlayerLoop.Frame();

            var card = new EntityID(Guid.NewGuid());
            // The message is dispatched offline, and the model is checked right after it with no
            // further frames.
            session.DispatchOfflineMessage(new cardinal.src.match.interaction.InteractedWithAThingEffect { AccountID = account("them"), EntityID = card, Flavor = "hover" }, true);

            Assert.Equal(card, match.InteractionModel[account("them")].LastInteracted);
            Assert.Equal("hover", match.InteractionModel[account("them")].Flavor);
            Assert.Null(match.InteractionModel[account("me")].LastInteracted);
        }

        [Fact]
        public void AConcedeOnceTheResultHasComeStopsTheQueuedAnimationsAndClearsTheArrows()
        {
            var match = startMatch(null);
            var managers = new GameObject("Managers");
            managers.AddComponent<solnerex.core.session.SessionProvider>();
            var accounts = managers.AddComponent<solnerex.core.account.AccountProvider>();
            accounts.SetFactory(new hydra.data.account.HydraAccountProvider());
            accounts.Initialize(new solnerex.core.account.SerializableAccount { AccountID = account("me"), Attributes = new MutableAttributes() });
            var queue = managers.AddComponent<cardinal.match.SimpleGameMessageQueue>();
            var consumer = new GameObject("Consumer");
            consumer.AddComponent<zen.match.MatchCommandQueue>();
            consumer.AddComponent<HydraMatchMessageConsumer>();
            PlayerLoop.Frame();
            // An arrow entry for Player2 is added with a null value, so that clearing it can be
            // checked.
            match.Doinkers.Add(match.Entities.Player2.Player, null);

            queue.Enqueue(new hydra.match.messages.HydraGameCompleted
            {
                GameResults = new Dictionary<solnerex.core.account.AccountID, string> { { account("me"), "WIN" }, { account("them"), "LOSS" } }
            });
            // The endorser is added only after the game-completed message is queued, so the
            // concede comes once the result is in.
            managers.AddComponent<ConcedeMatchEndorser>();
            var concede = new ConcedeMatch();
            concede.Execute();
            Assert.True(PlayerLoop.RunUntil(() => concede.Completed, 20));

            Assert.True(concede.Conceded);
            Assert.True(queue.GameCompletedRcvd);
            Assert.Empty(match.Doinkers);
        }
    

        [Fact]
        public void TheServersObserverListMarksTheMatchAsWatched()
        {
            var match = startMatch(null);
            // The viewer is 'me', who is a player, so the match is not observing even while it is
            // being watched.
            var accounts = new GameObject("Accounts").AddComponent<solnerex.core.account.AccountProvider>();
            accounts.SetFactory(new hydra.data.account.HydraAccountProvider());
            accounts.Initialize(new solnerex.core.account.SerializableAccount { AccountID = account("me"), Attributes = new MutableAttributes() });
            PlayerLoop.Frame();
            var friend = new cardinal.src.match.spectator.messages.incoming.HydraObserverInfo { AccountID = account("friend"), Username = "Friend" };

            var command = new MessageCommands(m => false).Create(new cardinal.src.match.spectator.messages.incoming.HydraBeingObservedBy { Observers = new[] { friend } });
            command.Execute();
            Assert.True(PlayerLoop.RunUntil(() => command.Completed, 10));

            Assert.False(match.ObserverModel.IsObserving);
            Assert.True(match.ObserverModel.IsBeingObserved);
            cardinal.src.match.spectator.messages.incoming.HydraObserverInfo found;
            // The observer is found by the username in its info, not by its account.
            Assert.True(match.ObserverModel.TryFindObserver("friend", out found));
            Assert.Same(friend, found);
        }

        // Spectating a friend's match: the spectator is neither player, so the match is shown from
        // the game state's first account and is marked as observed.
        [Fact]
        public void ASpectatorSeesTheMatchFromItsFirstPlayersSideAndIsMarkedObserving()
        {
            Finder.ClearCache();
            var accounts = new GameObject("Accounts").AddComponent<solnerex.core.account.AccountProvider>();
            accounts.SetFactory(new hydra.data.account.HydraAccountProvider());
            accounts.Initialize(new solnerex.core.account.SerializableAccount { AccountID = account("friend"), Attributes = new MutableAttributes() });
            // Unlike startMatch, the viewer passed to Configure is 'friend'.
            var match = new GameObject("Hydra match").AddComponent<HydraMatchData>();
            match.Configure(new solnerex.core.match.messages.SerializedGameState
            {
                GameID = game,
                PlayerAccounts = new[] { account("them"), account("me") },
                Entities = entity("HydraPlayMat", null,
                    entity("HydraPlayerEntity", account("me"), entity("HydraPlayArea", account("me"))),
                    entity("HydraPlayerEntity", account("them"), entity("HydraPlayArea", account("them"))))
            }, account("friend"));

            Assert.Equal(account("them"), match.Entities.Player1.Player.OwningPlayerID);
            Assert.Equal(account("me"), match.Player2AccountID);
            Assert.True(match.ObserverModel.IsObserving);
        }

        // Inspecting a card: its hangers name the keywords it has, in the hangers' order, and leave
        // out the keywords that never get one.
        [Fact]
        public void InspectingACardHangsItsKeywordsInOrderLeavingOutTheHiddenOnes()
        {
            Finder.ClearCache();
            // The text search provider is created and given one frame before the card is built.
            new GameObject("Session").AddComponent<cardinal.src.cardsScreen.TextSearchProvider>();
            PlayerLoop.Frame();
            var attributes = new MutableAttributes();
            attributes.GetAttribute(hydra.attributes.HydraAttributes.HydraCardType).Value = hydra.enums.CardTypes.Creature;
            // Guard, VFX and Charge go in, and Charge then Guard come out: VFX gets no hanger, and
            // the order differs from the input.
            attributes.GetAttribute(hydra.attributes.HydraAttributes.HydraKeywordList).Value = new[] { hydra.enums.Keywords.Guard, hydra.enums.Keywords.VFX, hydra.enums.Keywords.Charge };
            var card = HydraArchetypes.Create(new solnerex.core.archetypes.ArchetypeID(Guid.NewGuid()), attributes);

            var hangers = new HangerListData { Data = card.Composition }.Hangers;

            Assert.Equal(new[] { hydra.enums.Keywords.Charge, hydra.enums.Keywords.Guard },
                System.Linq.Enumerable.Select(System.Linq.Enumerable.OfType<KeywordHangerModel>(hangers), h => h.Keyword));
        }

        // An emote the opponent sends comes as private chat from a player of the found match, and
        // is queued on the emote data the match gives that player; the viewer's own emote chat is
        // not queued again.
        [Fact]
        public void TheOpponentsEmoteChatIsQueuedOnTheirSideAndOnesOwnIsNot()
        {
            var main = new GameObject("Main");
            var session = main.AddComponent<solnerex.core.session.SessionProvider>();
            main.AddComponent<cardinal.src.chat.ChatQueueProvider>();
            PlayerLoop.Frame();
            // MatchFound arrives before the match exists, with 'me' listed first.
            session.DispatchOfflineMessage(new solnerex.core.matchmaking.messages.incoming.MatchFound { GameID = game, Players = new[] { account("me"), account("them") } }, true);
            var match = startMatch(null);
            // The viewer's own emote and the opponent's are both sent as PLAYMAT_EMOTE private
            // chat.
            foreach (var who in new[] { "me", "them" })
                session.DispatchOfflineMessage(new solnerex.core.chat.messages.incoming.NotifyPrivateChat
                {
                    UserInfo = new solnerex.core.chat.serialization.ChatUserInfo { AccountID = account(who) }, Message = "GoodGame", Purpose = "PLAYMAT_EMOTE"
                }, true);

            // One frame for the chat queue to pass the emotes to the match.
            PlayerLoop.Frame();

            var theirs = match.Entities.Player2.Player.GetOne<EmoteData>();
            Assert.Equal(1, theirs.Count);
            Assert.Equal("enum.hydra.enums.Emotes.GoodGame.display", theirs.Peek().Display.Key);
            Assert.Equal(0, match.Entities.Player1.Player.GetOne<EmoteData>().Count);
        }

        // The experience bar after a match fills from the old progress; passing a level it tells
        // the toast, which shows the new level with its level-up mark, then fills on to the new
        // progress.
        [Fact]
        public void ThePostMatchXpBarFillsPastALevelAndMarksTheLevelUp()
        {
            var toast = new GameObject("Xp toast");
            var animator = toast.AddComponent<Animator>();
            var fill = toast.AddComponent<XpBarToastProgressFill>();
            var renderer = toast.AddComponent<XpBarToast>();
            var levelUp = new GameObject("Level up");
            levelUp.transform.SetParent(toast.transform);
            // The toast's private fields animator, rankLabel and levelUp are set by reflection to
            // objects made here. levelUp is the toast's first child, which is checked at the end.
            var flags = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic;
            typeof(XpBarToastProgressFill).GetField("animator", flags).SetValue(fill, animator);
            typeof(XpBarToast).GetField("rankLabel", flags).SetValue(renderer, toast.AddComponent<UnityEngine.UI.Text>());
            typeof(XpBarToast).GetField("levelUp", flags).SetValue(renderer, levelUp);
            var host = new GameObject("Match end");
            host.AddComponent<TriggeredInstantiator>().Prefab = toast;
            // XpProgressDisplay is looked up by name in the toast's assembly, and its Play method
            // is called by reflection.
            var type = typeof(XpBarToast).Assembly.GetType("XpProgressDisplay");
            var display = host.AddComponent(type);
            // The old state is halfway through level 3 (150 in the range 100 to 200). The new
            // state is at (250 − 200) / (400 − 200) = 0.25 of level 4, the ProgressValue checked
            // below.
            var previous = new cardinal.src.profile.ExperienceInfo { Level = 3, CurrentXP = 150, LevelMinXP = 100, NextLevelMinXP = 200 };
            var current = new cardinal.src.profile.ExperienceInfo { Level = 4, CurrentXP = 250, LevelMinXP = 200, NextLevelMinXP = 400 };

            var play = ((IEnumerator)type.GetMethod("Play").Invoke(display, new object[] { previous, current })).AsCommand();
            play.Execute();
            // Allows up to 1000 loop steps for the fill to run through the level change.
            Assert.True(PlayerLoop.RunUntil(() => play.Completed, 1000));

            var shown = host.GetComponentInChildren<XpBarToast>();
            Assert.Equal("4", shown.GetComponentInChildren<UnityEngine.UI.Text>().text);
            // The first child is the levelUp object, which must be active once a level has been
            // passed.
            Assert.True(shown.transform.GetChild(0).gameObject.activeSelf);
            Assert.Equal(0.25f, shown.GetComponent<Animator>().GetFloat("ProgressValue"), 3);
        }

        // The server's game messages reach the match's queue through the command parser, for the
        // game the server found and not for another.
        [Fact]
        public void TheServersGameMessagesAreQueuedForTheFoundGameOnly()
        {
            Finder.ClearCache();
            var main = new GameObject("Main");
            var session = main.AddComponent<solnerex.core.session.SessionProvider>();
            var queue = main.AddComponent<zen.match.SimpleGameMessageQueue>();
            main.AddComponent<cardinal.network.CommandParser>();
            // A scene is loading, so the found match's own command changes no scene.
            main.AddComponent<cardinal.SceneChangeModel>().LoadingScene = cardinal.SceneName.Match;
            main.AddComponent<MatchModel>();
            PlayerLoop.Frame();

            // MatchFound for this test's game, with empty options.
            session.DispatchOfflineMessage(new solnerex.core.matchmaking.messages.incoming.MatchFound { GameID = game, Players = new[] { account("me"), account("them") }, GameOptions = new Dictionary<string, string>() }, true);
            session.DispatchOfflineMessage(new SequenceMessage(null, info("mine")), true);
            // The same kind of message, but for a different game ID, so it must not reach the
            // queue.
            session.DispatchOfflineMessage(new SequenceMessage(null, new AIInfoMessage { GameID = new GameID(Guid.NewGuid()), Message = "theirs" }), true);
            PlayerLoop.Frame();

            // Only the message for the found game is queued, still wrapped in its SequenceMessage.
            Assert.Equal(1, queue.Count);
            Assert.Equal("mine", ((AIInfoMessage)((SequenceMessage)queue.Dequeue()).Msg).Message);
        }
    }
}
