using System.Collections;
using solnerex.core.commands;

namespace hydra.match.delorean
{
	/// <summary>
	/// The server closed the selection: the running offer, if any, ends.
	/// </summary>
	public class SelectionFinishedCommand : Command
	{
		private readonly SelectionFinished message;

		public SelectionFinishedCommand(SelectionFinished message)
		{
			this.message = message;
		}

		protected override IEnumerator execute()
		{
			HydraSelectionControl control;
			if (solnerex.core.Finder.TryFind(out control))
				control.EndOffer();
			yield break;
		}
	}
}
