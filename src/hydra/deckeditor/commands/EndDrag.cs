/*
 * Finishes a card drag in the deck editor by clearing the drag state, then deciding from what lies
 * under the press whether the drag moves a card into or out of the deck. The drop target is read
 * first from a stack card renderer's source data and otherwise from a drop zone. The move itself
 * is carried out by running MoveToDeck or MoveFromDeck through the CommandExecutor.
 */
using cardinal.src.cardsScreen;
using solnerex.core;
using solnerex.core.archetypes;
using solnerex.core.commands;
using solnerex.core.data.composition;
using solnerex.core.input;
using hydra.deckeditor.data;
using System.Collections;
using cardinal.src.deckEditor.composition.commands;

namespace hydra.deckeditor.commands
{
    public class EndDrag : Command
    {
        private readonly Press press;
        private readonly DataComposition deck;

        public EndDrag(DataComposition deck, Press press)
        {
            this.deck = deck;
            this.press = press;
        }

        override protected IEnumerator execute()
        {
            // find
            DeckEditScene scene = Finder.FindOrThrow<DeckEditScene>();
            DeckDragState state = deck.GetOne<DeckDragState>();
            // State and card must be read before EndDrag, which resets State to Off and the card
            // to null.
            DeckDragState.DragStates initialState = state.State;
            ArchetypeComponent draggingCard = state.DraggingCard;

            // do
            state.EndDrag();

            // let the rest of the UI as well as commands in 
            // any new scenes get a chance to react to current
            // drag being cancelled.
            yield return null;

            // Both stay null when the press is over neither a stack renderer with a model nor a
            // drop zone; the later == true checks then match nothing, and no move runs.
            bool? overDeck = null;
            bool? overAvailable = null;

            var stackRenderer = GameObjectUtil.GetInterfaceFromSample<ArchetypeStackCardRenderer>(press.Current);
            if (stackRenderer != null && stackRenderer.Model != null)
            {
                var source = stackRenderer.Model.GetOne<ArchetypeSourceData>();
                overDeck = source.Source == ArchetypeSourceData.Sources.Deck;
                overAvailable = !overDeck;
            }
            else
            {
                IDeckEditorDropZone dropZone = GameObjectUtil.GetInterfaceFromSample<IDeckEditorDropZone>(press.Current);
                if (dropZone != null)
                {
                    overDeck = dropZone.IsDeck;
                    overAvailable = !dropZone.IsDeck;
                }
            }

            // Only cross moves act: dragging from available onto the deck, or from the deck onto
            // available; dropping a card back on its origin does nothing.
            if (initialState == DeckDragState.DragStates.DraggingFromAvailable && overDeck == true)
            {
                MoveToDeck cmd = new MoveToDeck(scene, draggingCard, true);
                yield return Finder.FindOrThrow<CommandExecutor>().Execute(cmd);
            }
            else if (initialState == DeckDragState.DragStates.DraggingFromDeck && overAvailable == true)
            {
                MoveFromDeck cmd = new MoveFromDeck(scene, draggingCard);
                yield return Finder.FindOrThrow<CommandExecutor>().Execute(cmd);
            }
        }
    }
}
