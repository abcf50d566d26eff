/*
 * Command coroutine that resigns the given game. If no game-completed message has arrived, it
 * sends a ResignGame message. When a current match exists, it then waits up to five unscaled
 * seconds for the match status to leave PLAYING and terminates the matchmaking request if it never
 * does. If the game has already completed, it ends message consumption early and clears the
 * match's doinkers.
 */
using System.Collections;

using solnerex.core;
using solnerex.core.commands;
using solnerex.core.matchmaking;
using solnerex.core.match;
using solnerex.core.match.messages.outgoing;
using solnerex.core.ids;
using solnerex.core.session;

namespace cardinal.match.commands {
    public class ResignMatch : Command {
        private const float RESIGN_TIMEOUT = 5.0f;

        private readonly GameID gameID;

        public ResignMatch(GameID gameID) {
            this.gameID = gameID;
        }
        
        protected override IEnumerator execute()
        {
            var msgQueue = solnerex.core.Finder.FindOrThrow<SimpleGameMessageQueue>();
            bool canResign = !msgQueue.GameCompletedRcvd;
            if(canResign) {
                var matchmaking = solnerex.core.Finder.FindOrThrow<MatchmakingProvider>();
                var match = matchmaking.Current;

                // Unscaled time keeps the timeout running even when Time.timeScale is zero or
                // slowed.
                float resignTime = UnityEngine.Time.unscaledTime;
                var session = solnerex.core.Finder.FindOrThrow<SessionProvider>();
                var msg = new ResignGame(this.gameID);
                session.Write(msg);

                if (match != null) {
                    while (match.Status == Statuses.PLAYING) {
                        if(UnityEngine.Time.unscaledTime >= resignTime + RESIGN_TIMEOUT) {
                            break;
                        }
                        // Yielding null resumes the check on the next frame.
                        yield return null;
                    }

                    if(match.Status == Statuses.PLAYING) {
                        //resign failed
                        matchmaking.TerminateRequest("Resign Failed");
                    }
                }
            } else {
                var consumer = solnerex.core.Finder.FindOrThrow<HydraMatchMessageConsumer>();
                consumer.TerminateEarly();
                var matchData = HydraMatchData.Find();
                matchData.Doinkers.Clear();
            }
        }
    }
}
