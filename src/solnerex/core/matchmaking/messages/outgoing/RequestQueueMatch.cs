using System.Collections.Generic;
using core.data.JSON;
using JsonFx.Json;
using solnerex.core.deck;

namespace solnerex.core.matchmaking.messages.outgoing
{
    /// <summary>
    /// Asks the server to queue the account for a match in the named queue, with a deck (or null)
    /// and the queue's options. Cancelled with CancelMatchRequest.
    /// </summary>
    [SolnerexJsonMessage(false)]
    public class RequestQueueMatch : ICancellableWargRequest
    {
        [JsonName("deck")]
        public readonly SerializableDeck Deck;

        [JsonName("queueName")]
        public readonly string QueueName;

        [JsonName("options")]
        public readonly Dictionary<string, string> Options;

        public RequestQueueMatch(SerializableDeck deck, string queueName, Dictionary<string, string> options)
        {
            Deck = deck;
            QueueName = queueName;
            Options = options;
        }

        object ICancellableWargRequest.GetCancelMessage()
        {
            return new CancelMatchRequest();
        }
    }
}
