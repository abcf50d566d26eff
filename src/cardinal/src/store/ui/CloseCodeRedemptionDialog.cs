/*
 * Close button for the redemption dialog. The event fires the close animation trigger. Every frame
 * the button is enabled only while the animator's base layer is in the idle state, so it cannot be
 * pressed mid-transition.
 */
namespace cardinal.src.store.ui
{
    using UnityEngine;
    using UnityEngine.UI;

    [RequireComponent(typeof(Button))]
    public class CloseCodeRedemptionDialog : MonoBehaviour
    {
        [SerializeField]
        private Animator dialogAnimator;

        private Button closeButton;

        private string triggerToUseForClose = string.Empty;

        private string closeIdleTrigger = "Close_Idle";

        private void Start()
        {
            closeButton = gameObject.GetComponent<Button>();
            this.triggerToUseForClose = this.closeIdleTrigger;
        }

        public void Event_CloseCodeRedemptionDialog()
        {
            this.dialogAnimator.SetTrigger(this.triggerToUseForClose);
        }

        private void Update()
        {
            closeButton.interactable = dialogAnimator.GetCurrentAnimatorStateInfo(0).IsName("CodeRedeemDialog_Idle");
        }
    }
}
