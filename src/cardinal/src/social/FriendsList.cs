/*
 * Holds Friend entries as ListData by passing the given sequence straight to the base constructor.
 */
using System.Collections.Generic;
using solnerex.core.data.list;
using cardinal.src.social.data;

namespace cardinal.src.social
{
	public sealed class FriendsList : ListData<Friend>
	{
        public FriendsList(IEnumerable<Friend> list): base(list) {}
	}
}
