/*
 * Message event that carries one checksum string, serialized under the JSON name "checksum".
 */
using core.data.JSON;

namespace ArchetypeCommands
{
    public class GetProtobufAllArchetypesList : NetworkMessageEvent
    {
        public GetProtobufAllArchetypesList(string checksum)
        {
            this.Checksum = checksum;
        }

        [JsonFx.Json.JsonName("checksum")]
        public string Checksum;
    }
}
