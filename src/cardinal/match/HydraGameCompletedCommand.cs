using System.Collections;
using solnerex.core.commands;
using solnerex.core.match.commands;
using hydra.match.messages;

namespace cardinal.match
{
    /// <summary>
    /// Hands the game's completion, with its results and rewards, to the match's end model.
    /// </summary>
    public class HydraGameCompletedCommand : Command
    {
        private readonly HydraGameCompleted message;

        [MessageCommandConstructor]
        public HydraGameCompletedCommand(HydraGameCompleted message)
        {
            this.message = message;
        }

        protected override IEnumerator execute()
        {
            var match = HydraMatchData.Find();
            match.MatchEnd.Completed(message, match.Player1AccountID);
            yield break;
        }
    }
}
