/*
 * Enables the attached add button only while friends plus pending friend requests total fewer than
 * 150.
 */
using solnerex.core.data.list;
using solnerex.core.ui.ugui;
using cardinal.src.social.data;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.social
{
	[RequireComponent(typeof(Selectable))]
	public class SetAddButtonInteractableFromFriendLimit : VersionedSubscriber<ListData<Friend>>
	{
		protected override void dirtyUpdate()
		{
			ListData<FriendRequest> data;
			if (!base.model.Composition.TryGetOne<ListData<FriendRequest>>(out data))
			{
				// When the composition has no friend-request list, one is built from null so the
				// sum below still has a list to read.
				data = new ListData<FriendRequest>(null);
			}
			// For 140 friends and 10 requests the sum is 150, which fails the test and disables
			// the button.
			GetComponent<Selectable>().interactable = base.model.List.Count + data.List.Count < 150;
		}
	}
}
