/*
 * Outgoing message, derived from NetworkMessageEvent, carrying one draft entry ID under the JSON
 * key instanceID, set once by the constructor.
 */
using JsonFx.Json;
using core.data.JSON;
using solnerex;
using solnerex.core.draft;

namespace cardinal.src.adventure.messages.outgoing
{
	[SolnerexJsonMessage]
	class UseWabbajackTransform : NetworkMessageEvent
	{
		[JsonName("instanceID")]
		public readonly DraftEntryID InstanceID;

		public UseWabbajackTransform(DraftEntryID instanceID)
		{
			this.InstanceID = instanceID;
		}
	}
}
