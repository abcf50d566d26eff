/*
 * Runs the discard step of a selection. On entry it enables clicking on the node's valid hand
 * entities, shows a discard prompt and turns on the lantern input context. While idle, each click
 * toggles that entity in the DiscardTargetsNode and refreshes the prompt, and the node advances
 * once it allows it. Leaving undoes the click and input setup.
 */
#region

using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using solnerex.core;
using solnerex.core.input.context;
using solnerex.core.match.data;
using solnerex.core.selection.selectionNodeCommands;
using zen.src.match.monobehaviours;

#endregion

namespace zen.src.match.selection.commands
{
    using PromptRenderer = global::zen.src.match.monobehaviours.PromptRenderer;
    public class DiscardSelectionCommand : SelectionCommand
    {
        /// <summary>
        /// Set in enterFromAdvance; idle and exitFromAdvance rely on it having been set first.
        /// </summary>
        ZenClickAndDrag clickAndDrag;
        private readonly string[] Piles = new[]{"LanternPileWhite", "LanternPileBlue", "LanternPileRed", "LanternPileGreen",
                    "LanternPileBlack", "LanternPileOrange", "LanternPilePurple", "LanternPileWild"};
        public DiscardSelectionCommand(SelectionCommand previous, Boolean cancelled)
            : base(previous, cancelled)
        {}

        protected override IEnumerator enterFromAdvance()
        {
            clickAndDrag = Finder.FindOrThrow<ZenClickAndDrag>();
            clickAndDrag.EnableClick((Node as DiscardTargetsNode).ValidInHand);
            Finder.FindOrThrow<PromptRenderer>().Show(PromptString(), PromptRenderer.PromptType.Discard);

            Finder.FindOrThrow<ActivePlayerLanternHeirarchy>().GetComponent<CreateHeirarchicalInputContext>().enabled = true;
            yield break;

        }
        protected override IEnumerator idle()
        {
            while (!Finished)
            {
                if (clickAndDrag.lastClicked != null)
                {
                    if ((Node as DiscardTargetsNode).PreviousSelections.Contains(clickAndDrag.lastClicked.EntityID))
                    {
                        (Node as DiscardTargetsNode).Unselect(clickAndDrag.lastClicked.EntityID);
                    }
                    else
                    {
                        (Node as DiscardTargetsNode).Select(clickAndDrag.lastClicked.EntityID);
                    }
                    // Clearing the click makes each click toggle its entity once instead of on
                    // every frame.
                    clickAndDrag.lastClicked = null;
                    Finder.FindOrThrow<PromptRenderer>().UpdatePromptText(PromptString());
                }
                // Checked each frame after any click is handled, so advancing happens in the same
                // frame as the selection that allows it.
                if (Node.MayAdvance)
                {
                    (Node as DiscardTargetsNode).Advance();
                }
                yield return null;
            }
        }

        string PromptString()
        {
            var entities = EntitiesProvider.Find().Entities;
            int count = 0;
            foreach (string pile in Piles)
                {
                    count += entities.GetPlayerPile(0, pile).Children.Count();
                }
            // Lanterns are counted across the eight piles of player 0, less 12. For example, 15
            // lanterns give "Discard 3 lanterns." and 13 give "Discard 1 lantern."
            int discard_count = count - 12;
            return "Discard " +discard_count+ " " + (discard_count != 1 ? "lanterns" : "lantern") + ".";
        }

        protected override IEnumerator exitFromAdvance()
        {
            clickAndDrag.DisableClick();
            Finder.FindOrThrow<ActivePlayerLanternHeirarchy>().GetComponent<CreateHeirarchicalInputContext>().enabled = false;
            yield break;
        }
    }
}
