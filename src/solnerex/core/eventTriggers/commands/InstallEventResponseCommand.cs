using System.Collections;
using solnerex.core.commands;
using solnerex.core.eventTriggers.clientActions;

namespace solnerex.core.eventTriggers.commands
{
	/// <summary>
	/// Installs a client event response to respond to a trigger event.
	/// </summary>
	public class InstallEventResponseCommand : Command
	{
		#region Constructors
		
		/// <summary>
		/// Initializes a new instance of the <see cref="InstallEventResponseCommand"/> class.
		/// </summary>
		/// <param name="cer">Cer.</param>
		public InstallEventResponseCommand(ClientEventResponse cer)
		{
			this.cer = cer;
		}
		
		/// <summary>
		/// Unwraps the response carried by an InstallEventResponse client action.
		/// </summary>
		public InstallEventResponseCommand(InstallEventResponse action) : this(action.EventResponse) {}
		
		#endregion
		
		
		#region Member variables
		
		/// <summary>
		/// Set once at construction; the same response is installed every time this command
		/// executes.
		/// </summary>
		readonly ClientEventResponse cer;
		
		#endregion
		
		
		#region Command implementation
		
		/// <see cref="Command.execute"/>
		protected override IEnumerator execute()
		{
			// Install the response.
			Finder.FindOrThrow<ClientEventResponder>().InstallResponse(this.cer);
			
			// The install happens synchronously, so the command finishes within its first step.
			yield break;
		}
		#endregion
	}
}
