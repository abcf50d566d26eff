/*
 * Confirmation button that blocks the selected friend through the social provider once the shared
 * confirmation dialog is accepted.
 */
using UnityEngine;
using cardinal.src.social.data;
using solnerex.core;
using cardinal.src.ui.commands;

namespace cardinal.src.social
{
    public class BlockUserButton : SocialRequestConfirmationButton
    {
        protected override string title
        {
            get
            {
                return "social.blockfriend.header.label";
            }
        }

        public override void Event_OnClick()
        {
            // Friends that are already blocked, or in any other state than Unblocked, get no
            // dialog and no action.
            if(model.Selected.CurrentBlockedUserStatus == Friend.BlockedUserStatus.Unblocked)
            {
                base.Event_OnClick();
            }
        }

        protected override void onConfirm(Friend selectedFriend)
        {
            Finder.FindOrThrow<cardinal.src.social.provider.ISocialProvider>().BlockUser(selectedFriend);
        }
    }
}
