using System;
using System.Collections;
using System.Collections.Generic;
using cardinal.account;
using cardinal.src.social.data;
using solnerex.core;
using solnerex.core.localization;

namespace cardinal.src.social.provider
{
    /// <summary>
    /// Friends, blocked users, friend requests and challenges for the local player, with an event
    /// for each change.
    /// </summary>
    public interface ISocialProvider
    {
		/// <summary>
		/// Current social status.  Use this to verify the social status of the provider.
		/// </summary>
		SocialProviderState CurrentState { get; }

		/// <summary>
		/// Current personal presence status of the local player.
		/// </summary>
		Friend.FriendPresenceStatus CurrentPersonalPresenceStatus { get; set;}

		/// <summary>
		/// Current personal rich status of the local player.
		/// </summary>
		RichStatus CurrentPersonalRichStatus { get; set; }

		/// <summary>
		/// May be incomplete until IsCurrentFriendListComplete is true.
		/// </summary>
		IList<Friend> CurrentFriends { get; }

		/// <summary>
		/// False while CurrentFriends may still be missing entries.
		/// </summary>
		bool IsCurrentFriendListComplete { get; }

		/// <summary>
		/// Users the local player has blocked. Additions and removals raise the blocked-user
		/// events.
		/// </summary>
		IList<Friend> CurrentBlockedUsers { get; }

		/// <summary>
		/// Incoming requests that are still waiting for an answer.
		/// </summary>
		IList<FriendRequest> PendingFriendRequests { get; }

		/// <summary>
		/// Null when there is no outgoing challenge, and cancelling it then fails.
		/// </summary>
		FriendChallenge CurrentOutgoingFriendChallenge { get; }

		/// <summary>
		/// Null when there is no incoming challenge, and accepting it then fails.
		/// </summary>
		FriendChallenge CurrentIncomingFriendChallenge { get; }

		/// <summary>
		/// All callbacks are optional. onFailure receives a localized message, and onError receives
		/// the raw error info.
		/// </summary>
		void InitiateFriendRequest(BEAMID friendAccount, Action onSuccess = null, Action<LocalizedString> onFailure = null, Action<ErrorInfo> onError = null);

		/// <summary>
		/// An accepted request raises OnFriendAdded once the friend has been added.
		/// </summary>
		void AcceptFriendRequest(FriendRequest requestToAccept);

		void RejectFriendRequest(FriendRequest requestToReject);

		/// <summary>
		/// Raises OnFriendRemoved when the friend has been removed.
		/// </summary>
		void Unfriend(Friend removingFriend);

		/// <summary>
		/// Changes to this challenge arrive through OnOutgoingChallengeChanged.
		/// </summary>
		void InitiateFriendChallenge(BEAMID friendToChallenge);

		/// <summary>
		/// Raises OnBlockedUserAdded when the user has been added to the block list.
		/// </summary>
		void BlockUser(Friend blockingUser);

		void UnblockUser(Friend blockedUser);
		
		/// <summary>
		/// Accept the current incoming challenge from a friend.  Fails if CurrentIncomingFriendChallenge returns null.
		/// </summary>
		void AcceptIncomingFriendChallenge();
		
		/// <summary>
		/// Reject the current incoming challenge from a friend.  Fails if there were no current challenges
		/// </summary>
		void RejectIncomingFriendChallenge();
		
		/// <summary>
		/// Cancel the current outgoing challenge to a friend.  Fails if CurrentOutgoingFriendChallenge returns null.
		/// </summary>
		void CancelOutgoingFriendChallenge();

		/// <summary>
		/// Returns the user data of a currently online friend given the user's account ID or null if not online.
		/// </summary>
		Friend GetFriendByAccountID(BEAMID friendAccountID);
		
		/// <summary>
		/// Asks the server for a list of all relevant info at once to save individual network requests and avoid race conditions.
		/// This will update the current values that are tied to events firing appropriately, but will carry collection values over without firing events.
		/// </summary>
		void UpdateAllData();

		/// <summary>
		/// Search the server for Users
		/// </summary>
		IEnumerator SearchForUsers(string searchTerm, Action<IList<Friend>> responseCallback, Action<ErrorInfo> errorCallback);

		/// <summary>
		/// Fires when the social provider is initialized.
		/// </summary>
		event Action OnInitialized;

		/// <summary>
		/// Fires when a new friend is added (request accepted, added before initialization, added remotely).
		/// </summary>
		event Action<Friend> OnFriendAdded;

		/// <summary>
		/// Fires when an existing friend is removed (unfriended).
		/// </summary>
		event Action<Friend> OnFriendRemoved;

		/// <summary>
		/// Fires when an existing friend's presence is updated or moved (e.g. changing from offline to online)
		/// </summary>
		event Action<Friend> OnFriendStatusChanged;

		/// <summary>
		/// Fires when a friend is added to block list.
		/// </summary>
		event Action<Friend> OnBlockedUserAdded;

		/// <summary>
		/// Fires when a friend is removed from block list.
		/// </summary>
		event Action<Friend> OnBlockedUserRemoved;

		/// <summary>
		/// Fires when the local player receives a friend request.
		/// </summary>
		event Action<FriendRequest> OnReceivedFriendRequest;
		
		/// <summary>
		/// Fires when the local player needs to remove an incoming friend request
		/// (e.g. They friended you, or the initiater changed their mind).
		/// </summary>
		event Action<FriendRequest> OnRemovedIncomingFriendRequest;
		
		/// <summary>
		/// Fires the local player gets a challenge from a friend.  The data for this event is representative of the current challenge.
		/// </summary>
		event Action<FriendChallenge> OnReceivedChallenge;
		
		/// <summary>
		/// Fires when the local player reject a challenge.  The data isn't representative of anything other than what was rejected.
		/// </summary>
		event Action<FriendChallenge> OnRejectIncomingChallenge;
		
		/// <summary>
		/// This fires any time a challenge from the local player is created, canceled, accepted, or otherwise ended remotely.
		/// </summary>
		event Action<FriendChallenge, FriendChallengeResult> OnOutgoingChallengeChanged;
		
		/// <summary>
		/// This fires any time a challenge for the local player is created, canceled, accepted, or otherwise ended remotely.
		/// </summary>
		event Action<FriendChallenge, FriendChallengeResult> OnIncomingChallengeChanged;
		
		/// <summary>
		/// This fires any time the status for the local player changes.
		/// </summary>
		event Action OnPersonalStatusChanged;

		#region Endorsers
		/// <summary>
		/// Reports whether the registered endorsers have turned down the current social status.
		/// </summary>
		bool RejectedByEndorsers { get; }

		/// <summary>
		/// Endorsers are asked through ApproveSocialStatus. Unregister one to stop it being asked.
		/// </summary>
		void RegisterEndorser(ISocialEndorser endorser);

		void UnregisterEndorser(ISocialEndorser endorser);
		#endregion

	}
}
