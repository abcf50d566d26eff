/*
 * Greys out a deck editor card stack when none are left, or when the validator reports that its
 * archetype is at the deck maximum. The validator is found once at start. The stack is re-read on
 * each data change, so config needs dataChanged to have run first.
 */
namespace game
{
    using solnerex.core;
    using game.card.config;
    using hydra.deckeditor;

    public class DeckEditorSaturationBehaviour : SaturationBehaviour
    {
        private IDeckValidator validator;
        private ArchetypeStack stack;

        protected override void start()
        {
            base.start();
            if (this.validator == null)
            {
                this.validator = Finder.FindOrThrow<IDeckValidator>();
            }
        }

        protected override void dataChanged()
        {
            base.dataChanged();
            this.data.GetOne(out this.stack);
        }

        protected override void config(SaturationConfiguration satConfig)
        {
            // A count of 0 desaturates the card whatever the validator says.
            satConfig.Desaturated = (this.stack.Count <= 0 || this.validator.CardMaxInDeck(this.stack.Archetype));
        }
    }
}
