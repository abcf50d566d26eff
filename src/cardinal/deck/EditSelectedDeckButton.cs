/*
 * Shows an edit button only after a deck model has arrived. EditDeck asks the root provider's
 * SelectedDeckData for an edit and then dispatches a CloseDialogRequest up from this transform.
 */
using cardinal.src.deck.selection;
using solnerex.core.data;
using solnerex.core.deck;
using hydra.enums;
using UnityEngine;
using UnityEngine.UI;
using cardinal.src.dialogs;
using solnerex.core.events;

namespace cardinal.deck
{
    public class EditSelectedDeckButton : Subscriber<DeckComponent>
    {
        [SerializeField]
        private SubscriptionProvider rootProvider = default;

        [SerializeField]
        private Button button = default;

        void Awake()
        {
            button.gameObject.SetActive(false);
        }

        protected override void modelChanged()
        {
            base.modelChanged();
            button.gameObject.SetActive(true);
        }

        public void EditDeck()
        {
            var selectedDeckData = rootProvider.Data.GetOne<SelectedDeckData>();

            // The edit request goes out before the close event, so the dialog closes after the
            // request is made.
            selectedDeckData.RequestEdit(false);


            transform.DispatchEvent(new CloseDialogRequest());
        }
    }
}
