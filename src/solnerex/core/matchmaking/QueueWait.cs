using System;

namespace solnerex.core.matchmaking
{
    /// <summary>
    /// How long a queued request has waited, and how long the server expects it to wait.
    /// </summary>
    public class QueueWait
    {
        private readonly DateTime entered;

        public readonly TimeSpan EstimatedWait;

        public QueueWait(TimeSpan estimatedWait)
        {
            entered = DateTime.UtcNow;
            EstimatedWait = estimatedWait;
        }

        public TimeSpan Elapsed
        {
            get { return DateTime.UtcNow - entered; }
        }
    }
}
