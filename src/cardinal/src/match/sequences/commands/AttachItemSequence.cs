/*
 * Sequence built for the "AttachItemAbility" name that replays its child commands in list order.
 * It passes every value they yield up to the caller's coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using cardinal.src.match.commands;
using cardinal.src.match.messages.effects;
using solnerex.core.commands;
using solnerex.core.ids;
using solnerex.core.match;
using solnerex.core.match.commands;
using solnerex.core.match.sequence;
using UnityEngine;

namespace cardinal.src.match.sequences.commands
{
    public class AttachItemSequence : CardinalSequence
    {
        [SequenceCommandConstructor("AttachItemAbility")]
        public AttachItemSequence(SequenceID id, string name, IList<Command> sequence) : base(id, name, sequence)
        {
        }

        protected override IEnumerator executeSequence()
        {
            for (int i = 0; i < sequence.Count; ++i)
            {
                Command command = sequence[i];
                // Each child is stepped to completion before the next starts, so children never
                // overlap.
                while (command.MoveNext())
                {
                    yield return command.Current;
                }
            }
            yield break;
        }
    }
}
