/*
 * build gets a SequenceBuilder seeded with the child commands and may reshape them. The returned
 * builder is executed and waited on, and the sealed override keeps subclasses on this path.
 */
using cardinal.src.match.sequences;
using solnerex.core.commands;
using solnerex.core.match.sequence;
using zen.src.match.sequences.zenCommands;
using System.Collections;
using System.Collections.Generic;

namespace zen.src.match.sequences
{
	public abstract class ZenSimpleSequence : ZenSequence
	{
		protected abstract SequenceBuilder build(SequenceBuilder sequence);

		public ZenSimpleSequence(SequenceID id, string name, IList<Command> sequence) : base(id, name, sequence)
		{
		}

		protected sealed override IEnumerator executeSequence()
		{
		    yield return build(new SequenceBuilder(sequence)).Execute();
		}
	}
}
