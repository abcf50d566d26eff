using System.Collections;
using cardinal.match.selection;
using solnerex.core.commands;
using hydra.match.messages;

namespace hydra.match.delorean
{
	/// <summary>
	/// Starts the server's redraw request (the mulligan) as the selection control's running offer.
	/// </summary>
	public class HydraMultipleSimultaneousSelectionsRequiredCommand : Command
	{
		private readonly HydraMultipleSimultaneousSelectionsRequired message;

		public HydraMultipleSimultaneousSelectionsRequiredCommand(HydraMultipleSimultaneousSelectionsRequired message)
		{
			this.message = message;
		}

		protected override IEnumerator execute()
		{
			var control = HydraSelectionControl.Get();
			control.StartOffer(new MulliganOfferLogic(message, new HydraOfferModel(control.Indicators, control.Buttons)));
			yield break;
		}
	}
}
