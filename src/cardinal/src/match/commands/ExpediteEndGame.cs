/*
 * When the completed-game message says the loser resigned, and a match exists whose end is not yet
 * ready, stops message consumption early and clears the match's Doinkers. It finishes in a single
 * step.
 */
using System.Collections;
using solnerex.core;
using solnerex.core.commands;
using hydra.match.messages;

namespace cardinal.src.match.commands
{
    class ExpediteEndGame : Command
    {
        readonly HydraGameCompleted message;
        public ExpediteEndGame(HydraGameCompleted message)
        {
            this.message = message;
        }

        protected override IEnumerator execute()
        {
            HydraMatchData match;
            if (Finder.TryFind(out match) && !match.MatchEnd.Ready && message.LoserDidResign)
            {
                Finder.FindOrThrow<HydraMatchMessageConsumer>().TerminateEarly();
                match.Doinkers.Clear();
            }
            yield break;
        }
    }
}
