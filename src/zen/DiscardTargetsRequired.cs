using System.Collections.Generic;
using core.data.JSON;
using solnerex.core.match;
using solnerex.core.match.selection.messages;
using JsonFx.Json;

namespace zen
{
	/// <summary>
	/// Server request to discard lanterns above the limit, listing the lanterns in the hand that
	/// may be discarded and how many must go.
	/// </summary>
	[SolnerexJsonMessage]
	public class DiscardTargetsRequired : SelectionMessage
	{
		[JsonName("validInHand")]
		public List<EntityID> ValidInHand;
		[JsonName("numberToDiscard")]
		public int NumberToDiscard;
	}
}
