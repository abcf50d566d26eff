/*
 * Enables the button only when a deck is selected, that deck is not locked by validation, and its
 * permissions allow editing; the value is recomputed in dirtyUpdate.
 */
namespace cardinal.src.deck.selection
{
    using cardinal.src.landing;
    using solnerex.core.data.composition;
    using UnityEngine;

    public class SetInteractableFromUnlockedSelectedDeck : VersionedSubscriber<SelectedDeckData>
    {
        [SerializeField]
        private DisableFeatureMediatorButton button;

        protected override void dirtyUpdate()
        {
            // The null check comes first, so the component lookups run only when a deck is
            // actually selected.
            button.interactable = model.Selected != null
                && !model.Selected.GetOne<DeckValidationData>().Locked
                && model.Selected.GetOne<DeckPermissionsData>().AllowEdit;
        }
    }
}
