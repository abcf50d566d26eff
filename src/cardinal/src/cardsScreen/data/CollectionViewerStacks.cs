/*
 * Gives the collection viewer its own CollectionStacks type without adding any state or behaviour.
 */
using solnerex.core.archetypes;
using solnerex.core.collection;

namespace cardinal.src.cardsScreen.data
{
    public class CollectionViewerStacks : CollectionStacks
    {
        /// <summary>
        /// Passes all four arguments unchanged and in order to the base constructor.
        /// </summary>
        public CollectionViewerStacks(Archetypes archetypes, solnerex.core.collection.Collection collection, SoulMode soulMode,
            PremiumMode premiumMode) : base(archetypes, collection, soulMode, premiumMode)
        {
        }
    }
}
