namespace solnerex.core.matchmaking
{
    /// <summary>
    /// Where one match request stands. The matchmaking source moves Status along, and sets Error
    /// when it ends the request with one.
    /// </summary>
    public class State
    {
        public readonly IRequest Request;

        public State(IRequest request)
        {
            Request = request;
        }

        public Statuses Status { get; set; }

        public ErrorInfo Error { get; set; }

        /// <summary>
        /// The game the request was matched into, once the server has found it.
        /// </summary>
        public match.GameID GameID { get; set; }

        /// <summary>
        /// Set while the request waits in a server queue.
        /// </summary>
        public QueueWait Wait { get; set; }

        /// <summary>
        /// Until the request is canceled, ended by an error or its game is over.
        /// </summary>
        public bool IsActive
        {
            get { return Status != Statuses.Canceled && Status != Statuses.Error && Status != Statuses.GameOver; }
        }
    }
}
