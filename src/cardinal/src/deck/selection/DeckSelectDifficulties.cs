/*
 * Enables the three AI difficulty buttons from a SelectedAIDifficulty model and, outside demo
 * mode, gives each button that stays disabled a localized tooltip explaining why it is locked.
 * Awake disables all three buttons, and they become usable only once modelChanged runs and
 * compares MaxUnlocked against the difficulty order.
 */
namespace cardinal.src.deck.selection
{
    using cardinal.preferences;
    using cardinal.src.demo;
    using solnerex.core.ui.ugui.tooltips;
    using UnityEngine;
    using UnityEngine.UI;

    public class DeckSelectDifficulties : Subscriber<SelectedAIDifficulty>
    {
        [SerializeField]
        private Selectable easyButton;

        [SerializeField]
        private Selectable mediumButton;

        [SerializeField]
        private Selectable hardButton;

        /// <summary>
        /// All buttons start disabled so no difficulty can be picked before the unlock state
        /// arrives in modelChanged.
        /// </summary>
        private void Awake()
        {
            easyButton.interactable = false;
            mediumButton.interactable = false;
            hardButton.interactable = false;
        }

        protected override void modelChanged()
        {
            base.modelChanged();

            easyButton.interactable = true;
            // This relies on the enum order. With MaxUnlocked Medium, Medium is enabled and Hard
            // is not; with MaxUnlocked Easy, only the easy button is enabled.
            mediumButton.interactable = model.MaxUnlocked >= hydra.enums.AIDifficulties.Medium;
            hardButton.interactable = model.MaxUnlocked >= hydra.enums.AIDifficulties.Hard;

            setLockedTooltips();
        }

        private void setLockedTooltips()
        {
            // Locked-reason tooltips are written only when demo mode is NONE; in any demo flavor
            // the tooltips keep whatever text they already had.
            if ((DemoModeFlavors)Prefs.DemoMode == DemoModeFlavors.NONE)
            {
                if (!easyButton.interactable)
                {
                    // Each button must carry a StringTooltipSource, or this line throws a
                    // NullReferenceException.
                    easyButton.GetComponent<StringTooltipSource>().TooltipString = L.LT("deckselect.easy.locked.reason");
                }

                if (!mediumButton.interactable)
                {
                    mediumButton.GetComponent<StringTooltipSource>().TooltipString = L.LT("deckselect.medium.locked.reason");
                }

                if (!hardButton.interactable)
                {
                    hardButton.GetComponent<StringTooltipSource>().TooltipString = L.LT("deckselect.hard.locked.reason");
                }
            }
        }
    }
}
