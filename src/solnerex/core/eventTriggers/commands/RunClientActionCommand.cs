using System;
using System.Collections;
using solnerex.core.commands;
using solnerex.core.eventTriggers.clientActions;
using solnerex.core.eventTriggers.messages.incoming;
using solnerex.core.match.commands;

namespace solnerex.core.eventTriggers.commands
{
	/// <summary>
	/// Runs a client action through the client event responder and waits for it to complete.
	/// </summary>
	public class RunClientActionCommand : Command
	{
		private readonly ClientAction action;
		
		#region Constructors
		
		/// <summary>
		/// Initializes a new instance of the <see cref="RunClientActionCommand"/> class.
		/// </summary>
		/// <param name="action">Action to run.</param>
		public RunClientActionCommand (ClientAction action)
		{
			this.action = action;
		}
		
		/// <summary>
		/// Lets a RunClientAction message be turned straight into this command.
		/// </summary>
		[MessageCommandConstructor]
		public RunClientActionCommand(RunClientAction message) : this(message.ClientAction) {}
		#endregion
		
		#region Command implementation
		
		/// <see cref="Command.execute"/>
		protected override IEnumerator execute()
		{
			// The responder returns its own command, and this one stays incomplete until that one
			// finishes.
			Command cmd = Finder.FindOrThrow<ClientEventResponder>().RunClientAction(this.action);
			
			// Polls once per frame, so a command that never completes keeps this command running
			// indefinitely.
			while (!cmd.Completed)
				yield return null;
		}
		#endregion
	}
}
