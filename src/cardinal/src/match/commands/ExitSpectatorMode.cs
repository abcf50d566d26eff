using System.Collections;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.match.messages.outgoing;
using solnerex.core.session;

namespace cardinal.src.match.commands
{
    /// <summary>
    /// Stops observing the current match; the server's StoppedObserving answer takes the player out
    /// of it.
    /// </summary>
    public class ExitSpectatorMode : Command
    {
        protected override IEnumerator execute()
        {
            HydraMatchData match;
            if (Finder.TryFind(out match))
            {
                Finder.FindOrThrow<SessionProvider>().Write(new StopObserving(match.GameID));
            }
            yield break;
        }
    }
}
