using System;
using System.Collections.Generic;
using System.Linq;
using solnerex.core;
using solnerex.core.account;
using zen.enums;
using offlinePlay;
using offlinePlay.offlineEntities;
using solnerex.core.match.selection.messages;
using solnerex.core.match;
using zen.src.match.offlinePlay.entities;
using zen.src.match.offlinePlay.airestrictions;
using UnityEngine;
using zen.attributes;

namespace zen.src.match.offlinePlay {
    /// <summary>
    /// Computer opponent that answers tile placement requests by trying placements ranked by
    /// RewardForPlay, and a custom choice with its first choice; every other selection kind
    /// yields nothing.
    /// </summary>
    public class ZenAIPlayerEntity : ZenOfflinePlayer, IOfflineAIPlayer {
        public ZenAIPlayerEntity(AccountID accountID, string name, int turnsRemaining, int level) : 
        base(accountID, name, turnsRemaining) {
            this.Has(ZenAttributes.Level, level);
            // Level 0 gives 1.0 and level 10 gives 0.0; levels above 10 go negative.
            this.difficulty = 1 - level / 10f;
        }
        private IEnumerable<Colors> allColors {
            get {
                yield return Colors.White;
                yield return Colors.Blue;
                yield return Colors.Red;
                yield return Colors.Orange;
                yield return Colors.Purple;
                // We don't want to handle rainbow in the color selections. Handle it in the AI.
            }
        }

        public int MaxScore {
            get {
                return this.maxScore;
            }
            set {
                this.maxScore = value;
            }
        }


        /// <summary>
        /// Nothing in this file writes to this dictionary.
        /// </summary>
        private readonly Dictionary<DedicationTypes, int> currentDedicationScores = new Dictionary<DedicationTypes, int>();
        private readonly float difficulty;

        private Dictionary<DedicationTypes, int> dedicationScoresForHand = new Dictionary<DedicationTypes, int>();
        private int maxScore = 4;

        public List<int> orientationRestrictions = new List<int>();
        public AITileRestriction tileRestriction = new AITileRestriction(new EntityID[0]);

        public int PavilionWeight = 0;

        System.Collections.IEnumerator IOfflineAIPlayer.SelectFrom(SelectionMessage selection, OfflineMatch match)
        {
            var zenMatch = match as ZenOfflineMatch;
            // The answer is written a frame later, once the match has parked its thread on the
            // selection.
            yield return null;
            if (selection is TradeTargetsRequired)
            {
            }
            else if (selection is CustomChoiceRequired)
            {
                // The first choice: a pavilion is built wherever one may be, and no favor is
                // traded for honor.
                match.Write(new solnerex.core.match.messages.outgoing.GameCustomChoice(match.GameID, 0, selection.Counter));
            }
            else if (selection is TilePlacementRequired)
            {
                var tileSelection = selection as TilePlacementRequired;

                // Every pair of a valid coordinate and a tile from the request; the list order
                // decides the fallback placement below.
                var coordinates =
                    (from tileID in tileSelection.Tiles
                     from coordinate in tileRestriction.GetValidCoordinates(tileID)
                     select Tuple.Create(coordinate, tileID))
                     .ToList();    

                // An empty restriction list allows all four orientations.
                var validOrientations = Enumerable.Range(0, 4).Where(x => CollectionUtil.IsEmpty(orientationRestrictions) || orientationRestrictions.Contains(x));         
                // Plays whose count of rewards to this player is above maxScore are dropped; the
                // rest are ordered by weighted value, best first.
                var plays =
                    (from coordinate in coordinates
                     from orientation in validOrientations
                     select Tuple.Create(coordinate.Item1, coordinate.Item2, orientation, 
                        this.RewardForPlay(zenMatch.Entities[coordinate.Item2], coordinate.Item1, orientation, match as ZenOfflineMatch)
                     ))
                     .Where(play => play.Item4.Item2 <= this.maxScore)
                     .OrderByDescending(play => play.Item4.Item1)
                     .ToList();

                // At the moment, we want to exclude moves that don't capture anything. 
                var preferedPlays = plays.Where(a => a.Item4.Item2 > 1).ToList();

                // Falls back to all scored plays when none of them gives this player more than one
                // reward.
                if (preferedPlays.Count() > 0)
                {
                    plays = preferedPlays;
                }

                // We want to place in a location where we expect to maximize ROI on our tile play.
                // The best play is answered; after all plays which give us scores have been
                // exhausted, fall back to the last valid placement with the first allowed
                // orientation. Nothing is answered when no coordinate is valid.
                if (plays.Count > 0)
                {
                    var play = plays.First();
                    match.Write(new TilePlacement(match.GameID, play.Item2, play.Item1.Item1, play.Item1.Item2, play.Item3) { counter = selection.Counter });
                }
                else if (coordinates.Count() > 0)
                {
                    var lastPlay = coordinates.Last().Item1;
                    match.Write(new TilePlacement(match.GameID, coordinates.Last().Item2, lastPlay.Item1, lastPlay.Item2, validOrientations.First()) { counter = selection.Counter });
                }
            }
            yield break;
        }

        #region heuristics

        private float CoordinateHeuristic(Tuple<int, int> coordinate)
        {
            var x = coordinate.Item1;
            var y = coordinate.Item2;

            // has to be > 0
            return 1;
        }

        #endregion

        #region scoring

        /// <summary>
        /// Returns the weighted value of a play and the number of rewards this player would
        /// receive.
        /// </summary>
        private Tuple<float, float> RewardForPlay(OfflineEntity tile, Tuple<int, int> coordinate, int orientation, ZenOfflineMatch match)
        {
            var tileCoordinates = new Coordinates(coordinate.Item1, coordinate.Item2);
            var potentialRewards = match.Pond.GetRewardsForPlay(this, tile, tileCoordinates, orientation);
            var myReward = 0f;
            var worstReward = 0f;
            // We have to implement our own scoring here. This should look the same as
            // TileSelectionFinished in OfflineMatch.
            foreach (var reward in potentialRewards)
            {
                var recieverOfReward = reward.Item1;
                var tileDestroyed = reward.Item2;


                // Each reward to this player counts 1 in both values.
                if (recieverOfReward == this)
                {
                    myReward = myReward + 1;
                    worstReward = worstReward + 1;
                }

                // Each capture adds 3, plus PavilionWeight when the captured tile has an owned
                // pavilion, whoever receives it.
                if (tileDestroyed != null)
                {
                    if (this.PavilionWeight != 0)
                    {
                        var pavilionOwned = tileDestroyed.GetAttributeValue(ZenAttributes.PavilionPlayerOrientation, -1);
                        if (pavilionOwned != null && pavilionOwned >= 0)
                        {
                            myReward = myReward + PavilionWeight;
                        }
                    }
                    myReward = myReward + 3;
                }
            }

            if (tile.GetAttributeValue(ZenAttributes.HasPlatform, false) == true)
            {
                // Just assign some default value to platforms to get them placed sometimes.
                myReward = myReward + 2;
            }

            return Tuple.Create(myReward, worstReward);
        }

        /**
         * Scores the maximum dedication subscore for a set of colors.
         */
        private int scoreForHand(Dictionary<Colors, int> counts, Dictionary<DedicationTypes, int> currentScores, bool emperorDedicationActive)
        {
            int wildLanterns = 0;
            counts.TryGetValue(Colors.Rainbow, out wildLanterns);
            // Copies so that zeroing entries leaves the caller's scores untouched; the field keeps
            // the last evaluated hand.
            dedicationScoresForHand = new Dictionary<DedicationTypes, int>(currentScores);
            if (!satisfiesDedication(wildLanterns, counts, new int[] { 1, 1, 1, 1, 1, 1, 1 }))
            {
                dedicationScoresForHand[DedicationTypes.One_Of_Each] = 0;
            }
            if (!satisfiesDedication(wildLanterns, counts, new int[] { 2, 2, 2 }))
            {
                dedicationScoresForHand[DedicationTypes.Three_Pair] = 0;
            }

            // Emperor dedications 
            if (!satisfiesDedication(wildLanterns, counts, new int[] { 4 }))
            {
                dedicationScoresForHand[DedicationTypes.Four_Of_A_Kind] = 0;
            }
            // Full House, Five Unique and Five Of A Kind score only while the emperor dedication
            // is active; Four Of A Kind does not check it.
            if (!emperorDedicationActive || !satisfiesDedication(wildLanterns, counts, new int[] { 3, 2 }))
            {
                dedicationScoresForHand[DedicationTypes.Full_House] = 0;
            }
            if (!emperorDedicationActive || !satisfiesDedication(wildLanterns, counts, new int[] { 1, 1, 1, 1, 1 }))
            {
                dedicationScoresForHand[DedicationTypes.Five_Unique] = 0;
            }
            if (!emperorDedicationActive || !satisfiesDedication(wildLanterns, counts, new int[] { 5 }))
            {
                dedicationScoresForHand[DedicationTypes.Five_Of_A_Kind] = 0;
            }
            // Max throws when currentScores is empty.
            return dedicationScoresForHand.Max(kvp => kvp.Value);
        }

        private bool satisfiesDedication(int wildLanterns, Dictionary<Colors, int> colors, params int[] counts)
        {
            // Greedy check: the largest requirement is paired with the most common colour and
            // rainbow covers each shortfall, e.g. needs [2,2,2] against Red 3, Blue 1 and one
            // rainbow fails, since blue lacks one and the third pair lacks two.
            var orderedPlayerValues = counts.OrderByDescending(a => a).ToList();
            var orderedColors = colors.Where(a => a.Key != Colors.Rainbow).OrderByDescending(a => a.Value).ToList();
            for (var i = 0; i < orderedPlayerValues.Count(); i++)
            {
                if (i < orderedColors.Count())
                {
                    wildLanterns = wildLanterns - Mathf.Max(0, orderedPlayerValues[i] - orderedColors[i].Value);
                }
                else
                {
                    // With fewer colours than requirements, rainbow has to cover the whole
                    // requirement.
                    wildLanterns = wildLanterns - orderedPlayerValues[i];
                }
            }
            return wildLanterns >= 0;
        }

        #endregion
    }
}
