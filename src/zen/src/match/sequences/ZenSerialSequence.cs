/*
 * Runs its child commands through a ZenSerialSequenceCommand built with this sequence's context
 * and waits for that run to finish, so the context must be set first.
 */
using cardinal.src.match.sequences;
using zen.src.match.sequences.zenCommands;
using solnerex.core.commands;
using solnerex.core.match.sequence;
using System.Collections;
using System.Collections.Generic;

namespace zen.src.match.sequences
{
	public class ZenSerialSequence : ZenSequence
	{
		public ZenSerialSequence(SequenceID id, string name, IList<Command> sequence) : base(id, name, sequence)
		{
		}

		protected override IEnumerator executeSequence()
		{
		    yield return new ZenSerialSequenceCommand(sequence, context).Execute();
		}
	}
}
