/*
 * Binds the reveal dialog's confirm and pass buttons to the selection control. Awake disables both
 * buttons and hooks their click handlers. Start waits for the RevealControl, then takes its model
 * and finds the selection control. Update refreshes the pass button's visibility and both buttons'
 * interactable flags whenever the model version changes. Clicks are forwarded to the selection
 * control only while the model allows them.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using solnerex.core;
using hydra.match;

namespace cardinal.src.match.selection.revealDialog
{
    /// <summary>
    /// Renders buttons inside the reveal dialog.
    /// </summary>
    public class RevealSlideoutButtons : MonoBehaviour
    {
        [SerializeField]
        private Button confirmButton;

        [SerializeField]
        private Button passButton;

        private RevealModel model;
        private HydraSelectionControl selection;
        private ulong cached;

        private void Awake()
        {
            // Both buttons stay disabled until the first Update after the model arrives.
            this.confirmButton.interactable = false;
            this.passButton.interactable = false;

            this.confirmButton.onClick.AddListener(confirmClick);
            this.passButton.onClick.AddListener(passClick);
        }

        private IEnumerator Start()
        {
            RevealControl control = Finder.FindOrThrow<RevealControl>();

            while (!control.Initialized)
            {
                yield return null;
            }

            this.model = control.Model;

            Finder.FindOrThrow(out this.selection);
        }

        private void confirmClick()
        {
            // The model is assigned before the selection in Start, so a non-null selection means
            // the model is also set. AllowConfirm is checked again at click time rather than
            // trusting the button state.
            if (this.selection != null && this.model.AllowConfirm)
            {
                this.selection.Confirm();
            }
        }

        private void passClick()
        {
            if (this.selection != null && this.model.AllowPass)
            {
                this.selection.Pass();
            }
        }

        private void Update()
        {
            if (this.model != null &&
                cached != model.Version)
            {
                cached = model.Version;

                // The pass button is hidden entirely when the model reports no pass button, apart
                // from being disabled.
                this.passButton.gameObject.SetActive(this.model.HasPassButton);
                this.confirmButton.interactable = this.model.AllowConfirm;
                this.passButton.interactable = this.model.AllowPass;
            }
        }
    }
}
