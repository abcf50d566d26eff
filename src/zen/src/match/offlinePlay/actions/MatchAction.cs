using System.Collections.Generic;
using System.Linq;
using offlinePlay.offlineActions;
using offlinePlay.offlineContext;
using offlinePlay.offlineEntities;
using zen.attributes;
using zen.src.match.offlinePlay;
using zen.enums;
using zen.src.match.selection.messages;
using solnerex.core.localization;
using solnerex.core.match;

namespace zen.src.match.offlinePlay.actions
{
    /// <summary>
    /// The whole offline match: the game's state, the scenario setup, the deal, turns in seat order until every
    /// hand is empty, a last round of turns, then the game results.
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
            var match = (ZenOfflineMatch)Match;
            // As a server does when a match starts, the game's state goes out first.
            yield return new SerializeGameState(match.Playmat);
            if (ScenarioSetup != null)
            {
                yield return ScenarioSetup;
            }

            // Each hand starts with three tiles.
            foreach (ZenOfflinePlayer player in players)
            {
                yield return new Move(player.Hand).Targeting(new TakeFrom(3, match.Deck));
            }

            // A player whose hand is empty places no more tiles; once no one has one, everyone has
            // a last turn to exchange and make dedications, as the tutorial tells at the end.
            while (players.Any(player => ((ZenOfflinePlayer)player).Hand.Children.Any()))
            {
                foreach (ZenOfflinePlayer player in players.Where(player => ((ZenOfflinePlayer)player).Hand.Children.Any()))
                {
                    foreach (var action in match.PlayerTurn(player))
                    {
                        yield return action;
                    }
                }
            }
            foreach (var action in players.SelectMany(player => match.PlayerTurn((ZenOfflinePlayer)player)))
            {
                yield return action;
            }

            yield return match.GetGameResults();
        }
    }
}
