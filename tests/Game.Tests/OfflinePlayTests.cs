using System;
using System.Linq;
using game.src.match.history;
using game.src.match.history.serialization;
using hydra.attributes;
using solnerex.core;
using solnerex.core.account;
using solnerex.core.attributes;
using solnerex.core.commands;
using solnerex.core.data;
using solnerex.core.eventTriggers.clientActions;
using solnerex.core.eventTriggers.messages.incoming;
using solnerex.core.localization;
using solnerex.core.match;
using solnerex.core.match.messages;
using solnerex.core.match.sequence.messages;
using solnerex.core.session;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("Engine")]
    public class OfflinePlayTests
    {
        static Guid Id(string name)
        {
            var bytes = new byte[16];
            System.Text.Encoding.ASCII.GetBytes(name).CopyTo(bytes, 0);
            return new Guid(bytes);
        }

        static MutableAttributes named(string name)
        {
            var attributes = new MutableAttributes(HydraAttributes.Definitions);
            if (name != null)
                attributes.SetAttribute(HydraAttributes.Name.Factory(new LocalizableText(name)));
            return attributes;
        }

        static SerializedEntity entity(string id, string owner, string className, MutableAttributes attributes, params SerializedEntity[] children)
        {
            return new SerializedEntity { EntityID = new EntityID(Id(id)), OwningPlayerID = owner == null ? null : new AccountID(Id(owner)), EntityName = className, Attributes = attributes, Children = children };
        }

        static SerializedEntity historyEntry(string id, string source)
        {
            var attributes = named(null);
            attributes.SetAttribute(HydraAttributes.PlayHistorySource.Factory(new SerializablePlayHistoryEntity { ID = new EntityID(Id(source)), Attrs = named(source) }));
            return entity(id, null, "com.sylevia.hydra.rules.entities.PlayHistoryEntry", attributes);
        }

        static HydraMatchData startMatch(params SerializedEntity[] trayEntries)
        {
            PlayerLoop.Reset();
            Finder.ClearCache();
            new GameObject("managers").AddComponent<CommandExecutor>();
            var match = new GameObject("match").AddComponent<HydraMatchData>();
            match.Configure(new SerializedGameState
            {
                PlayerAccounts = new[] { new AccountID(Id("them")), new AccountID(Id("me")) },
                Entities = entity("mat", null, "com.sylevia.hydra.rules.entities.HydraPlayMat", named(null),
                    entity("p1", "me", "com.sylevia.hydra.rules.entities.HydraPlayerEntity", named(null),
                        entity("hand1", "me", "com.sylevia.hydra.rules.entities.HydraPlayArea", named("hand"))),
                    entity("p2", "them", "com.sylevia.hydra.rules.entities.HydraPlayerEntity", named(null)),
                    entity("tray", null, "com.sylevia.hydra.rules.entities.PlayHistoryTray", named(null), trayEntries))
            }, new AccountID(Id("me")));
            return match;
        }

        // The match history shows the newest entries of the play history tray, at most as many as
        // it is given, each with what its source was when it was played: an entity of its own,
        // outside the match.
        [Fact]
        public void TheMatchHistoryShowsTheNewestEntriesWithWhatTheirSourceWas()
        {
            var match = startMatch(historyEntry("e1", "wolf"), historyEntry("e2", "bear"), historyEntry("e3", "crow"));

            var history = new MatchHistoryModel(match.Entities, 2);

            Assert.Equal(new[] { new EntityID(Id("e2")), new EntityID(Id("e3")) }, history.Items.Select(item => item.ID).ToArray());
            var source = history.Items[1].Source.FalseEntity;
            Assert.Equal("crow", source.GetOne<NameData>().UnlocalizedName);
            Assert.Null(source.Parent);
            Assert.False(match.Entities.All.ContainsKey(new EntityID(Id("crow"))));
        }

        // The cheat console's "doink" points an arrow at the first entity whose name holds the
        // query, in the mode given.
        [Fact]
        public void TheDoinkCheatPointsAnArrowAtTheNamedEntity()
        {
            var match = startMatch();
            var cheats = new GameObject("console").AddComponent<solnerex.core.cheats.Cheats>();

            cheats.RunCheat("doink hand Left");
            PlayerLoop.Frame();

            var hand = match.Entities[new EntityID(Id("hand1"))];
            Assert.True(match.Doinkers.ContainsKey(hand));
            Assert.Equal("Left", match.Doinkers[hand].Highlight);
        }
            private class NoChallenges : offlineChallenges.OfflineChallenges
        {
            readonly UnityEngine.Events.UnityEvent completed = new UnityEngine.Events.UnityEvent();
            protected override bool ChallengesActive { get { return false; } }
            public override UnityEngine.Events.UnityEvent ChallengeCompleted { get { return completed; } }
            protected override System.Collections.Generic.IEnumerable<ComplexEvent> InitialComplexEvents() { return new ComplexEvent[0]; }
            protected override System.Collections.Generic.IEnumerable<offlineChallenges.ChallengeDefinition> Queue() { yield break; }
            protected override int GetLevel() { return 0; }
            protected override int GetServerLevel() { return 0; }
            public override System.Collections.Generic.IEnumerable<offlineChallenges.ChallengeDefinition> ActiveChallenges { get { return new offlineChallenges.ChallengeDefinition[0]; } }
        }

        static void setField(object target, string name, object value)
        {
            var type = target.GetType();
            System.Reflection.FieldInfo field = null;
            while (field == null && type != null)
            {
                field = type.GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                type = type.BaseType;
            }
            field.SetValue(target, value);
        }

        // Pass-and-play: the names dialog seats one human for each ticked name and no AI; the
        // match is marked pass-and-play and asks each seat in turn for its tile, so both humans
        // place theirs until the tiles run out.
        [Fact]
        public void PassAndPlaySeatsEveryTickedNameAndEachPlacesTheirOwnTiles()
        {
            string previous = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE");
            Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid() + ".json"));
            try
            {
                var host = ZenTests.offlineMatchHost();
                var session = host.GetComponent<solnerex.core.session.SessionProvider>();
                var matchModel = host.GetComponent<MatchModel>();
                host.AddComponent<NoChallenges>();
                var spinner = host.AddComponent<zen.src.menus.ZenSpinner>();
                spinner.Animator = spinner.NonBlockingAnimator = host.AddComponent<Animator>();
                var asked = new System.Collections.Generic.Queue<solnerex.core.match.selection.messages.SelectionMessage>();
                session.AddListener<solnerex.core.match.sequence.messages.SequenceMessage>(m => { if (m.Msg is solnerex.core.match.selection.messages.SelectionMessage) asked.Enqueue((solnerex.core.match.selection.messages.SelectionMessage)m.Msg); });

                var dialog = new GameObject("names").AddComponent<zen.src.menus.PassAndPlayNameDialog>();
                var names = Enumerable.Range(0, 4).Select(i => new GameObject("name" + i).AddComponent<UnityEngine.UI.InputField>()).ToArray();
                var toggles = Enumerable.Range(0, 4).Select(i => new GameObject("seat" + i).AddComponent<UnityEngine.UI.Toggle>()).ToArray();
                names[0].text = "Ann";
                toggles[0].isOn = toggles[1].isOn = true;
                setField(dialog, "names", names);
                setField(dialog, "toggles", toggles);
                setField(dialog, "expansionToggle", new GameObject("expansion").AddComponent<UnityEngine.UI.Toggle>());
                dialog.GoToGame();

                zen.src.match.offlinePlay.ZenOfflineMatch match = null;
                var placedBy = new System.Collections.Generic.List<string>();
                Assert.True(PlayerLoop.RunUntil(() =>
                {
                    match = match ?? UnityEngine.Object.FindObjectOfType<zen.src.match.offlinePlay.ZenOfflineMatch>();
                    var ask = asked.Count > 0 ? asked.Dequeue() : null;
                    if (ask is zen.TilePlacementRequired)
                    {
                        var tile = ((zen.TilePlacementRequired)ask).Tiles.First();
                        var at = new zen.src.match.offlinePlay.airestrictions.AITileRestriction().GetValidCoordinates(tile).First();
                        var owner = match.Players.Cast<zen.src.match.offlinePlay.ZenOfflinePlayer>().Single(p => p.Hand.Children.Any(c => c.EntityID == tile));
                        placedBy.Add(owner.GetAttributeValue(zen.attributes.ZenAttributes.Name, new LocalizableText("")).ID);
                        match.Write(new zen.TilePlacement(ask.GameID, tile, at.Item1, at.Item2, 0) { counter = ask.Counter });
                    }
                    else if (ask is zen.TradeTargetsRequired)
                        match.Write(new zen.TradeTargets(ask));
                    else if (ask is zen.DedicationTargetsRequired)
                    {
                        var offer = ((zen.DedicationTargetsRequired)ask).Requirements.First();
                        var colours = offer.ValidColors.OrderByDescending(id => match.Entities[id].Children.Count()).Take(offer.NumColorsToPick);
                        match.Write(new zen.DedicationTargets(ask, offer.Dedication, new TargetResponse[] { new EntityListTargetResponse(colours) }));
                    }
                    return match != null && match.Players != null && !match.Busy;
                }, 5000));

                Assert.Equal(hydra.enums.MatchType.PassAndPlay, matchModel.MatchType);
                Assert.True(match.isPassAndPlay);
                Assert.Equal(2, match.HumanPlayers.Length);
                Assert.DoesNotContain(match.Players, p => p is offlinePlay.offlineEntities.IOfflineAIPlayer);
                Assert.Equal(22, placedBy.Count);
                Assert.Equal(new[] { "Ann", "Player Two" }, placedBy.Distinct().OrderBy(n => n).ToArray());
                Assert.All(Enumerable.Range(1, placedBy.Count - 1), i => Assert.NotEqual(placedBy[i - 1], placedBy[i]));
            }
            finally
            {
                Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", previous);
            }
        }

        // The tutorial from the start: Solo on the game-select menu asks whether to play the
        // tutorial, and its Yes starts the tutorial match, whose welcome popup (titled, its text on
        // the match scene's narrow tutorial popup) opens first; once the player closes it, the
        // popup goes away and the match goes on to ask them for their tile.
        [Fact]
        public void TheTutorialMatchShowsItsWelcomePopupAndGoesOnOnceItIsClosed()
        {
            // Unsaved preferences outlive a test: another test's answer to the tutorial prompt.
            zen.src.preferences.Prefs.ShowTutorialClient.Set(true);
            ZenTests.bootFirstScene(() =>
            {
                ShowPopup popup = null;
                GameObject.Find("Main").GetComponent<SessionProvider>().AddListener<SequenceMessage>(m => popup = popup ?? (m.Msg is RunClientAction ? ((RunClientAction)m.Msg).ClientAction as ShowPopup : null));
                var gameSelect = UnityEngine.Object.FindObjectOfType(typeof(zen.src.menus.DialogRenderer).Assembly.GetType("zen.src.menus.GameSelectMenu"));
                gameSelect.GetType().GetMethod("PlayOfflineGame").Invoke(gameSelect, null);
                var prompt = UnityEngine.Object.FindObjectOfType<zen.src.menus.PromptForTutorialMenu>();
                Assert.True(PlayerLoop.RunUntil(() => prompt.Visible, 200));
                prompt.Yes();

                zen.src.match.monobehaviours.TutorialRenderer tutorial = null;
                Func<Animator> open = () => tutorial.GetComponentsInChildren<Animator>().SingleOrDefault();
                Assert.True(PlayerLoop.RunUntil(() => (tutorial = tutorial ?? UnityEngine.Object.FindObjectOfType<zen.src.match.monobehaviours.TutorialRenderer>()) != null && open() != null, 500));
                Assert.Equal("Tutorial", popup.Title.DisplayText);
                Assert.True(open().GetBool("active"));
                var text = tutorial.GetComponentsInChildren<UnityEngine.UI.Text>().Single(shown => !string.IsNullOrEmpty(shown.text)).text;
                Assert.StartsWith("Welcome!", text);
                Assert.EndsWith("the most <color=#008080ff><b>Honor</b></color> wins!", text);

                tutorial.Close();
                var selection = UnityEngine.Object.FindObjectOfType<solnerex.core.match.selection.Selection>();
                Assert.True(PlayerLoop.RunUntil(() => open() == null && selection.CurrentOffer is zen.TilePlacementNode, 500));
            });
        }
    }
}
