/*
 * On click, looks up the "RejectFriendRequest" dialog from the common dialogs and shows it through
 * a ShowDialog command, passing the requesting friend's composition.
 */
using UnityEngine;
using cardinal.src.dialogs;
using solnerex.core.data.composition;
using cardinal.src.ui.commands;

namespace cardinal.src.social
{
    /// <summary>
    /// Opens the reject-friend-request dialog for the requesting friend.
    /// </summary>
    public class RejectFriendButton : Subscriber<cardinal.src.social.data.FriendRequest>
    {
        public void Event_OnClick()
        {
            // The dialog is looked up by name on every click rather than cached.
            IDialog rejectFriendDialog = CommonDialogs.Find().GetDialog("RejectFriendRequest");
            solnerex.core.commands.CommandUtil.Execute(new ShowDialog(rejectFriendDialog, Model.RequestingFriend.Composition));
        }
    }
}
