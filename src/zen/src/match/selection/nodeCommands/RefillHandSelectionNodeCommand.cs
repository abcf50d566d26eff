/*
 * Runs the refill-hand selection step. Entering it enables clicks on the node's available
 * selections, shows the node's prompt and waits for a PreDrawSelectionTrigger to be signalled.
 * Until the command finishes, idle selects the last clicked entity on each frame and advances the
 * root once the node allows it.
 */
using System.Linq;
using System.Collections;
using solnerex.core;
using solnerex.core.data;
using solnerex.core.match;
using solnerex.core.selection.selectionNodeCommands;
using solnerex.core.match.selection;
using solnerex.core.commands;
using solnerex.core.util;
using solnerex.core.eventTriggers;
using solnerex.core.eventTriggers.clientTriggers;
using zen.src.match.monobehaviours;

namespace zen.src.match.selection.nodeCommands{
	[FlavoredClass("RefillHandTargetInformation")]
	public class RefillHandSelectionNodeCommand : SelectionCommand<IEntityListSelection> {

		private ZenClickAndDrag clickAndDrag;

		public RefillHandSelectionNodeCommand(SelectionCommand previous, bool fromCancel) : base(previous, fromCancel) {
			this.clickAndDrag = Finder.FindOrThrow<ZenClickAndDrag>();
		}
		
		// State stuff
		protected override IEnumerator enterFromAdvance(){
			clickAndDrag.EnableClick(Node.AvailableSelections);
			Finder.FindOrThrow<PromptRenderer>().Show(Node.Prompt, null, null);
			yield return CommandUtil.Execute(Finder.FindOrThrow<ClientEventResponder>().SignalTrigger(new PreDrawSelectionTrigger()));
		}
		
		protected override IEnumerator idle()
		{
			while(!Finished)
			{
				if(clickAndDrag.lastClicked != null)
				{
					Node.Select(clickAndDrag.lastClicked.EntityID);
					if(Node.MayAdvance)
					{
						Node.Root.Advance();
					}
				}
				yield return null;
			}
		}
		
		protected override IEnumerator exitFromAdvance(){
			clickAndDrag.DisableClick();
			// idle never clears lastClicked, so it is reset here to keep a later step from acting
			// on this step's click.
			clickAndDrag.lastClicked = null;
			yield break;
		}
	}
}
