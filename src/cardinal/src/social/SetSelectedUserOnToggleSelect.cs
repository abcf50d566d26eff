/*
 * Binds one friend entry's toggle to selection. Turning it on selects that friend and decides
 * whether the chat panel opens for them. The toggle is reset to off at start and whenever the
 * bound friend changes, and turning it off does nothing here.
 */
using UnityEngine;
using UnityEngine.UI;
using cardinal.src.social.data;
using cardinal.src.social.ui;
using solnerex.core;
using solnerex.core.chat.data;
using solnerex.core.chat.provider;
using System.Linq;

namespace cardinal.src.social
{
	public class SetSelectedUserOnToggleSelect : Subscriber<Friend>
	{
		[SerializeField]
		private SocialUserSelector userSelector;

		[SerializeField]
		private SocialUserSelector chatUserSelector;

		[SerializeField]
		private cardinal.src.social.chat.ChatDataInjector chatDataInjector;

		[SerializeField]
		private Toggle toggleButton;

		[SerializeField]
		private DisplaySocialMenu socialMenu;

		private SocialStatusMonitor statusMonitor;
		private ChatProvider chatProvider;

		protected override void start()
		{
			toggleButton.isOn = false;
			Finder.FindOrThrow<SocialStatusMonitor>(out statusMonitor);
			Finder.FindOrThrow<ChatProvider>(out chatProvider);
		}


		protected override void modelChanged()
		{
			base.modelChanged();

			toggleButton.isOn = false;
		}

		public void Event_SelectUser(bool isOn)
		{
			if (isOn)
			{
				userSelector.SelectUser(model);
				// Direct messages are allowed for an online, unblocked friend when neither side is
				// Do Not Disturb. Failing that, existing private history still opens chat; for
				// example, an offline friend with one past message gets the panel.
				bool canSendDMs = model != null && model.IsOnline && model.CurrentBlockedUserStatus != Friend.BlockedUserStatus.Blocked && model.CurrentPresenceStatus != Friend.FriendPresenceStatus.DoNotDisturb && statusMonitor.GetPlayerSocialStatus() != Friend.FriendPresenceStatus.DoNotDisturb;
				if (!canSendDMs)
				{
					canSendDMs = chatProvider.GetPrivateMessageHistory(model.AccountID.AsAccountID).Count() > 0;
				}

				socialMenu.SetChatActive(canSendDMs);
				// Only when chat opens is the friend injected into the chat data and selected in
				// the chat selector.
				if (canSendDMs)
				{
					chatDataInjector.OnFriendAdded(model);
					chatUserSelector.SelectUser(model);
				}
			}
		}
	}
}
