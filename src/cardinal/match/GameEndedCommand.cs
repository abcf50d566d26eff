using System.Collections;
using solnerex.core.commands;
using solnerex.core.match.commands;
using solnerex.core.match.messages;

namespace cardinal.match
{
    /// <summary>
    /// Marks the running match as ended on its end model.
    /// </summary>
    public class GameEndedCommand : Command
    {
        private readonly GameEnded message;

        [MessageCommandConstructor]
        public GameEndedCommand(GameEnded message)
        {
            this.message = message;
        }

        protected override IEnumerator execute()
        {
            HydraMatchData.Find().MatchEnd.Ended(message);
            yield break;
        }
    }
}
