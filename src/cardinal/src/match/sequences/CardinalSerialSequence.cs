using solnerex.core.commands;
using solnerex.core.match.sequence;
using System.Collections;
using System.Collections.Generic;

namespace cardinal.src.match.sequences
{
	/// <summary>
	/// Runs the child commands one after another; the sequence every unclaimed name becomes.
	/// </summary>
	public class CardinalSerialSequence : CardinalSequence
	{
		public CardinalSerialSequence(SequenceID id, string name, IList<Command> sequence) : base(id, name, sequence)
		{
		}

		protected override IEnumerator executeSequence()
		{
			return new ExecuteSerial(sequence);
		}
	}
}
