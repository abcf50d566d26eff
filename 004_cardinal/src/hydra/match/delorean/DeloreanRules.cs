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
        /// Every sequence element counts as a blocker, whatever it contains.
        /// </summary>
        bool ISequenceBlockage.IsBlocker (SequenceElement sequence)
        {
            return true;
        }
    }
}
