namespace zen.src.leaderboards {
    using System.Collections;
    using solnerex.core;
    using solnerex.core.account;
    using solnerex.core.commands;
    using solnerex.core.data.leaderboards;
    using solnerex.core.session;

    /// <summary>
    /// Asks the server for count scoreboard entries from offset (best first when descending) of
    /// the named board, or of the default board when boardName is null, and only of the given
    /// accounts when accountIDs is not null; waits for its own reply or a failure. Each request
    /// carries its own id, so fetches may run side by side.
    /// </summary>
    public class FetchScoreboard : Command, IFailable {
        private static int lastRequestID = 0;

        public Scoreboard Scoreboard { get; private set; }

        private readonly GetScoreboard request;
        private SessionProvider session;
        private ErrorInfo status = ErrorInfo.NONE;

        public FetchScoreboard(bool descending, int offset, int count, string boardName, AccountID[] accountIDs) {
            this.request = new GetScoreboard(++lastRequestID, descending, offset, count, boardName, accountIDs);
        }

        protected override IEnumerator execute() {
            this.session = SessionProvider.Find();
            session.AddListener<Scoreboard>(HandleScoreboard);
            session.AddListener<LeaderBoardQueryFailed>(HandleFailure);
            session.Write(request);

            while (Scoreboard == null && status.Succeeded) {
                yield return null;
            }
        }

        private void HandleScoreboard(Scoreboard msg) {
            // Replies to the other fetches running at the same time are left to them.
            if (msg.requestID != request.RequestID) {
                return;
            }
            this.Scoreboard = msg;
            session.RemoveListener<Scoreboard>(HandleScoreboard);
            session.RemoveListener<LeaderBoardQueryFailed>(HandleFailure);
        }

        private void HandleFailure(LeaderBoardQueryFailed msg) {
            status = ErrorInfo.ERROR_GENERIC;
            session.RemoveListener<Scoreboard>(HandleScoreboard);
            session.RemoveListener<LeaderBoardQueryFailed>(HandleFailure);
        }

        public ErrorInfo Status() {
            return status;
        }
    }
}
