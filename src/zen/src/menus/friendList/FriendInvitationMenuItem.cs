/*
 * Fills one friend-list row from a roster entry, setting the name label, an optional animator's
 * Online flag, the GameObject name and the stored account ID.
 */
using solnerex.core.match;
using solnerex.core.platform.websocket.incoming;
using UnityEngine;
using UnityEngine.UI;

namespace zen.src.menus.friendList
{
    public class FriendInvitationMenuItem : MonoBehaviour
    {
        [SerializeField]
        private Animator animator = null;
        [SerializeField]
        private Text nameLabel = null;

        private string accountID = null;

        public void Configure(RosterEntry friend)
        {
            if (animator != null)
            {
                // The animator is optional here, but nameLabel must be assigned.
                animator.SetBool("Online", friend.Online);
            }
            nameLabel.text = friend.Username;
            // The GameObject is named with the username followed by Offline or Online in
            // parentheses.
            gameObject.name = friend.Username + " (" + (!friend.Online ? "Offline" : "Online") + ")";
            accountID = friend.AccountID;
        }
    }
}
