/*
 * Supplies the blocked users sorted by Username as a fresh list, leaving the model's own list
 * order untouched.
 */
using System.Collections.Generic;
using System.Linq;

using cardinal.src.social.data;

namespace cardinal.src.social {
    public class BlockedUserListRenderUpdater : SocialPaneScrollMonitor<Friend, BlockedUsersList> {

        protected override IList<Friend> getOrderedList() {
            return model.List.OrderBy(blockedUser => blockedUser.Username).ToList();
        }
    }
}
