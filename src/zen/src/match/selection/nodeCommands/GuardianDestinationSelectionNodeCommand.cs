/*
 * Two selection node commands turn drag-and-drop into choices on the current selection node, each
 * polling the shared ZenClickAndDrag once per frame in idle until the node finishes.
 * GuardianDestinationSelectionNodeCommand hints the occupied flower areas other than the dragged
 * entity's current one. A drop on a valid flower selects it, fires a YourGuardianMoved event,
 * animates the move and advances the root; a drop anywhere else cancels back through the choices.
 * SecondaryPetalSelectionNodeCommand lets several petals be dropped in turn, with each animation
 * left running. It advances when nothing is left to pick or the prompt is accepted, and returns
 * placed petals to the hand when the prompt is cancelled.
 */
using UnityEngine;
using System.Collections;
using solnerex.core;
using solnerex.core.match;
using solnerex.core.match.selection;
using solnerex.core.selection.selectionNodeCommands;
using solnerex.core.commands;
using solnerex.core.localization;
using solnerex.core.prefabs.implementations;
using solnerex.core.prefabs.implementations.byflavor;
using solnerex.core.data;
using System;

using zen.attributes;
using zen.match;
using zen.src.zen.match.pile;
using zen.src.zen.match.renderer;
using zen.src.challenges.events;
using zen.src.zen.match;

using zen.src.match.animations.commands;
using zen.src.match.monobehaviours;

namespace zen.src.match.selection.nodeCommands
{
    /*
    Tells the player that they need to select a flower.
    Post: Node advanced if flower_id is set via drag and drop.
    */
    [FlavoredClass("GuardianDestinationTargetInformation")]
    public class GuardianDestinationSelectionNodeCommand : SelectionCommand<IEntityListSelection>
    {
        ZenClickAndDrag clickAndDrag;
        MatchData matchData;

        public GuardianDestinationSelectionNodeCommand(SelectionCommand previous, bool fromCancel)
            : base(previous, fromCancel)
        {
            this.clickAndDrag = Finder.FindOrThrow<ZenClickAndDrag>();
            matchData = Finder.FindOrThrow<MatchData>();

        }

        protected override IEnumerator enterFromAdvance()
        {
            for (int i = 3; i <= 7; i++)
            {
                // The dragged entity's parent's petal count marks the area it came from; that area
                // gets no hint, and of the 3 to 7 petal areas only those with children are hinted.
                int? petals = this.clickAndDrag.dragging.Parent.GetAttribute<int?>(LotusAttributes.NumberOfPetals).Value;
                if (petals != i)
                {
                    FlowerArea fa = FlowerArea.GetInstance(i);
                    if (fa.HasChildren())
                    {
                        fa.GetComponent<Animator>().SetBool("Hinted", true);
                    }
                }
            }
            yield break;
        }

        protected override IEnumerator idle()
        {
            EntityComponent flower;
            while (Finished == false)
            {
                // A non-null flower is taken as a valid destination; with a drop but no flower,
                // the else branch backs out of the selection instead.
                flower = clickAndDrag.DroppedOver(Node.AvailableSelections);

                if (clickAndDrag.dropped != null)
                {
                    // Drag is disabled before either branch, so no second drop can start while
                    // this one is handled.
                    clickAndDrag.DisableClickAndDrag();
                    
                    if (flower != null)
                    {
                        Node.Select(flower.EntityID);

                        string flowerPrefabFlavor = EntityUtil.GetGuardianPrefabFlavor(clickAndDrag.dropped);
                        // The guardian's own prefab flavor, when present, is added as a fourth
                        // flavor, e.g. "Big" gives Player, FromDrag, ToFlower, Big.
                        string[] flavors = string.IsNullOrEmpty(flowerPrefabFlavor) ?
                            new string[] { "Player", "FromDrag", "ToFlower" } :
                            new string[] { "Player", "FromDrag", "ToFlower", flowerPrefabFlavor };

                        EntityComponent from = this.clickAndDrag.dropped.Parent;
                        // The event gets the guardian count, whether the source's name ID starts
                        // with "flower", and the destination petal count, e.g. 2 guardians moved
                        // from a flower onto a 5-petal flower give (2, true, 5).
                        int numberOfGuardians = clickAndDrag.dropped.GetAttribute<int?>(LotusAttributes.NumberOfGuardians).Value.Value;
                        (new YourGuardianMoved(numberOfGuardians, from.GetAttribute<LocalizableText>(LotusAttributes.Name).Value.ID.StartsWith("flower"),
                                               flower.GetAttribute<int?>(LotusAttributes.NumberOfPetals).Value.Value)).Fire();
                        // The closure adds the dropped entity as an override of the destination
                        // area and clears dropped, so the next loop pass does not see the same
                        // drop again.
                        yield return CommandUtil.Execute(
                            new RunCommandsInCurve(this.clickAndDrag.dropped, new PrefabFlavorContext().WithFlavors(flavors),
                            new AtomicAction(() =>
                            {
                                FlowerArea.GetInstance(flower.GetAttribute<int?>(LotusAttributes.NumberOfPetals).Value.Value).AddOverride(this.clickAndDrag.dropped);
                                this.clickAndDrag.dropped = null;
                            })));
                        // from was read before the closure cleared dropped, so the source can
                        // still be refreshed here.
                        from.GetOne<TriggeredComponent>().TriggerUpdate();
                        Node.Root.Advance();
                    }
                    else
                    {
                        //wrong place - "pack down" the hand.
                        Selection selection = Finder.FindOrThrow<Selection>();
                        // Cancels offer after offer while the current choice allows it.
                        while (selection.CurrentChoice != null && selection.CurrentChoice.MayCancel)
                        {
                            selection.CurrentOffer.Cancel();
                        }
                    }
                }
                // Waits one frame before polling the drag state again.
                yield return null;
            }            
            
        }

        protected override IEnumerator exitFromAdvance()
        {
            // All five areas are reset, whichever ones were hinted on entry.
            for (int i = 3; i <= 7; i++)
            {
                FlowerArea.GetInstance(i).GetComponent<Animator>().SetBool("Hinted", false);
            }
            yield return CommandUtil.Execute(
                Finder.FindOrThrow<PromptRenderer>().Hide()
            );
        }

        protected override IEnumerator exitFromCancel()
        {
            int i;
            for (i = 3; i <= 7; i++)
            {
                FlowerArea.GetInstance(i).GetComponent<Animator>().SetBool("Hinted", false);
            }
            // Sends the dropped entity back to its pile, with the target flavor built from the
            // pile name, e.g. a pile named "Hand" gives "ToHand".
            yield return CommandUtil.Execute(
                new RunCommandsInCurve(clickAndDrag.dropped, new PrefabFlavorContext().WithFlavors("FromDrag", "To" + matchData.GetPileNameFor(clickAndDrag.dropped)),
                new AtomicAction(() =>
                {
                    clickAndDrag.dropped = null;
                })));
        }
    }

    [FlavoredClass("SecondaryPetalTargetInformation")]
    public class SecondaryPetalSelectionNodeCommand : SelectionCommand<IEntityListSelection>
    {
        ZenClickAndDrag clickAndDrag;
        PromptRenderer prompt;
        /// <summary>
        /// Holds the coroutine of the latest petal animation, which exitFromAdvance waits on; it
        /// stays null if no petal was placed.
        /// </summary>
        Coroutine predictPlay = null;
        
        public SecondaryPetalSelectionNodeCommand(SelectionCommand previous, bool fromCancel)
            : base(previous, fromCancel)
        {
            clickAndDrag = Finder.FindOrThrow<ZenClickAndDrag>();
        }

        protected override IEnumerator enterFromAdvance()
        {
            prompt = Finder.FindOrThrow<PromptRenderer>();
            // The accept and cancel prompt only appears when more than one petal may be picked and
            // more than one is available.
            if (Node.MaxToSelect > 1 && Node.AvailableSelections.Count > 1)
            {
                prompt.Show(L.LT("additionalpetals.prompt"), L.LT("done"), L.LT("cancel"));
            }
            yield break;
        }

        protected override IEnumerator idle()
        {
            int petals;
            Animator hintedAnimator = null;
            while (this.Finished == false)
            {
                if (clickAndDrag.dragging != null)
                {
                    petals = clickAndDrag.dragging.GetAttribute<int?>(LotusAttributes.NumberOfPetals).Value.Value;
                    // The animator is resolved from the first dragged petal's count and reused on
                    // later frames.
                    hintedAnimator = hintedAnimator ?? FlowerArea.GetInstance(petals).GetComponent<Animator>();
                    hintedAnimator.SetBool("Hinted", true);
                }

                

                if (clickAndDrag.dropped != null)
                {
                    if (hintedAnimator != null)
                    {
                        hintedAnimator.SetBool("Hinted", false);
                    }
                    int flower_petals;

                    // A drop over the UI animates the petal back to the hand and selects nothing.
                    if (clickAndDrag.DroppedOverUI())
                    {
                        yield return CommandUtil.Execute(
                            new RunCommandsInCurve(clickAndDrag.dropped, new PrefabFlavorContext().WithFlavors("Player", "FromDrag", "ToHand"),
                            new AtomicAction(() =>
                            {
                                clickAndDrag.dropped = null;
                            })));
                    }
                    else
                    {
                        Node.Select(clickAndDrag.dropped.EntityID);

                        flower_petals = clickAndDrag.dropped.GetAttribute<int?>(LotusAttributes.NumberOfPetals).Value.Value;
                        FlowerArea flowerArea = FlowerArea.GetInstance(flower_petals);

                        // An empty area for this petal count is first started through the
                        // GardenRenderer so the petal has a flower to join.
                        if (!flowerArea.HasChildren())
                        {
                            Finder.FindOrThrow<GardenRenderer>().StartFlower(flower_petals);
                        }

                        // The petal is copied to a local because dropped is cleared at once, while
                        // the closure runs later.
                        var droppedPetal = clickAndDrag.dropped;
                        clickAndDrag.dropped = null;
                        // Not yielded, so polling goes on while the petal flies to its flower.
                        this.predictPlay = CommandUtil.Execute(
                            new RunCommandsInCurve(droppedPetal, new PrefabFlavorContext().WithFlavors("Player", "FromDrag", "ToFlower"),
                            new AtomicAction(() =>
                                {
                                    flowerArea.AddOverride(droppedPetal);
                                })));

                        clickAndDrag.DisableClickAndDrag();
                        // Re-enabling with Node.AvailableSelections limits further drags to what
                        // is still selectable after this pick.
                        clickAndDrag.EnableClickAndDrag(Node.AvailableSelections);
                    }

                }

                // Advances once no selections remain or the prompt is accepted; hiding the prompt
                // is started without waiting.
                if (CollectionUtil.IsEmpty(Node.AvailableSelections) || prompt.Accepted)
                {
                    Node.Root.Advance();
                    CommandUtil.Execute(prompt.Hide());
                }


                if (prompt.Cancelled)
                {

                    // Back up
                    Selection selection = Finder.FindOrThrow<Selection>();
                    while (selection.CurrentChoice != null && selection.CurrentChoice.MayCancel)
                    {
                        selection.CurrentOffer.Cancel();
                    }
                    // Resets the prompt clicks so Cancelled is not acted on again on the next
                    // frame.
                    prompt.ResetClicks();
                    for (int i = 3; i <= 7; i++)
                    {
                        FlowerArea flowerArea = FlowerArea.GetInstance(i);
                        // Every area from 3 to 7 petals returns its overrides to the hand, undoing
                        // the petals placed in this command.
                        CommandUtil.Execute(flowerArea.ReturnOverridesToHand());
                    }
                }
                yield return null;
            }
        }


        protected override IEnumerator exitFromAdvance()
        {
            // Drag is disabled and any pending drop dropped, so nothing left over reaches the next
            // command.
            clickAndDrag.DisableClickAndDrag();

            clickAndDrag.dropped = null;
            // Waits for the last petal animation, or only one frame when none was started.
            yield return this.predictPlay;
        }
    }

}
