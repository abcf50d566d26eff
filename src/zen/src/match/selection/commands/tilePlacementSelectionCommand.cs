/*
 * Lets the player pick an entity by starting to drag it. Entry enables dragging for the node's
 * available selections and hides the prompt. Idle selects the dragged entity and advances as soon
 * as a drag begins, and exit turns click and drag off.
 */
using System.Collections;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.match;
using solnerex.core.match.selection;
using solnerex.core.selection.selectionNodeCommands;
using zen.src.match.monobehaviours;
using zen.src.match.monobehaviours.renderers;

namespace zen.src.match.selection.commands
{
    using PromptRenderer = global::zen.src.match.monobehaviours.PromptRenderer;
    public class TilePlacementSelectionCommand: SelectionCommand
    {
        private ZenClickAndDrag clickAndDrag;

        public TilePlacementSelectionCommand(SelectionCommand previous, bool fromCancel)
            : base(previous, fromCancel)
        {
            this.clickAndDrag = Finder.FindOrThrow<ZenClickAndDrag>();
        }

        protected override IEnumerator enterFromAdvance()
        {
            // Node is treated as an IEntityListSelection, and its AvailableSelections limit what
            // can be dragged.
            this.clickAndDrag.EnableClickAndDrag((this.Node as IEntityListSelection).AvailableSelections);
            yield return Finder.FindOrThrow<PromptRenderer>().Hide();
        }

        protected override IEnumerator idle()
        {
            IEntityListSelection selection;
            while (!this.Finished)
            {
                selection = this.Node as IEntityListSelection;
                if (this.clickAndDrag.dragging != null && selection != null)
                {
                    // Selection happens as soon as dragging starts, not on drop.
                    selection.Select(this.clickAndDrag.dragging.EntityID);
                    this.Node.Root.Advance();
                }
                yield return null;
            }
        }

        protected override IEnumerator exitFromAdvance()
        {
            // Turns off both dragging and plain clicks once the step is left.
            this.clickAndDrag.DisableClickAndDrag();
            this.clickAndDrag.DisableClick();
            yield break;
        }
    }
}
