using solnerex.core.data.composition;

using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.settings {

    /// <summary>
    /// Abstract button to configure the associated operation to be done post close of options dialog.
    /// Attach this to any button object you wish to make do a declared behavior.
    /// </summary>
    [RequireComponent(typeof(Button))]
    public abstract class OptionsMenuButton : Subscriber<OptionsMenuReturnData> {

        /// <summary>
        /// Virtual function to invoke behavior on button click.
        /// </summary>
        protected abstract void clickOperation();

        /// <summary>
        /// The listener is added once in start; the subclass action runs before the dialog closes.
        /// </summary>
        protected override void start() {
			GetComponent<Button>().onClick.AddListener(event_handleClicked);
        }

        private void event_handleClicked() {
            clickOperation();
              // Requires a FlatDialog in a parent; without one this throws after the action is
              // set.
              GetComponentInParent<cardinal.src.dialogs.FlatDialog>().Close();
        }
    }
}
