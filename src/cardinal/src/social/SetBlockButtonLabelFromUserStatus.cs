/*
 * Labels the block button from the selection: the unblock text only when a selected user is marked
 * Blocked, the block text otherwise, including when nothing is selected.
 */
using UnityEngine;
using UnityEngine.UI;
using cardinal.src.social.data;
using solnerex.core.data;

namespace cardinal.src.social
{
	[RequireComponent(typeof(Text))]
	public class SetBlockButtonLabelFromUserStatus : VersionedSubscriber<SelectedData<Friend>>
	{
		protected override void dirtyUpdate()
		{
			GetComponent<Text>().text = (model.Selected == null || model.Selected.CurrentBlockedUserStatus != Friend.BlockedUserStatus.Blocked) ? L.LT("social.blockfriend.button.label") : L.LT("social.unblockfriend.button.label");
		}
	}
}
