/*
 * Shows a toggle that lights up when any advanced filter is selected, and opens the filters dialog
 * on a left click. The toggle is hidden and locked until data arrives. Its on state is rewritten
 * from AnySelected on every dirty update and every value change, so a click never leaves it out of
 * step with the filters.
 */
using cardinal.src.deckEditor.composition.commands;
using cardinal.src.deckEditor.composition.filters;
using cardinal.src.dialogs;
using solnerex.core;
using solnerex.core.commands;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace cardinal.src.deckEditor.composition.uguiRenderer
{
    public class ShowAdvancedFilters : VersionedSubscriber<AdvancedFilters>
    {
        [SerializeField] private Toggle toggle;
        [SerializeField] private Dialog filtersDialogPrefab;

        private void Awake()
        {
            // Hidden and locked until dataChanged shows that data is present.
            toggle.gameObject.SetActive(false);
            toggle.interactable = false;
            toggle.onValueChanged.AddListener(handleValueChanged);
        }

        protected override void dataChanged()
        {
            base.dataChanged();
            toggle.gameObject.SetActive(true);
            toggle.interactable = true;
        }

        protected override void dirtyUpdate()
        {
            updateButton();
        }

        private void handleValueChanged(bool isOn)
        {
            // Any change, including a user click, is overwritten with the model state, so the
            // toggle acts as a display rather than a switch.
            updateButton();
        }

        public void Click(BaseEventData data)
        {
            var pointerEvent = data as PointerEventData;
            // Click expects pointer event data; only the left button on an interactable toggle
            // opens the dialog.
            if (pointerEvent.button == PointerEventData.InputButton.Left && toggle.interactable)
            {
                showFilters();
            }
        }

        private void updateButton()
        {
            // Shows off while there is no model.
            toggle.isOn = Model != null && Model.AnySelected;
        }

        private void showFilters()
        {
            // The dialog gets the AdvancedFilters from the subscribed data composition, and
            // ShowFiltersDialog clones it.
            Finder.FindOrThrow<CommandExecutor>().Execute(new ShowFiltersDialog(filtersDialogPrefab, Data.GetOne<AdvancedFilters>()));
        }
    }
}
