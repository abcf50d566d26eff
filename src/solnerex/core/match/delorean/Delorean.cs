using System.Collections;

namespace solnerex.core.match.delorean
{
    /// <summary>
    /// Hands each game message to every execution queue in order. The enumerator it gives back
    /// runs until no queue blocks, so the next message waits for what this one started.
    /// </summary>
    public class Delorean
    {
        private readonly IDeloreanExecutionQueue[] queues;

        public Delorean(IDeloreanExecutionQueue[] queues)
        {
            this.queues = queues;
        }

        /// <summary>
        /// Throws the first queue's error; the queues after it don't get the message.
        /// </summary>
        public void Enqueue(IGameMessage message, out IEnumerator wait)
        {
            foreach (IDeloreanExecutionQueue queue in queues)
            {
                queue.Enqueue(message);
            }
            wait = waitWhileBlocking();
        }

        private bool blocking
        {
            get
            {
                foreach (IDeloreanExecutionQueue queue in queues)
                {
                    if (queue.Blocking)
                        return true;
                }
                return false;
            }
        }

        private IEnumerator waitWhileBlocking()
        {
            while (blocking)
                yield return null;
        }
    }
}
