/*
 * Keeps the social data model behind a SubscriptionProvider in step with provider events.
 * OnSocialDataInitialized tags each user with a friend type and replaces the provider's data with
 * a null selection plus friends, blocked and request lists. It also queues a pending-requests
 * notice once per view model. Later handlers edit those lists in place, so they need
 * initialization to have run first, because it is what assigns the provider field. Handlers that
 * remove or re-categorize a user also clear the shared selection when it points at that user.
 */
using UnityEngine;
using cardinal.src.social.data;
using System;
using System.Collections.Generic;
using cardinal.account;
using solnerex.core;
using solnerex.core.account;
using solnerex.core.data;
using solnerex.core.data.composition;
using solnerex.core.data.list;
using cardinal.src.social.ui;
using cardinal.src.social.provider;

namespace cardinal.src.social
{
	[RequireComponent(typeof(SubscriptionProvider))]
	public class SocialDataInjector : MonoBehaviour
	{
		[SerializeField]
		private DisplaySocialNotification displaySocialNotification;

		private SubscriptionProvider provider;
		/// <summary>
		/// Keyed by AccountID; this class writes an entry on every status change and never removes
		/// one.
		/// </summary>
		private Dictionary<BEAMID, bool> cachedIsOnlineStatusByFriend = new Dictionary<BEAMID, bool>();

		private void Start()
		{
		}

		public void OnSocialDataInitialized(IList<Friend> friends, bool isFriendsListComplete, IList<Friend> blockedUsers, IList<FriendRequest> friendRequests)
		{
			// If one user object appears in several lists, the later loop wins, so blocked
			// outranks friend, which outranks request.
			foreach (var request in friendRequests)
			{
				request.RequestingFriend.CurrentFriendType = Friend.FriendType.FriendRequest;
			}

			foreach (var friend in friends)
			{
				friend.CurrentFriendType = Friend.FriendType.Friend;
			}

			foreach (var blockedUser in blockedUsers)
			{
				blockedUser.CurrentFriendType = Friend.FriendType.BlockedUser;
			}

			// Save off the data.
			provider = GetComponent<SubscriptionProvider>();
			// Replacing Data discards any earlier lists and selection, so a repeated
			// initialization rebuilds from scratch.
			provider.Data = new DataComposition(
				new SelectedData<Friend>(null),	// Leave selection null
				new FriendsList(friends),
				new BlockedUsersList(blockedUsers),
				new FriendRequestsList(friendRequests));

			var viewModel = Finder.FindOrThrow<FriendsListsViewModel>();
			// The flag lives on the found view model, so the notice shows at most once for it;
			// with zero requests the flag is still set and no notice appears.
			if (!viewModel.HasShownStartingNotifications)
			{
				if (friendRequests.Count > 0)
				{
					displaySocialNotification.QueueNotification(string.Format(L.LT("social.friendrequestspending.label"), friendRequests.Count), 0.5f);
				}

				viewModel.HasShownStartingNotifications = true;
			}
		}

		public void OnFriendAdded(Friend addedFriend)
		{
			addedFriend.CurrentFriendType = Friend.FriendType.Friend;
			provider.Data.GetOne<ListData<Friend>>().List.Add(addedFriend);
		}

		public void OnFriendRemoved(Friend removedFriend)
		{
			var friendList = provider.Data.GetOne<ListData<Friend>>().List;
			friendList.Remove(removedFriend);

			clearSelectedUserIfNeeded(removedFriend);
		}

		public void OnFriendStatusChanged(Friend friend)
		{
			// The alert fires only on an offline-to-online transition; every status is cached, so
			// each sign-in after an offline one alerts again.
			if (friend.IsOnline && !wasFriendLastSeenAsOnline(friend))
			{
				string onlineStatusString = string.Format(L.LT("social.friendonlinealert.label"), friend.Username);
				displaySocialNotification.QueueNotification(onlineStatusString, 1.0f);
			}
			cacheFriendIsOnlineStatus(friend);
		
			// Rather then trying to look through all loaded pages and change the status on the friend in the list, just reload the top of the list.
			// List manager sees that this is dirty and will reload everything instead.
			var friendList = provider.Data.GetOne<ListData<Friend>>().List;
			// Removing and re-adding the last element leaves the contents unchanged but registers
			// a change, e.g. [A, B, C] becomes [A, B] and then [A, B, C] again; an empty list is
			// left untouched.
			if (friendList.Count > 0)
			{
				var lastFriend = friendList[friendList.Count - 1];
				((IList<Friend>)friendList).RemoveAt(friendList.Count - 1);
				friendList.Add(lastFriend);
			}
		}

		public void OnBlockedUserAdded(Friend blockedUser)
		{
			blockedUser.CurrentFriendType = Friend.FriendType.BlockedUser;
			var blockedUsers = provider.Data.GetOne<BlockedUsersList>().List;

			// Both helpers check the local lists before calling the social provider, so a user who
			// is neither a requester nor a friend causes no provider call; the blocked-list add
			// follows them.
			rejectFriendRequestIfNeeded(blockedUser);
			unfriendUserIfNeeded(blockedUser);

			blockedUsers.Add(blockedUser);

			clearSelectedUserIfNeeded(blockedUser);
		}

		public void OnBlockedUserRemoved(Friend unblockedUser)
		{
			// An unblocked user becomes NONE, not Friend, and is not put back into any other list
			// here.
			unblockedUser.CurrentFriendType = Friend.FriendType.NONE;
			var blockedUsers = provider.Data.GetOne<BlockedUsersList>().List;
			blockedUsers.Remove(unblockedUser);

			clearSelectedUserIfNeeded(unblockedUser);
		}

		public void OnReceivedFriendRequest(FriendRequest friendRequest)
		{
			var statusMonitor = Finder.FindOrThrow<SocialStatusMonitor>();
			friendRequest.RequestingFriend.CurrentFriendType = Friend.FriendType.FriendRequest;
			var requestsList = provider.Data.GetOne<FriendRequestsList>().List;
			requestsList.Add(friendRequest);

			// The request is always stored; only the notification is suppressed while the player
			// is Do Not Disturb.
			if (statusMonitor.GetPlayerSocialStatus() != Friend.FriendPresenceStatus.DoNotDisturb)
			{
				var notificationString = string.Format(L.LT("social.friendrequest.received.notification"), friendRequest.RequestingFriend.Username);
				displaySocialNotification.QueueNotification(notificationString, 0.5f);
			}
		}

		public void OnFriendRequestRemoved(FriendRequest friendRequest)
		{
			var requestsList = provider.Data.GetOne<FriendRequestsList>().List;
			// With an empty list the removal is skipped and logged; the selection check runs in
			// either case.
			if (requestsList.Count > 0)
			{
				requestsList.Remove(friendRequest);
			}
			else
			{
				Debug.LogError("Attempted to remove a friend request when we have none pending!");
			}

			clearSelectedUserIfNeeded(friendRequest.RequestingFriend);
		}


		private void unfriendUserIfNeeded(Friend blockedUser)
		{
			var friendList = provider.Data.GetOne<ListData<Friend>>();
			if (friendList.List.Contains(blockedUser))
			{
				var socialProvider = Finder.FindOrThrow<ISocialProvider>();
				socialProvider.Unfriend(blockedUser);
			}
		}

		private void rejectFriendRequestIfNeeded(Friend blockedUser)
		{
			FriendRequest friendRequestToReject = null;
			var incomingRequests = provider.Data.GetOne<FriendRequestsList>().List;
			foreach (var request in incomingRequests)
			{
				// Compared with ==, and the loop stops at the first match, so at most one request
				// is rejected.
				if (request.RequestingFriend == blockedUser)
				{
					friendRequestToReject = request;
					break;
				}
			}

			if (friendRequestToReject != null)
			{
				var socialProvider = Finder.FindOrThrow<ISocialProvider>();
				socialProvider.RejectFriendRequest(friendRequestToReject);
			}
		}

		private void clearSelectedUserIfNeeded(Friend changedFriend)
		{
			var selectedFriendModel = provider.Data.GetOne<SelectedData<Friend>>();
			var selectedFriend = selectedFriendModel.Selected;

			// With no selection, or a different selected user, nothing changes.
			if (selectedFriend != null && changedFriend == selectedFriend)
			{
				selectedFriendModel.Selected = null;
			}
		}

		private bool wasFriendLastSeenAsOnline(Friend friend)
		{
			// An account never seen counts as offline, so its first online report triggers the
			// alert.
			if (!cachedIsOnlineStatusByFriend.ContainsKey(friend.AccountID))
			{
				return false;
			}

			return cachedIsOnlineStatusByFriend[friend.AccountID];
		}

		private void cacheFriendIsOnlineStatus(Friend friend)
		{
			cachedIsOnlineStatusByFriend[friend.AccountID] = friend.IsOnline;
		}
	}
}
