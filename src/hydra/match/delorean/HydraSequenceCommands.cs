using System.Collections.Generic;
using cardinal.src.match.sequences;
using cardinal.src.prefabs;
using solnerex.core.attributes;
using solnerex.core.commands;
using solnerex.core.match.sequence;
using solnerex.core.match.sequence.commands;

namespace hydra.match.delorean
{
	/// <summary>
	/// Builds the card game's sequences: registered names get their own sequence, the rest a serial
	/// one. Root sequences hand a fresh kabbage context down to their children.
	/// </summary>
	public class HydraSequenceCommands : solnerex.core.match.commands.SequenceCommands
	{
		protected override SequenceCommand Create(SequenceID id, string name, IHasAttributes attributes, IList<Command> sequence, bool isRoot)
		{
			var command = GetCommand(id, name, attributes, sequence) ?? Generic(id, name, attributes, sequence);
			if (isRoot)
			{
				var observer = command as IObserveContext;
				if (observer != null)
					observer.SetContext(new KabbageContext());
			}
			return command;
		}

		protected override SequenceCommand Generic(SequenceID id, string name, IHasAttributes attributes, IList<Command> sequence)
		{
			return new CardinalSerialSequence(id, name, sequence);
		}
	}
}
