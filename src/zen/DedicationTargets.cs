/*
 * Builds the JSON reply to a dedication selection, copying game id and counter from the request.
 * One constructor always sends no dedication, while the other packs the chosen dedication entity
 * and the entity list from the first target response into a two-element array.
 */
using core.data.JSON;
using solnerex.core.ids;
using solnerex.core.match;
using solnerex.core.match.selection.messages;
using JsonFx.Json;
using solnerex.core.match.delorean;
using System.Collections.Generic;
using System.Linq;

namespace zen
{
	[SolnerexJsonMessage]
	public class DedicationTargets
	{
		[JsonName("gameID")]
		public GameID gameID;
		[JsonName("dedication")]
		public object[] dedication;
		[JsonName("counter")]
		public int counter;

		public DedicationTargets(SelectionMessage message)
		{
			dedication = null;
			gameID = message.GameID;
			counter = message.Counter;
		}

		/// <summary>
		/// Sent as a pair of the dedication and its chosen colour list; a null dedication sends
		/// none.
		/// </summary>
		public DedicationTargets(SelectionMessage message, EntityID entityID, IEnumerable<TargetResponse> targetResponses)
		{
			

			if (entityID == null)
			{
				dedication = null;
			}
			else
			{
				object type = entityID;
				// First throws on an empty response list, and the cast throws unless the first
				// response is an EntityListTargetResponse.
				object colors = ((EntityListTargetResponse)targetResponses.First()).EntityList;
				dedication = new System.Object[] { type, colors};
			}
			gameID = message.GameID;
			counter = message.Counter;
		}
	}
}
