using System.Collections;
using solnerex.core.commands;
using solnerex.core.eventTriggers.clientActions;

namespace solnerex.core.eventTriggers.commands
{
	/// <summary>
	/// Uninstalls a client event response.
	/// </summary>
	public class UninstallEventResponseCommand : Command
	{
		#region Constructors
		
		/// <summary>
		/// Initializes a new instance of the <see cref="UninstallEventResponseCommand"/> class.
		/// </summary>
		/// <param name="handle">ID of ClientEventResponse.</param>
		public UninstallEventResponseCommand(ClientEventResponseID handle)
		{
			this.handle = handle;
		}
		
		/// <summary>
		/// Unwraps the handle carried by an UninstallEventResponse client action.
		/// </summary>
		public UninstallEventResponseCommand(UninstallEventResponse action) : this(action.Handle) {}
		
		#endregion
		
		
		#region Member variables
		
		readonly ClientEventResponseID handle;
		
		#endregion
		
		#region Command implementation
		
		/// <see cref="Command.execute"/>
		protected override IEnumerator execute()
		{
			// Removal goes by ID alone, so the caller only needs the handle and not the response
			// object.
			Finder.FindOrThrow<ClientEventResponder>().UninstallResponse(this.handle);
			yield break;
		}
		#endregion
	}
}
