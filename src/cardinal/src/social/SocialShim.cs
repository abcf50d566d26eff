/*
 * Bridges the C# events of the scene's ISocialProvider to serialized UnityEvents, so listeners are
 * wired in the scene rather than in code. Start returns at once when SocialUtil reports no social
 * system. Otherwise it delivers the initial snapshot immediately or on the provider's
 * OnInitialized, subscribes every forwarding handler, and then runs a social sync through
 * CardinalSocialProvider. OnDestroy removes the same handlers. The public Event_ methods let scene
 * callbacks switch the polling mode or request an immediate refresh.
 */
using UnityEngine;
using cardinal.src.social.data;
using System.Collections.Generic;
using UnityEngine.Events;
using solnerex.core;
using cardinal.src.social.provider;

namespace cardinal.src.social
{
	public class SocialShim : MonoBehaviour
	{
		/// <summary>
		/// Receives the initial snapshot: friends, whether the friends list is complete, blocked
		/// users and pending requests, in that order.
		/// </summary>
		[SerializeField]
		private UnityEventSocialDataInitialized socialDataInitialized;

		[SerializeField]
		private UnityEventFriend friendAdded;

		[SerializeField]
		private UnityEventFriend friendRemoved;

		[SerializeField]
		private UnityEventFriend friendStatusChanged;

		[SerializeField]
		private UnityEventFriend blockedUserAdded;

		[SerializeField]
		private UnityEventFriend blockedUserRemoved;

		[SerializeField]
		private UnityEventFriendRequest receivedFriendRequest;

		[SerializeField]
		private UnityEventFriendRequest friendRequestRemoved;

		/// <summary>
		/// The received challenge event carries only the challenge; the two changed events below
		/// also carry a FriendChallengeResult.
		/// </summary>
		[SerializeField]
		private UnityEventFriendChallenge receivedFriendChallenge;

		[SerializeField]
		private UnityEventFriendChallengeAndResult outgoingFriendChallengeChanged;

		[SerializeField]
		private UnityEventFriendChallengeAndResult incomingFriendChallengeChanged;


		private ISocialProvider socialProvider;

		private void Start()
		{
			if (!SocialUtil.DoesSocialSystemExist())
			{
				return;
			}

			socialProvider = Finder.FindOrThrow<ISocialProvider>();
			// Checking IsInitialized first covers a provider that finished before this Start;
			// otherwise the handler waits for OnInitialized, so the snapshot is delivered in
			// either order.
			if (socialProvider.IsInitialized())
			{
				onSocialProviderInitialized();
			}
			else
			{
				socialProvider.OnInitialized += onSocialProviderInitialized;
			}

			// Note: Register your UnityEvents on the scene! The code simply points you in the right direction (or should)
			socialProvider.OnFriendAdded += onSocialProviderFriendAdded;
			socialProvider.OnFriendRemoved += onSocialProviderFriendRemoved;
			socialProvider.OnFriendStatusChanged += onSocialProviderFriendStatusChanged;
			socialProvider.OnBlockedUserAdded += onSocialProviderBlockedUserAdded;
			socialProvider.OnBlockedUserRemoved += onSocialProviderBlockedUserRemoved;
			socialProvider.OnReceivedFriendRequest += onSocialProviderReceivedFriendRequest;
			socialProvider.OnRemovedIncomingFriendRequest += onSocialProviderRemovedIncomingFriendRequest;
			socialProvider.OnReceivedChallenge += onSocialProviderReceivedChallenge;
			socialProvider.OnOutgoingChallengeChanged += onSocialProviderOutgoingChallengeChanged;
			socialProvider.OnIncomingChallengeChanged += onSocialProviderIncomingChallengeChanged;

			// Runs after all handlers are attached, so any events the sync raises reach the scene
			// listeners.
			syncSocialEventTriggers();
		}

		private void OnDestroy()
		{
			// socialProvider stays null when Start returned early, and then nothing is
			// unsubscribed.
			if (socialProvider != null)
			{
				socialProvider.OnInitialized -= onSocialProviderInitialized;

				socialProvider.OnFriendAdded -= onSocialProviderFriendAdded;
				socialProvider.OnFriendRemoved -= onSocialProviderFriendRemoved;
				socialProvider.OnFriendStatusChanged -= onSocialProviderFriendStatusChanged;
				socialProvider.OnBlockedUserAdded -= onSocialProviderBlockedUserAdded;
				socialProvider.OnBlockedUserRemoved -= onSocialProviderBlockedUserRemoved;
				socialProvider.OnReceivedFriendRequest -= onSocialProviderReceivedFriendRequest;
				socialProvider.OnRemovedIncomingFriendRequest -= onSocialProviderRemovedIncomingFriendRequest;
				socialProvider.OnReceivedChallenge -= onSocialProviderReceivedChallenge;
				socialProvider.OnOutgoingChallengeChanged -= onSocialProviderOutgoingChallengeChanged;
				socialProvider.OnIncomingChallengeChanged -= onSocialProviderIncomingChallengeChanged;
			}
		}

		/// <summary>
		/// Requires the found provider to be a CardinalSocialProvider; true maps to Active, false
		/// to Passive.
		/// </summary>
		public void Event_SetPollingModeActiveOrPassive(bool shouldBeActive)
		{
			(socialProvider as CardinalSocialProvider).CurrentPollingMode = shouldBeActive ? CardinalSocialProvider.PollingMode.Active : CardinalSocialProvider.PollingMode.Passive;
		}

		/// <summary>
		/// Lets a bool-valued UnityEvent trigger a poll only when its value is true.
		/// </summary>
		public void Event_ConditionallyPollNow(bool shouldPoll)
		{
			if (shouldPoll)
			{
				Event_PollNow();
			}
		}

		public void Event_PollNow()
		{
			// Before initialization the request is ignored rather than queued.
			if (socialProvider.IsInitialized())
			{
				socialProvider.UpdateAllData();
			}
		}

		private void onSocialProviderInitialized()
		{
			// Reads the provider's lists at the moment of the call, so the snapshot reflects the
			// state when initialization is reported or when Start finds it already done.
			socialDataInitialized.Invoke(socialProvider.CurrentFriends, socialProvider.IsCurrentFriendListComplete, socialProvider.CurrentBlockedUsers, socialProvider.PendingFriendRequests);
		}

		private void onSocialProviderFriendAdded(Friend newFriend)
		{
			friendAdded.Invoke(newFriend);
		}

		private void onSocialProviderFriendRemoved(Friend removedFriend)
		{
			friendRemoved.Invoke(removedFriend);
		}

		private void onSocialProviderFriendStatusChanged(Friend changedFriend)
		{
			friendStatusChanged.Invoke(changedFriend);
		}

		private void onSocialProviderBlockedUserAdded(Friend newBlockedUser)
		{
			blockedUserAdded.Invoke(newBlockedUser);
		}

		private void onSocialProviderBlockedUserRemoved(Friend noLongerBlockedUser)
		{
			blockedUserRemoved.Invoke(noLongerBlockedUser);
		}

		private void onSocialProviderReceivedFriendRequest(FriendRequest incomingRequest)
		{
			receivedFriendRequest.Invoke(incomingRequest);
		}

		private void onSocialProviderRemovedIncomingFriendRequest(FriendRequest removedRequest)
		{
			friendRequestRemoved.Invoke(removedRequest);
		}

		private void onSocialProviderReceivedChallenge(FriendChallenge incomingChallenge)
		{
			receivedFriendChallenge.Invoke(incomingChallenge);
		}

		private void onSocialProviderOutgoingChallengeChanged(FriendChallenge outgoingChallenge, FriendChallengeResult result)
		{
			outgoingFriendChallengeChanged.Invoke(outgoingChallenge, result);
		}

		private void onSocialProviderIncomingChallengeChanged(FriendChallenge cancelledChallenge, FriendChallengeResult result)
		{
			incomingFriendChallengeChanged.Invoke(cancelledChallenge, result);
		}

		private void syncSocialEventTriggers()
		{
			(socialProvider as CardinalSocialProvider).RunSocialSync();
		}
	}

	/// <summary>
	/// These concrete subclasses give Unity non-generic types to serialize, so the events appear in
	/// the inspector.
	/// </summary>
	[System.Serializable]
	public class UnityEventSocialDataInitialized : UnityEvent<IList<Friend>, bool, IList<Friend>, IList<FriendRequest>> { }

	[System.Serializable]
	public class UnityEventFriend : UnityEvent<Friend> { }

	[System.Serializable]
	public class UnityEventFriendRequest : UnityEvent<FriendRequest> { }

	[System.Serializable]
	public class UnityEventFriendChallenge : UnityEvent<FriendChallenge> { }

	[System.Serializable]
	public class UnityEventFriendChallengeAndResult : UnityEvent<FriendChallenge, FriendChallengeResult> { }
}
