/*
 * Toggles whether a user is blocked through the social provider. It then waits for the provider's
 * matching added or removed event for that account before making the given button interactable
 * again. Whether the user is already blocked is read from CurrentBlockedUsers.
 */
using System;
using System.Collections;
using System.Linq;
using cardinal.src.social.data;
using cardinal.src.social.provider;
using solnerex.core;
using solnerex.core.commands;
using UnityEngine.UI;

namespace cardinal.src.social
{
    /// <summary>
    /// Blocks the user, or unblocks a user already on the blocked list, and makes the button
    /// interactable again once the provider reports the change.
    /// </summary>
    public class SendUpdateFriendBlockedStatusRequestCommand : Command
    {
        private readonly Friend user;
        private readonly Button button;

        public SendUpdateFriendBlockedStatusRequestCommand(Friend user, Button button)
        {
            this.user = user;
            this.button = button;
        }

        protected override IEnumerator execute()
        {
            var socialProvider = Finder.FindOrThrow<ISocialProvider>();
            // Matches by account ID rather than by reference, so a different Friend instance for
            // the same account still counts as blocked.
            bool blocked = socialProvider.CurrentBlockedUsers.Any(blockedUser => blockedUser.AccountID.Equals(user.AccountID));
            bool changed = false;
            // Events for other accounts leave changed false, and the |= keeps it true once it has
            // been set.
            Action<Friend> onChanged = friend => changed |= friend.AccountID.Equals(user.AccountID);

            if (blocked)
            {
                // The handler is attached before the call, so an event raised during the call
                // itself is still caught.
                socialProvider.OnBlockedUserRemoved += onChanged;
                socialProvider.UnblockUser(user);
            }
            else
            {
                socialProvider.OnBlockedUserAdded += onChanged;
                socialProvider.BlockUser(user);
            }

            // Suspends until the handler has seen an event for this account.
            yield return new While(() => !changed);

            // Both handlers are removed even though only one was added; removing a delegate that
            // was never added has no effect.
            socialProvider.OnBlockedUserRemoved -= onChanged;
            socialProvider.OnBlockedUserAdded -= onChanged;
            if (button != null)
            {
                button.interactable = true;
            }
        }
    }
}
