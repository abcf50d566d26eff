/*
 * Turns a server request for targets into an offer on the selection control, built from the
 * message and an offer model over the control's indicators and buttons.
 */
using System.Collections;
using cardinal.match.selection;
using solnerex.core.commands;
using solnerex.core.match.selection.messages;

namespace hydra.match.delorean
{
	/// <summary>
	/// Starts the server's target selection as the selection control's running offer.
	/// </summary>
	public class SelectionWithTargetsRequiredCommand : Command
	{
		private readonly SelectionWithTargetsRequired message;

		public SelectionWithTargetsRequiredCommand(SelectionWithTargetsRequired message)
		{
			this.message = message;
		}

		protected override IEnumerator execute()
		{
			var control = HydraSelectionControl.Get();
			// This command does not wait for the offer; it ends right after starting it.
			control.StartOffer(new SelectionWithTargets(message, new HydraOfferModel(control.Indicators, control.Buttons)));
			yield break;
		}
	}
}
