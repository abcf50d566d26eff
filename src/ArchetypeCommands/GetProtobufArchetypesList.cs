/*
 * Message event that pairs a key with a checksum string; the constructor takes the key first and
 * the checksum second.
 */
using core.data.JSON;
using solnerex.core.deck;

namespace ArchetypeCommands
{
    public class GetProtobufArchetypesList : NetworkMessageEvent
	{
        [JsonFx.Json.JsonName("key")]
		public string key;
        [JsonFx.Json.JsonName("checksum")]
		public string checksum;

		public GetProtobufArchetypesList(string k, string check)
		{
			this.key = k;
			this.checksum = check;
		}
	}
}
