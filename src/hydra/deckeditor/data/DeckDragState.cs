/*
 * Tracks the deck editor's current drag: its state, the press driving it and the card being
 * dragged. All three setters are private, so StartDrag and EndDrag are the only ways to change
 * them; EndDrag returns the state to Off with no press or card.
 */
using solnerex.core.archetypes;
using solnerex.core.data;
using solnerex.core.data.composition;
using solnerex.core.input;

namespace hydra.deckeditor.data
{
    public class DeckDragState : VersionedDataComponent
    {
        private readonly VersionedProperty<DragStates> _State;
        private Press _DragPress = null;
        private ArchetypeComponent _DraggingCard = null;

        public DeckDragState()
        {
            _State = new VersionedProperty<DragStates>(markDirty, DragStates.Off);
        }

        public enum DragStates
        {
            Off, DraggingFromAvailable, DraggingFromDeck
        }

        public DragStates State
        {
            get
            {
                return _State.Value;
            }

            private set
            {
                _State.Value = value;
            }
        }

        public Press DragPress
        {
            get
            {
                return _DragPress;
            }

            private set
            {
                // The press and card setters mark the component dirty only when the new value
                // compares unequal with !=, so assigning the same value again leaves the version
                // alone.
                if (_DragPress != value)
                {
                    _DragPress = value;
                    markDirty();
                }
            }
        }

        public ArchetypeComponent DraggingCard
        {
            get
            {
                return _DraggingCard;
            }

            private set
            {
                if (_DraggingCard != value)
                {
                    _DraggingCard = value;
                    markDirty();
                }
            }
        }

        public void StartDrag(DragStates state, Press press, ArchetypeComponent card)
        {
            State = state;
            DragPress = press;
            DraggingCard = card;
        }

        public void EndDrag()
        {
            // Callers that need the finished drag's state or card must read them before this call,
            // as the EndDrag command does.
            State = DragStates.Off;
            DragPress = null;
            DraggingCard = null;
        }
    }
}
