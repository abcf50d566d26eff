/*
 * Runs each wrapped command to completion in list order and passes along every value it yields, so
 * playback adds no animation or reordering.
 */
using System.Collections.Generic;
using cardinal.src.match.sequences;
using solnerex.core.commands;
using solnerex.core.match.commands;
using solnerex.core.match.sequence;

namespace hydra.match.commands.sequences
{
	/// <summary>
	/// Plays its commands strictly in order with no extra presentation.
	/// </summary>
	public class MakeSomeGhostsSequence : CardinalSequence
	{
		[SequenceCommandConstructor("MakeSomeGhosts")]
		public MakeSomeGhostsSequence(SequenceID id, string name, IList<Command> sequence)
			: base(id, name, sequence) { }
		
		protected override System.Collections.IEnumerator executeSequence()
		{
			for (int i = 0; i < sequence.Count; ++i)
			{
				Command command = sequence[i];
				// Each command is drained fully before the next starts; an empty list ends at once
				// without yielding.
				while (command.MoveNext())
				{
					yield return command.Current;
				}
			}
		}
	}
}
