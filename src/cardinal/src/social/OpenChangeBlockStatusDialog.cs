/*
 * Opens one of two dialogs for the selected friend, chosen by the friend's type. Friends and
 * friend-request senders get the block dialog, and blocked users get the unblock dialog. Either
 * way, the dialog receives the selection's data composition.
 */
using System;
using solnerex.core.data;
using solnerex.core.data.composition;
using cardinal.src.social.data;
using UnityEngine;

namespace cardinal.src.social
{
	public class OpenChangeBlockStatusDialog : Subscriber<SelectedData<Friend>>
	{
		[SerializeField]
		private SocialDialogAnimatorController blockDialogAnimatorController;

		[SerializeField]
		private SocialDialogAnimatorController unblockDialogAnimatorController;

		public void Event_OpenBlockStatusDialog()
		{
			switch (base.model.Selected.CurrentFriendType)
			{
			case Friend.FriendType.FriendRequest:
			case Friend.FriendType.Friend:
				blockDialogAnimatorController.Event_OpenDialog(base.model.Composition);
				break;
			case Friend.FriendType.BlockedUser:
				unblockDialogAnimatorController.Event_OpenDialog(base.model.Composition);
				break;
			// NONE, and any type not listed above, throws an exception that names the type.
			case Friend.FriendType.NONE:
			default:
				throw new ArgumentOutOfRangeException(base.model.Selected.CurrentFriendType.ToString());
			}
		}
	}
}
