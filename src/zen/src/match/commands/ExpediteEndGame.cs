using System.Collections;
using solnerex.core;
using solnerex.core.commands;
using zen.src.match.selection.messages;

namespace zen.src.match.commands {
    /// <summary>
    /// An offline match's results are in: the animations still queued are dropped, and the
    /// match's consumer goes straight on to its end.
    /// </summary>
    public class ExpediteEndGame : Command {

        public ExpediteEndGame(GameResults results) {
        }

        protected override IEnumerator execute() {
            ZenMatchMessageConsumer consumer;
            if (Finder.TryFind(out consumer)) {
                consumer.TerminateEarly();
            }
            yield break;
        }
    }
}
