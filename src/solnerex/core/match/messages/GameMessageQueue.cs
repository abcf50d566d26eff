/*
 * Data provider that buffers incoming game messages in one FIFO queue per game, keyed by each
 * message's GameID. A game's queue is created when its first message arrives.
 */
using System.Collections.Generic;

using solnerex.core.data.providers;
using UnityEngine;

namespace solnerex.core.match.messages
{
    public class GameMessageQueue : DataProvider
    {
        private readonly Dictionary<GameID, Queue<IGameMessage>> queues = new Dictionary<GameID, Queue<IGameMessage>>();

        /// <summary>
        /// Unity calls Awake, and the provider is ready at once since it needs no outside data.
        /// </summary>
        private void Awake()
        {
            this.Initialized = true;
        }

        public void Enqueue(IGameMessage message)
        {
            Queue<IGameMessage> queue;
            if (!queues.TryGetValue(message.GameID, out queue))
            {
                queue = new Queue<IGameMessage>();
                queues.Add(message.GameID, queue);
            }

            queue.Enqueue(message);
        }

        /// <summary>
        /// Throws if this game never had a message queued, or if its queue is empty. Call GetCount
        /// first.
        /// </summary>
        public IGameMessage Dequeue(GameID game)
        {
            return queues[game].Dequeue();
        }

        /// <summary>
        /// Returns 0 for a game with no queue yet instead of throwing.
        /// </summary>
        public int GetCount(GameID game)
        {
            int count;
            Queue<IGameMessage> queue;
            if (queues.TryGetValue(game, out queue))
            {
                count = queue.Count;
            }
            else
            {
                count = 0;
            }

            return count;
        }

        public static GameMessageQueue Find()
        {
            return DataProvider.Get<GameMessageQueue>();
        }
    }
}
