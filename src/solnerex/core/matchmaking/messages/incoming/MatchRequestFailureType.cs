/*
 * Reasons a match request fails. NONE is listed first, so it is the default value.
 */
using solnerex.core.session.commands;

namespace solnerex.core.matchmaking.messages.incoming
{
    public enum MatchRequestFailureType
    {
        NONE,
        Rejected,
        Canceled,
        Timeout
    }
}
