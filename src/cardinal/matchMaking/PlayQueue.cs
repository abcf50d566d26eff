/*
 * Tracks by name which matchmaking queues the account is in, and sends queue, leave, rejoin and
 * observation requests through the SessionProvider. Start must run before any request method,
 * because it fetches the provider and registers handlers for disconnect, invalid deck, missing
 * game, queue list and single-queue-left messages. The name set is replaced by each queue list,
 * edited locally on request or leave, and each edit fires OnQueueUpdated so listeners can re-read
 * it through ContainsQueue.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using cardinal.matchMaking.enums;
using solnerex.core.data.providers;
using solnerex.core.deck;
using solnerex.core.ids;
using solnerex.core.match;
using solnerex.core.match.messages.outgoing;
using solnerex.core.matchmaking.messages.incoming;
using solnerex.core.matchmaking.messages.outgoing;
using solnerex.core.session;
using UnityEngine;
using UnityEngine.Events;
using zen.src.matchMaking.messages;

namespace cardinal.matchMaking
{
    public class PlayQueue : DataProvider
    {
        private SessionProvider sessionProvider;

        public UnityEvent OnQueueUpdated = new UnityEvent();

        /// <summary>
        /// As a set, adding the same name twice keeps one entry, and removing an absent name does
        /// nothing but OnQueueUpdated still fires.
        /// </summary>
        private HashSet<string> Queues = new HashSet<string>();

        void Start()
        {
            sessionProvider = DataProvider.Get<SessionProvider>();
            sessionProvider.AddListener<SessionProvider.Disconnected>(disconnect);
            sessionProvider.AddListener<DeckNotValidForQueue>(deckNotValidForQueue);
            sessionProvider.AddListener<GameDoesNotExist>(gameDNE);
            sessionProvider.AddListener<zen.src.matchMaking.messages.QueueList>(SetupQueueList);
            sessionProvider.AddListener<zen.src.matchMaking.messages.SpecificQueueLeft>(SpecificQueueLeft);
            Initialized = true;
        }

        public void RefreshQueueList()
        {
            sessionProvider.Write(new GetQueuesAccountIsIn());
        }

        private void SetupQueueList(zen.src.matchMaking.messages.QueueList list)
        {
            UnityEngine.Debug.Log("SetupQueueList: " + list.Queues.Count);
            // Clearing first makes the received list replace the local names rather than merge
            // with them, which drops any added by RequestQueueMatch.
            Queues.Clear();
            foreach (var queueList in list.Queues)
            {
                Queues.Add(queueList.Name);
            }
            OnQueueUpdated.Invoke();
        }

        public void AddToQueues(string queueName)
        {
            Queues.Add(queueName);
            OnQueueUpdated.Invoke();
        }

        public void RemoveFromQueues(string queueName)
        {
            Queues.Remove(queueName);
            OnQueueUpdated.Invoke();
        }

        public bool ContainsQueue(string queueName)
        {
            return Queues.Contains(queueName);
        }

        public void RequestOfflineMatch()
        {
        }

        public void RequestQueueMatch(SerializableDeck deck, QueueName queueName, Dictionary<string, string> options)
        {
            // options must not be null, because it is enumerated to build this log line.
            Debug.LogWarning("got requestqueuematch options: " + string.Join(", ", options.Select(a => a.Key + " -> " + a.Value).ToArray()));
            // The name is recorded before the request is written, so ContainsQueue reports it at
            // once; SpecificQueueLeft or a later queue list can remove it again.
            AddToQueues(queueName.ToString());
            sessionProvider.Write(new RequestQueueMatch(deck, queueName.ToString(), options));
        }

        public void Reconnect(GameID gameID)
        {
            sessionProvider.Write(new PlayPBMTurn(gameID));
        }

        public void StopObserving(GameID gameID)
        {
            sessionProvider.Write(new StopObserving(gameID));
        }

        public void MatchFound(MatchFound msg)
        {
        }

        public void MatchFound(PBMMatchFound msg)
        {
        }

        public void EnterQueue(MatchQueueEntered msg)
        {
        }

        public void RequestLeaveQueue()
        {
            // Sends a general cancel and leaves the local name set as it is.
            sessionProvider.Write(new CancelMatchRequest());
        }

        public void RequestLeaveQueue(string queueName)
        {
            // Only sends the request; the name stays in the set until a SpecificQueueLeft message
            // is handled.
            sessionProvider.Write(new LeaveSpecificQueue(queueName));
        }

        public void SpecificQueueLeft(SpecificQueueLeft msg)
        {
            Queues.Remove(msg.QueueName);
            OnQueueUpdated.Invoke();
        }


        public void MatchEnded()
        {
        }

        private void deckNotValidForQueue(DeckNotValidForQueue msg)
        {
            // An invalid deck or a missing game both resync the set from a fresh queue list, which
            // drops any name added in advance.
            RefreshQueueList();
            Debug.LogError("DeckNotValidForQueue");
        }

        private void gameDNE(GameDoesNotExist msg) {
            RefreshQueueList();
            Debug.LogError("GameDoesNotExist");
        }

        private void disconnect()
        {
        }

        public override string ToString()
        {
            return "Queues: " + string.Join(", ", Queues.ToArray());
        }
    }
}
