/*
 * Outgoing message that serializes one draft entry ID under the JSON key instanceID, fixed once by
 * the constructor.
 */
using JsonFx.Json;
using core.data.JSON;
using solnerex;
using solnerex.core.draft;

namespace cardinal.src.adventure.messages.outgoing
{
	[SolnerexJsonMessage]
	class GetWabbajackUses
	{
		[JsonName("instanceID")]
		public readonly DraftEntryID InstanceID;

		public GetWabbajackUses(DraftEntryID instanceID)
		{
			this.InstanceID = instanceID;
		}
	}
}
