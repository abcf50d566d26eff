using solnerex.core.match.delorean;
using solnerex.core.match.sequence;

namespace hydra.match.delorean
{
    public class DeloreanRules : ISequenceBlockage
    {
        public DeloreanRules(TrueTimelineMatchData matchData)
        {
        }

        public DeloreanRules()
        {
        }

        /// <summary>
        /// Why the queue is held back; empty while nothing holds it.
        /// </summary>
        public string BlockReason { get; private set; }

        /// <summary>
        /// Every sequence element counts as a blocker, whatever it contains.
        /// </summary>
        bool ISequenceBlockage.IsBlocker (SequenceElement sequence)
        {
            return true;
        }
    }
}
