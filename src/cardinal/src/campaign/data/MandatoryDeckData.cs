/*
 * Reports whether a scenario's DeckID attribute holds a value. It also exposes a version that adds
 * the attribute's version to the component's own, so a change in either part's version changes the
 * total.
 */
using solnerex.core.attributes;
using solnerex.core.data.composition;
using solnerex.core.deck;
using solnerex.core.ids;

namespace cardinal.src.campaign.data
{
    /// <summary>
    /// Tells whether a scenario forces a specific deck.
    /// </summary>
    public class MandatoryDeckData : VersionedDataComponent
    {
        private readonly ReadOnlyAttribute<DeckID> attribute;

        public MandatoryDeckData(ReadOnlyAttribute<DeckID> attribute)
        {
            this.attribute = attribute;
        }

        public bool HasMandatoryDeck
        {
            get { return attribute.Value != null; }
        }

        public override ulong Version
        {
            // Example: a base version of 3 and an attribute version of 5 give 8.
            get { return base.Version + attribute.Version; }
        }
    }
}
