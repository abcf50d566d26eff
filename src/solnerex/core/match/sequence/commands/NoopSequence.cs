using System.Collections;
using System.Collections.Generic;

using solnerex.core.commands;

namespace solnerex.core.match.sequence.commands
{
    /// <summary>
    /// A sequence that plays nothing, for one that was already played under its ID.
    /// </summary>
    public class NoopSequence : SequenceCommand
    {
        public NoopSequence(SequenceID id, string name, List<Command> sequence)
            : base(id, name, sequence)
        {
        }

        protected override IEnumerator executeSequence()
        {
            yield break;
        }
    }
}
