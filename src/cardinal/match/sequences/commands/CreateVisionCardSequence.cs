/*
 * Runs the "CreateVisionCard" sequence by playing each sub-command's steps in order, and turns on
 * AnimateMove for every CreateArchetypeSequence among them.
 */
using System.Collections;
using System.Collections.Generic;
using solnerex.core.commands;
using solnerex.core.match.commands;
using solnerex.core.match.sequence;
using cardinal.src.match.sequences;

namespace cardinal.match.sequences.commands
{
    public class CreateVisionCardSequence : CardinalSequence
    {
        [SequenceCommandConstructor("CreateVisionCard")]
        public CreateVisionCardSequence(SequenceID id, string name, IList<Command> sequence) : base(id, name, sequence)
        {
        }

        protected override IEnumerator executeSequence()
        {
            for (int i = 0; i < sequence.Count; i++)
            {
                var command = sequence[i];
                var create = command as CreateArchetypeSequence;
                // The flag is set before the command is enumerated, so it is in place when that
                // command's steps run.
                if(create != null)
                    create.AnimateMove = true;
                foreach (var step in command)
                    yield return step;
            }
        }
    }
}
