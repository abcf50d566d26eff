/*
 * Label for a collection stack. It shows MaxAllowed when the validator reports the archetype is at
 * the deck maximum, and NoneLeft when the stack is empty but the deck stacks hold that archetype.
 * In all other cases it clears the label. It recomputes only when the sum of the stack and deck
 * versions changes.
 */
namespace game.deckeditor
{
    using System.Linq;
    using cardinal.src.cardsScreen.data;
    using solnerex.core.match;
    using hydra.deckeditor;

    public class DeckEditorCollectionCountLabel : StackLabelData
    {
        private readonly ArchetypeStack stack;
        private readonly IArchetypeStacks deckStacks;

        public DeckEditorCollectionCountLabel(ArchetypeStack stack, IArchetypeStacks deckStacks)
        {
            this.stack = stack;
            this.deckStacks = deckStacks;
        }

        private IDeckValidator validator;
        private ulong cached;

        protected override void updateLabel()
        {
            ulong newlyCached = this.stack.Version + this.deckStacks.Version;

            if (this.cached != newlyCached)
            {
                this.cached = newlyCached;

                // The validator is fetched from the deck edit scene on the first recompute and
                // kept after that.
                if (validator == null)
                {
                    validator = DeckEditScene.Find().Validator;
                }

                if (validator.CardMaxInDeck(stack.Archetype))
                {
                    label.Set("stackCount.label.MaxAllowed");
                }
                else if (stack.Count == 0 && this.deckStacks.Stacks.Count(x => x.Archetype == stack.Archetype) > 0)
                {
                    label.Set("stackCount.label.NoneLeft");
                }
                else
                {
                    label.Clear();
                }
            }
        }

    }
}
