/*
 * Shows a two-button prompt labelled with the node's first two choices. Either button runs
 * SelectPavilionChoice, with index 0 to place the pavilion and index 1 to skip.
 */
using System.Collections;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.eventTriggers.clientTriggers;
using solnerex.core.match.selection;
using solnerex.core.selection.selectionNodeCommands;
using zen.src.challenges.events;
using zen.src.match.monobehaviours;

namespace zen.src.match.selection.commands
{
	using PromptRenderer = global::zen.src.match.monobehaviours.PromptRenderer;
	public class PlacePavilionSelectionCommand : SelectionCommand<ICustomChoice>
	{
		public PlacePavilionSelectionCommand(
			SelectionCommand previous,
			bool fromCancel
		) : base(previous, fromCancel) { }

		protected override IEnumerator enterFromAdvance()
		{
			// Indexes 0 and 1 are read here, so the node needs at least two choices.
			Finder
				.FindOrThrow<PromptRenderer>()
				.ShowChoice(
					Node.Prompt.DisplayText,
					PromptRenderer.PromptType.Pavilion,
					PlacePavilion,
					Skip,
					Node.Choices[0].ToString(),
					Node.Choices[1].ToString(),
					null,
					null,
					null
				);

			yield break;
		}
		private void PlacePavilion() {
			// This event fires before the trigger is checked, so it is raised even if the trigger
			// is later denied.
			new PlacePavilionEvent().Fire();
			CommandUtil.Execute(
				SelectPavilionChoice(0)
			);
		}
		private void Skip() {
			CommandUtil.Execute(
				SelectPavilionChoice(1)
			);
		}

		private IEnumerator SelectPavilionChoice(int choice) {
			
			ClientTrigger tutorialTrigger = new PlacePavilionTrigger(choice);
			IEnumerator triggerRoutine = Finder.FindOrThrow<ZenClientEventResponder>().SignalTrigger(tutorialTrigger);
			// Steps the responder's coroutine by hand and passes on each value it yields, so this
			// routine waits exactly as long as the trigger handling does.
			while (triggerRoutine.MoveNext()) {
				yield return triggerRoutine.Current;
			}
			// A denied trigger leaves the node unselected and does not advance.
			if (!tutorialTrigger.Denied)
			{
				Node.Select(choice);
				Node.Root.Advance();
			}
		}

		protected override IEnumerator exitFromAdvance() {
			yield return Finder
				.FindOrThrow<PromptRenderer>()
				.Hide();
		}
	}
}
