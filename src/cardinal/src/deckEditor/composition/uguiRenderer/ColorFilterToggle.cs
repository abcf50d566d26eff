/*
 * Handles one color tab in a group. Turning it on asks the group's model to select its ColorTabs
 * value. UpdateFilter reads the tab's availability from the model and sets the toggle's
 * visibility, interactability, on state and tooltip key from it. Until the first UpdateFilter, the
 * toggle looks as if it were disabled for max colors.
 */
using solnerex.core.commands;
using solnerex.core.data.composition;
using solnerex.core.ui.ugui.tooltips;
using hydra.deckeditor.data;
using hydra.deckeditor.commands;
using cardinal.src.cardsScreen.paging;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.deckEditor.composition.uguiRenderer
{
    public class ColorFilterToggle : MonoBehaviour
    {
        [SerializeField]
        private Toggle button;

        [SerializeField]
        private StringTooltipSource tooltip;

        /// <summary>
        /// Public and possibly unset. handleToggleChange ignores input while the group or its model
        /// is null, and UpdateFilter logs a warning and returns when the group is null.
        /// </summary>
        public ColorFilterToggleGroup group;

        [SerializeField]
        private ColorTabs value = ColorTabs.Neutral;

        /// <summary>
        /// When false, unavailable toggles stay visible and are only made non-interactive.
        /// </summary>
        [SerializeField]
        private bool disableIfUnavailable = true; 

        private void Awake()
        {
            updateState(ColorTabData.Availability.DisabledForMaxColors);
            button.onValueChanged.AddListener(handleToggleChange);
        }

        private void handleToggleChange(bool isOn)
        {
            if (group != null && group.Model != null)
            {
                // Only a switch to on selects a tab; turning the toggle off sends nothing to the
                // model.
                if (isOn)
                {
                    group.Model.SelectTab(value);
                }
            }
        }

        public void UpdateFilter()
        {
            if (group == null)
            {
                Debug.LogWarning("ColorFilterToggle attempting to update without belonging to a group.", this);
                return;
            }

            var state = group.Model.GetAvailability(value);
            if (state == ColorTabData.Availability.Enabled)
            {
                updateState(state);
                ColorTabs? selected = group.Model.GetSelectedTab();
                // This only ever sets isOn to true; the toggle is not switched off here when
                // another tab is selected.
                if (selected == value && selected.HasValue)
                {
                    button.isOn = true;
                }
            }
            else
            {
                updateState(state);
            }            
        }

        private void updateState(ColorTabData.Availability state)
        {
            bool buttonVisible;
            // Tabs disabled for max colors or for an empty search are hidden. Enabled tabs, tabs
            // short on cards and any unlisted state stay visible.
            switch (state)
            {
                case ColorTabData.Availability.DisabledForMaxColors:
                case ColorTabData.Availability.DisabledForNoCardsInSearch:
                    buttonVisible = false;
                    break;
                case ColorTabData.Availability.Enabled:
                case ColorTabData.Availability.DisabledForNotEnoughCards:
                default:
                    buttonVisible = true;
                    break;
            }

            if (disableIfUnavailable)
            {
                button.gameObject.SetActive(buttonVisible);
            }
            
            // Only Enabled is interactive, so a tab marked not-enough-cards is shown but cannot be
            // clicked.
            button.interactable = (state == ColorTabData.Availability.Enabled);
            switch (state)
            {
                case ColorTabData.Availability.DisabledForNoCardsInSearch:
                    // Keys use the enum's name; for example, a value named Neutral in state
                    // DisabledForNoCardsInSearch gives cards.colorFilter.tooltip.Neutral.none.
                    tooltip.TooltipString = string.Format("cards.colorFilter.tooltip.{0}.none", value);
                    break;
                case ColorTabData.Availability.DisabledForMaxColors:
                    tooltip.TooltipString = string.Format("cards.colorFilter.tooltip.{0}.maxColors", value);
                    break;
                case ColorTabData.Availability.DisabledForNotEnoughCards:
                    tooltip.TooltipString = string.Format("cards.colorFilter.tooltip.{0}.notEnoughCards", value);
                    break;
                case ColorTabData.Availability.Enabled:
                default:
                    tooltip.TooltipString = string.Format("cards.colorFilter.tooltip.{0}.enabled", value);
                    break;
            }
        }
    }
}
