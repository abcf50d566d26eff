/*
 * Shows the turn banner for the player whose turn begins, only to a participant and not to an
 * observer. It waits for any running prompt to finish, picks the prompt, then waits again so the
 * command completes only after the banner is done.
 */
using cardinal.src.match.animations;
using solnerex.core;
using solnerex.core.account;
using solnerex.core.commands;
using solnerex.core.data.providers;
using System.Collections;

namespace hydra.match.commands
{
    public class ShowTurnBanner : Command
    {
        readonly AccountID activePlayer;
        readonly bool isFirstTurn;
        readonly bool hasMulligan;

        public ShowTurnBanner(AccountID activePlayer, bool isFirstTurn = false, bool hasMulligan = false)
        {
            this.activePlayer = activePlayer;
            this.isFirstTurn = isFirstTurn;
            this.hasMulligan = hasMulligan;
        }

        protected override IEnumerator execute()
        {
            HydraMatchData match = DataProvider.Get<HydraMatchData>();
            MatchPrompts prompts = Finder.FindOrThrow<MatchPrompts>();

            while(prompts.Busy)
            {
                yield return null;
            }



            if (!match.ObserverModel.IsObserving)
            {
                // Only player 1's turns and player 2's first turn show a banner: the first turn
                // gives YouGoFirst or YouGoSecond, later player 1 turns give YourTurn, and later
                // player 2 turns show nothing.
                bool isPlayer1Turn = activePlayer == match.Player1AccountID;

                MatchPrompts.Prompt? prompt = null;
                if (isPlayer1Turn)
                    prompt = isFirstTurn ? MatchPrompts.Prompt.YouGoFirst : MatchPrompts.Prompt.YourTurn;
                else if (isFirstTurn)
                    prompt = MatchPrompts.Prompt.YouGoSecond;

                if (prompt != null)
                {
                    // The mulligan flag reaches the prompt only on the first turn, so a later turn
                    // passes false even when hasMulligan is true.
                    prompts.ShowTurn(prompt.Value, isFirstTurn && hasMulligan);
                }
            }
            
            while (prompts.Busy)
            {
                yield return null;
            }
        }
    }
}
