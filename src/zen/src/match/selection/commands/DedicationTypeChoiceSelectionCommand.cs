/*
 * Runs the dedication step of a match selection. On entering, it enables clicks on the available
 * dedication piles and builds the prompt text. It then sets animator flags to show the standard
 * panel, the emperor panel, or a choice between the two. Every assignment to State calls Show, so
 * the animator flags follow the current state. The prompt renderer and the choice buttons call
 * back into Hide, Show and ShowChoice. idle polls the last click each frame and advances the
 * selection root. exitFromAdvance tears the panel down only when the node was cancelled, then
 * disables clicking.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

using solnerex.core;
using solnerex.core.commands;
using solnerex.core.match.selection;
using solnerex.core.data.composition;
using solnerex.core.selection.selectionNodeCommands;

using zen.attributes;
using zen.src.challenges.events;
using zen.src.match.monobehaviours;
using zen.src.match.monobehaviours.renderers;
using zen.data;
using zen.enums;
using zen.match;

namespace zen.src.match.selection.commands
{
    using PromptRenderer = global::zen.src.match.monobehaviours.PromptRenderer;
    public class DedicationTypeChoiceSelectionCommand : SelectionCommand
    {
        DedicationState state = DedicationState.StandardDedication;

        /// <summary>
        /// Assign through State rather than the field, because the setter calls Show and so redraws
        /// the animator to match.
        /// </summary>
        DedicationState State
        {
            get
            {
                return state;
            }
            set
            {
                state = value;
                Show();
            }
        }

        string prompt = "";
        ZenClickAndDrag clickAndDrag;
        DedicationTargetsNode cachedNode;
        Animator dedicationRoot;
        CustomChoiceRenderer choiceRoot;
        PromptRenderer promptRenderer;

        public DedicationTypeChoiceSelectionCommand(SelectionCommand previous, bool fromCancel) : base(previous, fromCancel)
        {
            clickAndDrag = Finder.FindOrThrow<ZenClickAndDrag>();
        }

        protected override IEnumerator enterFromAdvance()
        {
            var anchorProvider = Finder.FindOrThrow<AnchorProvider>();

            var matchData = Finder.FindOrThrow<ZenMatchData>();

            dedicationRoot = anchorProvider.DedicationRoot;
            choiceRoot = anchorProvider.DedicationChoiceRoot;
            dedicationRoot.enabled = true;

            anchorProvider.dedicationShown = true;

            // Kept so exitFromAdvance can read WasCancelled. The as cast gives null if Node is
            // some other node type.
            cachedNode = Node as DedicationTargetsNode;

            clickAndDrag.EnableClick((Node as IEntityListSelection).AvailableSelections);

            var p1Entities = Finder.FindOrThrow<ZenMatchData>().Entities.Player1;

            // The wording depends on whether Player1 has already placed a tile this turn.
            if (!p1Entities.Player.GetOne<PlayerData>().PlacedTileThisTurn)
            {
                prompt = "Make a Dedication?";

                // Sums Player1's lanterns over the seven colour piles, plus the wild pile when it
                // exists. For example, 14 lanterns gives 14 > 12 and adds the discard warning,
                // while exactly 12 does not.
                var p1LanternsInPouch = p1Entities.LanternsBlack.Children.Count +
                                        p1Entities.LanternsWhite.Children.Count +
                                        p1Entities.LanternsOrange.Children.Count +
                                        p1Entities.LanternsRed.Children.Count +
                                        p1Entities.LanternsGreen.Children.Count +
                                        p1Entities.LanternsBlue.Children.Count +
                                        p1Entities.LanternsPurple.Children.Count;

                if (p1Entities.LanternsWild != null)
                {
                    p1LanternsInPouch += p1Entities.LanternsWild.Children.Count;
                }

                if (p1LanternsInPouch > 12)
                {
                    prompt += " (If you skip, you must discard down to 12 lanterns.)";
                }
            }
            else
            {
                prompt = "Make an End-of-Turn Dedication?";
            }

            // promptRenderer stays unset if none is found. ShowChoice and both choice handlers
            // call it directly, so they depend on this lookup succeeding.
            if (Finder.TryFind<PromptRenderer>(out promptRenderer))
            {
                promptRenderer.Show(prompt, PromptRenderer.PromptType.Dedication, Hide, Show);
            }

            // If every available pile is an emperor pile, the emperor panel shows. If only some
            // are, the player gets the choice panel. If none are, the standard panel shows. With
            // no available piles, All returns true, so the emperor state is chosen.
            if ((Node as IEntityListSelection).AvailableSelections.All(a => matchData.Entities.IsEmperorDedicationPile(a)))
            {
                State = DedicationState.EmperorDedication;
            }
            else if ((Node as IEntityListSelection).AvailableSelections.Any(a => matchData.Entities.IsEmperorDedicationPile(a)))
            {
                ShowChoice();
            }
            else
            {
                State = DedicationState.StandardDedication;
            }
            
            // Clicking does not close the panel while this step is active. The cancel path in
            // exitFromAdvance sets the flag back to true.
            dedicationRoot.SetBool("CloseOnClick", false);

            var dedicationCount = (Node as IEntityListSelection).AvailableSelections.Count();

            // The event fires only when there are two or more options. Each option's type comes
            // from the first child of that pile, and a null type is reported as Three_Pair.
            if (dedicationCount > 1)
            {
                new DedicationOptionsEvent((Node as IEntityListSelection).AvailableSelections.Select(dedication =>
                {
                    var type = matchData.Entities.All[dedication].Children[0].GetAttribute<DedicationTypes?>(ZenAttributes.DedicationType).Value;
                    return type == null? DedicationTypes.Three_Pair : type.Value;
                }).ToArray()).Fire();   
            }

            yield break;
        }

        /// <summary>
        /// Collapses the panel to its corner form by clearing the standard, emperor and choice
        /// flags.
        /// </summary>
        void Hide()
        {
            dedicationRoot.SetBool("CornerShow", true);
            dedicationRoot.SetBool("StandardShow", false);
            dedicationRoot.SetBool("EmperorShow", false);
            dedicationRoot.SetBool("ChoiceShow", false);
        }

        /// <summary>
        /// Clears all four flags first, then sets the single flag for the current State, so at most
        /// one panel flag is ever true.
        /// </summary>
        void Show()
        {
            dedicationRoot.SetBool("CornerShow", false);
            dedicationRoot.SetBool("ChoiceShow", false);
            dedicationRoot.SetBool("StandardShow", false);
            dedicationRoot.SetBool("EmperorShow", false);

            switch (State)
            {
                case DedicationState.GroupChoice:
                    dedicationRoot.SetBool("ChoiceShow", true);
                    break;
                case DedicationState.StandardDedication:
                    dedicationRoot.SetBool("StandardShow", true);
                    break;
                case DedicationState.EmperorDedication:
                    dedicationRoot.SetBool("EmperorShow", true);
                    break;
            }
        }

        /// <summary>
        /// Installs the standard button in slot 0 and the emperor button in slot 1, then shows the
        /// prompt again.
        /// </summary>
        void ShowChoice()
        {
            State = DedicationState.GroupChoice;

            choiceRoot.InstallChoice(0, StandardDedicationChoice);
            choiceRoot.InstallChoice(1, EmperorDedicationChoice);

            promptRenderer.Show(prompt, PromptRenderer.PromptType.Dedication, Hide, Show);
        }

        /// <summary>
        /// Removes the choice buttons and shows a prompt whose Back action is ShowChoice, letting
        /// the player return to the choice panel.
        /// </summary>
        void EmperorDedicationChoice()
        {
            State = DedicationState.EmperorDedication;

            choiceRoot.Uninstall();

            promptRenderer.ShowChoice(prompt, PromptRenderer.PromptType.Dedication, null, ShowChoice, "", "Back", Hide, Show);
        }

        void StandardDedicationChoice()
        {
            State = DedicationState.StandardDedication;

            choiceRoot.Uninstall();

            promptRenderer.ShowChoice(prompt, PromptRenderer.PromptType.Dedication, null, ShowChoice, "", "Back", Hide, Show);
        }

        /// <summary>
        /// A click counts only if it hits an available pile. It is then cleared so the next frame
        /// does not select it again. Clicks on other entities stay in lastClicked and are ignored.
        /// </summary>
        protected override IEnumerator idle()
        {
            while (!Finished)
            {
                var dedicationSelection = Node as IEntityListSelection;

                if (clickAndDrag.lastClicked != null && dedicationSelection != null && dedicationSelection.AvailableSelections.Contains(clickAndDrag.lastClicked.EntityID))
                {
                    dedicationSelection.Select(clickAndDrag.lastClicked.EntityID);
                    dedicationSelection.Root.Advance();
                    clickAndDrag.lastClicked = null;
                }

                yield return null;
            }
        }

        protected override IEnumerator exitFromAdvance()
        {
            // The delay runs with input blocked. This method starts it without waiting on it.
            CommandUtil.Execute(new DelayCommand(1.1f).WithBlockingInputContext());

            // Only a cancelled node hides the panel, re-enables CloseOnClick, waits for the prompt
            // to hide and clears dedicationShown. After an ordinary advance these stay as they
            // were.
            if (cachedNode.WasCancelled)
            {
                var anchorProvider = Finder.FindOrThrow<AnchorProvider>();

                Hide();
                dedicationRoot.SetBool("CloseOnClick", true);

                yield return Finder.FindOrThrow<PromptRenderer>().Hide();

                anchorProvider.dedicationShown = false;
            }

            // Runs on both the cancelled and the normal exit path.
            clickAndDrag.DisableClick();

            yield break;

        }

        /// <summary>
        /// Each value maps to exactly one animator flag in Show.
        /// </summary>
        enum DedicationState
        {
            GroupChoice,
            StandardDedication,
            EmperorDedication
        }
    }
}
