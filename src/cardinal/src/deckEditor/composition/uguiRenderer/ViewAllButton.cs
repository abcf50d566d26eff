using cardinal.src.cardsScreen.data;
using solnerex.core.data.composition;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.deckEditor.composition.uguiRenderer
{
    public class ViewAllButton : VersionedSubscriber<SoulMode>
    {
        [SerializeField]
        private Toggle toggle;

        private void Awake()
        {
            // Switched off before the listener is attached, as it has no model to set yet.
            toggle.isOn = false;

            toggle.onValueChanged.AddListener(handle);

			// The toggle stays off and locked until the SoulMode model first arrives.
			toggle.interactable = false;
        }

        protected override void dirtyUpdate()
        {
            toggle.interactable = true;
            // The toggle mirrors IsOn after each model change.
            toggle.isOn = Model.IsOn;
        }

        private void handle(bool value)
        {
			Model.IsOn = value;
        }
    }
}
