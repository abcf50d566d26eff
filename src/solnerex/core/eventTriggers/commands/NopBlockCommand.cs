using System;
using System.Collections;
using solnerex.core.commands;
using solnerex.core.eventTriggers.clientTriggers;

namespace solnerex.core.eventTriggers.commands
{
	/// <summary>
	/// Denies a pending block trigger in response to a Nop block message.
	/// </summary>
	public class NopBlockCommand : Command
	{
		#region Constructors
		
		/// <summary>
		/// Initializes a new instance of the <see cref="solnerex.core.eventTriggers.commands.NopBlockCommand"/> class.
		/// </summary>
		/// <param name='trigger'>
		/// Trigger reference.
		/// </param>
		public NopBlockCommand(ClientTrigger trigger)
		{
			this.trigger = trigger;
		}
		
		#endregion
		
		
		#region Command implementation 
		
		/// <see cref="Command.execute"/>
		protected override IEnumerator execute ()
		{
			// A null trigger means this command was built outside a pending block, so there is
			// nothing to deny.
			if (this.trigger == null)
				throw new Exception("Why is the server sending NopBlock inside a RunClientAction that makes no sense.");
			
			// Denying resolves the pending block trigger; it runs once per execution with no
			// further waiting.
			this.trigger.Deny();
			
			yield break;
		}
		#endregion
		
		
		#region Member variables
		private ClientTrigger trigger;
		#endregion
	}
}
