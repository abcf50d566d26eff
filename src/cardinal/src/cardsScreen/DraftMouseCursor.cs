/*
 * Turns the deck editor cursors off once draft data is present, and leaves them on otherwise.
 */
using hydra.deckeditor;
using hydra.deckeditor.data;
using UnityEngine;
using cardinal.adventure;

namespace cardinal.src.cardsScreen
{
    public class DraftMouseCursor : VersionedSubscriber<CollectionCards>
    {
        [SerializeField]
        private DeckEditorCursors cursors;

        private bool choosingCards = true;

        protected override void modelChanged()
        {
            
            if (data.Has<DraftData>())
            {
                // Nothing sets this back to true, so once draft data is seen the cursors stay off
                // for this component's lifetime.
                choosingCards = false;
            }
        }

        protected override void dirtyUpdate()
        {
            cursors.enabled = choosingCards;
        }
    }
}
