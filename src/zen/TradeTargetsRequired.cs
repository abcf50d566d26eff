/*
 * JSON shape of a trade request: which hand and bank entities may be exchanged, and whether
 * emperor exchanges are allowed.
 */
using System.Collections.Generic;
using core.data.JSON;
using solnerex.core.match;
using solnerex.core.match.selection.messages;
using JsonFx.Json;

namespace zen
{
	[SolnerexJsonMessage]
	public class TradeTargetsRequired : SelectionMessage
	{
		[JsonName("validInHand")]
		public List<EntityID> ValidInHand;
		[JsonName("validInBank")]
		public List<EntityID> ValidInBank;
		[JsonName("canMakeEmperorExchanges")]
		public bool CanMakeEmperorExchanges;
	}
}
