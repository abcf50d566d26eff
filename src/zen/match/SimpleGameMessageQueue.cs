/*
 * Holds incoming game messages in a FIFO queue and watches each one as it arrives for the end of
 * an offline game. When a sequence message wraps GameResults while an offline match exists, it
 * sets GameCompletedRcvd and runs ExpediteEndGame right away, before the message is queued. clear
 * empties the queue and resets the flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

using solnerex.core;
using solnerex.core.commands;
using solnerex.core.data.providers;
using solnerex.core.match;
using cardinal.match.selectionUnblocking;
using solnerex.core.match.sequence.messages;
using zen.src.match.commands;

namespace zen.match
{
    public class SimpleGameMessageQueue : GameMessageQueueBase
    {
        private readonly Queue<IGameMessage> queue = new Queue<IGameMessage>();

		public bool GameCompletedRcvd { get; private set; }

        protected override void enqueue(IGameMessage message)
        {
			// The end is checked first, so what it drops is only what was queued before it.
			checkForGameEndConditions(message);
            queue.Enqueue(message);
        }

        protected override IGameMessage dequeue()
        {
            return queue.Dequeue();
        }

        protected override void clear()
        {
			queue.Clear();
			// Resets the flag, so the next game starts with it unset.
			GameCompletedRcvd = false;
        }

		/// <summary>
		/// Keeps the messages the predicate accepts, in their original order, and drops the rest.
		/// </summary>
		public void RemoveWhere(Func<IGameMessage, bool> filterPredicate)
		{
			List<IGameMessage> filtered = queue.Where(filterPredicate).ToList();
			queue.Clear();
			foreach (IGameMessage msg in filtered)
			{
				queue.Enqueue(msg);
			}
		}

        public override int Count
        {
            get { return queue.Count; }
        }

		/// <summary>
		/// Offline means an OfflineMatch can be found.
		/// </summary>
		private bool isOfflineGame()
		{
			bool retValue = false;

			offlinePlay.OfflineMatch match;
			if (Finder.TryFind(out match))
			{
				retValue = true;
			}

			return retValue;
		}

		private void checkForGameEndConditions(IGameMessage message)
		{
			SequenceMessage sequenceMessage = message as SequenceMessage;

			// for a SequenceMessage, check if the encapsulated message is GameResults
			//  and the game is an offline game
			if (sequenceMessage != null && sequenceMessage.Msg != null)
			{
				zen.src.match.selection.messages.GameResults gm = sequenceMessage.Msg as zen.src.match.selection.messages.GameResults;

				if (gm != null && isOfflineGame())
				{
					GameCompletedRcvd = true;
					// Executed synchronously inside enqueue, before the wrapping message is added
					// to the queue.
					new ExpediteEndGame(gm).Execute();
				}
			}
		}
    }
}
