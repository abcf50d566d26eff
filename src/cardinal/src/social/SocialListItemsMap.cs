/*
 * Picks the row prototype for each friend list item type. BlockedUser and FriendRequest each have
 * their own prototype, and every other type falls back to FriendPrototype. SocialPaneScrollMonitor
 * finds this component through Finder and asks it for its prototype.
 */
using cardinal.src.social.data;
using UnityEngine;

namespace cardinal.src.social
{
    public class SocialListItemsMap : MonoBehaviour
    {
        [SerializeField]
        private SubscriptionProvider FriendPrototype;

        [SerializeField]
        private SubscriptionProvider FriendRequestPrototype;

        [SerializeField]
        private SubscriptionProvider BlockedFriendPrototype;

        public SubscriptionProvider GetItemRenderer(Friend.FriendType itemType)
        {
            switch (itemType)
            {
                case Friend.FriendType.BlockedUser:
                    return BlockedFriendPrototype;
                    
                case Friend.FriendType.FriendRequest:
                    return FriendRequestPrototype;

                default:
                    return FriendPrototype;
            }
        }
    }
}
