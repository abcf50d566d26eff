/*
 * Sends the session one KickObservers request for the current match's game and finishes in the
 * same step; with no match found, nothing is sent.
 */
using System.Collections;
using solnerex.core;
using solnerex.core.account;
using solnerex.core.commands;
using solnerex.core.session;
using cardinal.src.match.spectator.messages.incoming;
using cardinal.src.match.spectator.messages.outgoing;

namespace cardinal.src.match.commands
{
    /// <summary>
    /// Kicks one observer out of the current match, or every observer when none is given.
    /// </summary>
    public class KickMatchObservers : Command
    {
        readonly HydraObserverInfo observer;
        public KickMatchObservers(HydraObserverInfo observer)
        {
            this.observer = observer;
        }

        protected override IEnumerator execute()
        {
            HydraMatchData match;
            if (Finder.TryFind(out match))
            {
                // A null observer gives a null account list rather than an empty one, and
                // KickObservers reads null as every observer.
                AccountID[] accounts = observer == null ? null : new AccountID[] { observer.AccountID };
                Finder.FindOrThrow<SessionProvider>().Write(new KickObservers(match.GameID, accounts));
            }
            yield break;
        }
    }
}
