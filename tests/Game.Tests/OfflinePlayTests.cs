using System;
using System.Collections.Generic;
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
using solnerex.core.match.messages.outgoing;
using solnerex.core.match.messages;
using solnerex.core.match.sequence.messages;
using solnerex.core.session;
using UnityEngine;
using Xunit;
using offlinePlay.offlineActions;
using offlinePlay.offlineEntities;
using solnerex.core.match.selection;
using solnerex.core.match.selection.messages;
using solnerex.core.match.selection.messages.outgoing;
using zen;
using zen.attributes;
using zen.enums;
using zen.src.match.offlinePlay;
using zen.src.match.offlinePlay.airestrictions;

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
                    else if (ask is zen.DiscardTargetsRequired)
                        match.Write(new zen.DiscardTargets(ask, ((zen.DiscardTargetsRequired)ask).ValidInHand.Take(((zen.DiscardTargetsRequired)ask).NumberToDiscard).ToArray()));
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

        // The expansion from the start: Solo on the game-select menu with the expansion toggled on
        // starts a two-player expansion match. For each rule in turn, the match's drawn rules are
        // set the way it draws them, and the player is given what the rule needs through the
        // match's own steps; the board offers the rule at its point of the turn and the match
        // applies the answer, for two gift tokens: favor to honor, the emperor's exchange of two
        // lanterns, a tile of the lake rotated, an emperor's dedication before the tile and a
        // dedication at the end of the turn. Then a pavilion is built on a placed tile. Every other
        // offer is declined, nothing throws, and when the player resigns tied on points, the one
        // with more gift tokens is placed first. The player's challenges, each stage's made the
        // active one as the stage begins, count each rule used, the pavilion and the expansion
        // game won once.
        [Fact]
        public void ASoloExpansionMatchOffersAndAppliesEachRuleAndAPavilion()
        {
            zen.src.preferences.Prefs.ShowTutorialClient.Set(false);
            ZenTests.bootFirstScene(() =>
            {
                var challenges = GameObject.Find("Main").GetComponent<zen.src.challenges.ZenChallenges>();
                // What the active challenge counted is kept as the given one is made active (300: none is).
                var counted = new Dictionary<int, int>();
                Action<int> activate = id =>
                {
                    var active = challenges.ActiveChallenges.Single();
                    counted[active.ChallengeID] = active.Progress + active.TurnProgress;
                    challenges.CheatChallengeToActive(id);
                };
                var menus = typeof(zen.src.menus.DialogRenderer).Assembly;
                var gameSelect = UnityEngine.Object.FindObjectOfType(menus.GetType("zen.src.menus.GameSelectMenu"));
                gameSelect.GetType().GetMethod("PlayOfflineGame").Invoke(gameSelect, null);
                var solo = UnityEngine.Object.FindObjectOfType(menus.GetType("zen.src.menus.SoloGameOpponentSelectMenu"));
                Assert.True(PlayerLoop.RunUntil(() => ((UnityEngine.UI.Toggle[])solo.GetType().GetField("difficultyToggles").GetValue(solo)).Any(t => t.isOn), 200));
                ((UnityEngine.UI.Toggle)solo.GetType().GetField("expansionToggle").GetValue(solo)).isOn = true;
                solo.GetType().GetMethod("TwoPlayerGame").Invoke(solo, null);
                Selection selection = null;
                Assert.True(PlayerLoop.RunUntil(() => (selection = selection ?? UnityEngine.Object.FindObjectOfType<Selection>()) != null && selection.CurrentOffer != null, 600));

                var thrown = new List<string>();
                Action<string, LogType> heard = (text, type) => { if (type == LogType.Exception) thrown.Add(text); };
                Debug.Logged += heard;
                var match = UnityEngine.Object.FindObjectOfType<ZenOfflineMatch>();
                var human = (ZenOfflinePlayer)match.HumanPlayers.Single();
                var data = UnityEngine.Object.FindObjectOfType<zen.match.ZenMatchData>();
                var drag = UnityEngine.Object.FindObjectOfType<ZenClickAndDrag>();
                var prompt = UnityEngine.Object.FindObjectOfType<zen.src.match.monobehaviours.PromptRenderer>();
                var anchors = UnityEngine.Object.FindObjectOfType<zen.src.match.monobehaviours.AnchorProvider>();
                Func<AttributeDefinition<int?>, OfflineEntity, int> held = (attribute, entity) => entity.GetAttributeValue(attribute, 0).Value;
                Func<Colors, OfflineEntity> mine = colour => human.LanternPiles[colour];
                // The match's own steps, run beside its turns so that the board sees them too.
                Action<OfflineAction[]> arrange = steps => match.Run("arranged", new ChainedAction(steps));
                // Lanterns of the colour the player can most easily hold the given number of, wild
                // ones making up what the supply lacks.
                var colours = new[] { Colors.White, Colors.Blue, Colors.Red, Colors.Green, Colors.Black, Colors.Orange, Colors.Purple };
                Func<Colors> richest = () => colours.OrderByDescending(c => mine(c).Children.Count() + match.LanternPiles[c].Children.Count()).First();
                Func<Colors, int, OfflineAction[]> give = (colour, count) => match.LanternPiles[colour].Children.Concat(match.LanternPiles[Colors.Rainbow].Children).Take(count - mine(colour).Children.Count())
                    .Select(lantern => new Move(mine(lantern.GetAttributeValue(ZenAttributes.Color, Colors.White).Value)).Targeting(lantern)).ToArray();
                var hand = new SelectionTests.BoardHand(selection);
                // A tile without a platform, and a spot away from the pavilions, when there are.
                hand.Tile = tiles => tiles.OrderBy(tile => match.Entities[tile].GetAttributeValue(ZenAttributes.HasPlatform, false).Value).First();
                hand.Spot = spots => spots.OrderBy(at => match.Pond.TilesNextTo(new Coordinates(at.Item1, at.Item2)).Count(tile => tile.GetAttributeValue(ZenAttributes.PavilionPlayerOrientation, -1) >= 0)).First();

                // The board's command for the offer has entered and waits for the player.
                var commands = UnityEngine.Object.FindObjectOfType<zen.src.match.selection.components.ZenSelectionNodeCommandFactory>();
                var fields = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic;
                Func<ISelectionNode, bool> shown = node => typeof(solnerex.core.selection.SelectionNodeCommandFactory).GetField("currentNode", fields).GetValue(commands) == node
                    && ((solnerex.core.selection.selectionNodeCommands.SelectionCommand)typeof(solnerex.core.selection.SelectionNodeCommandFactory).GetProperty("CurrentCommand", fields).GetValue(commands)).InIdle;
                var rules = new[] { Rules.EndOfTurnDedication, Rules.FavorToHonor, Rules.EmperorExchange, Rules.RotateATile, Rules.EmperorDedication };
                int stage = -1, asked = 0;
                ISelectionNode last = null;
                // What the answer to an offer did, checked once the match makes its next offer.
                Action check = null;
                ISelectionRoot checkedOffer = null;
                var steps = new Queue<Action>();
                var clicks = new Queue<EntityID>();
                try
                {
                    Assert.True(PlayerLoop.RunUntil(() =>
                    {
                        var choice = selection.CurrentChoice;
                        if (hand.Step() || choice == null || choice == last)
                        {
                            // One step once the offer's command has shown it and waits; a click on
                            // what the command made clickable.
                            if (steps.Count > 0 && shown(choice))
                            {
                                steps.Dequeue()();
                            }
                            else if (steps.Count == 0 && clicks.Count > 0 && drag.lastClicked == null && drag.ClickableContains(clicks.Peek()))
                            {
                                drag.lastClicked = data.Entities[clicks.Dequeue()];
                            }
                            return stage > rules.Length;
                        }
                        last = choice;
                        if (check != null && selection.CurrentOffer != checkedOffer)
                        {
                            check();
                            check = null;
                            asked++;
                        }
                        var gift = held(ZenAttributes.GiftTokens, human);
                        checkedOffer = check == null ? selection.CurrentOffer : checkedOffer;
                        var points = held(ZenAttributes.Points, human);
                        // The rule of this stage, until its offer is answered.
                        var rule = asked == stage && stage < rules.Length ? rules[stage] : (Rules)0;
                        if (choice is TilePlacementNode && asked > stage)
                        {
                            // The next rule, drawn with the one after it, and what it needs.
                            rule = ++stage < rules.Length ? rules[stage] : (Rules)0;
                            activate(new[] { 260, 200, 180, 280, 220, 270, 290 }[stage]);
                            if (rule != 0)
                                match.Playmat.Has(ZenAttributes.RuleList, new[] { rule, rules[(stage + 1) % rules.Length] });
                            var colour = richest();
                            if (rule == Rules.EndOfTurnDedication)
                                arrange(give(colour, 4).Concat(new[] { new ChangeAttribute<int?>(ZenAttributes.GiftTokens, 20).Targeting(human) }).ToArray());
                            else if (rule == Rules.FavorToHonor)
                                arrange(new[] { new ChangeAttribute<int?>(ZenAttributes.FavorTokens, 1).Targeting(human) });
                            else if (rule == Rules.EmperorExchange)
                                arrange(new[] { new ChangeAttribute<int?>(ZenAttributes.FavorTokens, 2).Targeting(human) });
                            else if (rule == Rules.EmperorDedication)
                                arrange(give(colour, 5).Concat(new[] { new Move(match.DedicationPiles[DedicationTypes.Five_Of_A_Kind]).Targeting(match.DedicationPiles[DedicationTypes.Four_Of_A_Kind].Children.Last()) }).ToArray());
                            else if (stage > rules.Length)
                            {
                                // Tied on points, more gift tokens and fewer favor tokens.
                                var ai = match.Players.Single(player => player != human);
                                arrange(new[] { new ChangeAttribute<int?>(ZenAttributes.Points, held(ZenAttributes.Points, ai)).Targeting(human), new ChangeAttribute<int?>(ZenAttributes.GiftTokens, held(ZenAttributes.GiftTokens, ai) + 1).Targeting(human),
                                    new ChangeAttribute<int?>(ZenAttributes.FavorTokens, 0).Targeting(human), new ChangeAttribute<int?>(ZenAttributes.FavorTokens, 5).Targeting(ai) });
                                match.Resign();
                            }
                        }
                        else if (rule == Rules.FavorToHonor && choice.Kind == "FavorToHonor")
                        {
                            // The first choice button trades one favor token.
                            var favor = held(ZenAttributes.FavorTokens, human);
                            Assert.Equal(new[] { "None", "1", "2" }.Take(Math.Min(favor, 2) + 1), ((ICustomChoice)choice).Choices.Select(c => c.DisplayText));
                            steps.Enqueue(() => anchors.FavorToHonorRoot.GetComponentsInChildren<UnityEngine.UI.Button>()[0].onClick.Invoke());
                            check = () => Assert.Equal(new[] { favor - 1, points + 1, gift - 2 }, new[] { held(ZenAttributes.FavorTokens, human), held(ZenAttributes.Points, human), held(ZenAttributes.GiftTokens, human) });
                        }
                        else if (rule == Rules.EmperorExchange && choice is TradeTargetsNode && ((TradeTargetsNode)choice).CanMakeEmperorExchange)
                        {
                            // The emperor's exchange, then two lanterns of the supply and one of the hand.
                            var trade = (TradeTargetsNode)choice;
                            var taken = trade.ValidInBank.Select(id => match.Entities[id].GetAttributeValue(ZenAttributes.Color, Colors.White).Value).Where(c => c != Colors.Rainbow).Take(2).ToList();
                            var given = trade.ValidInHand.Select(id => match.Entities[id].GetAttributeValue(ZenAttributes.Color, Colors.White).Value).First(c => !taken.Contains(c));
                            var before = new[] { taken[0], taken[1], given }.Select(c => mine(c).Children.Count()).ToArray();
                            var favor = held(ZenAttributes.FavorTokens, human);
                            steps.Enqueue(() => anchors.EmperorExchangeChoiceRoot.GetComponentsInChildren<UnityEngine.UI.Button>()[0].onClick.Invoke());
                            foreach (var pile in new[] { match.LanternPiles[taken[0]], match.LanternPiles[taken[1]], mine(given) })
                                clicks.Enqueue(pile.EntityID);
                            check = () => Assert.Equal(new[] { before[0] + 1, before[1] + 1, before[2] - 1, favor - 2, gift - 2 }, new[] { taken[0], taken[1], given }.Select(c => mine(c).Children.Count()).Concat(new[] { held(ZenAttributes.FavorTokens, human), held(ZenAttributes.GiftTokens, human) }));
                        }
                        else if (rule == Rules.RotateATile && choice is TileRotationNode)
                        {
                            // A tile of the lake clicked, turned once and confirmed.
                            var tile = match.Entities[((TileRotationNode)choice).AvailableSelections.First()];
                            var facing = held(ZenAttributes.Orientation, tile);
                            clicks.Enqueue(tile.EntityID);
                            check = () =>
                            {
                                Assert.NotEqual(facing, held(ZenAttributes.Orientation, tile));
                                Assert.Equal(gift - 2, held(ZenAttributes.GiftTokens, human));
                            };
                        }
                        else if (rule == Rules.RotateATile && choice.Kind == "RotateTileOrientationChoice")
                        {
                            steps.Enqueue(prompt.YesClicked);
                        }
                        else if ((rule == Rules.EmperorDedication || rule == Rules.EndOfTurnDedication) && choice is DedicationTargetsNode && ((DedicationTargetsNode)choice).AvailableSelections.Any(pile => data.Entities.IsEmperorDedicationPile(pile)) == (rule == Rules.EmperorDedication))
                        {
                            // An emperor's set before the tile, four of a kind after it; the colour
                            // given for it pays.
                            var set = match.DedicationPiles[rule == Rules.EmperorDedication ? DedicationTypes.Five_Of_A_Kind : DedicationTypes.Four_Of_A_Kind];
                            var token = set.Children.First();
                            var colour = colours.OrderByDescending(c => mine(c).Children.Count()).First();
                            clicks.Enqueue(set.EntityID);
                            clicks.Enqueue(mine(colour).EntityID);
                            check = () => Assert.Equal(new object[] { human.Dedications, points + held(ZenAttributes.Points, token), gift - 2 }, new object[] { token.Parent, held(ZenAttributes.Points, human), held(ZenAttributes.GiftTokens, human) });
                        }
                        else if (asked == stage && stage == rules.Length && choice.Kind == "PlacePavilion")
                        {
                            // The pavilion built on the placed tile.
                            var tile = match.Entities[((ICustomChoice)choice).SourceEntity];
                            var left = held(ZenAttributes.PavilionsRemaining, human);
                            steps.Enqueue(prompt.YesClicked);
                            check = () => Assert.Equal(new[] { held(ZenAttributes.Orientation, human), left - 1 }, new[] { held(ZenAttributes.PavilionPlayerOrientation, tile), held(ZenAttributes.PavilionsRemaining, human) });
                        }
                        else if (choice.Kind == "PlacePavilion")
                        {
                            steps.Enqueue(prompt.NoClicked);
                        }
                        else if (!(choice is TilePlacementNode) && choice.Parent == null)
                        {
                            steps.Enqueue(prompt.SkipClicked);
                        }
                        // In the pavilion's stage the hand's tiles lose their platforms, so the
                        // tile placed can take one before the tiles run out.
                        if (choice is TilePlacementNode && asked == stage && stage == rules.Length)
                            arrange(human.Hand.Children.Select(tile => new ChangeAttribute<bool?>(ZenAttributes.HasPlatform, false).Targeting(tile)).ToArray());
                        return false;
                    }, 30000));
                }
                finally
                {
                    Input.SetMouseButton(0, false);
                    Debug.Logged -= heard;
                }

                // The standings, first the player tied on points with more gift tokens.
                var panel = UnityEngine.Object.FindObjectOfType<zen.src.match.monobehaviours.GameResultsRenderer>().GetComponentInChildren<Animator>(true).gameObject;
                Assert.True(PlayerLoop.RunUntil(() => panel.activeSelf, 200));
                Assert.Equal("You", panel.GetComponentsInChildren<UnityEngine.UI.Text>()[4].text);
                Assert.Empty(thrown);
                // Favor to honor, the emperor's two lanterns, the end of the turn's dedication, the
                // pavilion, the rotated tile and the game won.
                activate(300);
                Assert.Equal(new[] { 1, 2, 1, 1, 1, 1 }, new[] { 200, 180, 260, 270, 280, 290 }.Select(id => counted[id]));
            });
        }

        // What the challenges count, in a solo match from the start in which each challenge checked
        // is made the active one (those before it done) as it is checked: beside the player's first
        // turn the match's own steps are run on arranged lanterns and tiles, and the
        // board plays what they send. A turn starts with the lanterns held by colour (one white
        // lantern does not count for two, two do). The last white lantern of the supply counts
        // for the player who takes it, and the opponent it leaves without their facing lantern
        // counts for the player who placed the tile; neither counts when the opponent places
        // and takes it. Three platforms matched by one placement count as one gain of three
        // favor tokens.
        [Fact]
        public void TheChallengesCountTheLanternsATurnStartsWithAndWhatAPlacementGivesOrKeepsFromOpponents()
        {
            ZenTests.bootFirstScene(() =>
            {
                var challenges = GameObject.Find("Main").GetComponent<zen.src.challenges.ZenChallenges>();
                Func<int, int> scored = id => challenges.ActiveChallenges.Single(c => c.ChallengeID == id).TurnProgress;
                // The challenge made the active one, and what it has scored.
                Func<int, int> activate = id =>
                {
                    challenges.CheatChallengeToActive(id);
                    return scored(id);
                };
                CommandUtil.Execute(new StartOfflineMatch(2, new[] { "You" }, false, 5, false));
                Selection selection = null;
                Assert.True(PlayerLoop.RunUntil(() => (selection = selection ?? UnityEngine.Object.FindObjectOfType<Selection>()) != null && selection.CurrentOffer is TilePlacementNode, 500));
                var match = UnityEngine.Object.FindObjectOfType<ZenOfflineMatch>();
                var human = (ZenOfflinePlayer)match.HumanPlayers.Single();
                var ai = (ZenOfflinePlayer)match.Players.Single(player => player != human);
                var messages = GameObject.Find("Main").GetComponent<zen.match.SimpleGameMessageQueue>();
                var commands = UnityEngine.Object.FindObjectOfType<zen.match.MatchCommandQueue>();
                // The steps run on a thread of their own, then the board plays all they sent.
                Action<IEnumerable<OfflineAction>> play = steps =>
                {
                    match.Run("arranged", new ChainedAction(steps));
                    PlayerLoop.Frame();
                    Assert.True(PlayerLoop.RunUntil(() => messages.Count == 0 && !commands.Active, 500));
                };
                // The player left holding the given number of white lanterns, the rest back in the supply.
                var supply = match.LanternPiles[Colors.White];
                Func<int, IEnumerable<OfflineAction>> holdWhite = count => human.LanternPiles[Colors.White].Children.ToList().Select(lantern => new Move(supply).Targeting(lantern))
                    .Concat(Enumerable.Range(0, count).Select(i => new Move(human.LanternPiles[Colors.White]).Targeting(supply.Children.First())));
                var before = activate(10);

                play(holdWhite(1).Concat(match.PlayerTurn(human).Take(1)));
                Assert.Equal(before, scored(10));
                play(holdWhite(2).Concat(match.PlayerTurn(human).Take(1)));
                Assert.Equal(before + 1, scored(10));

                // A white tile placed away from the lake's, by the given player with the given
                // number of white lanterns left in the supply: the player takes the first.
                Func<ZenOfflinePlayer, int, int, IEnumerable<OfflineAction>> placeWhite = (player, left, x) =>
                {
                    var tile = player.Hand.Children.First();
                    var extra = supply.Children.Count() - left;
                    return supply.Children.Take(extra).ToList().Select(lantern => new Move(ai.LanternPiles[Colors.White]).Targeting(lantern))
                        .Concat(human.LanternPiles[Colors.White].Children.Take(-extra).ToList().Select(lantern => new Move(supply).Targeting(lantern)))
                        .Concat(new[] { new ChangeAttribute<Colors[]>(ZenAttributes.ColorList, new[] { Colors.White, Colors.White, Colors.White, Colors.White }).Targeting(tile) })
                        .Concat(match.TileSelectionFinished(player, new TilePlacement(match.GameID, tile.EntityID, x, 30, 0)));
                };
                var x = 30;
                foreach (var id in new[] { 30, 130 })
                {
                    before = activate(id);
                    // The three tiles placed, dealt from the deck.
                    play(match.Deck.Children.Take(3).ToList().Zip(new[] { human, human, ai }, (tile, player) => new Move(player.Hand).Targeting(tile)));
                    play(placeWhite(human, 2, x));
                    Assert.Equal(before, scored(id));
                    play(placeWhite(human, 1, x + 2));
                    Assert.Equal(before + 1, scored(id));
                    play(placeWhite(ai, 1, x + 4));
                    Assert.Equal(before + 1, scored(id));
                    x += 6;
                }

                // A tile placed away from the lake's, between three tiles with platforms whose
                // sides all have the colour of its own side facing them.
                var placed = human.Hand.Children.First();
                var colours = placed.GetAttributeValue(ZenAttributes.ColorList, new Colors[0]);
                var sides = new[] { new Coordinates(0, 1), new Coordinates(1, 0), new Coordinates(0, -1) };
                for (var side = 0; side < sides.Length; side++)
                {
                    var platform = match.Deck.Children.First();
                    platform.Has(ZenAttributes.HasPlatform, true).Has(ZenAttributes.ColorList, Enumerable.Repeat(colours[side], 4).ToArray()).Has(ZenAttributes.Coordinates, new Coordinates(20, 20) + sides[side]);
                    platform.MoveTo(match.Pond, -1);
                }
                var favor = human.GetAttributeValue(ZenAttributes.FavorTokens, 0).Value;
                before = activate(50);
                play(match.TileSelectionFinished(human, new TilePlacement(match.GameID, placed.EntityID, 20, 20, 0)));
                Assert.Equal(favor + 3, human.GetAttributeValue(ZenAttributes.FavorTokens, 0).Value);
                Assert.Equal(before + 1, scored(50));
            });
        }

        /// <summary>
        /// A two-player expansion match on the managers alone, on fresh preferences, parked at the
        /// player's first offer; the steps are given it, its player and the selections it sends
        /// the player.
        /// </summary>
        static void expansionMatch(Action<ZenOfflineMatch, ZenOfflinePlayer, List<SelectionMessage>> steps)
        {
            string previous = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE");
            Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid() + ".json"));
            try
            {
                var asked = new List<SelectionMessage>();
                var host = ZenTests.offlineMatchHost();
                host.AddComponent<NoChallenges>();
                host.GetComponent<SessionProvider>().AddListener<SequenceMessage>(m => { if (m.Msg is SelectionMessage) asked.Add((SelectionMessage)m.Msg); });
                CommandUtil.Execute(new StartOfflineMatch(2, new[] { "You" }, false, 5, true));
                ZenOfflineMatch match = null;
                Assert.True(PlayerLoop.RunUntil(() => (match = match ?? UnityEngine.Object.FindObjectOfType<ZenOfflineMatch>()) != null && asked.Any(), 500));
                steps(match, (ZenOfflinePlayer)match.HumanPlayers.Single(), asked);
            }
            finally
            {
                Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", previous);
            }
        }

        /// <summary>A step of the match's turn run on a thread of its own; what it asks the player, if anything.</summary>
        static SelectionMessage ask(ZenOfflineMatch match, List<SelectionMessage> asked, IEnumerable<OfflineAction> step)
        {
            var before = asked.Count;
            match.Run("rule", new ChainedAction(step));
            return asked.Count > before ? asked.Last() : null;
        }

        // Steps run on two threads side by side, a step a frame as the match's logging (set in the
        // inspector) has them: each thread runs its own steps, none is left undone.
        [Fact]
        public void StepsOnTwoThreadsSideBySideEachRunTheirOwn()
        {
            expansionMatch((match, human, asked) =>
            {
                setField(match, "logging", true);
                match.Run("a", new ChainedAction(new ChangeAttribute<int?>(ZenAttributes.GiftTokens, 7).Targeting(human)));
                match.Run("b", new ChainedAction(new ChangeAttribute<int?>(ZenAttributes.FavorTokens, 9).Targeting(human)));
                Assert.True(PlayerLoop.RunUntil(() => human.GetAttributeValue(ZenAttributes.GiftTokens, 0).Value == 7 && human.GetAttributeValue(ZenAttributes.FavorTokens, 0).Value == 9, 50));
            });
        }

        // A pick of entities is answered as the client answers every SelectionWithTargetsRequired:
        // a SelectionWithTargets whose selection holds the chosen entities in its first target
        // response. The chosen tile is taken into the hand.
        [Fact]
        public void AnEntityPickAnsweredWithASelectionWithTargetsTakesTheChosenEntity()
        {
            expansionMatch((match, human, asked) =>
            {
                var tile = match.Deck.Children.First();
                var pick = Assert.IsType<SelectionWithTargetsRequired>(ask(match, asked, new[] { new Move(human.Hand).Targeting(new offlinePlay.offlineContext.Selected(1)).WithContext(human) }));
                match.Write(new SelectionWithTargets(pick, human.EntityID, new TargetResponse[] { new EntityListTargetResponse(new[] { tile.EntityID }) }));
                Assert.Same(human.Hand, tile.Parent);
            });
        }

        // An attribute removed from an entity with no archetype is gone: read by its key it has
        // no value, and the entity's attributes listed no longer hold it.
        [Fact]
        public void AnAttributeRemovedFromOfflineAttributesIsNeitherReadNorListed()
        {
            var attributes = new OfflineAttributes(null).Has(ZenAttributes.GiftTokens, 3);
            attributes.RemoveAttribute(ZenAttributes.GiftTokens);
            Assert.Null(attributes.GetAttribute(ZenAttributes.GiftTokens).Value);
            Assert.DoesNotContain(attributes, attribute => attribute.Value != null);
        }

        // The drawn rules at their costs: none is offered while its two gift tokens can't be paid
        // (favor to honor, rotating a tile, the emperor's exchange and sets, the end of the turn's
        // dedication). With two, the emperor's exchange of two lanterns that favor can't pay is
        // refused, and a wild lantern for one favor token is taken; then no rule is offered again
        // in that turn.
        [Fact]
        public void TheExpansionsRulesAreOfferedOnlyWhileTheirCostsCanBePaid()
        {
            expansionMatch((match, human, asked) =>
            {
                human.Has(ZenAttributes.GiftTokens, 1).Has(ZenAttributes.FavorTokens, 2);
                // All the red lanterns, also those the AI may have taken if it played first.
                foreach (var lantern in match.Players.Cast<ZenOfflinePlayer>().SelectMany(player => player.LanternPiles[Colors.Red].Children).Concat(match.LanternPiles[Colors.Red].Children).ToList())
                    lantern.MoveTo(human.LanternPiles[Colors.Red]);
                match.DedicationPiles[DedicationTypes.Four_Of_A_Kind].Children.First().MoveTo(match.DedicationPiles[DedicationTypes.Five_Of_A_Kind]);

                match.Playmat.Has(ZenAttributes.RuleList, new[] { Rules.FavorToHonor, Rules.RotateATile });
                Assert.Null(ask(match, asked, match.FavorToHonor(human)));
                Assert.Null(ask(match, asked, match.RotateATile(human)));
                match.Playmat.Has(ZenAttributes.RuleList, new[] { Rules.EmperorExchange, Rules.EndOfTurnDedication });
                Assert.Null(ask(match, asked, match.Dedicate(human, true)));
                var trade = Assert.IsType<TradeTargetsRequired>(ask(match, asked, match.Exchange(human)));
                Assert.False(trade.CanMakeEmperorExchanges);
                match.Write(new TradeTargets(trade));
                match.Playmat.Has(ZenAttributes.RuleList, new[] { Rules.EmperorDedication, Rules.EmperorExchange });
                var sets = Assert.IsType<ExpansionDedicationTargetsRequired>(ask(match, asked, match.Dedicate(human)));
                Assert.Equal(new[] { match.DedicationPiles[DedicationTypes.Four_Of_A_Kind].EntityID }, sets.Requirements.Select(set => set.Dedication));
                match.Write(new DedicationTargets(sets));

                match.Playmat.Has(ZenAttributes.RuleList, new[] { Rules.EmperorExchange, Rules.FavorToHonor });
                human.Has(ZenAttributes.GiftTokens, 2).Has(ZenAttributes.FavorTokens, 1);
                Func<int[]> held = () => new[] { Colors.Blue, Colors.Green, Colors.Red, Colors.Rainbow }.Select(colour => human.LanternPiles[colour].Children.Count())
                    .Concat(new[] { human.GetAttributeValue(ZenAttributes.FavorTokens, 0).Value, human.GetAttributeValue(ZenAttributes.GiftTokens, 0).Value }).ToArray();
                var before = held();
                trade = Assert.IsType<TradeTargetsRequired>(ask(match, asked, match.Exchange(human)));
                Assert.True(trade.CanMakeEmperorExchanges);
                match.Write(new TradeTargets(trade, match.LanternPiles[Colors.Blue].EntityID, match.LanternPiles[Colors.Green].EntityID, human.LanternPiles[Colors.Red].EntityID));
                Assert.Equal(before, held());
                trade = Assert.IsType<TradeTargetsRequired>(ask(match, asked, match.Exchange(human)));
                match.Write(new TradeTargets(trade, match.LanternPiles[Colors.Rainbow].EntityID, human.LanternPiles[Colors.Red].EntityID));
                Assert.Equal(new[] { before[0], before[1], before[2] - 1, before[3] + 1, 0, 0 }, held());
                human.Has(ZenAttributes.GiftTokens, 2).Has(ZenAttributes.FavorTokens, 1);
                Assert.Null(ask(match, asked, match.FavorToHonor(human)));
            });
        }

        // Pavilions at their edges: a placed tile next to a pavilion (the emperor's, on the
        // starting tile) or with a platform gets no pavilion, nor does a player with none left;
        // elsewhere the player may build one, which gives a gift token for a placement that
        // matched. A match against it gives the matching player a gift token, not favor, and its
        // owner one too.
        [Fact]
        public void APavilionIsBuiltAwayFromPavilionsAndPlatformsAndPaysGiftTokensAlsoToItsOwner()
        {
            expansionMatch((match, human, asked) =>
            {
                var ai = (ZenOfflinePlayer)match.Players.Single(player => player != human);
                Func<bool, Coordinates, OfflineEntity> lay = (platform, at) =>
                {
                    var tile = match.Deck.Children.First(card => card.GetAttributeValue(ZenAttributes.HasPlatform, false).Value == platform);
                    tile.Has(ZenAttributes.Coordinates, at);
                    return tile.MoveTo(match.Pond, -1);
                };
                Func<OfflineEntity, AttributeDefinition<int?>, int> held = (entity, attribute) => entity.GetAttributeValue(attribute, 0).Value;

                Assert.Null(ask(match, asked, match.PlacePavilion(human, lay(false, new Coordinates(0, 1)), true)));
                Assert.Null(ask(match, asked, match.PlacePavilion(human, lay(true, new Coordinates(5, 5)), true)));
                var built = lay(false, new Coordinates(-5, -5));
                var before = new[] { held(human, ZenAttributes.PavilionsRemaining), held(human, ZenAttributes.GiftTokens) };
                var choice = Assert.IsType<CustomChoiceRequired>(ask(match, asked, match.PlacePavilion(human, built, true)));
                Assert.Equal("PlacePavilion", choice.Kind);
                match.Write(new GameCustomChoice(match.GameID, 0, choice.Counter));
                Assert.Equal(new[] { held(human, ZenAttributes.Orientation), before[0] - 1, before[1] + 1 }, new[] { held(built, ZenAttributes.PavilionPlayerOrientation), held(human, ZenAttributes.PavilionsRemaining), held(human, ZenAttributes.GiftTokens) });
                human.Has(ZenAttributes.PavilionsRemaining, 0);
                Assert.Null(ask(match, asked, match.PlacePavilion(human, lay(false, new Coordinates(5, -5)), true)));

                // The AI's tile beside the pavilion, turned so that a side matches it.
                var at = new Coordinates(-5, -4);
                var placement = match.Deck.Children.SelectMany(tile => Enumerable.Range(0, 4).Select(facing => new TilePlacement(match.GameID, tile.EntityID, at.x, at.y, facing)))
                    .First(play => match.Pond.GetRewardsForPlay(ai, match.Entities[play.tile], at, play.orientation).Any(reward => reward.Item2 == built));
                var rewarded = new[] { held(ai, ZenAttributes.GiftTokens), held(ai, ZenAttributes.FavorTokens), held(human, ZenAttributes.GiftTokens) };
                Assert.Null(ask(match, asked, match.TileSelectionFinished(ai, placement)));
                Assert.Equal(new[] { rewarded[0] + 1, rewarded[1], rewarded[2] + 1 }, new[] { held(ai, ZenAttributes.GiftTokens), held(ai, ZenAttributes.FavorTokens), held(human, ZenAttributes.GiftTokens) });
            });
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
