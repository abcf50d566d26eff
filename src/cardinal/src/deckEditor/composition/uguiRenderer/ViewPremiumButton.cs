/*
 * Two-way binding between a Toggle and PremiumMode.ToggleIsOn. The toggle starts off and locked
 * until the first dirty update, which unlocks it and copies the model value, and user changes are
 * written back to the model when one is set.
 */
using cardinal.src.cardsScreen.data;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.deckEditor.composition.uguiRenderer
{
    public class ViewPremiumButton : VersionedSubscriber<PremiumMode>
    {
        [SerializeField] private Toggle toggle;

        private void Awake()
        {
            toggle.isOn = false;
            toggle.onValueChanged.AddListener(handle);
            toggle.interactable = false;
        }

        protected override void dirtyUpdate()
        {
            toggle.interactable = true;
            toggle.isOn = Model.ToggleIsOn;
        }

        private void handle(bool value)
        {
            if (Model != null)
            {
                Model.ToggleIsOn = value;
            }
        }
    }
}
