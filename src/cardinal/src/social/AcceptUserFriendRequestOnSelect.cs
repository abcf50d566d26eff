/*
 * Accepts a friend request from the UI. When the event fires, the FriendRequest this component is
 * subscribed to is handed to the social provider.
 */
using cardinal.src.social.data;
using cardinal.src.social.provider;
using solnerex.core;
using UnityEngine;

namespace cardinal.src.social
{
    public class AcceptUserFriendRequestOnSelect : Subscriber<FriendRequest>
    {
        public void Event_AcceptFriendRequest()
        {
            var socialProvider = Finder.FindOrThrow<ISocialProvider>();

            socialProvider.AcceptFriendRequest(model);
        }
    }
}
