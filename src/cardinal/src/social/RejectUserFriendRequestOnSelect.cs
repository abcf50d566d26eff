/*
 * Rejects the pending friend request whose requester is the bound Friend, using the social
 * provider found at call time. Single throws if no request matches or if more than one does.
 */
using System.Linq;
using solnerex.core;
using cardinal.src.social.data;
using cardinal.src.social.provider;

namespace cardinal.src.social
{
	public class RejectUserFriendRequestOnSelect : Subscriber<Friend>
	{
		public void Event_RejectFriendRequest()
		{
			ISocialProvider socialProvider = Finder.FindOrThrow<ISocialProvider>();
			FriendRequest obj = socialProvider.PendingFriendRequests.Single((FriendRequest request) => request.RequestingFriend == base.model);
			socialProvider.RejectFriendRequest(obj);
		}
	}
}
