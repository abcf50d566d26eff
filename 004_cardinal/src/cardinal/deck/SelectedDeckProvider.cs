using cardinal.src.adventure;
using cardinal.src.cardsScreen;
using cardinal.src.chatpanel;
using solnerex.core;
using solnerex.core.data;
using solnerex.core.data.composition;
using solnerex.core.deck;
using solnerex.core.fte;
using UnityEngine;
using cardinal.src.dialogs;

using solnerex.core.events;
using cardinal.src.common.game;
using CardinalEvents = cardinal.common.CardinalEvents;
using solnerex.core.progression;
using solnerex.core.control;
using solnerex.core.session;
using hydra.matchmaking.domain;
using hydra.enums;
using solnerex.core.progression.messaging.outgoing;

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
            if (base.model != null && base.model.Selected != null)
            {
                childProvider.Data = base.model.Selected.Composition;
            }
        }
    }
}
