using System.Collections.Generic;
using System.Linq;
using offlinePlay.offlineActions;
using offlinePlay.offlineEntities;
using zen.attributes;
using zen.enums;
using zen.src.match.offlinePlay;
using zen.src.match.offlinePlay.Entities;
using zen.src.match.selection.messages;
using Renvenex;
using solnerex.core.localization;
using solnerex.core.match;

namespace zen.src.match.offlinePlay.actions
{
    /// <summary>
    /// Ends the offline match: sets the phase to complete and records each counted player's final
    /// score.
    /// </summary>
    public class MatchAction : OfflineAction
    {
        private OfflineAction ScenarioSetup;
        private List<OfflinePlayerEntity> players = new List<OfflinePlayerEntity>();

        public MatchAction(List<OfflinePlayerEntity> players, OfflineAction scenarioSetup) {
            this.players = players;
            ScenarioSetup = scenarioSetup;
        }

        public override IEnumerable<OfflineAction> execute()
        {
            // The current phase's value becomes the localization key of the closing phase title.
            var phase = Match.attributes["Phase"];

            Dictionary<string, object> targetAttributes = new Dictionary<string, object>()
            {
                { ZenAttributes.FinishedAt, Match.Time},
                { ZenAttributes.Phase, MatchPhases.MatchComplete },
                { ZenAttributes.PhaseTitle, new LocalizableText.Builder().key((string)phase).build() },
                { ZenAttributes.PhaseState, GameStates.MATCH_COMPLETE},
            };

            // A player missing TurnsRemaining reads as 8, so such players count; only a negative
            // value excludes a player.
            var playersWithTurns = players.FindAll(player => player.GetAttributeValue<int?>(ZenAttributes.TurnsRemaining, 8).HasValue && player.GetAttributeValue<int?>(ZenAttributes.TurnsRemaining, 8) >= 0);
            var matchResults = playersWithTurns.Select(player =>
            {
                var result = new GameNameScorePair();
                result.GameName = player.GetAttributeValue(ZenAttributes.PlayerName, "");
                // Cast assumes every counted player has a Score set.
                result.Score = (int)player.GetAttributeValue(ZenAttributes.Score);
                return result;
            })
            .ToArray();

            targetAttributes.Add(ZenAttributes.PlayerOffline, "Offline");
            targetAttributes.Add(ZenAttributes.XP, 999);
            targetAttributes.Add(ZenAttributes.GP, 999);
            targetAttributes.Add(ZenAttributes.MatchResults, matchResults);

            // Every end-of-match attribute is applied in one action.
            yield return new SetAttributeOffline(null, targetAttributes, Match.attributes);
        }
    }
}
