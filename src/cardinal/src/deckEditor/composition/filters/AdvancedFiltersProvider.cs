/*
 * When its AdvancedFilters model changes, publishes the rarity filter's composition through the
 * serialized SubscriptionProvider.
 */
using solnerex.core;
using UnityEngine;

namespace cardinal.src.deckEditor.composition.filters
{
    public class AdvancedFiltersProvider : Subscriber<AdvancedFilters>
    {
        [SerializeField] private SubscriptionProvider filtersProvider;

        protected override void modelChanged()
        {
            base.modelChanged();
            filtersProvider.Data = model.FilterComposition;
        }
    }
}
