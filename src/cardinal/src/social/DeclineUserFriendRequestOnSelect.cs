/*
 * Decline handler for a selected Friend. Its only action is logging a warning that names the
 * selected user's username and account ID.
 */
using cardinal.src.social.data;
using cardinal.src.social.provider;
using solnerex.core;
using solnerex.core.data;
using UnityEngine;

namespace cardinal.src.social
{
    public class DeclineUserFriendRequestOnSelect : Subscriber<SelectedData<Friend>>
    {
        public void Event_DeclineFriendRequest()
        {
            Debug.LogWarning("Should be declining friend request for user " + model.Selected.Username + " (" + model.Selected.AccountID + ")");
        }
    }
}
