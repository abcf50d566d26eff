/*
 * Card lists shown as available in the deck editor, each carrying an item display state of Card or
 * Tile; only CollectionCards lets callers change that state.
 */
namespace hydra.deckeditor.data
{
    public abstract class AvailableCards : DeckEditList
    {
        private ItemState _state;

        public AvailableCards(ICardSource source, ItemState itemState)
            : base(source)
        {
            _state = itemState;
        }

        protected ItemState state
        {
            get
            {
                return _state;
            }

            set
            {
                // Every assignment marks the component dirty, even when the value is unchanged.
                _state = value;
                markDirty();
            }
        }

        public ItemState State
        {
            get
            {
                return state;
            }
        }
    }

    public class CollectionCards : AvailableCards
    {
        public CollectionCards(ICardSource source, ItemState itemState)
            : base(source, itemState)
        {
        }

        public void SetState(ItemState value)
        {
            state = value;
        }
    }
}
