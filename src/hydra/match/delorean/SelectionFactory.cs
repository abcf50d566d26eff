/*
 * Turns selection messages into the commands that handle them, through one shared instance created
 * in the static constructor.
 */
using solnerex.core.commands;
using solnerex.core.match.delorean;
using solnerex.core.match.selection.messages;
using hydra.match.messages;


namespace hydra.match.delorean
{
	public class SelectionFactory : ISelectionCommandParser
	{
		public static SelectionFactory Instance;

		static SelectionFactory()
		{
			Instance = new SelectionFactory();
		}
		SelectionFactory()
		{
		}

		/// <summary>
		/// Explicit interface members, so these are reachable only through an
		/// ISelectionCommandParser reference. A message of any other type throws ArgumentException
		/// naming that type.
		/// </summary>
		Command ISelectionCommandParser.GetCommand(SelectionMessage message)
		{
			Command command;
			if (message is SelectionWithTargetsRequired)
			{
				command = new SelectionWithTargetsRequiredCommand((SelectionWithTargetsRequired)message);
			}
			else if (message is HydraMultipleSimultaneousSelectionsRequired)
			{
				command = new HydraMultipleSimultaneousSelectionsRequiredCommand((HydraMultipleSimultaneousSelectionsRequired)message);
			}
			else
			{
				throw new System.ArgumentException("Unexpected SelectionMessage: " + message.GetType());
			}

			return command;
		}

		Command ISelectionCommandParser.GetCommand(SelectionFinished message)
		{
			return new SelectionFinishedCommand(message);
		}
	}
}
