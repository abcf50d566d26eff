/*
 * Builds a snapshot of a completed flower for offline challenges. It reads the current turn player
 * from the match playmat, groups the flower's owned children by player into a guardian-sum
 * ranking, and sets readonly fields from that data: completion, control, guardian counts and lead
 * margin.
 */
using System.Linq;

using solnerex.core;
using solnerex.core.match;

using offlineChallenges;

using zen.attributes;
using zen.enums;
using zen.src.zen.match;

namespace zen.src.challenges.events {
    public class FlowerCompleted : OfflineChallenges.Event {
        public readonly int numberOfPetals;
        public readonly bool youCompleted;
        public readonly bool youControlled;
        public readonly int yourGuardians;
        public readonly int opponentsGuardians;
        public readonly int opponentsWithInfluence;
        public readonly int influenceDifference;

        public FlowerCompleted(EntityComponent flower) {
            var match = Finder.FindOrThrow<MatchData>();
            var currentTurnPlayer = match.Entities.Playmat.GetAttribute(LotusAttributes.CurrentTurnPlayer).Value;
            // This is a deferred LINQ query ordered by highest sum first, so each use below
            // re-runs the grouping and sorting.
            var influenceMap = flower.Children.Where(a => a.OwningPlayerID != null)
                .GroupBy(a => a.OwningPlayerID)
                .Select(group => new { Key = group.Key, Sum = group.Sum(child => child.GetAttribute(LotusAttributes.NumberOfGuardians).Value.Value) })
                    .OrderByDescending(a => a.Sum);

            numberOfPetals = flower.GetAttribute(LotusAttributes.NumberOfPetals).Value.Value;
            youCompleted = currentTurnPlayer == match.Entities.PlayerAccounts[0];
            // Ties count as control: with sums 3 and 3, both players hold the top sum, so player 0
            // controls if they own either group.
            youControlled = !CollectionUtil.IsEmpty(influenceMap) && influenceMap
                .Where(a => a.Sum == influenceMap.First().Sum)
                .Any(a => a.Key == match.Entities.PlayerAccounts[0]);
            // Counts guardians owned by the current turn player, which need not be the player at
            // PlayerAccounts[0].
            yourGuardians = flower.Children.Count(a => {
                var cardType = a.GetAttribute(LotusAttributes.CardType).Value;
                return cardType == CardTypes.Guardian && a.OwningPlayerID == currentTurnPlayer;
            });
            opponentsGuardians = flower.Children.Count(a => {
                var cardType = a.GetAttribute(LotusAttributes.CardType).Value;
                return cardType == CardTypes.Guardian && a.OwningPlayerID != currentTurnPlayer;
            });
            // Counts every other player group, whatever its sum.
            opponentsWithInfluence = influenceMap.Count(a => a.Key != match.Entities.PlayerAccounts[0]);

            // Sums 5, 3, 1 give 2; a single group gives its own sum; with no groups the field
            // stays 0.
            if (influenceMap.Count() >= 2) {
                influenceDifference = influenceMap.First().Sum - influenceMap.Skip(1).First().Sum;
            } else if (influenceMap.Count() == 1) {
                influenceDifference = influenceMap.First().Sum;
            }
        }
    }
}
