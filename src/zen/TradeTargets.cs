/*
 * JSON reply to a trade request, holding the chosen entity IDs plus the GameID and Counter copied
 * from the request message.
 */
using core.data.JSON;
using solnerex.core.match;
using solnerex.core.match.selection.messages;
using JsonFx.Json;

namespace zen
{
	[SolnerexJsonMessage]
    public class TradeTargets
    {
		[JsonName("gameID")]
        public GameID gameID;
		[JsonName("trade")]
		public EntityID[] trade;
		[JsonName("counter")]
		public int counter;

		public TradeTargets(SelectionMessage message)
		{
			trade = new EntityID[0];
			gameID = message.GameID;
			counter = message.Counter;
		}

		public TradeTargets(SelectionMessage message, params EntityID[] entityIDs)
		{
			trade = entityIDs;
			gameID = message.GameID;
			counter = message.Counter;
		}

		/// <summary>
		/// A trade needs both IDs; if either is null, the reply carries an empty array instead of a
		/// one-sided pair.
		/// </summary>
		public TradeTargets(SelectionMessage message, EntityID selectedBank, EntityID selectedHand)
		{
			if (selectedBank == null || selectedHand == null)
			{
				trade = new EntityID[0];
			}
			else
			{
				trade = new EntityID[] {selectedBank, selectedHand};
			}
			gameID = message.GameID;
			counter = message.Counter;
		}
    }
}
