/*
 * Creates the sequence command for each sequence id, and only once: the first request for an id
 * builds a real command, and later requests for it get an empty no-op sequence. Ids with no
 * specific command get a ZenSerialSequence.
 */
using System.Collections.Generic;
using solnerex.core.match.sequence.messages;
using solnerex.core.match.sequence;
using solnerex.core.match.sequence.commands;
using solnerex.core.attributes;
using solnerex.core.commands;

using zen.src.match.sequences;

namespace zen.match
{
	public class ZenSequenceCommands : solnerex.core.match.commands.SequenceCommands
	{

		/// <summary>
		/// Grows by one id per first-time Create and is never cleared, so repeats are recognised
		/// for the life of this instance.
		/// </summary>
		List<SequenceID> executedSequences = new List<SequenceID>();

        protected override SequenceCommand Create(SequenceID id, string name, IHasAttributes attributes, IList<Command> sequence, bool isRoot)
		{
			if (!executedSequences.Contains(id))
			{
				// GetCommand is tried first; a null result falls back to Generic.
				var command = GetCommand(id, name, attributes, sequence) ?? Generic(id, name, attributes, sequence);

				if (isRoot) {
					// Only root sequences that observe the Zen context get one, and each gets a
					// new ZenKabbageContext.
					var observable = command as IObserveZenContext;
					if (observable != null)
						observable.SetContext(new zen.src.prefabs.ZenKabbageContext());
				}

				executedSequences.Add(id);
				return command;
			}
			else
			{
				// A repeated id yields a sequence with no commands.
				return new NoopSequence(id, name, new List<Command>());
			}
		}

        protected override SequenceCommand Generic(SequenceID id, string name, IHasAttributes attributes, IList<Command> sequence)
		{
			return new ZenSerialSequence(id, name, sequence);
		}
	}
	
}
