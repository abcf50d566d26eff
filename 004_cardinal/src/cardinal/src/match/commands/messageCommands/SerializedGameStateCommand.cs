using System.Collections;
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
            HydraMatchData.Find().Configure(message, AccountProvider.Find().Account.AccountID);
            yield break;
        }
    }
}
