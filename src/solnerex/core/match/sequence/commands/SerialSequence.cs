/*
 * A sequence command that runs its children through ExecuteSerial, with an overridable preExecute
 * hook that runs just before.
 */
using System.Collections;
using System.Collections.Generic;

using solnerex.core.commands;

namespace solnerex.core.match.sequence.commands
{
    public class SerialSequence : SequenceCommand
    {
        public SerialSequence(SequenceID id, string name, IList<Command> sequence)
            : base(id, name, sequence)
        {
        }

        /// <summary>
        /// Empty by default; subclasses override it to do setup before the children run.
        /// </summary>
        protected virtual void preExecute()
        {
        }

        protected override IEnumerator executeSequence()
        {
            // Must call separately so it executes immediately
            preExecute();
            return new ExecuteSerial(this.sequence);
        }
    }
}
