using System.Collections;
using System.Collections.Generic;
using cardinal.matchMaking.enums;
using cardinal.src.ui.commands;
using solnerex.core.commands;
using solnerex.core.deck;
using solnerex.core.matchmaking;
using solnerex.core.matchmaking.messages.outgoing;
using solnerex.core.progression;

namespace cardinal.src.matchMaking.commands
{
    /// <summary>
    /// Asks matchmaking for a story match of the scenario with the deck (null for a scenario's
    /// mandatory deck) and waits, under a wait dialog, until the match is found or the request
    /// ends. The found match itself moves the game to the match scene. An autoplayed match shows
    /// only a spinner, as the player chose nothing to cancel.
    /// </summary>
    public class MoveToMatch : Command
    {
        private readonly MatchmakingProvider matchMaking;
        private readonly ScenarioComponent scenario;
        private readonly SerializableDeck deck;
        private readonly bool isAutoplay;

        public MoveToMatch(MatchmakingProvider matchMaking, ScenarioComponent scenario, SerializableDeck deck, bool isAutoplay)
        {
            this.matchMaking = matchMaking;
            this.scenario = scenario;
            this.deck = deck;
            this.isAutoplay = isAutoplay;
        }

        protected override IEnumerator execute()
        {
            var options = new Dictionary<string, string> { { "ScenarioID", scenario.ScenarioID.ToString() } };
            State state = matchMaking.RequestMatch(new RequestQueueMatch(deck, QueueName.HydraSinglePlayer.ToString(), options));

            IShowDialog waitDialog = isAutoplay ? new ShowSpinner() : new ShowMatchMakingDialog(state, false);
            CommandUtil.Execute(waitDialog);
            while (state.IsActive && state.Status != Statuses.Found && !waitDialog.Completed)
            {
                yield return null;
            }

            if (state.Status != Statuses.Found)
            {
                waitDialog.Close();
            }
        }
    }
}
