/*
 * Passes the selected deck's composition from its SelectedData model on to a child
 * SubscriptionProvider whenever dirtyUpdate runs.
 */
using cardinal.src.adventure;
using cardinal.src.cardsScreen;
using solnerex.core;
using solnerex.core.data;
using solnerex.core.data.composition;
using solnerex.core.deck;
using UnityEngine;
using cardinal.src.dialogs;

using solnerex.core.events;
using solnerex.core.progression;
using solnerex.core.session;
using hydra.enums;

namespace cardinal.deck
{
    public class SelectedDeckProvider : VersionedSubscriber<SelectedData<DeckComponent>>
    {
        [SerializeField]
        private SubscriptionProvider childProvider = default;

        /// <summary>
        /// A cleared selection leaves childProvider on the previous deck's composition rather than
        /// resetting it.
        /// </summary>
        protected override void dirtyUpdate()
        {
            // Both checks are needed: the model itself may be null, and a model with nothing
            // selected would otherwise throw on Selected.Composition.
            if (base.model != null && base.model.Selected != null)
            {
                childProvider.Data = base.model.Selected.Composition;
            }
        }
    }
}
