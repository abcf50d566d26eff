/*
 * Command that requests the zen leaderboard's user ranking view, with Above and Below counts taken
 * from its constructor. It then waits for either a rankings reply or a failure reply. Whichever
 * handler runs first stores the result and removes both listeners, so any later reply is ignored.
 * Entries is filled on success; on failure it stays null and Status() reports a generic error.
 */
namespace zen.src.leaderboards {
    using System.Collections;
    using System.Collections.Generic;
    using solnerex.core;
    using solnerex.core.commands;
    using solnerex.core.data.leaderboards;
    using solnerex.core.session;
    using UnityEngine;

    internal class UserLeaderboardsCommand : Command, IFailable {
        public global::LeaderBoardEntry[] Entries;
        /// <summary>
        /// Sent as the request's Above count.
        /// </summary>
        private int top;
        /// <summary>
        /// Sent as the request's Below count.
        /// </summary>
        private int bottom;
        private SessionProvider session;
        private ErrorInfo status = ErrorInfo.NONE;

        public UserLeaderboardsCommand (int top, int bottom) {
            this.top = top;
            this.bottom = bottom;
        }

        protected override IEnumerator execute() {
            this.session = SessionProvider.Find();

            GetUserRankingView req = new GetUserRankingView {
                Above = this.top,
                Below = this.bottom,
                BoardNames = new List<string>() {
                    "zen"
                },
            };

            // Listeners are registered before the write, so the handler exists when the reply
            // comes.
            session.AddListener<LeaderBoardUserRankings>(HandleLeaderBoardUserRankings);
            session.AddListener<LeaderBoardQueryFailed>(HandleFailure);
            session.Write(req);

            // Polls once per frame until Entries is set or the status becomes an error.
            while (Entries == null && status.Succeeded) {
                yield return null;
            }
        }

        private void HandleLeaderBoardUserRankings(LeaderBoardUserRankings msg) {
            // Keeps only the zen board's entries, the one board named in the request.
            this.Entries = msg.Entries["zen"];
            session.RemoveListener<LeaderBoardUserRankings>(HandleLeaderBoardUserRankings);
            session.RemoveListener<LeaderBoardQueryFailed>(HandleFailure);
        }

        /// <summary>
        /// Marks the command failed, which ends the wait loop in execute with Entries still null.
        /// </summary>
        private void HandleFailure(LeaderBoardQueryFailed msg) {
            status = ErrorInfo.ERROR_GENERIC;
            session.RemoveListener<LeaderBoardUserRankings>(HandleLeaderBoardUserRankings);
            session.RemoveListener<LeaderBoardQueryFailed>(HandleFailure);
        }

        public ErrorInfo Status () {
            return status;
        }
    }
}
