/*
 * Binds a toggle to the collection cards' display state in both directions: on means Tile and off
 * means Card. The toggle stays non-interactive until the first dirtyUpdate brings a model.
 */
using solnerex.core.data.composition;
using hydra.deckeditor.data;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.deckEditor.composition.uguiRenderer
{
    public class CardModeButton : VersionedSubscriber<CollectionCards>
    {
        [SerializeField]
        private Toggle toggle;

        private void Awake()
        {
            // Switched off before the listener is attached, as it has no model to set yet.
            toggle.isOn = false;

            toggle.onValueChanged.AddListener(handle);

			toggle.interactable = false;
        }

        protected override void dirtyUpdate()
        {
            toggle.interactable = true;
            // When this changes isOn, the toggle's change event fires handle, which sets the same
            // state back on the model.
            toggle.isOn = Model.State == DeckEditList.ItemState.Tile;
        }

        private void handle(bool value)
        {
            if (value)
            {
                Model.SetState(DeckEditList.ItemState.Tile);
            }
            else
            {
                Model.SetState(DeckEditList.ItemState.Card);
            }
        }
    }
}
