/*
 * Sequence built for the "Ransack" name that runs its child commands one after another. It
 * forwards each yielded value to the coroutine that drives it.
 */
using System.Collections;
using System.Collections.Generic;
using cardinal.src.match.messages.effects;
using solnerex.core.commands;
using solnerex.core.match;
using solnerex.core.match.commands;
using solnerex.core.match.sequence;
using hydra.match.commands;

namespace cardinal.src.match.sequences.commands
{
    public class DrainSequence : CardinalSequence
    {
        [SequenceCommandConstructor("Ransack")]
        public DrainSequence(SequenceID id, string name, IList<Command> sequence) : base(id, name, sequence)
        {
        }

        protected override IEnumerator executeSequence()
        {
            for (int i = 0; i < sequence.Count; ++i)
            {
                Command command = sequence[i];
                // A child must finish completely before the next one begins.
                while (command.MoveNext())
                {
                    yield return command.Current;
                }
            }
            yield break;
        }
    }
}
