using cardinal.match.data;
using solnerex.core.account;
using solnerex.core.commands;
using solnerex.core.match.commands;
using solnerex.core.match.data;
using System.Collections;

namespace cardinal.src.match.commands.messageCommands
{
    /// <summary>
    /// The server's turn change: the playmat's active player becomes the account it names.
    /// </summary>
    public class ActivePlayerSetCommand : Command
    {
        private readonly AccountID player;
        [MessageCommandConstructor]
        public ActivePlayerSetCommand(ActivePlayerSet message) {
            this.player = message.AccountID;
        }

        protected override IEnumerator execute()
        {
            EntitiesProvider.Find().Entities.Playmat.GetOne<PlaymatActivePlayer>().ActivePlayer = player;
            yield break;
        }
    }
}
