using System.Collections;
using System.Linq;
using solnerex.core;
using solnerex.core.match.selection;
using solnerex.core.selection.selectionNodeCommands;

namespace zen.src.match.selection.commands
{
	using PromptRenderer = global::zen.src.match.monobehaviours.PromptRenderer;
	/// <summary>
	/// Lets the player pick which tile to rotate, or skip the rotation; the chosen tile is what
	/// RotateTileOrientationSelectionCommand turns next.
	/// </summary>
	class RotateTileSelectionCommand : SelectionCommand<IEntityListSelection>
	{
		private ZenClickAndDrag clickAndDrag;

		public RotateTileSelectionCommand(
				SelectionCommand previous,
				bool fromCancel
		) : base(previous, fromCancel) {
			clickAndDrag = Finder.FindOrThrow<ZenClickAndDrag>();
		}

		protected override IEnumerator enterFromAdvance() {
			Finder
				.FindOrThrow<PromptRenderer>()
				.Show(
						"<b>Rotate</b> a Tile?",
						PromptRenderer.PromptType.RotateATile,
						null,
						null,
						Skip
						);
			clickAndDrag.EnableClick(Node.AvailableSelections);
			yield break;
		}

		/// <summary>
		/// Cancels back through every cancellable offer, as the orientation step's skip does.
		/// </summary>
		private void Skip() {
			Selection selection = Finder.FindOrThrow<Selection>();
			while (selection.CurrentOffer != null && selection.CurrentOffer.MayCancel) {
				selection.CurrentOffer.Cancel();
			}
		}

		protected override IEnumerator idle() {
			while (!Finished) {
				if (clickAndDrag.lastClicked != null && Node.AvailableSelections.Contains(clickAndDrag.lastClicked.EntityID)) {
					Node.Select(clickAndDrag.lastClicked.EntityID);
					clickAndDrag.lastClicked = null;
					Node.Root.Advance();
				}
				yield return null;
			}
		}

		protected override IEnumerator exitFromAdvance() {
			clickAndDrag.DisableClick();
			yield break;
		}
	}
}
