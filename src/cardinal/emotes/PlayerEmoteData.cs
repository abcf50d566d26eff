/*
 * Keeps a player's emote queue silent while that player is blocked. The blocked flag is read from
 * SocialUtil when the object is built, and read again each time the social provider reports a
 * block being added or removed. Enqueue drops lines while the flag is set. The provider's events
 * hold a small listener object instead of this one, so this object can be finalized and its
 * finalizer can unsubscribe.
 */
using cardinal.src.social;
using cardinal.src.social.data;
using cardinal.src.social.provider;
using solnerex.core;
using solnerex.core.attributes;
using solnerex.core.data.composition;

namespace cardinal.emotes {
    public class PlayerEmoteData : EmoteData {
        private readonly ReadOnlyAttribute<account.BEAMID> userID;
        private readonly CardinalSocialProvider socialProvider;
        private readonly BlockedUserListener blockedUserListener;
        /// <summary>
        /// Cached answer from SocialUtil for userID; ToggleBlockState can also change it locally.
        /// </summary>
        private bool isBlocked;

        public PlayerEmoteData(ReadOnlyAttribute<string> avatarVoice, ReadOnlyAttribute<account.BEAMID> beamID) : base(avatarVoice) {
            // Throws if no CardinalSocialProvider is registered, so the object is never built
            // without one.
            Finder.FindOrThrow(out socialProvider);
            blockedUserListener = new BlockedUserListener(this);
            socialProvider.OnBlockedUserAdded += blockedUserListener.Handle;
            socialProvider.OnBlockedUserRemoved += blockedUserListener.Handle;
            userID = beamID;
            // The starting state comes from the current block list, before any event has fired.
            isBlocked = SocialUtil.isBlockedUser(userID.Value);
        }

        /// <summary>
        /// Unsubscribes in the finalizer; while still subscribed the provider holds only a weak
        /// reference to this object.
        /// </summary>
        ~PlayerEmoteData() {
            socialProvider.OnBlockedUserAdded -= blockedUserListener.Handle;
            socialProvider.OnBlockedUserRemoved -= blockedUserListener.Handle;
        }

        public bool IsBlocked
        {
            get
            {
                return isBlocked;
            }
        }

        /// <summary>
        /// Flips only the local flag and leaves SocialUtil's list as it is, so the next block-list
        /// event sets the flag back to SocialUtil's answer. Becoming blocked also empties the
        /// inherited queue, so lines already waiting are not played.
        /// </summary>
        public void ToggleBlockState() {
            isBlocked = !isBlocked;
            if (isBlocked) {
                queue.Clear();
            }
        }


        /// <summary>
        /// The changed friend is ignored and the flag is recomputed for this user, so any
        /// block-list change refreshes every instance.
        /// </summary>
        private void handleBlockedUserUpdate(Friend friend) {
            isBlocked = SocialUtil.isBlockedUser(userID.Value);
        }

        /// <summary>
        /// While blocked, the line is dropped silently rather than queued.
        /// </summary>
        public override void Enqueue(src.emotes.AvatarLine line) {
            if (!isBlocked) {
                base.Enqueue(line);
            }
        }

        private sealed class BlockedUserListener {
            private readonly System.WeakReference<PlayerEmoteData> owner;

            public BlockedUserListener(PlayerEmoteData owner) {
                this.owner = new System.WeakReference<PlayerEmoteData>(owner);
            }

            public void Handle(Friend friend) {
                PlayerEmoteData target;
                // Does nothing once the owner has been collected.
                if (owner.TryGetTarget(out target)) {
                    target.handleBlockedUserUpdate(friend);
                }
            }
        }

    }
}
