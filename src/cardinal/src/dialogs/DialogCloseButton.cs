/*
 * Shows a corner close button only while the subscribed DialogButtonsData has CornerClosable set.
 * On click it dispatches a CloseDialogRequest, which the enclosing Dialog treats as a close with
 * index -1.
 */
using solnerex.core.events;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.dialogs
{
    class DialogCloseButton : Subscriber<DialogButtonsData>
    {
        [SerializeField]
        private Button button = null;

        private void Awake()
        {
            button.gameObject.SetActive(false);
            button.onClick.AddListener(handleClick);
        }

        protected override void modelChanged()
        {
            base.modelChanged();

            button.gameObject.SetActive(model.CornerClosable);
        }

        private void handleClick()
        {
            transform.DispatchEvent(new CloseDialogRequest());
        }
    }
}
