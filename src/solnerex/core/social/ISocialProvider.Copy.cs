using System;
using System.Collections.Generic;

namespace solnerex.core.social
{
	public interface ISocialProvider<TUserStatus, TUser, TFriendInvite>
		where TUser : ISocialUser<TUserStatus>
		where TFriendInvite : ISocialFriendInvite<TUser>
	{
		/// <summary>
		/// Returns whether this provider has been initialized yet.
		/// </summary>
		bool Initialized { get; }

		/// <summary>
		/// The user of this application instance on the current platform.
		/// Also referred to in other contexts as the "local" user.
		/// May also be referred to in some documentation as the "player user."
		/// (E.g., the Xbox API refers to this user as the "player," whereas it refers to other users as "users.")
		/// </summary>
		TUser Self { get; }

		/// <summary>
		/// Users who are currently in a friend relationship with the Self user.
		/// </summary>
		ICollection<TUser> Friends { get; }

		/// <summary>
		/// Friend invites currently pending for the Self user which it can respond to.
		/// May also be referred to as "friend requests."
		/// </summary>
		ICollection<TFriendInvite> IncomingFriendInvites { get; }

		/// <summary>
		/// Users in a blocked relationship with the Self user
		/// </summary>
		ICollection<TUser> BlockedUsers { get; }

		/// <summary>
		/// Change local user status. For instance, set oneself as online or offline.
		/// </summary>
		/// <exception cref="InvalidOperationException">Thrown if called when Self is null.</exception>
		/// <preconditions>
		/// <ol>
		///		<li><code>Self != null</code></li>
		/// </ol>
		/// </preconditions>
		/// <postconditions>
		/// <ol>
		///		<li><code>self.CurrentStatus == newSelfStatus</code></li>
		/// </ol>
		/// </postconditions>
		void SetSelfStatus(TUserStatus newSelfStatus, Action onSuccess = null, Action onFailure = null, Action<ErrorInfo> onError = null);

		/// <summary>
		/// Accept freind invite from another user.
		/// </summary>
		/// <exception cref="InvalidOperationException">Thrown if called when Self is null.</exception>
		/// <exception cref="ArgumentNullException">Thrown if invite is null.</exception>
		/// <exception cref="InvalidOperationException">Thrown if the invite has already been accepted or rejected.</exception>
		/// <preconditions>
		/// <ol>
		///		<li><code>Self != null</code></li>
		///		<li><code>invite != null</code></li>
		///		<li><code>this.IncomingFriendInvites.Contains(invite)</code></li>
		/// </ol>
		/// </preconditions>
		/// <postconditions>
		/// <ol>
		///		<li><code>this.Friends.Contains(invite.Inviter)</code></li>
		///		<li><code>!this.IncomingFriendInvites.Contains(invite)</code></li>
		/// </ol>
		/// </postconditions>
		void AcceptIncomingFriendInvite(TFriendInvite invite, Action onSuccess = null, Action onFailure = null, Action<ErrorInfo> onError = null);

		/// <summary>
		/// Reject a friend invite from another user.
		/// </summary>
		/// <exception cref="InvalidOperationException">Thrown if called when Self is null.</exception>
		/// <exception cref="ArgumentNullException">Thrown if invite is null.</exception>
		/// <exception cref="InvalidOperationException">Thrown if the invite has already been accepted or rejected.</exception>
		/// <preconditions>
		/// <ol>
		///		<li><code>Self != null</code></li>
		///		<li><code>invite != null</code></li>
		///		<li><code>this.IncomingFriendInvites.Contains(invite)</code></li>
		/// </ol>
		/// </preconditions>
		/// <postconditions>
		/// <ol>
		///		<li><code>!this.IncomingFriendInvites.Contains(invite)</code></li>
		/// </ol>
		/// </postconditions>
		void RejectIncomingFriendInvite(TFriendInvite invite, Action onSuccess = null, Action onFailure = null, Action<ErrorInfo> onError = null);

		/// <summary>
		/// Send a friend invite to another user.
		/// </summary>
		/// <exception cref="InvalidOperationException">Thrown if called when Self is null.</exception>
		/// <preconditions>
		/// <ol>
		///		<li><code>Self != null</code></li>
		///		<li><code>!this.Friends.Contains(invitee)</code></li>
		/// </ol>
		/// </preconditions>
		/// <postconditions>
		/// <ol>
		///		<li><code>this.Friends.Contains(invitee)</code></li>
		/// </ol>
		/// </postconditions>
		void SendOutgoingFriendInvite(string invitee, Action onSuccess = null, Action onFailure = null, Action<ErrorInfo> onError = null);

		/// <summary>
		/// End a mutual friendship with another user.
		/// </summary>
		/// <exception cref="InvalidOperationException">Thrown if called when Self is null.</exception>
		/// <preconditions>
		/// <ol>
		///		<li><code>Self != null</code></li>
		///		<li><code>this.Friends.Contains(friend)</code></li>
		/// </ol>
		/// </preconditions>
		/// <postconditions>
		/// <ol>
		///		<li><code>!this.Friends.Contains(friend)</code></li>
		/// </ol>
		/// </postconditions>
		void RemoveFriend(TUser friend, Action onSuccess = null, Action onFailure = null, Action<ErrorInfo> onError = null);

		/// <summary>
		/// Blocks a guest user from communicating with our logged-in user.
		/// </summary>
		/// <exception cref="InvalidOperationException">Thrown if called when Self is null.</exception>
		/// <preconditions>
		/// <ol>
		///		<li><code>Self != null</code></li>
		///		<li><code>!this.BlockedUsers.Contains(userToBlock)</code></li>
		/// </ol>
		/// </preconditions>
		/// <postconditions>
		/// <ol>
		///		<li><code>this.BlockedUsers.Contains(userToBlock)</code></li>
		/// </ol>
		/// </postconditions>
		void BlockUser(TUser userToBlock, Action onSuccess = null, Action onFailure = null, Action<ErrorInfo> onError = null);

		/// <summary>
		/// Unblock a guest user from prior block action
		/// </summary>
		/// <exception cref="InvalidOperationException">Thrown if called when Self is null.</exception>
		/// <preconditions>
		/// <ol>
		///		<li><code>Self != null</code></li>
		///		<li><code>this.BlockedUsers.Contains(userToUnblock)</code></li>
		/// </ol>
		/// </preconditions>
		/// <postconditions>
		/// <ol>
		///		<li><code>!this.BlockedUsers.Contains(userToUnblock)</code></li>
		/// </ol>
		/// </postconditions>
		void UnblockUser(TUser userToUnblock, Action onSuccess = null, Action onFailure = null, Action<ErrorInfo> onError = null);

		/// <summary>
		/// Fires when this social provider connects to its underlying SNS service.
		/// </summary>
		event Action OnInitialized;

		/// <summary>
		/// Fires when the Self user's status is changed.
		/// </summary>
		event Action<TUserStatus> OnSelfStatusChanged;

		/// <summary>
		/// Fires when the Self user becomes a friend with another user.
		/// </summary>
		event Action<TUser> OnFriendAdded;

		/// <summary>
		/// Fires when the Self user removes another user as a friend.
		/// </summary>
		event Action<TUser> OnFriendRemoved;

		/// <summary>
		/// Fires when a friend's status is changed.
		/// </summary>
		event Action<TUser> OnFriendStatusChanged;

		/// <summary>
		/// Fires when a user invites the Self user to be a friend.
		/// </summary>
		event Action<TFriendInvite> OnIncomingFriendInviteAdded;

		/// <summary>
		/// Fires when the Self user accepts or rejects a pending friend request.
		/// </summary>
		event Action<TFriendInvite> OnIncomingFriendInviteRemoved;

		/// <summary>
		/// Fires when a user has been added to the block list of Self user
		/// </summary>
		event Action<TUser> OnBlockedUserAdded;

		/// <summary>
		/// Fires when a user has been removed from block list of Self user
		/// </summary>
		event Action<TUser> OnBlockedUserRemoved;
	}
}
