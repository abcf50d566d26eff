using System.Collections;
using System.Collections.Generic;
using solnerex.core.commands;
using zen.src.prefabs;

namespace zen.src.match.sequences.zenCommands
{
	/// <summary>
	/// Holds the move commands with the context they play in and runs them one after another.
	/// </summary>
	internal class ZenSerialSequenceCommand : Command
	{
		private ZenKabbageContext context;
		private IList<Command> sequence = null;

		public ZenSerialSequenceCommand (IList<Command> sequence, ZenKabbageContext context)
		{
			this.sequence = sequence;
			this.context = context;
		}

		protected override IEnumerator execute()
		{
			foreach (Command command in sequence)
			{
				yield return command.Execute();
			}
		}
	}
}
