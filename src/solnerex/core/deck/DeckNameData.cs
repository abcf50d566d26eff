/*
 * Supplies a deck's display name, preferring a localizable name attribute with a non-empty ID and
 * otherwise falling back to the attached DeckComponent's Name. The result is cached and recomputed
 * only when the combined version changes. The deck is looked up once, when this component is
 * attached to a composition.
 */
using solnerex.core.attributes;
using solnerex.core.data.composition;
using solnerex.core.localization;

namespace solnerex.core.deck
{
    public class DeckNameData : NameLookup
    {
        readonly ReadOnlyAttribute<LocalizableText> nameAttribute;

        DeckComponent deck;

        string cachedName;
        ulong nameVersion;

        public DeckNameData(ReadOnlyAttribute<LocalizableText> nameAttribute)
        {
            this.nameAttribute = nameAttribute;
        }

        protected override void attaching(DataComposition composition)
        {
            base.attaching(composition);
            deck = composition.GetOne<DeckComponent>();
        }

        /// <summary>
        /// Summing the three versions means a change in any of them invalidates the cached name;
        /// before attaching, the deck is null and adds 0.
        /// </summary>
        public override ulong Version => base.Version + nameAttribute.Version + (deck?.Version ?? 0);

        protected override string name()
        {
            updateName();
            return cachedName;
        }

        private void updateName()
        {
            // nameVersion starts at 0, so the first call computes the name whenever the summed
            // Version is nonzero.
            if (nameVersion != Version)
            {
                nameVersion = Version;
                if (nameAttribute.Value != null && !string.IsNullOrEmpty(nameAttribute.Value.ID))
                {
                    cachedName = nameAttribute.Value.DisplayText;
                }
                else if (deck != null)
                {
                    cachedName = deck.Name;
                }
                else
                {
                    // With neither a usable attribute nor an attached deck, the name is null.
                    cachedName = null;
                }
            }
        }
    }
}
