using System.Collections.Generic;

using solnerex.core.commands;

namespace solnerex.core.match.sequence.commands
{
    /// <summary>
    /// The sequence for a name that no sequence command is registered for: its child commands
    /// run one after another.
    /// </summary>
    public class GenericSequence : SerialSequence
    {
        public GenericSequence(SequenceID id, string name, IList<Command> sequence)
            : base(id, name, sequence)
        {
        }
    }
}
