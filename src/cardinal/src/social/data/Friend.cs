/*
 * Social-layer record for one account: its ID, display name, presence, rich status, game being
 * played, block status and friend type. Every property setter stores the value and then calls
 * markDirty, which lets versioned subscribers redraw. CurrentFriendType is a plain field, so
 * changing it marks nothing. The constructor assigns presence and rich status through those
 * setters, so markDirty already runs during construction.
 */
using System;
using solnerex.core;
using solnerex.core.data.composition;
using solnerex.core.account;
using solnerex.core.ids;
using cardinal.account;

namespace cardinal.src.social.data
{
    public class Friend : VersionedDataComponent
    {
		public readonly BEAMID AccountID;

        private string username;

        public Friend.GameBeingPlayed CurrentGameBeingPlayed
        {
            get{ return currentGameBeingPlayed; }
            set 
            { 
                currentGameBeingPlayed = value;
                markDirty();
            }
        }

        public Friend.BlockedUserStatus CurrentBlockedUserStatus
        {
            get{ return currentBlockedUserStatus; }
            set 
            { 
                currentBlockedUserStatus = value;
                markDirty();
            }
        }

        public Friend.FriendPresenceStatus CurrentPresenceStatus
        {
            get{ return currentPresenceStatus; }
            set
            { 
                currentPresenceStatus = value;
                markDirty();
            }
        }

        public RichStatus CurrentRichStatus
        {
            get{ return currentRichStatus; }
            set
            { 
                currentRichStatus = value;
                markDirty();
            }
        }

        public Friend.FriendType CurrentFriendType;

        /// <summary>
        /// Falls back to the account ID's string form when the username given was null or empty.
        /// </summary>
        public string Username 
        {
            get 
            {
                if (String.IsNullOrEmpty (username)) {
                        return AccountID.ToString();
                } else {
                    return username;
                }
            }
        }

        private Friend.GameBeingPlayed currentGameBeingPlayed;
        private Friend.BlockedUserStatus currentBlockedUserStatus;
        private Friend.FriendPresenceStatus currentPresenceStatus;
        private RichStatus currentRichStatus;
        
        /// <summary>
        /// Presence defaults to NONE, which IsOnline does not accept.
        /// </summary>
        public Friend(BEAMID accountID, string username, Friend.FriendPresenceStatus friendStatus = Friend.FriendPresenceStatus.NONE, RichStatus richStatus = RichStatus.NONE)
        {
	        AccountID = accountID;
	        this.username = username;
            CurrentPresenceStatus = friendStatus;
            CurrentRichStatus = richStatus;
        }

        /// <summary>
        /// Online, Idle and DoNotDisturb count as online and Offline does not. NONE or any other
        /// value throws ArgumentOutOfRangeException, so the default presence must be replaced
        /// before this is read.
        /// </summary>
        public bool IsOnline
        {
            get
            {
                switch(CurrentPresenceStatus)
                {
                    case FriendPresenceStatus.Online:
                    case FriendPresenceStatus.Idle:
                    case FriendPresenceStatus.DoNotDisturb:
                        return true;
                    case FriendPresenceStatus.Offline:
                        return false;
                    default:
                        throw new ArgumentOutOfRangeException(CurrentPresenceStatus.ToString());
                }
            }
        }

        /// <summary>
        /// Looks up the signed-in account through AccountProvider on every call, so that provider
        /// must be findable whenever this is read.
        /// </summary>
        public bool IsPlayer
        {
            get
            {
                var account = (BEAMID)Finder.FindOrThrow<AccountProvider>().Account;
                return AccountID == account;
            }
        }

        /// <summary>
        /// These numeric values also set the order when friend lists are sorted by presence.
        /// </summary>
        public enum FriendPresenceStatus
        {
            NONE = 0,
            Online = 1,
            Idle = 3,
            DoNotDisturb = 4,
            Offline = 5,
        }

        public enum FriendType
        {
            NONE = 0,
            FriendRequest = 1,
            Friend = 2,
            BlockedUser = 3,
        }

        public enum BlockedUserStatus
        {
            Unblocked = 0,
            Blocked = 1,
        }

        public enum GameBeingPlayed
        {
            NONE = 0,
            Legends = 1,
            Doom = 2,
        }

        public override string ToString ()
        {
            // Username is placeholder {6} even though it appears second in the text, because the
            // argument order follows the format indices.
            return string.Format ("[Friend: AccountID={0}, Username={6}, currentGameBeingPlayed={1}, currentBlockedUserStatus={2}, currentPresenceStatus={3}, currentRichStatus={4}, CurrentFriendType={5}]", AccountID, currentGameBeingPlayed, currentBlockedUserStatus, currentPresenceStatus, currentRichStatus, CurrentFriendType, Username);
        }
    }
}
