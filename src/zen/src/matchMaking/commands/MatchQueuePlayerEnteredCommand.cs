/*
 * Wraps a queue message about a player entering into a command whose run completes at once without
 * acting on that message.
 */
using zen.src.matchMaking.messages;
using offlineChallenges;
using solnerex.core.match;
using UnityEngine;
using cardinal.matchMaking;
using solnerex.core.commands;
using System.Collections;
using solnerex.core.progression;
using cardinal.scenes;
using cardinal.match.data;
using solnerex.core.data;
using solnerex.core.account;

namespace zen.src.matchMaking.commands
{
    /// <summary>
    /// Built from the queue message by FromMessage; execute finishes at once and ignores the
    /// message.
    /// </summary>
    public class MatchQueuePlayerEnteredCommand : Command
    {
        MatchQueuePlayerEntered message;
        public MatchQueuePlayerEnteredCommand(MatchQueuePlayerEntered message)
        {
            this.message = message;
        }

        protected override IEnumerator execute()
        {
            // The first MoveNext on this iterator returns false, so it yields no steps at all.
            yield break;
        }

        /// <summary>
        /// Forwards to the constructor, so each call returns a new command around the given
        /// message.
        /// </summary>
        public static MatchQueuePlayerEnteredCommand FromMessage(MatchQueuePlayerEntered message)
        {
            return new MatchQueuePlayerEnteredCommand(message);
        }
    }
}
