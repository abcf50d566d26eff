/*
 * Holds FriendRequest entries as ListData by passing the given sequence straight to the base
 * constructor.
 */
using System.Collections.Generic;
using solnerex.core.data.list;
using cardinal.src.social.data;

namespace cardinal.src.social
{
	public sealed class FriendRequestsList : ListData<FriendRequest>
	{
		public FriendRequestsList(IEnumerable<FriendRequest> list) : base(list) {}
    }
}
