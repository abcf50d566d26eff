/*
 * Gives the friend-request pane its requests sorted alphabetically by the requesting friend's
 * Username, which falls back to the account ID string.
 */
using System.Linq;
using cardinal.src.social.data;
using System.Collections.Generic;

namespace cardinal.src.social
{
	public class FriendRequestListRenderUpdater:SocialPaneScrollMonitor<FriendRequest, FriendRequestsList>
	{
		protected override IList<FriendRequest> getOrderedList()
		{
			return model.List.OrderBy(request => request.RequestingFriend.Username)
				.ToList();
		}
	}
}
