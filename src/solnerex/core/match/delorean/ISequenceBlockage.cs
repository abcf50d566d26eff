using solnerex.core.match.sequence;

namespace solnerex.core.match.delorean
{
    public interface ISequenceBlockage {
        /// <summary>
        /// True when no later message may be taken until this element's command has run.
        /// </summary>
        bool IsBlocker(SequenceElement sequence);
    }
}
