using cardinal.src.social;
using cardinal.src.social.data;
using cardinal.src.social.provider;
using solnerex.core;
using solnerex.core.attributes;
using solnerex.core.data.composition;

namespace cardinal.emotes {
    /// <summary>
    /// Emote data for a player whose lines are dropped while that player is blocked.
    /// </summary>
    public class PlayerEmoteData : EmoteData {
        private readonly ReadOnlyAttribute<account.BEAMID> userID;
        private readonly CardinalSocialProvider socialProvider;
        private bool isBlocked;

        public PlayerEmoteData(ReadOnlyAttribute<string> avatarVoice, ReadOnlyAttribute<account.BEAMID> beamID) : base(avatarVoice) {
            // Block state is read at construction and then kept current through the social
            // provider's events.
            Finder.FindOrThrow(out socialProvider);
            socialProvider.OnBlockedUserAdded += handleBlockedUserUpdate;
            socialProvider.OnBlockedUserRemoved += handleBlockedUserUpdate;
            userID = beamID;
            isBlocked = SocialUtil.isBlockedUser(userID.Value);
        }

        /// <summary>
        /// Unsubscribes in the finalizer; while still subscribed the provider holds a reference to
        /// this object.
        /// </summary>
        ~PlayerEmoteData() {
            socialProvider.OnBlockedUserAdded -= handleBlockedUserUpdate;
            socialProvider.OnBlockedUserRemoved -= handleBlockedUserUpdate;
        }

        public bool IsBlocked
        {
            get
            {
                return isBlocked;
            }
        }

        /// <summary>
        /// Blocking also clears lines already queued so nothing plays after the mute.
        /// </summary>
        public void ToggleBlockState() {
            isBlocked = !isBlocked;
            if (isBlocked) {
                queue.Clear();
            }
        }


        /// <summary>
        /// Any blocked-list change re-reads the state, replacing a manual toggle.
        /// </summary>
        private void handleBlockedUserUpdate(Friend friend) {
            isBlocked = SocialUtil.isBlockedUser(userID.Value);
        }

        public override void Enqueue(src.emotes.AvatarLine line) {
            if (!isBlocked) {
                base.Enqueue(line);
            }
        }

    }
}
