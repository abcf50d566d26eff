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

        public object Error { get; set; }
    }
}
