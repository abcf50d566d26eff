/*
 * Command that asks the server for a given number of top entries on the zen leaderboard. It then
 * waits until a rankings reply fills Entries or a failure reply sets the status to an error. Each
 * handler unregisters both listeners, so only the first reply is acted on. Callers read Entries
 * after the command finishes, or check Status() through IFailable.
 */
namespace zen.src.leaderboards {
    using System.Collections;
    using System.Collections.Generic;
    using solnerex.core;
    using solnerex.core.commands;
    using solnerex.core.data.leaderboards;
    using solnerex.core.session;
    using UnityEngine;

    internal class TopLeaderboardsCommand : Command, IFailable {
        public global::LeaderBoardEntry[] Entries;
        private int userCount;
        private SessionProvider session;
        private ErrorInfo status = ErrorInfo.NONE;

        public TopLeaderboardsCommand(int count) {
            this.userCount = count;
        }

        protected override IEnumerator execute() {
            this.session = SessionProvider.Find();

            GetLeaderBoardRankings req = new GetLeaderBoardRankings {
                Count = this.userCount,
                BoardNames = new List<string>() {
                    "zen",
                },
            };
            // Both listeners are added before the request is written, so a handler is in place
            // when the reply arrives.
            session.AddListener<global::LeaderBoardRankings>(HandleLeaderboardRankings);
            session.AddListener<LeaderBoardQueryFailed>(HandleFailure);
            session.Write(req);

            // Yields once per frame until a handler either sets Entries or changes the status away
            // from success.
            while (Entries == null && status.Succeeded) {
                yield return null;
            }
        }

        private void HandleLeaderboardRankings(global::LeaderBoardRankings msg) {
            // Only the zen board is kept, matching the single board requested.
            this.Entries = msg.Entries["zen"];
            session.RemoveListener<global::LeaderBoardRankings>(HandleLeaderboardRankings);
            session.RemoveListener<LeaderBoardQueryFailed>(HandleFailure);
        }

        private void HandleFailure(LeaderBoardQueryFailed msg) {
            // Entries stays null on failure, so callers have to check Status() first.
            status = ErrorInfo.ERROR_GENERIC;
            session.RemoveListener<global::LeaderBoardRankings>(HandleLeaderboardRankings);
            session.RemoveListener<LeaderBoardQueryFailed>(HandleFailure);
        }

        public ErrorInfo Status() {
            return status;
        }

    }
}
