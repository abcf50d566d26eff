/*
 * Base for buttons that act on the selected friend only after the user confirms. A click starts a
 * coroutine that shows the SocialConfirm dialog, built from the subclass title, a message
 * formatted with the friend's username and a confirm label. When the dialog returns any
 * non-negative button index, the coroutine calls onConfirm and then clears the selection.
 */
using UnityEngine;
using System.Collections;
using cardinal.src.ui.commands;
using solnerex.core.data.composition;
using cardinal.src.prefabs;
using cardinal.data.components;
using solnerex.core.localization;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.data;
using cardinal.src.social.data;

namespace cardinal.src.social
{
    public abstract class SocialRequestConfirmationButton : Subscriber<SelectedData<Friend>>
    {
        private CommonDialogs commonDialogs;
        [SerializeField]
        private string messageText = string.Empty;
        [SerializeField]
        private string confirmButtonText = string.Empty;

        protected override void start()
        {
            base.start();
            commonDialogs = CommonDialogs.Find();
        }

        protected abstract void onConfirm(Friend selectedFriend);

        protected abstract string title { get; }

        public virtual void Event_OnClick()
        {
            StartCoroutine(showDialog());
        }

        IEnumerator showDialog()
        {
            var returnData = new DialogReturnData();
            // Captured before the dialog opens, so the action targets the friend who was selected
            // at click time even if the selection changes meanwhile.
            var selectedFriend = model.Selected;

            yield return CommandUtil.Execute(new ShowDialog(commonDialogs.GetDialog("SocialConfirm")
                , new DataComposition(
                    returnData
                , new DialogTitleData(L.LT(title))
                , new DialogMessageData(L.LT(messageText, selectedFriend.Username), true)
                , new LocalizableTextComponent(new LocalizableText(confirmButtonText))
                )));

            if (returnData.ClickedButtonIndex >= 0)
            {
                onConfirm(selectedFriend);
                // The selection is cleared only if it still refers to that friend, so a newer
                // selection is left intact.
                if (base.Model.Selected == selectedFriend)
                {
                    base.Model.Selected = null;
                }
            }
        }
    }
}
