/*
 * Message event that holds a dictionary from key to checksum; the constructor stores the
 * dictionary it is given without copying it.
 */
using System.Collections.Generic;
using core.data.JSON;
using solnerex.core.deck;

namespace ArchetypeCommands
{
    public class GetProtobufArchetypesLists : NetworkMessageEvent
	{
        [JsonFx.Json.JsonName("keyedChecksums")]
		public Dictionary<string, string> keyedChecksums;

		public GetProtobufArchetypesLists(Dictionary<string, string> k)
		{
			this.keyedChecksums = k;
		}
	}
}
