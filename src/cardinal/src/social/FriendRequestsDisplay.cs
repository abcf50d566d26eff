/*
 * Keeps a label showing how many friend requests are pending. On each dirty update it formats a
 * localized title with the current count of the request list.
 */
using solnerex.core.data.composition;
using solnerex.core.ui.ugui;
using cardinal.src.social.data;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.social
{
	public class FriendRequestsDisplay : VersionedSubscriber<ListLookup<FriendRequest>>
	{
		[SerializeField]
		private Text label;

		private int lastSeenNumFriendRequests = -1;

		protected override void modelChanged()
		{
			lastSeenNumFriendRequests = base.model.List.Count;
		}

		protected override void dirtyUpdate()
		{
			int count = base.model.List.Count;
			// The count is the only format argument, so the localized title uses index 0 for it.
			label.text = string.Format(L.LT("social.friendrequestslist.title"), base.model.List.Count);
			lastSeenNumFriendRequests = count;
		}
	}
}
