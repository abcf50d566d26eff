/*
 * Drives the dialog's Animator from its open and close requests. Awake subscribes to the
 * FlatDialog's OpenRequest and CloseRequest, and each fires its serialized trigger name, "Open" or
 * "Close" by default. Both components must sit on the same object.
 */
using UnityEngine;

namespace cardinal.src.dialogs
{
    [RequireComponent(typeof(FlatDialog), typeof(Animator))]
    public class DialogAnimatorTriggersController : MonoBehaviour
    {
        private Animator animator;
        [SerializeField]
        private string openTrigger = "Open";
        [SerializeField]
        private string closeTrigger = "Close";

        private void Awake()
        {
            var dialog = GetComponent<FlatDialog>();
            animator = GetComponent<Animator>();

            dialog.OpenRequest.AddListener(handleOpen);
            dialog.CloseRequest.AddListener(handleClose);
        }

        private void handleOpen()
        {
            animator.SetTrigger(openTrigger);
        }

        private void handleClose()
        {
            animator.SetTrigger(closeTrigger);
        }
    }
}
