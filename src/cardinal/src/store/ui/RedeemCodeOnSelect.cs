/*
 * Runs a redemption from the dialog's input field. The button is interactable only while the field
 * is non-empty, and either pressing it or ending the edit with Submit starts a coroutine. The
 * coroutine marks the shared data Validating and fires the validating animation. It then runs a
 * server-backed redemption command to completion and writes Success with the products or Fail with
 * the reason, firing the matching trigger.
 */
namespace cardinal.src.store.ui
{
    using System.Collections;
    using System.Collections.Generic;
    using solnerex.core;
    using UnityEngine;
    using UnityEngine.UI;
    using cardinal.src.store.commands;
    using data;
    using core.ui.ugui;

    [RequireComponent(typeof(SkinnedButton))]
    public class RedeemCodeOnSelect : Subscriber<CodeRedemptionData>
    {
        [SerializeField]
        private InputField inputField;

        [SerializeField]
        private Animator codeRedemptionAnimator;

        private SkinnedButton skinnedButton;

        private string transitionSuccessTrigger = "Transition_Success";

        private string transitionFailureTrigger = "Transition_Fail";

        private string transitionValidatingTrigger = "Transition_Validating";

        protected override void start()
        {
            skinnedButton = GetComponent<SkinnedButton>();
            inputField.onValueChanged.AddListener(updateButtonInteractable);
			inputField.onEndEdit.AddListener(inputSubmit);
            // Applied once at start, so the button matches any text already in the field.
            updateButtonInteractable(inputField.text);
            inputField.Select();
        }

        protected override void onDestroy()
        {
            inputField.onValueChanged.RemoveListener(updateButtonInteractable);
        }

        private void updateButtonInteractable(string text)
        {
            skinnedButton.Interactable = (text != string.Empty);
        }

        private void inputSubmit(string code)
        {
            // onEndEdit also fires when focus leaves the field; checking Submit limits redemption
            // to the submit key.
            if (Input.GetButtonDown("Submit"))
            {
                this.StartCoroutine(this.waitForCodeRedemptionThenDisplayResults(code));
            }
        }

        public void Event_RedeemCode()
        {
            StartCoroutine(waitForCodeRedemptionThenDisplayResults(this.inputField.text));
        }

        private IEnumerator waitForCodeRedemptionThenDisplayResults(string code)
        {
            this.model.StartValidation();
            this.codeRedemptionAnimator.SetTrigger(this.transitionValidatingTrigger);

            RedeemStoreCode redeemCode;
            redeemCode = new RedeemStoreCodeThroughWarg(code);

            // Each step the command yields is passed on to Unity, so this coroutine advances only
            // as the command does.
            foreach (var step in redeemCode)
            {
                yield return step;
            }

            // Succeeded stays false after a timeout or a failure reply, so those go to Fail with
            // the localization key the command set.
            if (redeemCode.Succeeded)
            {
                this.model.Success(redeemCode.RedeemedProducts);
                this.codeRedemptionAnimator.SetTrigger(this.transitionSuccessTrigger);

            }
            else
            {
                this.model.Fail(redeemCode.FailureReason);
                this.codeRedemptionAnimator.SetTrigger(this.transitionFailureTrigger);
            }
        }
    }
}
