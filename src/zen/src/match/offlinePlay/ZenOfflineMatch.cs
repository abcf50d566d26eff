using System;
using System.Linq;
using JetBrains.Annotations;
using UnityEngine;
using System.Collections.Generic;
using solnerex.core;
using solnerex.core.account;
using solnerex.core.attributes;
using solnerex.core.match;
using solnerex.core.localization;
using offlinePlay;
using offlinePlay.offlineActions;
using offlinePlay.offlineContext;
using offlinePlay.offlinePlay.offlineActions;
using solnerex.core.match.messages.outgoing;
using offlinePlay.offlineEntities;
using zen.attributes;
using zen.enums;
using zen.src.match.offlinePlay.actions;
using zen.src.match.offlinePlay.entities;
using zen.src.match.offlinePlay.zen;
using zen.src.match.offlinePlay.airestrictions;
using zen.src.match.selection.messages;
using zen.src.challenges.definitions;
using zen.src.challenges.events;
using solnerex.core.match.selection.messages;

namespace zen.src.match.offlinePlay
{
    /// <summary>
    /// Offline match for Zen.
    /// </summary>
    public class ZenOfflineMatch : OfflineMatch 
    {
		#region Properties

        public OfflineEntity Playmat { get; private set; }
        public OfflinePlayerEntity[] HumanPlayers { get; private set; }
        public List<OfflinePlayerEntity> Players { get; private set; }
        public OfflineEntity Deck { get; private set; }
        public PondEntity Pond { get; private set; }
		public Dictionary<Colors, OfflineEntity> LanternPiles { get; private set; }
		public Dictionary<DedicationTypes, OfflineEntity> DedicationPiles { get; private set; }
        
        private string[] humanAccountNames = null;
		

		#endregion

		#region Rules

		/// <summary>
		/// Returns true if the passed rule is in play
		/// </summary>
		/// <param name="rule">The rule to check for</param>
		/// <returns>true if it's a rule in play</returns>
	    public bool HasRule(Rules rule)
	    {
		    // A playmat without a rule list reads as an empty array, so no rule is in play.
		    return Playmat.GetAttributeValue(ZenAttributes.RuleList, new Rules[0]).Contains(rule);
	    }

		/// <summary>
		/// Returns if the provided rule exists as a rule in the match and 
		/// has not yet been used in this turn
		/// </summary>
		/// <param name="rule">The rule to check for</param>
		/// <returns>true if it's a valid rule</returns>
	    public bool HasActiveRule(Rules rule)
	    {
		    // A missing UsedExpansionRuleThisTurn reads as false, meaning the rule is still
		    // available this turn.
		    return HasRule(rule) && !Playmat.GetAttributeValue(ZenAttributes.UsedExpansionRuleThisTurn, false).Value;
	    }
        
	    public bool isTutorial
        {
            get
            {
                // These option casts throw if the key is absent or holds another type. Configure
                // must supply them before any read.
                return (bool)GameOptions["isTutorial"];
            }
        }
        
        public bool isPassAndPlay
        {
            get
            {
                return (bool)GameOptions["isPassAndPlay"];
            }
        }
        
        public int aiLevel
        {
            get
            {
                return (int)GameOptions["aiLevel"];
            }
        }

        public bool isExpansion
        {
            get
            {
                return (bool)GameOptions["isExpansion"];
            }
        }

		#endregion

		#region Setup

        /// <summary>
        /// Before the first frame.
        /// </summary>
        private void Start()
        {
            RunMatch(GetMatch());
        }

        /// <summary>
        /// Gets an instance of the match action for the content of this match through configuration methods.
        /// </summary>
        /// <returns>A match action.</returns>
        protected OfflineAction GetMatch()
        {
            ZenOfflineArchetypes archetypes = Finder.FindOrThrow<ZenOfflineArchetypes>();

            // The playmat.
            Playmat = new OfflineEntity("com.sylevia.zen.rules.entities.ZenPlayMat");

	        // The rule list must be set on the playmat before CreateDedications runs, because it
	        // calls HasRule to decide on the emperor piles.
	        if (isExpansion)
	        {
		        // Picks two different indices into the five-rule list below. rand is 0..4 and
		        // rand2 starts at 0..3, and bumping rand2 when it is at or above rand skips rand's
		        // slot. For example, rand=2, rand2=2 gives 3, while rand=3, rand2=1 stays 1, so
		        // the two rules never match.
		        var rand = UnityEngine.Random.Range(0, 5);
		        var rand2 = UnityEngine.Random.Range(0, 4);
		        if (rand <= rand2)
		        {
					rand2++;
		        }

		        Rules[] rules = new Rules[]
		        {
			        Rules.EmperorDedication,
			        Rules.EmperorExchange,
			        Rules.EndOfTurnDedication,
			        Rules.FavorToHonor,
					Rules.RotateATile,
		        };

		        if (isTutorial)
		        {
			        // Tutorials always use FavorToHonor and RotateATile, so scripted scenarios see
			        // the same rules each time.
			        Playmat.Has(ZenAttributes.RuleList, new Rules[] {rules[3], rules[4]});
		        }
		        else
		        {
					Playmat.Has(ZenAttributes.RuleList, new Rules[] {rules[rand], rules[rand2]});
		        }
	        }

            // The pond of lilypads.
            Pond = CreatePond(archetypes);

            // Registering the players and hands.
            Players = CreatePlayers();

            HumanPlayers = Players.Where(player => !(player is IOfflineAIPlayer)).ToArray();
            
            // Figure out starting pond tiles
            Pond.Children.First().Has(ZenAttributes.Orientation,
	            (Players.First().GetAttributeValue(ZenAttributes.Orientation, 0) + 2) % 4);

            // Create remaining infrastructure.
            Deck = CreateDeck(archetypes);
            DedicationPiles = CreateDedications(archetypes);
            LanternPiles = CreateLanterns(archetypes);

            // The expansion tutorial is checked first, because the plain tutorial test would also
            // match it. Its scenario (ExpansionTutorialScenario) is from another version and not
            // built: it plays its fixed deck and seats without one.
            if (isTutorial && isExpansion)
            {
                return new MatchAction(Players, null);
            }
            else if (isTutorial)
            {
				return new MatchAction(Players, new TutorialScenario());
            }
			else
            {
				return new MatchAction(Players, null);
            }
        }

		/// <summary>
		/// Configure the match with the received information.
		/// </summary>
		public void Configure(GameID gameID, AccountID[] humanAccountIDs, string[] humanAccountNames, AccountID[] aiAccountIDs,
			Dictionary<string, System.Object> options)
		{
			// Dictionary.Add throws if the caller already set isPassAndPlay. Pass-and-play is on
			// only when more than one human is seated.
			options.Add("isPassAndPlay", humanAccountIDs.Length > 1);
			// Names are stored before base.Configure so that CreatePlayers can pair them with
			// HumanAccountIDs by index. Both arrays need the same length.
			this.humanAccountNames = humanAccountNames;
            base.Configure(gameID, humanAccountIDs, aiAccountIDs, options);
		}

        public GameNameScorePair[] GetGameNameScoreList()
        {
            return Players.Select(
                a =>
                new GameNameScorePair(a.GetAttributeValue(ZenAttributes.Name, new LocalizableText("")).ID, a.GetAttributeValue(ZenAttributes.Points, 0).Value))
                    .ToArray();
        }
		#endregion

		#region Turns

        /// <summary>
        /// One turn, passed to the player: they may exchange lanterns and make their dedications
        /// (before the tile, as the client asks them) and discard down to 12 lanterns, then place a
        /// tile from their hand next to the pond, everyone takes the lanterns the placement gives
        /// them, and the player draws a tile. A player with no tile left, in the last round, only
        /// exchanges, dedicates and discards.
        /// With the expansion the player may build a pavilion on the placed tile and may use one
        /// of the two drawn rules, each at its point of the turn.
        /// </summary>
        public IEnumerable<OfflineAction> PlayerTurn(ZenOfflinePlayer player)
        {
            yield return new SequenceAction("PassToPlayer", new ChangeAttribute<AccountID>(ZenAttributes.CurrentTurnPlayer, player.AccountID).Targeting(Playmat));
            if (Playmat.GetAttributeValue(ZenAttributes.UsedExpansionRuleThisTurn, false).Value)
            {
                yield return new ChangeAttribute<bool?>(ZenAttributes.UsedExpansionRuleThisTurn, false).Targeting(Playmat);
            }
            foreach (var action in Exchange(player).Concat(FavorToHonor(player)).Concat(Dedicate(player)).Concat(Discard(player)))
            {
                yield return action;
            }
            if (!player.Hand.Children.Any())
            {
                yield break;
            }
            foreach (var action in RotateATile(player))
            {
                yield return action;
            }
            yield return new OfflineMessageAction(new TilePlacementRequired
            {
                Tiles = player.Hand.Children.Select(tile => tile.EntityID).ToList(),
                // As the server sends them: the free spots next to the pond, for any tile.
                ValidCoordinates = player.Hand.Children.SelectMany(tile => new AITileRestriction().GetValidCoordinates(tile.EntityID)).Distinct().ToList(),
            }, player);

            foreach (var action in TileSelectionFinished(player, (TilePlacement)SelectionResponse))
            {
                yield return action;
            }
            foreach (var action in Dedicate(player, true))
            {
                yield return action;
            }
            if (Deck.Children.Any())
            {
                yield return new Move(player.Hand).Targeting(Deck.Children.First());
            }
        }

        /// <summary>
        /// Whether the player may use the drawn rule now: it is in play, no rule was used this turn
        /// and they can pay its two gift tokens.
        /// </summary>
        private bool CanUse(ZenOfflinePlayer player, Rules rule)
        {
            return HasActiveRule(rule) && new SpendGiftTokens(2).CanBePaid(new OfflineContext(player));
        }

        /// <summary>
        /// The player pays two gift tokens for the rule, and no other rule is used this turn.
        /// </summary>
        private IEnumerable<OfflineAction> UseRule(ZenOfflinePlayer player)
        {
            yield return new SpendGiftTokens(2).Targeting(player);
            yield return new ChangeAttribute<bool?>(ZenAttributes.UsedExpansionRuleThisTurn, true).Targeting(Playmat);
        }

        /// <summary>
        /// While a human holds two favor tokens, they may give a lantern back to the supply for one
        /// of another colour from it, paying the two tokens; an empty trade ends the exchanges.
        /// With the emperor exchange they may instead, for its rule, take two lanterns of
        /// different colours for their two tokens, or a wild lantern for one token.
        /// </summary>
        public IEnumerable<OfflineAction> Exchange(ZenOfflinePlayer player)
        {
            while (!(player is IOfflineAIPlayer))
            {
                var favor = player.GetAttributeValue(ZenAttributes.FavorTokens, 0).Value;
                var emperor = favor >= 1 && CanUse(player, Rules.EmperorExchange);
                if (favor < 2 && !emperor)
                {
                    yield break;
                }
                yield return new OfflineMessageAction(new TradeTargetsRequired
                {
                    ValidInHand = player.LanternPiles.Values.Where(pile => pile.Children.Any()).Select(pile => pile.EntityID).ToList(),
                    ValidInBank = LanternPiles.Values.Where(pile => pile.Children.Any()).Select(pile => pile.EntityID).ToList(),
                    CanMakeEmperorExchanges = emperor,
                }, player);
                var trade = ((TradeTargets)SelectionResponse).trade;
                if (trade == null || trade.Length < 2 || trade.Length > 3)
                {
                    yield break;
                }
                var bank = trade.Take(trade.Length - 1).Select(id => Entities[id]).ToList();
                var hand = Entities[trade.Last()];
                var wild = emperor && bank.Count == 1 && bank[0] == LanternPiles[Colors.Rainbow];
                var cost = wild ? 1 : 2;
                if (favor < cost || (bank.Count == 2 && (!emperor || bank[0] == bank[1] || bank.Contains(LanternPiles[Colors.Rainbow]))))
                {
                    yield break;
                }
                if (wild || bank.Count == 2)
                {
                    foreach (var action in UseRule(player))
                    {
                        yield return action;
                    }
                }
                yield return new[] { new Move(LanternPiles[hand.GetAttributeValue(ZenAttributes.Color, Colors.White).Value]).Targeting(hand.Children.First()) }
                    .Concat(bank.Select(pile => new Move(player.LanternPiles[pile.GetAttributeValue(ZenAttributes.Color, Colors.White).Value]).Targeting(pile.Children.First())))
                    .Concat(new[] { new ChangeAttribute<int?>(ZenAttributes.FavorTokens, favor - cost).Targeting(player) }).AsSequence("TradeCards");
            }
        }

        /// <summary>
        /// With favor to honor, the player may pay its rule to turn one or two favor tokens into as
        /// many points of honor; the first choice turns none.
        /// </summary>
        public IEnumerable<OfflineAction> FavorToHonor(ZenOfflinePlayer player)
        {
            var favor = Math.Min(2, player.GetAttributeValue(ZenAttributes.FavorTokens, 0).Value);
            if (favor < 1 || !CanUse(player, Rules.FavorToHonor))
            {
                yield break;
            }
            yield return new OfflineMessageAction(new CustomChoiceRequired
            {
                Kind = "FavorToHonor",
                Prompt = new LocalizableText("Trade <b>Favor</b> for <b>Honor</b>?"),
                Buttons = Enumerable.Range(0, favor + 1).Select(amount => new LocalizableText(amount == 0 ? "None" : amount.ToString())).ToArray(),
            }, player);
            var traded = ((GameCustomChoice)SelectionResponse).Choice;
            if (traded < 1 || traded > favor)
            {
                yield break;
            }
            foreach (var action in UseRule(player))
            {
                yield return action;
            }
            yield return new ModifyAttribute(ZenAttributes.FavorTokens, -traded).Targeting(player);
            yield return new ModifyAttribute(ZenAttributes.Points, traded).Targeting(player);
        }

        /// <summary>
        /// With rotate a tile, a human may pay its rule to turn a tile of the pond that still has
        /// a free side to another orientation before placing theirs; no tile declines.
        /// </summary>
        public IEnumerable<OfflineAction> RotateATile(ZenOfflinePlayer player)
        {
            if (player is IOfflineAIPlayer || !CanUse(player, Rules.RotateATile))
            {
                yield break;
            }
            var tiles = Pond.Children.Where(tile => Pond.TilesNextTo(tile.GetAttributeValue(ZenAttributes.Coordinates, new Coordinates(0, 0))).Count() < 4).ToList();
            yield return new OfflineMessageAction(new TileRotationRequired { Tiles = tiles.Select(tile => tile.EntityID).ToList() }, player);
            var rotation = (TileRotation)SelectionResponse;
            var rotated = tiles.FirstOrDefault(tile => tile.EntityID == rotation.tile);
            if (rotated == null)
            {
                yield break;
            }
            foreach (var action in UseRule(player))
            {
                yield return action;
            }
            yield return new ChangeAttribute<int?>(ZenAttributes.Orientation, rotation.orientation).Targeting(rotated);
        }

        /// <summary>
        /// Places the chosen tile and hands out the lanterns: one for each side that matches its
        /// neighbour, and one to every player for the side facing them, while the supply lasts. A
        /// match against a tile with a platform also gives a favor token; against a pavilion a gift
        /// token, and one to the pavilion's owner when that is another player. Then the player may
        /// build a pavilion on the tile.
        /// </summary>
        public IEnumerable<OfflineAction> TileSelectionFinished(ZenOfflinePlayer player, TilePlacement placement)
        {
            var tile = Entities[placement.tile];
            var coordinates = new Coordinates(placement.locationX, placement.locationY);
            var rewards = Pond.GetRewardsForPlay(player, tile, coordinates, placement.orientation);
            // The board is told where the tile lies and how it is turned, as the rotate a tile rule
            // and the placements after it read them.
            yield return new SequenceAction("PlacePondTile", new ChangeAttribute<Coordinates>(ZenAttributes.Coordinates, coordinates).Targeting(tile),
                new ChangeAttribute<int?>(ZenAttributes.Orientation, placement.orientation).Targeting(tile), new Move(Pond, -1).Targeting(tile));
            yield return Payout(player, rewards).AsSequence("PondTilePayout");
            foreach (var action in PlacePavilion(player, tile, rewards.Any(reward => reward.Item4)))
            {
                yield return action;
            }
        }

        /// <summary>
        /// What a placement pays, reward by reward: the lantern while the supply has one, and for a
        /// match the favor or gift tokens. The challenges of the human players count the lanterns
        /// by colour and the tokens it gave them, the last lantern of a colour they took from the
        /// supply and, when a human placed the tile, the opponents it left without the lantern of
        /// the side facing them, its supply being out. (The client can't count them: the players'
        /// attributes it was sent with the game's state are this match's own, and its payout
        /// sequence is another version's.)
        /// </summary>
        private IEnumerable<OfflineAction> Payout(ZenOfflinePlayer player, List<Tuple<ZenOfflinePlayer, OfflineEntity, Colors, bool>> rewards)
        {
            int blocked = 0, favor = 0, gifts = 0;
            var lanterns = new Dictionary<Colors, int>();
            foreach (var reward in rewards)
            {
                var supply = LanternPiles[reward.Item3];
                if (supply.Children.Any())
                {
                    yield return new Move(reward.Item1.LanternPiles[reward.Item3]).Targeting(supply.Children.First());
                    if (!(reward.Item1 is IOfflineAIPlayer))
                    {
                        lanterns[reward.Item3] = (lanterns.ContainsKey(reward.Item3) ? lanterns[reward.Item3] : 0) + 1;
                        if (!supply.Children.Any())
                        {
                            new LastBankLanternTaken(reward.Item3).Fire();
                        }
                    }
                }
                else if (reward.Item1 != player && !reward.Item4)
                {
                    blocked++;
                }
                var pavilion = reward.Item2 == null ? -1 : reward.Item2.GetAttributeValue(ZenAttributes.PavilionPlayerOrientation, -1).Value;
                if (pavilion >= 0)
                {
                    yield return new ModifyAttribute(ZenAttributes.GiftTokens, 1).Targeting(reward.Item1);
                    gifts += reward.Item1 is IOfflineAIPlayer ? 0 : 1;
                    foreach (var owner in Players.Where(other => other != reward.Item1 && other.GetAttributeValue(ZenAttributes.Orientation, 0) == pavilion))
                    {
                        yield return new ModifyAttribute(ZenAttributes.GiftTokens, 1).Targeting(owner);
                        gifts += owner is IOfflineAIPlayer ? 0 : 1;
                    }
                }
                else if (reward.Item2 != null)
                {
                    yield return new ChangeAttribute<int?>(ZenAttributes.FavorTokens, reward.Item1.GetAttributeValue(ZenAttributes.FavorTokens, 0) + 1).Targeting(reward.Item1);
                    favor += reward.Item1 is IOfflineAIPlayer ? 0 : 1;
                }
            }
            if (lanterns.Count > 0)
            {
                new ReceiveLanternsEvent(lanterns, "PondTilePayout").Fire();
            }
            if (favor > 0)
            {
                new ReceiveFavorTokensEvent(favor).Fire();
            }
            if (gifts > 0)
            {
                new ReceiveGiftTokensEvent(gifts).Fire();
            }
            if (blocked > 0 && !(player is IOfflineAIPlayer))
            {
                new BlockedOpponentLanternRewards(blocked).Fire();
            }
        }

        /// <summary>
        /// With the expansion a player with a pavilion left may build it on the tile they placed,
        /// unless the tile has a platform or a pavilion is next to it; building it gives a gift
        /// token when the placement matched a colour. The first choice builds it.
        /// </summary>
        public IEnumerable<OfflineAction> PlacePavilion(ZenOfflinePlayer player, OfflineEntity tile, bool matched)
        {
            var pavilions = player.GetAttributeValue(ZenAttributes.PavilionsRemaining, 0).Value;
            if (pavilions < 1 || tile.GetAttributeValue(ZenAttributes.HasPlatform, false).Value
                || Pond.TilesNextTo(tile.GetAttributeValue(ZenAttributes.Coordinates, new Coordinates(0, 0))).Any(other => other.GetAttributeValue(ZenAttributes.PavilionPlayerOrientation, -1) >= 0))
            {
                yield break;
            }
            yield return new OfflineMessageAction(new CustomChoiceRequired
            {
                Kind = "PlacePavilion",
                Prompt = new LocalizableText("Build a <b>Pavilion</b> on this tile?"),
                Buttons = new[] { new LocalizableText("Build"), new LocalizableText("Skip") },
                SourceEntity = tile.EntityID,
            }, player);
            if (((GameCustomChoice)SelectionResponse).Choice != 0)
            {
                yield break;
            }
            yield return new ChangeAttribute<int?>(ZenAttributes.PavilionPlayerOrientation, player.GetAttributeValue(ZenAttributes.Orientation, 0)).Targeting(tile);
            yield return new ChangeAttribute<int?>(ZenAttributes.PavilionsRemaining, pavilions - 1).Targeting(player);
            if (matched)
            {
                yield return new ModifyAttribute(ZenAttributes.GiftTokens, 1).Targeting(player);
                if (!(player is IOfflineAIPlayer))
                {
                    new ReceiveGiftTokensEvent(1).Fire();
                }
            }
        }

        /// <summary>
        /// The lanterns each set takes, one count per colour; the emperor's sets last.
        /// </summary>
        private static readonly Dictionary<DedicationTypes, int[]> Sets = new Dictionary<DedicationTypes, int[]>
        {
            { DedicationTypes.Four_Of_A_Kind, new[] { 4 } },
            { DedicationTypes.Three_Pair, new[] { 2, 2, 2 } },
            { DedicationTypes.One_Of_Each, new[] { 1, 1, 1, 1, 1, 1, 1 } },
            { DedicationTypes.Five_Of_A_Kind, new[] { 5 } },
            { DedicationTypes.Full_House, new[] { 3, 2 } },
            { DedicationTypes.Five_Unique, new[] { 1, 1, 1, 1, 1 } },
        };

        /// <summary>
        /// The dedications the player can make now: a set whose pile still has tokens and whose
        /// lanterns they hold; the emperor's sets only while the player may use their rule.
        /// </summary>
        private List<DedicationTypes> ValidDedications(ZenOfflinePlayer player, bool emperor)
        {
            return Sets.Keys.Where(type => (emperor || !EmperorSets.Contains(type)) && DedicationPiles[type].Children.Any() && Pay(player, Sets[type], ColoursByCount(player)) != null).ToList();
        }

        private static readonly DedicationTypes[] EmperorSets = { DedicationTypes.Five_Of_A_Kind, DedicationTypes.Full_House, DedicationTypes.Five_Unique };

        /// <summary>
        /// An AI player makes every dedication it can, the most valuable token first. A human is
        /// asked which dedication to make and with which colours, until they make none or can
        /// make no more; colours that can't pay for the set are asked again. An emperor's set is
        /// paid for with its rule. At the end of the turn, with its rule, one dedication of the
        /// base sets is made, paid for with the rule.
        /// </summary>
        public IEnumerable<OfflineAction> Dedicate(ZenOfflinePlayer player, bool endOfTurn = false)
        {
            if (endOfTurn && !CanUse(player, Rules.EndOfTurnDedication))
            {
                yield break;
            }
            Func<List<DedicationTypes>> validNow = () => ValidDedications(player, !endOfTurn && CanUse(player, Rules.EmperorDedication));
            for (var valid = validNow(); valid.Any(); valid = validNow())
            {
                DedicationTypes type;
                List<OfflineEntity> colours;
                if (player is IOfflineAIPlayer)
                {
                    type = valid.OrderByDescending(t => DedicationPiles[t].Children.First().GetAttributeValue(ZenAttributes.Points, 0)).First();
                    colours = ColoursByCount(player);
                }
                else
                {
                    if (isExpansion)
                    {
                        yield return new OfflineMessageAction(new ExpansionDedicationTargetsRequired
                        {
                            Requirements = valid.Select(t => new ExpansionDedicationRequirements
                            {
                                Dedication = DedicationPiles[t].EntityID,
                                ValidColors = player.LanternPiles.Where(pile => pile.Key != Colors.Rainbow).Select(pile => pile.Value.EntityID).ToList(),
                                NumColorsToPick = Sets[t],
                            }).ToList(),
                        }, player);
                    }
                    else
                    {
                        yield return new OfflineMessageAction(new DedicationTargetsRequired
                        {
                            Requirements = valid.Select(t => new DedicationRequirements
                            {
                                Dedication = DedicationPiles[t].EntityID,
                                ValidColors = player.LanternPiles.Where(pile => pile.Key != Colors.Rainbow).Select(pile => pile.Value.EntityID).ToList(),
                                NumColorsToPick = Sets[t].Length,
                            }).ToList(),
                        }, player);
                    }
                    var answer = (DedicationTargets)SelectionResponse;
                    if (answer.dedication == null)
                    {
                        yield break;
                    }
                    type = DedicationPiles.First(pile => pile.Value.EntityID.Equals(answer.dedication[0])).Key;
                    colours = ((IEnumerable<EntityID>)answer.dedication[1]).Select(id => Entities[id]).ToList();
                }
                var paid = Pay(player, Sets[type], colours);
                if (paid == null || !valid.Contains(type))
                {
                    continue;
                }
                if (endOfTurn || EmperorSets.Contains(type))
                {
                    foreach (var action in UseRule(player))
                    {
                        yield return action;
                    }
                }
                var token = DedicationPiles[type].Children.First();
                yield return ToSupply(paid)
                    .Concat(new[] { new Move(player.Dedications).Targeting(token), new ChangeAttribute<int?>(ZenAttributes.Points, player.GetAttributeValue(ZenAttributes.Points, 0) + token.GetAttributeValue(ZenAttributes.Points, 0)).Targeting(player) })
                    .AsSequence("DedicateLanterns");
                if (endOfTurn)
                {
                    yield break;
                }
            }
        }

        /// <summary>
        /// A player holding more than 12 lanterns gives those above 12 back to the supply, moved
        /// as a dedication's lanterns are. A human picks them from their lanterns, and is asked
        /// again until they pick that many of their own; an AI gives up those of its fullest
        /// colours first, the order its dedications pay in, and keeps its rainbow lanterns.
        /// </summary>
        public IEnumerable<OfflineAction> Discard(ZenOfflinePlayer player)
        {
            var hand = player.LanternPiles.Values.SelectMany(pile => pile.Children).ToList();
            var excess = hand.Count - 12;
            var discarded = ColoursByCount(player).SelectMany(pile => pile.Children).Take(excess).ToList();
            while (excess > 0 && !(player is IOfflineAIPlayer))
            {
                yield return new OfflineMessageAction(new DiscardTargetsRequired
                {
                    ValidInHand = hand.Select(lantern => lantern.EntityID).ToList(),
                    NumberToDiscard = excess,
                }, player);
                discarded = (((DiscardTargets)SelectionResponse).discard ?? new EntityID[0]).Distinct().Select(id => hand.FirstOrDefault(lantern => lantern.EntityID.Equals(id))).ToList();
                if (discarded.Count == excess && !discarded.Contains(null))
                {
                    break;
                }
            }
            if (excess > 0)
            {
                yield return ToSupply(discarded).AsSequence("DedicateLanterns");
            }
        }

        /// <summary>
        /// The lanterns moved back to the supply pile of their colour.
        /// </summary>
        private IEnumerable<OfflineAction> ToSupply(IEnumerable<OfflineEntity> lanterns)
        {
            return lanterns.Select(lantern => new Move(LanternPiles[lantern.GetAttributeValue(ZenAttributes.Color, Colors.White).Value]).Targeting(lantern));
        }

        /// <summary>
        /// The player's colour piles, the fullest first.
        /// </summary>
        private List<OfflineEntity> ColoursByCount(ZenOfflinePlayer player)
        {
            return player.LanternPiles.Where(pile => pile.Key != Colors.Rainbow).Select(pile => pile.Value)
                .OrderByDescending(pile => pile.Children.Count()).ToList();
        }

        /// <summary>
        /// The lanterns that pay for a set, each count from its own colour pile in the given
        /// order, rainbow lanterns making up what a colour lacks; null if the piles can't pay or
        /// a colour is named twice.
        /// </summary>
        private List<OfflineEntity> Pay(ZenOfflinePlayer player, int[] counts, List<OfflineEntity> colours)
        {
            if (colours.Distinct().Count() != colours.Count || colours.Any(pile => pile.Parent != player || pile == player.LanternPiles[Colors.Rainbow]))
            {
                return null;
            }
            var rainbow = player.LanternPiles[Colors.Rainbow].Children.ToList();
            var paid = new List<OfflineEntity>();
            for (var i = 0; i < counts.Length; i++)
            {
                var own = i < colours.Count ? colours[i].Children.Take(counts[i]).ToList() : new List<OfflineEntity>();
                var wild = counts[i] - own.Count;
                if (wild > rainbow.Count)
                {
                    return null;
                }
                paid.AddRange(own);
                paid.AddRange(rainbow.Take(wild));
                rainbow = rainbow.Skip(wild).ToList();
            }
            return paid;
        }

        /// <summary>
        /// The final standings: every player's points, favor tokens and lanterns (the client ends
        /// the match for the challenges once it has played the match up to them).
        /// </summary>
        public override OfflineAction GetGameResults()
        {
            return new global::zen.src.match.selection.messages.GameResults { results = Players.Cast<ZenOfflinePlayer>().Select(p => new GameResultsEntry(p.AccountID, p.GetAttributeValue(ZenAttributes.Points, 0).Value, p.GetAttributeValue(ZenAttributes.FavorTokens, 0).Value, p.LanternPiles.Values.Sum(pile => pile.Children.Count()))).ToArray() }.Send();
        }

        /// <summary>
        /// The AI decides on the match as it stands; nothing is prepared first.
        /// </summary>
        public override OfflineAction GetPreAIDecisionAction(SelectionMessage selection)
        {
            return new NoopAction();
        }

		#endregion

		#region Utility

        /// <summary>
        /// Creates human and AI players in the configured order.
        /// </summary>
        /// <returns>A competitive list of players.</returns>
		private List<OfflinePlayerEntity> CreatePlayers()
		{
 // Here are the 20 names
			string[] names = {"Aria", "Bram", "Cora", "Dex", "Elin", "Finn", "Gale", "Hale", "Iris", "Jory", "Kara", "Lior", "Mira", "Noor", "Orin", "Pia", "Quin", "Rhea", "Sol", "Tova"};

			ListUtil.Shuffle(names);

            // Create all players in the configured index order so that they appear correctly in the player queue.
            // Entities will be placed in their positions after being created based on their chosen index.
            List<OfflinePlayerEntity> unshuffledPlayers = new List<OfflinePlayerEntity>();
            
            var numStartingLanterns = 0;
            var numStartingPavilions = 0;
            
            // Add expansion pieces
            switch (this.AIAccountIDs.Length + this.HumanAccountIDs.Length)
            {
	            // Starting lanterns and pavilions per player depend on the total seat count.
	            // Counts outside 2..4 leave both at 0.
	            case 4:
		            numStartingLanterns = 8;
		            numStartingPavilions = 2;
		            break;
	            case 3:
		            numStartingLanterns = 9;
					numStartingPavilions = 2;
					break;
				case 2:
		            numStartingLanterns = 11;
		            numStartingPavilions = 3;
					break;
			}
			
			// Humans are built first but queued last, after all AI players are placed, so their
			// slot can be chosen by mode.
			OfflinePlayerEntity[] humanPlayers = new OfflinePlayerEntity[this.HumanAccountIDs.Length];
			
			for( int i = 0; i < this.HumanAccountIDs.Length; i++ )
			{
				humanPlayers[i] = new ZenOfflinePlayer(this.HumanAccountIDs[i], humanAccountNames[i], numStartingLanterns);
				if (isExpansion)
				{
					humanPlayers[i].Has(ZenAttributes.PavilionsRemaining, numStartingPavilions).Has(ZenAttributes.GiftTokens, 0);
				}
						
				humanPlayers[i].MoveTo(Playmat);
			}

            int pos = 0;
			var rnd = new System.Random();

			foreach (AccountID accountId in this.AIAccountIDs)
			{
				// AI players take names in shuffled order, one per AI account, and humans keep
				// their account names.
				ZenAIPlayerEntity player = new ZenAIPlayerEntity(accountId, names[pos], numStartingLanterns, this.aiLevel);
				if (isExpansion)
				{
					player.Has(ZenAttributes.PavilionsRemaining, numStartingPavilions).Has(ZenAttributes.GiftTokens, 0);
				}

				player.MoveTo(Playmat);
				unshuffledPlayers.Add(player);
				
				pos++;
			}
			

			// For tutorial mode, insert Player 1 (human) player after the second AI player.
			if (isTutorial && isExpansion)
			{
				// In the expansion tutorial the human always takes the first turn.
				unshuffledPlayers.Insert(0, humanPlayers[0]);
			}
			else if (isTutorial)
            {
				// The tutorial puts the human third in the queue, which needs at least two AI
				// players already in the list.
				unshuffledPlayers.Insert(2, humanPlayers[0]);
			}
			else
			{
				foreach (var player in humanPlayers)
				{
					// The upper bound of Random.Range for ints is exclusive, so Count + 1 lets a
					// human also land at the end of the queue.
					unshuffledPlayers.Insert(UnityEngine.Random.Range(0, unshuffledPlayers.Count + 1), player);
				}
			}
			

			// Orient players around the playmat
			if (unshuffledPlayers.Count > 2)
			{
				// With three or more players, the seat orientation equals the queue index (0..3).
				for (var i = 0; i < unshuffledPlayers.Count; i++)
				{
					unshuffledPlayers[i].Has(ZenAttributes.Orientation, i);	
				}
			}
			else
			{
				// Two players sit opposite each other at orientations 0 and 2. This branch assumes
				// exactly two players, because fewer would fail at the index.
				unshuffledPlayers[0].Has(ZenAttributes.Orientation, 0);	
				unshuffledPlayers[1].Has(ZenAttributes.Orientation, 2);	
			}
				

			return unshuffledPlayers;
		}

        /// <summary>
        /// Creates the shared deck for the game.
        /// </summary>
        /// <param name="archetypes">The archetypes used to generate entities.</param>
        /// <returns>A tile deck.</returns>
        private OfflineEntity CreateDeck(ZenOfflineArchetypes archetypes)
        {
            // The deck, like every pile, is parented to the playmat, so Playmat must be created
            // first.
            OfflineEntity deck = new OfflinePile("deck").MoveTo(Playmat);
            List<OfflineArchetype> shuffledLakeTiles = new List<OfflineArchetype>(archetypes.LakeTiles);

			int numMiddleTiles = 0;
			int numberOfPlayers = (this.AIAccountIDs.Length + HumanPlayers.Length);
			
	        switch (numberOfPlayers)
	        {
				case 4:
		            // Deck size per player count: 4 players gives 20 + 12 = 32 tiles, 3 gives 18 +
		            // 9 = 27, and 2 gives 16 + 6 = 22. Any other count leaves it at 0, and the
		            // deck is empty.
		            numMiddleTiles = 20 + numberOfPlayers * 3;
					break;
	            case 3:
		            numMiddleTiles = 18 + numberOfPlayers * 3;
					break;
				case 2:
		            numMiddleTiles = 16 + numberOfPlayers * 3;
					break;
			}
			
            for( int i = 0; i < numMiddleTiles; ++i )
            {
                // Drawing sorted tiles in order from the tutorial rules.
                if (isTutorial && isExpansion)
                {
	                // Each entry of the sorted list is matched by colour sequence. Every lake
	                // archetype with an equal ColorList is added, so one index can add several
	                // tiles or none.
	                List<Colors[]> sortedTiles = archetypes.GetSortedExpansionTutorialDeck();
	                
	                foreach (OfflineArchetype archetype in shuffledLakeTiles)
	                {
		                if( archetype.GetAttribute( ZenAttributes.ColorList ).Value.SequenceEqual(sortedTiles[i]))
		                {
                            archetypes.CreateEntity( archetype, deck );
		                }
	                }
                }
                else if (isTutorial)
                {
                    // The plain tutorial takes the first archetypes in their listed order with no
                    // shuffling.
                    archetypes.CreateEntity( shuffledLakeTiles[i], deck );
                }
                // Draw randomly from the deck for a normal game.
                else
                {
                    // Each drawn archetype is removed, so a normal game never puts the same
                    // archetype in the deck twice.
                    int drawPosition = UnityEngine.Random.Range( 0, shuffledLakeTiles.Count );
                    
                    archetypes.CreateEntity( shuffledLakeTiles[drawPosition], deck );
                    shuffledLakeTiles.RemoveAt( drawPosition );
                }
            }

            return deck;
        }

        /// <summary>
        /// Creates the shared pond for the game.
        /// </summary>
        /// <param name="archetypes">The archetypes used to generate entities.</param>
        /// <returns>A pond.</returns>
        private PondEntity CreatePond(ZenOfflineArchetypes archetypes)
        {
            // MoveTo is cast back to PondEntity, which relies on it returning the same entity.
            PondEntity pond = new PondEntity().MoveTo( Playmat ) as PondEntity;
            OfflineEntity card;

            if (isExpansion)
            {
	            card = archetypes.CreateEntity(archetypes.StartingPavilionTile, pond);
            }
            else
            {
	            card = archetypes.CreateEntity(archetypes.StartingTile, pond);
            }

			// The starting tile anchors the pond grid at (0, 0).
			card.Has(ZenAttributes.Coordinates, new Coordinates(){x = 0, y = 0});

			if (isTutorial)
			{
				// Tutorials fix the starting tile's orientation at 1. GetMatch later overwrites
				// the first pond tile's orientation from the first player's seat.
				card.Has(ZenAttributes.Orientation, 1);
			}

			return pond;
        }

        /// <summary>
        /// Creates the shared dedication piles for the game.
        /// </summary>
        /// <param name="archetypes">The archetypes used to generate entities.</param>
        /// <returns>A set of dedication piles.</returns>
        public Dictionary<DedicationTypes, OfflineEntity> CreateDedications(ZenOfflineArchetypes archetypes)
        {
            Dictionary<DedicationTypes, OfflineEntity> dedicationPiles = new Dictionary<DedicationTypes, OfflineEntity>()
            {
                {DedicationTypes.Four_Of_A_Kind, new OfflinePile("dedication_pile_four_of_a_kind").MoveTo(Playmat)},
                {DedicationTypes.One_Of_Each, new OfflinePile("dedication_pile_one_of_each").MoveTo(Playmat)},
                {DedicationTypes.Three_Pair, new OfflinePile("dedication_pile_three_pair").MoveTo(Playmat)},
                {DedicationTypes.Five_Of_A_Kind, new OfflinePile("dedication_pile_five_of_a_kind").MoveTo(Playmat)},
                {DedicationTypes.Full_House, new OfflinePile("dedication_pile_full_house").MoveTo(Playmat)},
                {DedicationTypes.Five_Unique, new OfflinePile("dedication_pile_five_unique").MoveTo(Playmat)},
            };

            // An archetype with no MinPlayers attribute counts as needing 4 players, so it only
            // enters 4-player games. Expansion-only cards are skipped in the base game.
            foreach( OfflineArchetype dedicationArchetype in archetypes.FourOfAKind.Where( a => a.GetAttributeValue( ZenAttributes.MinPlayers, 4 ) <= this.AIAccountIDs.Length + HumanPlayers.Length 
            && (isExpansion || !a.GetAttributeValue(ZenAttributes.ExpansionOnly, false).Value) ) )
            {
                archetypes.CreateEntity( dedicationArchetype, dedicationPiles[DedicationTypes.Four_Of_A_Kind] );
            }
            
            foreach( OfflineArchetype dedicationArchetype in archetypes.OneOfEach.Where( a => a.GetAttributeValue( ZenAttributes.MinPlayers, 4 ) <= this.AIAccountIDs.Length + HumanPlayers.Length && (isExpansion || !a.GetAttributeValue(ZenAttributes.ExpansionOnly, false).Value) ) )
            {
                archetypes.CreateEntity( dedicationArchetype, dedicationPiles[DedicationTypes.One_Of_Each] );
            }
            
            foreach( OfflineArchetype dedicationArchetype in archetypes.ThreePair.Where( a => a.GetAttributeValue( ZenAttributes.MinPlayers, 4 ) <= this.AIAccountIDs.Length + HumanPlayers.Length && (isExpansion || !a.GetAttributeValue(ZenAttributes.ExpansionOnly, false).Value) ) )
            {
                archetypes.CreateEntity( dedicationArchetype, dedicationPiles[DedicationTypes.Three_Pair] );
            }

            // The emperor piles always exist, but they are filled only when the EmperorDedication
            // rule was drawn.
            if( HasRule( Rules.EmperorDedication ) )
            {
                foreach( OfflineArchetype dedicationArchetype in archetypes.FiveOfAKind.Where( a => a.GetAttributeValue( ZenAttributes.MinPlayers, 4 ) <= this.AIAccountIDs.Length + HumanPlayers.Length ) )
                {
                    archetypes.CreateEntity( dedicationArchetype, dedicationPiles[DedicationTypes.Five_Of_A_Kind] );
                }
                
                foreach( OfflineArchetype dedicationArchetype in archetypes.FullHouse.Where( a => a.GetAttributeValue( ZenAttributes.MinPlayers, 4 ) <= this.AIAccountIDs.Length + HumanPlayers.Length ) )
                {
                    archetypes.CreateEntity( dedicationArchetype, dedicationPiles[DedicationTypes.Full_House] );
                }
                
                foreach( OfflineArchetype dedicationArchetype in archetypes.FiveUnique.Where( a => a.GetAttributeValue( ZenAttributes.MinPlayers, 4 ) <= this.AIAccountIDs.Length + HumanPlayers.Length ) )
                {
                    archetypes.CreateEntity( dedicationArchetype, dedicationPiles[DedicationTypes.Five_Unique] );
                }
            }
            
            return dedicationPiles;
        }

        /// <summary>
        /// Creates the shared lantern piles for the game. 
        /// </summary>
        /// <param name="archetypes">The archetypes used to generate entities.</param>
        /// <returns>A set of lantern piles.</returns>
        public Dictionary<Colors, OfflineEntity> CreateLanterns(ZenOfflineArchetypes archetypes)
        {
            Dictionary<Colors, OfflineEntity> lanternPiles = new Dictionary<Colors, OfflineEntity>()
            {
                {Colors.White, new OfflinePile("lantern_pile_white").MoveTo(Playmat)},
                {Colors.Blue, new OfflinePile("lantern_pile_blue").MoveTo(Playmat)},
                {Colors.Red, new OfflinePile("lantern_pile_red").MoveTo(Playmat)},
                {Colors.Green, new OfflinePile("lantern_pile_green").MoveTo(Playmat)},
                {Colors.Black, new OfflinePile("lantern_pile_black").MoveTo(Playmat)},
				{Colors.Orange, new OfflinePile("lantern_pile_orange").MoveTo(Playmat)},
				{Colors.Purple, new OfflinePile("lantern_pile_purple").MoveTo(Playmat)},
				{Colors.Rainbow, new OfflinePile("lantern_pile_rainbow").MoveTo(Playmat)},
            };

            foreach( var lanternPile in lanternPiles )
            {
                lanternPile.Value.Has( ZenAttributes.Color, lanternPile.Key );

				var numLanterns = 8;
				// Rainbow piles always hold 5 lanterns. Other colours hold 8, 7 (or 6 in the
				// expansion) or 5 for 4, 3 or 2 players, and keep 8 for any other count.
				if (lanternPile.Key == Colors.Rainbow)
				{
					numLanterns = 5;
				}
				else
				{
					switch (this.AIAccountIDs.Length + HumanPlayers.Length)
					{
						case 4:
							numLanterns = 8;
							break;
						case 3:
							if (isExpansion)
							{
								numLanterns = 6;
							}
							else
							{
								numLanterns = 7;
							}
							break;
						case 2:
							numLanterns = 5;
							break;
					}
				}
	           
                for( int i = 0; i < numLanterns; i++ )
                {
                    OfflineEntity lantern = archetypes.CreateEntity( archetypes.Lantern, lanternPile.Value );
                    // Each lantern carries its pile's colour as well as the pile itself.
                    lantern.Has( ZenAttributes.Color, lanternPile.Key );
                }
            }
            
            return lanternPiles;
        }

        #endregion
    }
}
