using solnerex.core.data.providers;
using solnerex.core.match;
using solnerex.core.matchmaking.messages.incoming;

namespace cardinal.match.selectionUnblocking
{
    /// <summary>
    /// The game messages of the current match, in arrival order, for the match message consumer.
    /// A found match makes its game the current one and drops what was queued for the last.
    /// </summary>
    public abstract class GameMessageQueueBase : DataProvider
    {
        public GameID GameID { get; private set; }

        public abstract int Count { get; }

        private void Awake()
        {
            this.Initialized = true;
        }

        public void MatchFound(MatchFound message)
        {
            this.GameID = message.GameID;
            clear();
            markDirty();
        }

        public void Enqueue(IGameMessage message)
        {
            enqueue(message);
            markDirty();
        }

        public IGameMessage Dequeue()
        {
            var message = dequeue();
            markDirty();
            return message;
        }

        protected abstract void enqueue(IGameMessage message);

        protected abstract IGameMessage dequeue();

        protected abstract void clear();
    }
}
