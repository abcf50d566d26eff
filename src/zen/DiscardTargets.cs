/*
 * Builds the JSON reply to a discard request, copying the request's game ID and counter next to
 * the chosen entity IDs.
 */
using core.data.JSON;
using solnerex.core.match;
using solnerex.core.match.selection.messages;
using JsonFx.Json;

namespace zen
{
	/// <summary>
	/// Answer to DiscardTargetsRequired: the lanterns discarded from the hand.
	/// </summary>
	[SolnerexJsonMessage]
    public class DiscardTargets
    {
		[JsonName("gameID")]
        public GameID gameID;
		[JsonName("discard")]
		public EntityID[] discard;
		[JsonName("counter")]
		public int counter;

		public DiscardTargets(SelectionMessage message, params EntityID[] entityIDs)
		{
			// Called with no IDs, params yields an empty array, not null.
			discard = entityIDs;
			gameID = message.GameID;
			counter = message.Counter;
		}
    }
}
