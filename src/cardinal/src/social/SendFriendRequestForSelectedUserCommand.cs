/*
 * Looks up the social provider when the command runs and starts one friend request per target, in
 * the order given, without waiting for any reply.
 */
using System.Collections;
using System.Collections.Generic;
using cardinal.account;
using cardinal.src.social.provider;
using solnerex.core;
using solnerex.core.commands;

namespace cardinal.src.social
{
    /// <summary>
    /// Sends a friend request to each selected user through the social provider.
    /// </summary>
    public class SendFriendRequestForSelectedUserCommand : Command
    {
        private readonly IEnumerable<BEAMID> targets;

        public SendFriendRequestForSelectedUserCommand(IEnumerable<BEAMID> targets)
        {
            this.targets = targets;
        }

        protected override IEnumerator execute()
        {
            var socialProvider = Finder.FindOrThrow<ISocialProvider>();
            // Targets are enumerated here rather than in the constructor, so a lazy sequence is
            // read when the command runs; a repeated ID gets two requests.
            foreach (BEAMID target in targets)
            {
                socialProvider.InitiateFriendRequest(target);
            }
            yield break;
        }
    }
}
