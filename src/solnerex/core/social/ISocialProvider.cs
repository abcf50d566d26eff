using System.Collections.Generic;
using solnerex.core.account;

namespace solnerex.core.social
{
    /// <summary>
    /// Single source of truth for in game social interactions.
    /// 
    /// Note that the data that is captured in this model is only a subset of the data available on the backend, 
    /// as it's meant for use in game.
    /// </summary>
    /// <typeparam name="TUserStatus">The data type for user statuses (that are available for other users).</typeparam>
    /// <typeparam name="TUser">The data type for users.</typeparam>
    /// <typeparam name="TFriendInvite">Invites to become friends with other players.</typeparam>
    public interface ISocialProvider<TUserStatus, TUser, TFriendInvite>
        where TUser : ISocialUser<TUserStatus>
        where TFriendInvite : ISocialFriendInvite<TUser>
    {
        /// <summary>
        /// Has initialization been completed for the social model?
        /// </summary>
        bool Initialized { get; }

        /// <summary>
        /// The data for the current user.
        /// </summary>
        TUser Self { get; }

        /// <summary>
        /// Mutual relationships are the BiDirectional for certain interactions on the backend.
        /// </summary>
        ICollection<TUser> Friends { get; }

        /// <summary>
        /// These are potential new mutual relationships.
        /// </summary>
        ICollection<TFriendInvite> IncomingFriendInvites { get; }
        /// <summary>
        /// Users this account has blocked. Changes are reported through OnBlockedUserAdded and
        /// OnBlockedUserRemoved; BlockUser and UnblockUser are the calls that request them.
        /// </summary>
        ICollection<TUser> BlockedUsers { get; }

        /// <summary>
        /// Use this to change the current user's status.
        /// </summary>
        /// <param name="newSelfStatus">The new status for the current user.</param>
        /// <param name="onSuccess">Optional custom success behavior</param>
        /// <param name="onFailure">Optional custom failure behavior</param>
        /// <param name="onError">Optional custom error behavior</param>
        void SetSelfStatus(
            TUserStatus newSelfStatus, 
            System.Action onSuccess = null, 
            System.Action onFailure = null, 
            System.Action<ErrorInfo> onError = null
        );

        /// <summary>
        /// Accepting an invite results in a mutual relationship.
        /// </summary>
        /// <param name="invite">The incoming invitation.</param>
        /// <param name="onSuccess">Optional custom success behavior</param>
        /// <param name="onFailure">Optional custom failure behavior</param>
        /// <param name="onError">Optional custom error behavior</param>
        void AcceptIncomingFriendInvite(
            TFriendInvite invite, 
            System.Action onSuccess = null,
            System.Action onFailure = null, 
            System.Action<ErrorInfo> onError = null
        );

        /// <summary>
        /// This will reject an invite and prevent that user from sending further invites.
        /// </summary>
        /// <param name="onSuccess">Optional custom success behavior</param>
        /// <param name="onFailure">Optional custom failure behavior</param>
        /// <param name="onError">Optional custom error behavior</param>
        void RejectIncomingFriendInvite(
            TFriendInvite invite,
            System.Action onSuccess = null,
            System.Action onFailure = null, 
            System.Action<ErrorInfo> onError = null
        );

        /// <summary>
        /// Sends an external invite to a player.
        /// </summary>
        /// <param name="invitee"> The foreign AccountID that is the recipient of the invite.</param>
        /// <param name="onSuccess">Optional custom success behavior</param>
        /// <param name="onFailure">Optional custom failure behavior</param>
        /// <param name="onError">Optional custom error behavior</param>
        void SendOutgoingFriendInvite(
            string invitee,
            System.Action onSuccess = null,
            System.Action onFailure = null, 
            System.Action<ErrorInfo> onError = null
        );

        /// <summary>
        /// Remove a friend. This is usually confirmed by button hit and confirmation prompt.
        /// </summary>
        /// <param name="friend">The friend to remove. This will remove both mutual.</param>
        /// <param name="onSuccess">Optional custom success behavior</param>
        /// <param name="onFailure">Optional custom failure behavior</param>
        /// <param name="onError">Optional custom error behavior</param>
        void RemoveFriend(
            TUser friend,
            System.Action onSuccess = null,
            System.Action onFailure = null, 
            System.Action<ErrorInfo> onError = null
        );

        /// <summary>
        /// Block a user.
        /// </summary>
        /// <param name="onSuccess">Optional custom success behavior</param>
        /// <param name="onFailure">Optional custom failure behavior</param>
        /// <param name="onError">Optional custom error behavior</param>
        void BlockUser(
            TUser userToBlock,
            System.Action onSuccess = null,
            System.Action onFailure = null,
            System.Action<ErrorInfo> onError = null
        );

        /// <summary>
        /// Unblock a player.
        /// </summary>
        /// <param name="onSuccess">Optional custom success behavior</param>
        /// <param name="onFailure">Optional custom failure behavior</param>
        /// <param name="onError">Optional custom error behavior</param>
        void UnblockUser(
            TUser userToUnblock,
            System.Action onSuccess = null,
            System.Action onFailure = null, 
            System.Action<ErrorInfo> onError = null
        );

        // sub and unsub from events as you would any other event. 
        event System.Action OnInitialized;
        /// <summary>
        /// Raised with the new status. These are plain delegate events, so unsubscribe on teardown
        /// or the provider keeps the subscriber alive.
        /// </summary>
        event System.Action<TUserStatus> OnSelfStatusChanged;
        /// <summary>
        /// Each collection event carries the single user or invite that changed, not the whole
        /// collection; read Friends, IncomingFriendInvites or BlockedUsers for the full set.
        /// </summary>
        event System.Action<TUser> OnFriendAdded;
        /// <summary>
        /// Pairs with OnFriendAdded; a handler tracking its own friend list needs both to stay in
        /// step with Friends.
        /// </summary>
        event System.Action<TUser> OnFriendRemoved;
        /// <summary>
        /// Raised for a friend's status, separate from OnSelfStatusChanged, which covers the
        /// current user.
        /// </summary>
        event System.Action<TUser> OnFriendStatusChanged;
        /// <summary>
        /// Invite events carry TFriendInvite, so handlers can read both Inviter and Invitee.
        /// </summary>
        event System.Action<TFriendInvite> OnIncomingFriendInviteAdded;
        /// <summary>
        /// Pairs with OnIncomingFriendInviteAdded; accepting or rejecting are the listed calls that
        /// act on an invite.
        /// </summary>
        event System.Action<TFriendInvite> OnIncomingFriendInviteRemoved;
        /// <summary>
        /// Carries the blocked user as TUser, the same type used in Friends.
        /// </summary>
        event System.Action<TUser> OnBlockedUserAdded;
        /// <summary>
        /// Pairs with OnBlockedUserAdded; handlers mirroring BlockedUsers need both events.
        /// </summary>
        event System.Action<TUser> OnBlockedUserRemoved;
    }
}
