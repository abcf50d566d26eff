/*
 * Holds game messages in arrival order for the base queue, which reaches them through the enqueue,
 * dequeue and count overrides. A HydraGameCompleted message is queued like any other, but it also
 * sets GameCompletedRcvd and runs ExpediteEndGame at once.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using cardinal.match.selectionUnblocking;
using solnerex.core.match;
using solnerex.core.commands;
using System.Linq;
using hydra.match.messages;

namespace cardinal.match
{
    public class SimpleGameMessageQueue : GameMessageQueueBase
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private bool gameCompletedRcvd;

        public bool GameCompletedRcvd
        {
            get => gameCompletedRcvd;
            private set => gameCompletedRcvd = value;
        }

        private readonly Queue<IGameMessage> queue = new Queue<IGameMessage>();

        protected override void enqueue(IGameMessage message)
        {
            queue.Enqueue(message);
            var completed = message as HydraGameCompleted;
            if (completed != null)
            {
                // The flag is set before the command runs.
                GameCompletedRcvd = true;
                new cardinal.src.match.commands.ExpediteEndGame(completed).Execute();
            }
        }

        protected override IGameMessage dequeue()
        {
            // Queue.Dequeue throws InvalidOperationException when the queue is empty.
            return queue.Dequeue();
        }

        protected override void clear()
        {
        }

        public void RemoveWhere(Func<IGameMessage, bool> filterPredicate)
        {
            // Keeps the messages for which the predicate returns true, in their original order.
            // ToList takes a copy first because Where reads the queue lazily and the queue is
            // cleared on the next line.
            var itemsToRemain = queue.Where(filterPredicate).ToList();
            queue.Clear();
            foreach (var gameMessage in itemsToRemain)
            {
                queue.Enqueue(gameMessage);
            }
        }

        public override int Count
        {
            get { return queue.Count; }
        }
    }
}
