using System.Collections;
using System.Linq;
using solnerex.core;
using solnerex.core.match.selection;
using solnerex.core.selection.selectionNodeCommands;

namespace zen.src.match.selection.commands
{
	using PromptRenderer = global::zen.src.match.monobehaviours.PromptRenderer;
	/// <summary>
	/// Picks the lanterns given up for the dedication chosen before: a click toggles a lantern, and
	/// the choice advances once as many as the dedication needs are picked; Back returns to the
	/// dedication choice.
	/// </summary>
	public class DedicationColorChoiceSelectionCommand : SelectionCommand<IEntityListSelection>
	{
		private ZenClickAndDrag clickAndDrag;

		public DedicationColorChoiceSelectionCommand(SelectionCommand previous, bool fromCancel) : base(previous, fromCancel)
		{
			clickAndDrag = Finder.FindOrThrow<ZenClickAndDrag>();
		}

		protected override IEnumerator enterFromAdvance()
		{
			Finder.FindOrThrow<PromptRenderer>().ShowChoice(
				"Dedicate which lanterns?",
				PromptRenderer.PromptType.DedicationColor,
				null,
				Back,
				"",
				"Back");
			clickAndDrag.EnableClick(Node.AvailableSelections);
			yield break;
		}

		private void Back()
		{
			Node.Root.Cancel();
		}

		protected override IEnumerator idle()
		{
			while (!Finished)
			{
				if (clickAndDrag.lastClicked != null && Node.AvailableSelections.Contains(clickAndDrag.lastClicked.EntityID))
				{
					if (Node.PreviousSelections.Contains(clickAndDrag.lastClicked.EntityID))
					{
						Node.Unselect(clickAndDrag.lastClicked.EntityID);
					}
					else
					{
						Node.Select(clickAndDrag.lastClicked.EntityID);
					}
					clickAndDrag.lastClicked = null;
					if (Node.MayAdvance && Node.PreviousSelections.Count == Node.MaxToSelect)
					{
						Node.Root.Advance();
					}
				}
				yield return null;
			}
		}

		protected override IEnumerator exitFromAdvance()
		{
			clickAndDrag.DisableClick();
			yield break;
		}
	}
}
