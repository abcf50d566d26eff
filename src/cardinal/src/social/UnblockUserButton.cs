/*
 * Shows an unblock confirmation for the selected friend and, once the user confirms, sends the
 * unblock request for that friend.
 */
using UnityEngine;
using solnerex.core;
using cardinal.src.social.data;
using solnerex.core.social;
using cardinal.src.social.provider;

namespace cardinal.src.social
{
	public class UnblockUserButton : SocialRequestConfirmationButton
	{
		//============================================================================
		protected override string title { get { return "social.unblockfriend.header.label"; } }

		//============================================================================
		public override void Event_OnClick()
		{
			// A click on a friend who is not currently blocked does nothing, so no confirmation
			// appears.
			if(model.Selected.CurrentBlockedUserStatus == Friend.BlockedUserStatus.Blocked)
			{
				base.Event_OnClick();
			}
		}

		//============================================================================
		protected override void onConfirm(Friend selectedFriend)
		{
			// The request goes through whichever ISocialProvider Finder locates at confirmation
			// time.
			Finder.FindOrThrow<ISocialProvider>().UnblockUser(selectedFriend);
		}
	}
}
