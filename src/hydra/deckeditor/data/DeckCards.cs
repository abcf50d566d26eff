/*
 * The deck's card list, with a flag fixed at construction saying whether removal is permitted.
 */
namespace hydra.deckeditor.data
{
    public class DeckCards : DeckEditList
    {
        public readonly bool CanRemove;

        public DeckCards(ICardSource source, bool canRemove)
            : base(source)
        {
            CanRemove = canRemove;
        }
    }
}
