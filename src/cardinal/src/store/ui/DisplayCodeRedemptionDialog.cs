/*
 * Opens the code redemption dialog at most once at a time. The event instantiates it through this
 * object's instantiator only when no instance exists, and listens for its close signal. Closing
 * destroys the instance and clears the reference, so a later event can open a new dialog.
 */
namespace cardinal.src.store.ui
{
    using solnerex.core.util.instantiation;
    using UnityEngine;
    using cardinal.src.store.data;

    public class DisplayCodeRedemptionDialog : MonoBehaviour
    {
        private ITriggeredInstantiator dialogInstantiator;

        private InitializeCodeRedemptionDialogData dialogInstance;

        private void Awake()
        {
            dialogInstantiator = gameObject.GetMonoInterfaceOrThrow<ITriggeredInstantiator>();
        }

        public void Event_DisplayCodeRedemption()
        {
            if (dialogInstance == null)
            {
                dialogInstantiator.Instantiate(out dialogInstance);
                dialogInstance.onClosed.AddListener(handleClosed);
            }
        }

        private void handleClosed()
        {
            if (dialogInstance != null)
            {
                Destroy(dialogInstance.gameObject);
                dialogInstance = null;
            }
        }
    }
}
