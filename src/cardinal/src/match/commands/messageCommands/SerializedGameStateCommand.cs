using System.Collections;
using solnerex.core;
using solnerex.core.account;
using solnerex.core.commands;
using solnerex.core.match.commands;
using solnerex.core.match.messages;

namespace cardinal.src.match.commands.messageCommands
{
    /// <summary>
    /// The server's whole game state, reached in the animated timeline: the match's data is
    /// configured from it for the local account.
    /// </summary>
    public class SerializedGameStateCommand : Command
    {
        private readonly SerializedGameState message;

        [MessageCommandConstructor]
        public SerializedGameStateCommand(SerializedGameState message)
        {
            this.message = message;
        }

        protected override IEnumerator execute()
        {
            // The board game's match data, where the scene holds it, is the match's data; its
            // offline match, played with no one logged in, is viewed by no account.
            var zenMatch = Finder.TryFind<zen.match.ZenMatchData>();
            var accounts = AccountProvider.Find();
            if (zenMatch != null)
                zenMatch.Configure(message, accounts.Initialized ? accounts.Account.AccountID : null);
            else
                HydraMatchData.Find().Configure(message, accounts.Account.AccountID);
            yield break;
        }
    }
}
