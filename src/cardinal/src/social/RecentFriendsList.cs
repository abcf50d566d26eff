/*
 * Exposes the view model's RecentFriends as a list lookup. Its version is the base version plus
 * the recent list's own version, so it changes when either of them changes.
 */
using System.Collections.Generic;
using solnerex.core.data.composition;
using cardinal.src.social.data;

namespace cardinal.src.social
{
	public sealed class RecentFriendsList : ListLookup<Friend>
	{
		private readonly FriendsListsViewModel viewModel;

		protected override IList<Friend> list => viewModel.RecentFriends;

		public override ulong Version => base.Version + viewModel.RecentFriends.Version;

		public RecentFriendsList(FriendsListsViewModel viewModel)
		{
			this.viewModel = viewModel;
		}
	}
}
