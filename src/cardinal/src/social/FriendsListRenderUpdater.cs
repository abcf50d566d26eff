using System.Linq;
using System.Collections.Generic;
using cardinal.src.social.data;

namespace cardinal.src.social
{
	public class FriendsListRenderUpdater:SocialPaneScrollMonitor<Friend, FriendsList>
	{
		protected override IList<Friend> getOrderedList()
		{
			// Friends are sorted first by presence enum value (NONE 0, Online 1, Idle 3,
			// DoNotDisturb 4, Offline 5), so online friends come before offline ones, and then by
			// Username.
			return model.List.OrderBy(friend => friend.CurrentPresenceStatus)
				.ThenBy(friend => friend.Username)
				.ToList();
		}
	}
}
